using UnityEngine;

namespace Scene
{
	/// <summary>
	/// Loads a scene by its Type and then announces it through _OnEnterScene.
	/// </summary>
	public class Manager : Singleton<Manager>
	{
		public static System.Action<Type> _OnEnterScene = (Type x) => { };

		public void ChangeScene(Type type)
		{
			Application.LoadLevel(type.ToString());
			_OnEnterScene(type);
		}
	}
}
