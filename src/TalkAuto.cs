using UnityEngine;

/// <summary>
/// Types a talk label out with NGUI's TypewriterEffect; _OnFinish runs when the line is complete.
/// </summary>
public static class TalkAuto
{
    public static System.Action _OnFinish = () => { };

    static TypewriterEffect _type = null;

    /// <summary>
    /// Starts typing the label's current text from its first character.
    /// </summary>
    public static void Begin(GameObject target)
    {
        _type = target.GetComponent<TypewriterEffect>();
        if (null == _type)
        {
            _type = target.AddComponent<TypewriterEffect>();
            _type.onFinished.Add(new EventDelegate(OnFinished));
        }
        _type.ResetToBeginning();
    }

    /// <summary>
    /// Shows the whole line at once.
    /// </summary>
    public static void Finish()
    {
        _type.Finish();
    }

    static void OnFinished()
    {
        _OnFinish();
    }
}
