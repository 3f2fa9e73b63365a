/*
 * Empty component: it declares no fields, methods or behavior.
 */
using UnityEngine;

public class StartObjectManager : MonoBehaviour {


}
