/*
 * Pushes the shared curve offset and distance into every child renderer's material, once at Start
 * and again on each offset change.
 */
using UnityEngine;

public class RootCurveObject : MonoBehaviour
{
	private Renderer[] mModelsRenderer;
	private MeshFilter[] mModelsMeshFilter;

	void Start()
	{
		CurveController.onOffsetChanged += OnOffsetChanged;
		OnOffsetChanged(CurveController.mOffset);
	}
	
	private void OnDestroy()
	{
		CurveController.onOffsetChanged -= OnOffsetChanged;
	}
	
	private void OnOffsetChanged(Vector2 offset)
	{
		// Children are looked up on every change, so renderers added after Start are included.
		mModelsRenderer = gameObject.GetComponentsInChildren<Renderer>();
		mModelsMeshFilter = gameObject.GetComponentsInChildren<MeshFilter>();
		
		foreach(var item in mModelsRenderer)
		{
			item.material.SetVector("_QOffset", offset);
			item.material.SetFloat("_Dist", CurveController.staticDistance);
			
		}
		
		foreach(var item in mModelsMeshFilter)
		{
			item.mesh.RecalculateBounds();
			// The recalculated bounds are replaced by a 3000-unit cube centred on the local
			// origin.
			item.mesh.bounds = new Bounds(Vector3.zero, Vector3.one * 3000);
		}		
	}
}
