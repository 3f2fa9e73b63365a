using UnityEngine;

public class RootDeadCoin : MonoBehaviour {

    /// <summary>
    /// Static, so only one instance should exist; holds null until its Start has run.
    /// </summary>
    public static Transform trans;

	// Use this for initialization
	void Start () {
        trans = transform;
	}
}
