/*
 * Checks the start path: the logo scene checks the network and the build version, then moves to
 * the main menu or, when offline, to the lobby. Serve runs a small local HTTP server whose address
 * is passed to Game.Start, so the version check reads a chosen answer.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void OfflineTheLogoOffersTheGameWhoseButtonOpensTheLobby()
	{
		Game.Start();
		Game.Play("net off", "wait 0.5");
		// Offline, the logo shows a no-internet box, and its button opens the Ingame lobby.
		Assert.Equal("No internet connection.", Game.Text("SceneUI_SystemPopup/UIMsgBox/Label_Text"));
		Game.Play("touch SceneUI_SystemPopup/UIMsgBox/Button_Click", "wait 0.1");
		Assert.Equal("Ingame", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("SceneUI_View/LobbyMenu/Button_Start"));
	}

	[Fact]
	public void OnlineWithNothingListeningTheLogoGoesOnToTheMainMenu()
	{
		Game.Start();
		// With no server answering, the version check does not hold the logo; the game still
		// reaches Main.
		Game.Play("wait 0.5");
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal("Start", Game.Text("SceneUI_View_Main/ViewMainMenu/ViewMainMenuBtnLayout/ImageLabelButton_Start/Label"));
		Assert.Equal("Menu", Game.Text("SceneUI_View_Main/ViewMainMenu/ViewMainMenuBtnLayout/ImageLabelButton_Menu/Label"));
	}

	// A server on this machine that answers every request with the given text.
	static string Serve(string text)
	{
		// Port 0 makes the system pick a free port, which is read back from LocalEndpoint for the
		// address.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Task.Run(() =>
		{
			// At most four connections are answered, then the task ends. Each connection is read
			// once, then answered with a 200 response and closed.
			for (int i = 0; i < 4; i++)
				using (TcpClient client = listener.AcceptTcpClient())
				{
					NetworkStream stream = client.GetStream();
					stream.Read(new byte[4096], 0, 4096);
					// The text is ASCII, so its character count equals the byte count given in
					// Content-Length.
					byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + text.Length + "\r\nConnection: close\r\n\r\n" + text);
					stream.Write(answer, 0, answer.Length);
				}
		});
		return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	[Theory]
	[InlineData("v_9.0", false)]
	[InlineData("v_0.1", true)]
	public void TheVersionCheckComparesTheBuildWithTheServersVersion(string served, bool same)
	{
		Game.Start(null, Serve(served));
		bool? answer = null;
		VersionController.Instance._OnIsVersionSame += x => answer = x;
		Game.Play("wait 0.5");
		// The served "v_0.1" is expected to match the build and "v_9.0" not; in both cases the
		// game goes on to Main.
		Assert.Equal(same, answer);
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void TheMainMenusStartGoesToTheLobbyAndMenuOpensTheGameMenu()
	{
		Game.Start();
		Game.Play("wait 0.5", "touch SceneUI_View_Main/ViewMainMenu/ViewMainMenuBtnLayout/ImageLabelButton_Menu");
		Assert.NotNull(GameObject.Find("SceneUI_View/GameMenu"));
		Game.Play("touch SceneUI_View_Main/ViewMainMenu/ViewMainMenuBtnLayout/ImageLabelButton_Start", "wait 0.1");
		Assert.Equal("Ingame", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("SceneUI_View/LobbyMenu"));
	}

	[Fact]
	public void TheStoreListKeepsTheSelectedRowAndASortedListKeepsToItsCap()
	{
		Game.Start();
		Game.Play("wait 0.5");
		Singleton<UI.View.Manager>.Instance.ChangeView(UI.View.Manager.Type.ItemStore);
		UIObjectListBox list = Game.Find<UI.View.StoreItemListLayout>("SceneUI_View_ItemStore/Store/StoreItemListLayout")
			.GetWidget<UIObjectListBoxForStoreItem>("ListBoxForStoreItem_List");
		Assert.Equal(3, list.Count);
		// Selecting row 2 and then removing row 0 must keep the same item selected, although its
		// index has shifted.
		list.SetCurSel(2);
		UIObjectListBox.UIItemData selected = list.GetCurSelAsItemData();
		list.Remove(0, true);
		Assert.Same(selected, list.GetCurSelAsItemData());
		list.AddItem(2, true);
		list.Sort = UIObjectListBox.SortType.Ascending;
		// With a cap of 1, the list is trimmed to one item.
		list.MaxItemCount = 1;
		Assert.Equal(1, list.Count);
	}
}
