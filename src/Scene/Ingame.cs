using UnityEngine;
using System.Collections;

namespace Scene
{
	/// <summary>
	/// Start script of the Ingame scene: opens the lobby or starts a run, as _curState says.
	/// </summary>
	public class Ingame : MonoBehaviour
	{
		public enum EnumState
		{
			Lobby,
			Game
		}

		public static EnumState _curState = EnumState.Lobby;

		public static System.Action _OnGame = () => { };
		public static System.Action _OnLobby = () => { };

		private void Start()
		{
			if (EnumState.Lobby == _curState)
			{
				UI.UIManager.Instance.OpenUI(UI.DepthManager.EnumLayer.View, UI.Target.LobbyMenu);
				Sound.Manager.Play(Sound.Name.LobbyBG);
				_OnLobby();
			}
			else
			{
				UI.UIManager.Instance.OpenUIHUD(UI.DepthManager.EnumLayer.View, UI.Target.GameHUD);
			}
			StartCoroutine(CoEnter());
		}

		/// <summary>
		/// GameController and MapManager listen from their own Start, so the scene is announced a
		/// frame later, and a run starts after the map is made.
		/// </summary>
		private IEnumerator CoEnter()
		{
			yield return null;

			Manager._OnEnterScene(Type.Ingame);
			if (EnumState.Game == _curState)
			{
				GameController.RequestStartGame(UI.GameMode._MODE);
				_OnGame();
			}
		}
	}
}
