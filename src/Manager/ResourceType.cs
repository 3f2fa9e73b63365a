namespace Manager {
	/// <summary>
	/// Resource kinds; each lives in its own folder under Resources.
	/// </summary>
	public class ResourceType {
		public enum Type {
			Table,
			Sound,
			GameObject,
			GameObject_Road,
			GameObject_Barricade,
			GameObject_Coin,
			GameObject_EnemyBullet,
			UI,
		}

		/// <summary> Folder of a kind: each '_' is a sub folder, e.g. GameObject_Road is "GameObject/Road". </summary>
		public static string GetFolder(Type type) {
			return type.ToString().Replace('_', '/');
		}
	}
}
