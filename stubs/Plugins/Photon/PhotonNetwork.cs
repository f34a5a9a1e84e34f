// Stand-in for Photon PUN classic's PhotonNetwork: the Photon cloud is a game's server, not rebuilt; this is a plain single-client stand-in
// whose "server" (rooms per region, their players and properties) lives in this process. Callbacks go by name to the live MonoBehaviours on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using ExitGames.Client.Photon;

public static class PhotonNetwork
{
	public const int MAX_VIEW_IDS = 1000;
	public static ServerSettings PhotonServerSettings = new ServerSettings();
	public static bool autoJoinLobby = true;
	public static PhotonPlayer player { get; private set; } = new PhotonPlayer(true, -1, string.Empty);

	static readonly Dictionary<CloudRegionCode, List<Room>> servers = new Dictionary<CloudRegionCode, List<Room>>();
	static CloudRegionCode region = CloudRegionCode.none;
	static ClientState state = ClientState.PeerCreated;
	static bool offline;
	static Room current, offlineRoom;
	static int gen, viewCount, roomCount;

	// ---- state ----
	public static bool offlineMode
	{
		get { return offline; }
		set
		{
			if (value == offline) return;
			if (value && connected) { Debug.LogError("Can't start OFFLINE mode while connected!"); return; }
			offline = value; offlineRoom = null; player.ID = -1; gen++;
			if (value) Raise("OnConnectedToMaster");
		}
	}
	public static ClientState connectionStateDetailed { get { return offline ? (offlineRoom != null ? ClientState.Joined : ClientState.ConnectedToMaster) : state; } }
	public static bool connected { get { return offline || state == ClientState.ConnectedToMaster || state == ClientState.JoinedLobby || state == ClientState.Joining || state == ClientState.Joined || state == ClientState.Leaving; } }
	public static bool insideLobby { get { return !offline && state == ClientState.JoinedLobby; } }
	public static bool inRoom { get { return room != null; } }
	public static Room room { get { return offline ? offlineRoom : current; } }
	public static bool isMasterClient { get { return offline || (current != null && current.masterId == player.ID); } }
	public static PhotonPlayer[] playerList { get { Room r = room; return r == null ? new[] { player } : r.players.OrderBy(p => p.ID).ToArray(); } }
	public static string playerName { get { return player.NickName; } set { player.NickName = value; } }
	public static int countOfPlayers
	{
		get { return offline || !connected ? 0 : Rooms(region).Sum(r => r.PlayerCount) + (current == null ? 1 : 0); }
	}
	public static int GetPing() { return 0; }   // the server runs on this machine

	public static RoomInfo[] GetRoomList()
	{
		if (!insideLobby) return new RoomInfo[0];
		return Rooms(region).Where(r => r.IsVisible).Select(r => {
			var props = new Hashtable();
			foreach (KeyValuePair<object, object> kv in r.CustomProperties)
				if (r.lobbyKeys == null || Array.IndexOf(r.lobbyKeys, kv.Key as string) >= 0) props[kv.Key] = kv.Value;
			return new RoomInfo(r, props);
		}).ToArray();
	}

	// ---- connection ----
	public static bool ConnectToRegion(CloudRegionCode code, string gameVersion)
	{
		if (state != ClientState.PeerCreated && state != ClientState.Disconnected) { Debug.LogWarning("ConnectToRegion() failed. Can only connect while in state 'Disconnected'. Current state: " + state); return false; }
		offline = false; offlineRoom = null;
		region = code; state = ClientState.ConnectingToMasterserver;
		Later(() => {
			state = ClientState.ConnectedToMaster;
			if (autoJoinLobby) EnterLobby(); else RaiseNow("OnConnectedToMaster");
		});
		return true;
	}
	public static bool JoinLobby()
	{
		if (offline || (state != ClientState.ConnectedToMaster && state != ClientState.JoinedLobby)) return false;
		Later(EnterLobby);
		return true;
	}
	static void EnterLobby()
	{
		state = ClientState.JoinedLobby;
	}
	public static void Disconnect()
	{
		if (offline)
		{
			offlineMode = false;
			Raise("OnDisconnectedFromPhoton");
			return;
		}
		if (state != ClientState.PeerCreated && state != ClientState.Disconnected) Drop(false);
	}
	// the client leaves the server (OnConnectionFail when it was lost, OnLeftRoom when in a room, OnDisconnectedFromPhoton)
	static void Drop(bool failed)
	{
		bool wasInRoom = LeaveServerRoom();
		state = ClientState.Disconnected; gen++;
		if (failed) Raise("OnConnectionFail");
		if (wasInRoom) Raise("OnLeftRoom");
		Raise("OnDisconnectedFromPhoton");
	}

	// ---- rooms ----
	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		roomOptions = roomOptions ?? new RoomOptions();
		if (offline) { EnterOfflineRoom(roomName, true); return true; }
		if (!OnMaster("CreateRoom")) return false;
		if (string.IsNullOrEmpty(roomName)) roomName = new Guid(++roomCount, 0, 0, new byte[8]).ToString();
		ClientState back = state; state = ClientState.Joining;
		Later(() => {
			if (Rooms(region).Exists(x => x.Name == roomName)) { state = back; Raise("OnPhotonCreateRoomFailed", new object[] { new object[] { (short)32766, "A game with the specified id already exist." } }); return; }
			Room r = new Room(roomName) { IsVisible = roomOptions.IsVisible, MaxPlayers = roomOptions.MaxPlayers, lobbyKeys = roomOptions.CustomRoomPropertiesForLobby ?? new string[0] };
			Merge(r.CustomProperties, roomOptions.CustomRoomProperties);
			Rooms(region).Add(r);
			r.Add(player); current = r; state = ClientState.Joined;
			RaiseNow("OnCreatedRoom");
			RaiseNow("OnJoinedRoom");
		});
		return true;
	}
	public static bool JoinRoom(string roomName)
	{
		if (offline) { EnterOfflineRoom(roomName, false); return true; }
		if (!OnMaster("JoinRoom")) return false;
		if (string.IsNullOrEmpty(roomName)) { Debug.LogError("JoinRoom failed. A roomname is required. If you don't know one, how will you join?"); return false; }
		ClientState back = state; state = ClientState.Joining;
		Later(() => {
			Room r = Rooms(region).Find(x => x.Name == roomName);
			string err = r == null ? "Game does not exist" : !r.IsOpen ? "Game closed" : r.MaxPlayers > 0 && r.PlayerCount >= r.MaxPlayers ? "Game full" : null;
			if (err != null) { state = back; RaiseNow("OnPhotonJoinRoomFailed", new object[] { new object[] { (short)(r == null ? 32758 : r.IsOpen ? 32765 : 32764), err } }); return; }
			r.Add(player); current = r; state = ClientState.Joined;
			RaiseNow("OnJoinedRoom");
		});
		return true;
	}
	public static bool LeaveRoom()
	{
		if (offline)
		{
			if (offlineRoom == null) return false;
			offlineRoom = null; player.ID = -1;
			Raise("OnLeftRoom");
			return true;
		}
		if (!LeaveServerRoom()) { Debug.LogWarning("PhotonNetwork.room is null. You don't have to call LeaveRoom() when you're not in one. State: " + connectionStateDetailed); return false; }
		state = ClientState.Leaving;
		Later(() => {
			state = ClientState.ConnectedToMaster;
			RaiseNow("OnLeftRoom");
			if (autoJoinLobby) EnterLobby(); else RaiseNow("OnConnectedToMaster");
		});
		return true;
	}
	// the master client asks the server to drop a player; here a seeded player leaves, the local player leaves the room
	public static bool CloseConnection(PhotonPlayer kickPlayer)
	{
		if (!connected) return false;
		if (!isMasterClient) { Debug.LogError("CloseConnection: Only the masterclient can kick another player."); return false; }
		if (kickPlayer == null) { Debug.LogError("CloseConnection: No such player connected!"); return false; }
		if (kickPlayer == player) return LeaveRoom();
		DropPlayer(kickPlayer);
		return true;
	}

	static void EnterOfflineRoom(string roomName, bool created)
	{
		Later(() => {
			offlineRoom = new Room(string.IsNullOrEmpty(roomName) ? "offline room" : roomName);
			offlineRoom.Add(player);
			if (created) RaiseNow("OnCreatedRoom");
			RaiseNow("OnJoinedRoom");
		});
	}
	static bool OnMaster(string what)
	{
		if (state == ClientState.ConnectedToMaster || state == ClientState.JoinedLobby) return true;
		Debug.LogError(what + " failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster.");
		return false;
	}
	static bool LeaveServerRoom()
	{
		Room r = current;
		if (r == null) return false;
		int id = player.ID;
		r.players.Remove(player); current = null; player.ID = -1;
		if (r.players.Count == 0) Rooms(region).Remove(r);
		else if (r.masterId == id) r.masterId = r.players.Min(p => p.ID);
		return true;
	}
	static List<Room> Rooms(CloudRegionCode code)
	{
		List<Room> l;
		if (!servers.TryGetValue(code, out l)) servers[code] = l = new List<Room>();
		return l;
	}

	// ---- instantiation ----
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data = null)
	{
		return Spawn(prefabName, position, rotation, player.ID);
	}
	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
	{
		if (!isMasterClient) { Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client is not the MasterClient in this room."); return null; }
		return Spawn(prefabName, position, rotation, 0);
	}
	static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, int owner)
	{
		if (!inRoom) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room. Current connectionStateDetailed: " + connectionStateDetailed); return null; }
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		if (prefab == null) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the Prefab is in a Resources folder (and not in a subfolder)"); return null; }
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
		foreach (PhotonView v in go.GetComponentsInChildren<PhotonView>(true)) { v.ownerId = owner; v.viewID = Math.Max(owner, 0) * MAX_VIEW_IDS + 1 + viewCount++ % (MAX_VIEW_IDS - 1); }
		return go;
	}

	// ---- host/test API: what other clients would do on the server ----
	// A room that another client made, in that region, with those clients' players (the first is the master).
	public static Room SeedRoom(CloudRegionCode code, string name, Hashtable props, params PhotonPlayer[] others)
	{
		if (Rooms(code).Exists(x => x.Name == name)) throw new ArgumentException("room exists: " + name);
		Room r = new Room(name);
		Merge(r.CustomProperties, props);
		foreach (PhotonPlayer p in others) r.Add(p);
		Rooms(code).Add(r);
		return r;
	}
	// Another client's player joins the current room (OnPhotonPlayerConnected).
	public static PhotonPlayer SeedPlayer(PhotonPlayer p)
	{
		if (current == null) { Debug.LogError("SeedPlayer: not in an online room"); return null; }
		current.Add(p);
		Raise("OnPhotonPlayerConnected", p);
		return p;
	}
	// Another client's player leaves its room (OnPhotonPlayerDisconnected, and OnMasterClientSwitched when it was the master).
	public static void DropPlayer(PhotonPlayer p)
	{
		foreach (List<Room> rooms in servers.Values)
			foreach (Room r in rooms.ToArray())
			{
				if (!r.players.Remove(p)) continue;
				bool wasMaster = r.masterId == p.ID;
				if (r.players.Count == 0) { rooms.Remove(r); return; }
				if (wasMaster) r.masterId = r.players.Min(x => x.ID);
				if (r != current) return;
				Raise("OnPhotonPlayerDisconnected", p);
				if (wasMaster) Raise("OnMasterClientSwitched", r.players.Find(x => x.ID == r.masterId));
				return;
			}
	}
	// The connection to the server is lost (OnConnectionFail, OnLeftRoom when in a room, OnDisconnectedFromPhoton).
	public static void SimulateConnectionFail()
	{
		if (!offline && connected) Drop(true);
	}
	// A fresh server and client (tests).
	public static void ResetServer()
	{
		servers.Clear(); gen++;
		region = CloudRegionCode.none; state = ClientState.PeerCreated;
		offline = false; current = offlineRoom = null; viewCount = roomCount = 0;
		autoJoinLobby = true;
		player = new PhotonPlayer(true, -1, string.Empty);
		ExitGames.Client.Photon.Chat.ChatClient.ResetServer();
	}

	// ---- helpers ----
	// SetCustomProperties: merge, a null value removes the key
	internal static void Merge(Hashtable into, Hashtable props)
	{
		if (props == null) return;
		foreach (KeyValuePair<object, object> kv in props.ToArray())
			if (kv.Value == null) into.Remove(kv.Key); else into[kv.Key] = kv.Value;
	}
	static void Later(Action a) { int g = gen; EngineHost.Post(() => { if (g == gen) a(); }); }
	// a PUN callback, delivered at the start of the next frame to every live MonoBehaviour that declares it
	internal static void Raise(string name, params object[] args) { Later(() => RaiseNow(name, args)); }
	static void RaiseNow(string name, params object[] args)
	{
		foreach (GameObject go in EngineHost.AllObjects())
		{
			if (!go.activeInHierarchy) continue;
			foreach (UnityEngine.MonoBehaviour mb in go.GetComponents<UnityEngine.MonoBehaviour>())
			{
				MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
				if (m == null || mb == null) continue;
				try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
	static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
	static MethodInfo FindMethod(Type type, string name, int argc)
	{
		string key = type.AssemblyQualifiedName + "/" + name + "/" + argc;
		MethodInfo found;
		if (methods.TryGetValue(key, out found)) return found;
		for (Type t = type; found == null && t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
			found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
				m => m.Name == name && (m.GetParameters().Length == 0 || m.GetParameters().Length == argc));
		return methods[key] = found;
	}
}
