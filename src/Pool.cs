using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Copies of one prefab kept across scenes: an inactive copy is handed out (activated), and a
/// new one is made when all are busy.
/// </summary>
public class Pool {
	private GameObject _prefab;
	private List<GameObject> _objects = new List<GameObject>();

	public Pool(GameObject prefab, int count) {
		_prefab = prefab;
		for (int i = 0; i < count; ++i) {
			Create();
		}
	}

	public GameObject GetGameObject() {
		GameObject result = null;
		foreach (GameObject obj in _objects) {
			if (false == obj.activeSelf) {
				result = obj;
				break;
			}
		}
		if (null == result) {
			result = Create();
		}
		result.SetActive(true);
		return result;
	}

	private GameObject Create() {
		GameObject obj = Object.Instantiate(_prefab);
		Object.DontDestroyOnLoad(obj);
		obj.SetActive(false);
		_objects.Add(obj);
		return obj;
	}
}
