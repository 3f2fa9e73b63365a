using UnityEngine;

namespace Scene
{
	/// <summary>
	/// Start script of the Main scene: shows the main menu view.
	/// </summary>
	public class Main : MonoBehaviour
	{
		private void Start()
		{
			UI.View.Manager.Instance.Initialize();
		}
	}
}
