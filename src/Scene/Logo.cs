using UnityEngine;

namespace Scene
{
	/// <summary>
	/// Start script of the Logo scene: checks the version, then goes on to Main on the answer.
	/// </summary>
	public class Logo : MonoBehaviour
	{
		private void Start()
		{
			VersionController.Instance._OnIsVersionSame += OnIsVersionSame;
			VersionController.Instance.CheckVersion();
		}

		private void OnDestroy()
		{
			VersionController.Instance._OnIsVersionSame -= OnIsVersionSame;
		}

		private void OnIsVersionSame(bool isSame)
		{
			Manager.Instance.ChangeScene(Type.Main);
		}
	}
}
