/*
 * Unity component holding only public serialized mesh, flag and tuning fields, with no behavior of
 * its own.
 */
using UnityEngine;

using System;

[System.Serializable] 
public class LODSystemPreview : MonoBehaviour{
	public Mesh sMesh ;
	public bool isCalculated  ;
	public bool isPreview ; 
	public Mesh tmpMesh ;
	public string tmpMeshName = string.Empty;
	public float ratio = 0.5f;
	public float smoothAngle = 45f ;
	/// <summary>
	/// Created at declaration, so each new component starts with an empty UnityScript array.
	/// </summary>
	public UnityScript.Lang.Array selectedPos = new UnityScript.Lang.Array() ; 
}
