using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;

// Online play on the single-client Photon stand-in: the lobby, rooms, chat and the master's start, from the main menu's online button.
public class OnlineTests {
	Host _h = new Host();

	public OnlineTests() { PhotonNetwork.ResetServer(); }

	// boot, the main menu, then the online button; the player's name, rating and grade set once the menu has loaded the save
	void lobby() {
		commonVariables._regionCode = 0;
		commonVariables._errNumber = 0;
		_h.Start(Directory.CreateTempSubdirectory("online").FullName);
		_h.Run("wait 7");
		config._language = 1;
		playerParameter._networkName = "Tester";
		playerParameter._currentRating = 1000;
		playerParameter._currentGrade = 1;
		playerParameter._currentMoney = 500;
		_h.Run("click menuManageMain.onlineMultiPlay");
		_h.Run("wait 2");
		Assert.Equal("omLobby", SceneManager.GetActiveScene().name);
	}

	void create(params string[] clicks) {
		foreach (string c in clicks) _h.Run("click lobbyMain." + c);
		_h.Run("click lobbyMain.createRoom");
		_h.Run("wait 1");
	}

	static string label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
	static bool shown(string name) { return GameObject.Find(name) != null; }
	static lobbyMain main { get { return GameObject.Find("lobbyMain").GetComponent<lobbyMain>(); } }
	static roomInfomation row(string serverName) { return main._uiRoomListParent.GetComponentsInChildren<roomInfomation>().First(r => r._roomName_serverside == serverName); }

	// another client's player as lobbyMain publishes it
	static PhotonPlayer other(string nick, bool ready = false) {
		PhotonPlayer p = new PhotonPlayer(false, 0, nick);
		p.SetCustomProperties(new Hashtable { { "rate", 1400 }, { "ping", 35 }, { "ready", ready }, { "state", 0 }, { "obs", false }, { "syncTime", 0 },
			{ "pcm", playerParameter._partsCodeSub }, { "wlm", playerParameter._wepLCodeSub }, { "wrm", playerParameter._wepRCodeSub }, { "crm", playerParameter._colorSub },
			{ "pcs", playerParameter._partsCodeSub }, { "wls", playerParameter._wepLCodeSub }, { "wrs", playerParameter._wepRCodeSub }, { "crs", playerParameter._colorSub } });
		return p;
	}
	static Hashtable roomProps(string name, string pass, int round, bool rs, bool hnd) {
		return new Hashtable { { "name", name }, { "pass", pass }, { "rule", 0 }, { "round", round }, { "rate", 1000 }, { "rs", rs }, { "hnd", hnd } };
	}

	[Fact]
	public void LobbyConnectsByRegionListsRoomsAndChangesRegion() {
		PhotonNetwork.SeedRoom(CloudRegionCode.jp, "jp-1", roomProps("Alpha", "", 1, true, false), other("1Host"));
		PhotonNetwork.SeedRoom(CloudRegionCode.us, "us-1", roomProps("Bravo", "", 3, false, true), other("1Yank"), other("2Doodle"));
		lobby();
		Assert.True(PhotonNetwork.insideLobby);
		Assert.Equal("Artist Name: Tester\nCapital: 500\nHandicap: 0.0 %\n\nThere are currently 2 artists in this lobby.\nYou can connect to other servers through REGION.", label("_uiMachineInfo"));
		_h.Run("wait 10");	// the list is read every 10 s
		Assert.Equal("Alpha", row("jp-1")._roomName.text);
		Assert.Equal("[SINGLE, ONE][ARTIST: 1/6]", row("jp-1")._roomInfo.text);
		_h.Run("click lobbyMain.regionUs");
		_h.Run("wait 3");
		Assert.Equal(2, commonVariables._regionCode);
		Assert.Contains("There are currently 3 artists", label("_uiMachineInfo"));
		_h.Run("wait 10");
		Assert.Equal("[SINGLE, GP 03, NORS, HND][ARTIST: 2/6]", row("us-1")._roomInfo.text);
		Assert.DoesNotContain(main._uiRoomListParent.GetComponentsInChildren<roomInfomation>(), r => r._roomName_serverside == "jp-1");
	}

	[Fact]
	public void CreateRoomWithItsOptionsAndCourses() {
		lobby();
		_h.Run("type lobbyMain._uiRoomCrName Night Cup");
		_h.Run("type lobbyMain._uiRoomCrPass 1234");
		create("crRacecountUp", "crRacecountUp", "crRsDown", "crHndUp", "crPrivateUp", "csOver05", "csSelect05", "csSelect02");
		Assert.Contains("#CREATED ROOM", EngineHost.Log);
		Assert.Contains("#JOINED ROOM", EngineHost.Log);
		Room r = PhotonNetwork.room;
		Assert.Equal(new object[] { "Night Cup", "1234", 0, 3, false, true }, new[] { "name", "pass", "rule", "round", "rs", "hnd" }.Select(k => r.CustomProperties[k]));
		Assert.False(r.IsVisible);
		Assert.Equal(6, r.MaxPlayers);
		Assert.Equal(new[] { 5, 2 }, commonVariables._courseNumbers.Take(2));
		Assert.InRange(commonVariables._courseNumbers[2], 1, 6);
		Assert.Equal("CRYSTAL RIVER", label("_csName"));
		Assert.Equal("2 LAPS", label("_csLaps"));
		Assert.Equal("01: CRYSTAL RIVER\n02: Fairy Clouds\n03: -----", label("_csSelectedCourses"));
		Assert.Equal("Night Cup", label("_uiInRoomName"));
		Assert.Equal("No. of Races: Grand Prix ( 3 )\nReverse Shift: No\nHandicaps: Yes", label("_uiInRoomRaceInfo"));
		Assert.False(main._uiCreateBtn.isEnabled);
		// a room without a name is named for the player
		_h.Run("click lobbyMain.leaveRoom");
		_h.Run("wait 1");
		_h.Run("type lobbyMain._uiRoomCrName");
		_h.Run("type lobbyMain._uiRoomCrPass");
		create();
		Assert.StartsWith("Room # ", (string)PhotonNetwork.room.CustomProperties["name"]);
	}

	[Fact]
	public void InRoomRosterCpuSlotsPrizeAndCourseRotation() {
		lobby();
		create("crRacecountUp", "crRacecountUp", "csSelect01", "csSelect02", "csSelect03");
		Assert.Equal("Tester\n[MASTER]", label("_uiInRoomPlayersName0"));
		Assert.Equal("PING: 0ms", label("_uiInRoomPlayersInfo0"));
		Assert.Equal("[cccccc]NO PLAYER[-]", label("_uiInRoomPlayersName1"));
		Assert.Equal("AI ARTIST", label("_uiInRoomPlayersName2"));
		Assert.Equal("CPU TYPE: NORMAL\nLEVEL: 20", label("_uiInRoomPlayersInfo2"));
		// grade 1 x (rate 1000 + CPU level 20 x 50) x 3 races x 0.5
		Assert.Equal("1st: $9000 2nd: $7500 3rd: $6000", label("_uiInRoomPrize"));
		_h.Run("click lobbyMain.player03");
		Assert.True(shown("_uiInRoomPcdCpuBtns"));
		_h.Run("click lobbyMain.cpuLvUp");
		_h.Run("click lobbyMain.cpuTypeChange");
		_h.Run("click lobbyMain.cpuTypeChange");
		Assert.Equal("CPU TYPE: BATTLE\nLEVEL: 22", label("_uiInRoomPcdCpuInfo"));
		Assert.Equal("222", commonVariables._cpuUsing[2]);
		_h.Run("click lobbyMain.playerDetailClose");
		_h.Run("click lobbyMain.player04");
		_h.Run("click lobbyMain.cpuDelete");
		Assert.Equal("NO CPU JOIN", label("_uiInRoomPcdCpuInfo"));
		_h.Run("click lobbyMain.playerDetailClose");
		_h.Run("wait 1");
		Assert.False(shown("_uiInRoomPcd"));
		Assert.Equal("CPU TYPE: BATTLE\nLEVEL: 22", label("_uiInRoomPlayersInfo2"));
		Assert.Equal("[cccccc]NO PLAYER[-]", label("_uiInRoomPlayersName3"));
		// three CPUs at 22, 20, 20: (1000 + 62 x 50 / 3) x 3 x 0.5
		Assert.Equal("1st: $9150 2nd: $7625 3rd: $6100", label("_uiInRoomPrize"));
		var seen = new System.Collections.Generic.List<string>();
		for (int i = 0; i < 4; i++) { _h.Run("wait 2"); seen.Add(label("_uiInRoomCourseInfo")); }
		Assert.Equal(new[] { "01: for RacerV27", "02: Fairy Clouds", "03: Memoried Ocean" }, seen.Distinct().OrderBy(s => s));
	}

	[Fact]
	public void ReadyPublishesTheMachinesLeaveAndReconnectAfterAConnectionError() {
		lobby();
		create();
		_h.Run("click lobbyMain.readyGame");
		_h.Run("wait 0.5");
		Hashtable p = PhotonNetwork.player.CustomProperties;
		Assert.Equal(playerParameter._partsCodeMain, p["pcm"]);
		Assert.Equal(playerParameter._wepRCodeSub, p["wrs"]);
		Assert.Equal(true, p["ready"]);
		Assert.Contains("jkrChkMain: False", EngineHost.Log);
		Assert.Equal("Tester\n[MASTER][READY]", label("_uiInRoomPlayersName0"));
		Assert.False(main._uiMachineLoadBtn.isEnabled);
		_h.Run("click lobbyMain.readyGame");
		_h.Run("click lobbyMain.leaveRoom");
		_h.Run("wait 1");
		Assert.False(PhotonNetwork.inRoom);
		Assert.True(PhotonNetwork.insideLobby);
		Assert.True(main._uiCreateBtn.isEnabled && main._uiRegionBtn.isEnabled);
		create();
		PhotonNetwork.SimulateConnectionFail();
		_h.Run("frames 3");
		Assert.Contains("OnConnectionFail", EngineHost.Log);
		Assert.True(shown("_err01"));
		Assert.False(main._uiCreateBtn.isEnabled);
		_h.Run("wait 2.5");
		Assert.False(shown("_errPanel"));
		Assert.True(PhotonNetwork.insideLobby);
		Assert.True(main._uiCreateBtn.isEnabled);
		Assert.Equal(0, commonVariables._errNumber);
		// the connection drops again and so does the reconnect attempt: the error shows again and the next attempt gets back to the lobby
		PhotonNetwork.SimulateConnectionFail();
		_h.Run("wait 2");
		for (int i = 0; i < 30 && PhotonNetwork.connectionStateDetailed != ClientState.ConnectedToMaster; i++) _h.Run("frames 1");
		Assert.Equal(ClientState.ConnectedToMaster, PhotonNetwork.connectionStateDetailed);
		PhotonNetwork.SimulateConnectionFail();
		_h.Run("frames 3");
		Assert.True(shown("_err01"));
		_h.Run("wait 3");
		Assert.False(shown("_errPanel"));
		Assert.True(PhotonNetwork.insideLobby && main._uiCreateBtn.isEnabled);
	}

	[Fact]
	public void LeavingDropsReadyAndPicksAndFewerRacesDropThePickBeyond() {
		lobby();
		create();
		_h.Run("click lobbyMain.readyGame");
		_h.Run("click lobbyMain.leaveRoom");
		_h.Run("wait 1");
		Assert.True(main._uiMachineLoadBtn.isEnabled);
		create("crRacecountUp", "crRacecountUp", "csSelect05", "csSelect02");
		Assert.Equal("Tester\n[MASTER]", label("_uiInRoomPlayersName0"));
		_h.Run("click lobbyMain.leaveRoom");
		_h.Run("wait 1");
		_h.Run("click lobbyMain.csSelect03");
		Assert.Equal("01: Memoried Ocean\n02: -----\n03: -----", label("_csSelectedCourses"));
		// three picks, then two races: the third pick goes and the next pick replaces the second
		create("csSelect01", "csSelect02", "crRacecountDown", "csSelect04");
		Assert.Equal(new[] { 3, 4, 0 }, commonVariables._courseNumbers.Take(3));
	}

	[Fact]
	public void JoinSeededRoomsWithAndWithoutPassword() {
		PhotonNetwork.SeedRoom(CloudRegionCode.jp, "open", roomProps("Open Room", "", 1, true, false), other("1Host"));
		PhotonNetwork.SeedRoom(CloudRegionCode.jp, "locked", roomProps("Locked Room", "pw", 2, true, true), other("1Keeper"));
		lobby();
		_h.Run("wait 10");
		Assert.True(row("locked")._roomLock.activeInHierarchy);
		Assert.False(row("open")._roomLock.activeInHierarchy);
		row("open").intoRoom();
		_h.Run("wait 1");
		Assert.Equal("Open Room", label("_uiInRoomName"));
		Assert.Equal("Host\n[MASTER]", label("_uiInRoomPlayersName0"));
		Assert.Equal("Tester\n", label("_uiInRoomPlayersName1"));
		Assert.False(PhotonNetwork.isMasterClient);
		_h.Run("click lobbyMain.leaveRoom");
		_h.Run("wait 10.5");
		row("locked").intoRoom();
		_h.Run("frames 1");
		Assert.True(shown("_passwordInputWindow"));
		_h.Run("type lobbyMain._passwordValueLabel nope");
		_h.Run("click lobbyMain.inputPasswordDecided");
		Assert.True(shown("_passwordInputWindow"));
		Assert.False(PhotonNetwork.inRoom);
		_h.Run("type lobbyMain._passwordValueLabel pw");
		_h.Run("click lobbyMain.inputPasswordDecided");
		_h.Run("wait 1");
		Assert.False(shown("_passwordInputWindow"));
		Assert.Equal("Locked Room", label("_uiInRoomName"));
		Assert.Equal(2, PhotonNetwork.room.PlayerCount);
	}

	[Fact]
	public void ChatCensorsSystemLinesAndKeepsSevenLines() {
		lobby();
		create();
		_h.Run("type chatSystem._uiInRoomChatInput hello");
		_h.Run("click chatSystem.sendMessage");
		_h.Run("type chatSystem._uiInRoomChatInput I will kill you");
		_h.Run("click chatSystem.sendMessage");
		_h.Run("frames 2");
		Assert.Equal("\n\n\n\n\nTester: hello\nTester: [Censored]", label("_uiInRoomChatBody"));
		Assert.Equal("", main._chatSys._uiInRoomChatInput.value);
		PhotonPlayer guest = PhotonNetwork.SeedPlayer(other("0Guest"));
		_h.Run("frames 3");
		ExitGames.Client.Photon.Chat.ChatClient.SeedMessage(commonVariables._channelName, "Guest", "Guest: hi");
		_h.Run("frames 2");
		PhotonNetwork.DropPlayer(guest);
		_h.Run("frames 3");
		for (int i = 1; i <= 3; i++) { _h.Run("type chatSystem._uiInRoomChatInput line " + i); _h.Run("click chatSystem.sendMessage"); }
		_h.Run("frames 2");
		Assert.Equal("Tester: [Censored]\n[00ddff]Syetem: Guest JOINED[-]\nGuest: hi\n[ff003b]System: Guest LEAVE[-]\nTester: line 1\nTester: line 2\nTester: line 3", label("_uiInRoomChatBody"));
	}

	[Fact]
	public void MasterStartsWhenAllAreReadyAndTheShowroomShowsTheRacers() {
		lobby();
		create("csSelect04");
		PhotonNetwork.SeedPlayer(other("0Guest", true));
		_h.Run("wait 0.5");
		Assert.Equal("Tester", PhotonNetwork.playerName.Substring(1));	// setPlayerName to itself
		Assert.Equal("1", PhotonNetwork.playerName.Substring(0, 1));
		Assert.True(PhotonNetwork.room.IsOpen);
		_h.Run("click lobbyMain.readyGame");
		_h.Run("frames 30");
		Assert.False(PhotonNetwork.room.IsOpen);
		Assert.Equal(1, commonVariables._raceMode);
		Assert.Equal(6, commonVariables._currentRacingPlayerNumbers);	// 2 players + 4 CPUs
		Assert.All(commonVariables._cpuUsing.Skip(2), c => Assert.Matches("^020[0-9]{2}$", c));
		Assert.Contains("StartSync", EngineHost.Log);
		_h.Run("wait 2");
		Assert.Equal("showroom", SceneManager.GetActiveScene().name);
		Assert.Equal(new[] { "Tester", "Guest", "AI ARTIST", "AI ARTIST", "AI ARTIST", "AI ARTIST" }, Enumerable.Range(0, 6).Select(i => label("_playerName" + i)));
		Assert.Equal("Tester", label("_title"));
		Assert.StartsWith("...5", label("_timeRest"));
		Assert.Equal(2, commonVariables._maxLap);
		Assert.Equal(false, PhotonNetwork.player.CustomProperties["ready"]);
		_h.Run("click showroomSc.sendSkipRequest");
		Assert.False(GameObject.Find("showroomSc").GetComponent<showroomSc>()._skipBtn.isEnabled);	// sendSkipReq ran here
		_h.Run("wait 3");	// the shown racer's main and sub machines are built and pose
		showroomSc sr = GameObject.Find("showroomSc").GetComponent<showroomSc>();
		Assert.Contains("#2", EngineHost.Log);
		Assert.True(sr._buildMachine[0]._isComplete && sr._buildMachine[1]._isComplete);
		Assert.Equal(playerParameter._partsCodeSub, sr._buildMachine[1]._partsCode);
		Assert.Equal(1, sr._machineStatus[0]._winPose);
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("[Error]"));
	}

	[Fact]
	public void TheShowroomViewsTheRacersPastASpectator() {
		lobby();
		create();
		PhotonPlayer watcher = other("#Watcher", true);	// a spectator, ahead of the second racer
		watcher.SetCustomProperties(new Hashtable { { "obs", true } });
		PhotonNetwork.SeedPlayer(watcher);
		PhotonNetwork.SeedPlayer(other("0Guest", true));
		_h.Run("click lobbyMain.readyGame");
		_h.Run("wait 6");
		Assert.Equal("showroom", SceneManager.GetActiveScene().name);
		_h.Run("click showroomSc.player02");	// the second racer
		_h.Run("wait 1");
		Assert.Equal("Guest", label("_title"));
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("[Error]"));
	}

	[Fact]
	public void WatchdogKicksASilentPlayer() {
		lobby();
		create();
		PhotonNetwork.SeedPlayer(other("0Quiet"));
		_h.Run("frames 3");
		NetworkSync.StartSync();
		_h.Run("wait 62");
		Assert.Contains("[Error] Kick Player : 0Quiet", EngineHost.Log);
		Assert.Equal(1, PhotonNetwork.room.PlayerCount);
		Assert.Contains("[ff003b]System: Quiet LEAVE[-]", label("_uiInRoomChatBody"));
		NetworkSync.EndSync();
	}
}
