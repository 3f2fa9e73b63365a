/*
 * Capped list of at most three integer ids; duplicates are accepted, Add reports false once the
 * list is full, and GetItems returns an array copy.
 */
using System.Collections.Generic;

public class ItemData
{
    private const int _MAX_COUNT = 3;
    private List<int> _items = new List<int>();

    public bool Add(int id)
    {
        if (_items.Count >= _MAX_COUNT)
            return false;

        _items.Add(id);

        return true;
    }

    public bool Remove(int id)
    {
        foreach (int i in _items)
        {
            if (id == i)
            {
                // Returning right after Remove ends the loop before the changed list is iterated
                // again.
                _items.Remove(i);
                return true;
            }
        }

        return false;
    }

    public int[] GetItems()
    {
        return _items.ToArray();
    }
}
