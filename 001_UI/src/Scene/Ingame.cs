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
				StartCoroutine(CoStartGame());
			}
		}

		private IEnumerator CoStartGame()
		{
			// GameController.instance is set in its own Start, so the run starts a frame later.
			yield return null;

			GameController.RequestStartGame(UI.GameMode._MODE);
			_OnGame();
		}
	}
}
