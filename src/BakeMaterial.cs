/*
 * Unity component whose constructor and overridable Main method both do nothing.
 */
using UnityEngine;

[System.Serializable] 
public class BakeMaterial : MonoBehaviour{
	public BakeMaterial(){
	}
	public virtual void Main (){
	}
}
