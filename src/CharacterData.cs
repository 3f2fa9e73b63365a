/*
 * Singleton wrapper around one ItemData list built in Init; add, remove and read all go through
 * the shared Instance.
 */
using System.Collections.Generic;

public class CharacterData : Singleton<CharacterData>
{
    private ItemData _itemData;

    protected override void Init()
    {
        base.Init();
        _itemData = new ItemData();
    }

    public void AddSkill(int id)
    {
        // Add's result is dropped, so an id past ItemData's three-entry cap is not stored.
        Singleton<CharacterData>.Instance._itemData.Add(id);

    }

    public static void RemoveSkill(int id)
    {
        Singleton<CharacterData>.Instance._itemData.Remove(id);
    }

    public static int[] GetItems()
    {
        return Singleton<CharacterData>.Instance._itemData.GetItems();
    }
}
