/*
 * Fills the child Label with the StringTable entry at the inspector-set StrIndex when the object
 * wakes.
 */
using UnityEngine;

public class TutorialChild : MonoBehaviour {


    [SerializeField]
    private int StrIndex = 0;

	// Use this for initialization

	void Awake ()
    {
	    UILabel label = this.transform.Find("Label").GetComponent<UILabel>();
        {
            label.text = StringTable.Instance[StrIndex];
        }
    }
}
