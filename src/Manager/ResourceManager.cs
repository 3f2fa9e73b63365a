using UnityEngine;

namespace Manager {
	/// <summary>
	/// Loads resources from their kind's folder and makes scene copies of them.
	/// </summary>
	public class ResourceManager : Singleton<ResourceManager> {
		public Object LoadPrefab(ResourceType.Type type, string name) {
			return Resources.Load(ResourceType.GetFolder(type) + "/" + name);
		}

		public Object Instantiate(ResourceType.Type type, string name) {
			return Object.Instantiate(LoadPrefab(type, name));
		}
	}
}
