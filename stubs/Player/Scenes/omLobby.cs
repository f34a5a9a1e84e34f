// Scene "omLobby": the online lobby (lobbyMain with its PhotonView), the room list (rows "UI/omBar" under _uiRoomListParent), the room
// creation, in-room and password panels, the chat (chatSystem), the load window (dataloadStandalone) and the machine preview.
using UnityEngine;

public static partial class Scenes {
	public static void omLobby() {
		Transform ui = Wiring.Make<UIPanel>("omLobbyPanel").transform;
		buildMachine machine = Prefabs.MachineRig(null);
		machine._buildWepL._wepSys._isMine = machine._buildWepR._wepSys._isMine = true;	// the player's weapons: their weights go to playerParameter

		lobbyMain lobby = Wiring.Make<lobbyMain>("lobbyMain", ui);
		lobby._photonview = Wiring.Get<PhotonView>(lobby.gameObject);	// scene view: the RPC target
		Wiring.Buttons(lobby);
		foreach (Transform b in lobby.transform.GetComponentsInChildren<Transform>(true))	// the PUN callbacks are not buttons
			if (b.name.StartsWith("lobbyMain.On") || b.name == "lobbyMain.refreshPlayerID") Object.DestroyImmediate(b.gameObject);
		lobby._uiCreateBtn = Wiring.Button(lobby, "createRoom");
		lobby._uiMachineDesignBtn = Wiring.Button(lobby, "goMachineDesign");
		lobby._uiRegionBtn = Wiring.Make<UIButton>("_uiRegionBtn", lobby.transform);	// REGION: the four region buttons sit under it
		Under(lobby, lobby._uiRegionBtn.gameObject, "regionJp", "regionAsia", "regionUs", "regionEu");
		lobby._uiRoomListParent = Wiring.Make<UIPanel>("_uiRoomListParent", lobby.transform).transform;
		lobby._uiInRoomPlayersName = new UILabel[6];
		lobby._uiInRoomPlayersInfo = new UILabel[6];
		lobby._uiInRoomPlayersReady = Wiring.Objs("_uiInRoomPlayersReady", 6, lobby.transform, false);
		for (int i = 0; i < 6; i++) {
			lobby._uiInRoomPlayersName[i] = Wiring.Make<UILabel>("_uiInRoomPlayersName" + i, lobby.transform);
			lobby._uiInRoomPlayersInfo[i] = Wiring.Make<UILabel>("_uiInRoomPlayersInfo" + i, lobby.transform);
		}
		// windows that open on demand, with their buttons
		lobby._passwordInputWindow = Wiring.Obj("_passwordInputWindow", lobby.transform, false);
		lobby._passwordValueLabel = Wiring.Make<UILabel>("_passwordValueLabel", lobby._passwordInputWindow.transform);
		Under(lobby, lobby._passwordInputWindow, "inputPasswordDecided", "inputPasswordCancel");
		lobby._uiInRoomPcd = Wiring.Obj("_uiInRoomPcd", lobby.transform, false);
		lobby._uiInRoomPcdPlayer = Wiring.Obj("_uiInRoomPcdPlayer", lobby._uiInRoomPcd.transform);
		lobby._uiInRoomPcdCPU = Wiring.Obj("_uiInRoomPcdCPU", lobby._uiInRoomPcd.transform);
		lobby._uiInRoomPcdPlayerInfo = Wiring.Make<UILabel>("_uiInRoomPcdPlayerInfo", lobby._uiInRoomPcdPlayer.transform);
		lobby._uiInRoomPcdCpuInfo = Wiring.Make<UILabel>("_uiInRoomPcdCpuInfo", lobby._uiInRoomPcdCPU.transform);
		lobby._uiInRoomPcdPlayerKickBtn = Wiring.Button(lobby, "playerKick").gameObject;
		lobby._uiInRoomPcdPlayerKickBtn.transform.SetParent(lobby._uiInRoomPcdPlayer.transform, false);
		lobby._uiInRoomPcdCpuBtns = Wiring.Obj("_uiInRoomPcdCpuBtns", lobby._uiInRoomPcdCPU.transform);
		Under(lobby, lobby._uiInRoomPcdCpuBtns, "cpuLvUp", "cpuLvDown", "cpuTypeChange", "cpuDelete");
		Under(lobby, lobby._uiInRoomPcd, "playerDetailClose");
		lobby._errPanel = Wiring.Obj("_errPanel", lobby.transform, false);
		lobby._err01 = Wiring.Obj("_err01", lobby._errPanel.transform, false);
		lobby._errReConnect = Wiring.Obj("_errReConnect", lobby._errPanel.transform, false);
		lobby._debugView = Wiring.Obj("_debugView", lobby.transform, false);
		lobby._debugLabel = Wiring.Make<UILabel>("_debugLabel", lobby._debugView.transform);
		lobby._loadingObj = Wiring.Obj("_loadingObj", lobby.transform, false);
		lobby._buildMachine = machine;
		lobby._buildLwep = machine._buildWepL;
		lobby._buildRwep = machine._buildWepR;
		lobby._buildData = machine.GetComponent<machineBuildingData>();
		lobby._status = machine._status;

		chatSystem chat = Wiring.Make<chatSystem>("chatSystem", ui);
		Wiring.Fill(chat);
		Wiring.Make<UIButton>("chatSystem.sendMessage", chat.transform);
		lobby._chatSys = chat;

		lobby._uiMachineLoadBtn = Wiring.Button(LoadWindow(ui, machine), "openWin");
		Wiring.Fill(lobby, 6);
	}

	// moves the buttons of c's methods under a panel, so that they show and click only while it is open
	static void Under(Component c, GameObject panel, params string[] methods) {
		foreach (string m in methods) Wiring.Button(c, m).transform.SetParent(panel.transform, false);
	}
}
