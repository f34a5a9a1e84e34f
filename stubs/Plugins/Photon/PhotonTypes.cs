// Stand-in for Photon PUN classic's data types (PhotonPlayer, Room, RoomInfo, RoomOptions, PhotonStream, ...): the Photon cloud is a game's server; this is a plain single-client stand-in.
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public enum CloudRegionCode { eu = 0, us = 1, asia = 2, jp = 3, none = 4 }
public enum ClientState { PeerCreated, ConnectingToMasterserver, ConnectedToMaster, JoinedLobby, Joining, Joined, Leaving, Disconnected }
public enum PhotonTargets { All, Others, MasterClient }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute {}

public class ServerSettings
{
	public string ChatAppID = string.Empty;
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}

public class RoomOptions
{
	public bool IsVisible = true;
	public byte MaxPlayers;
	public Hashtable CustomRoomProperties;
	public string[] CustomRoomPropertiesForLobby = new string[0];
}

public class PhotonPlayer
{
	public int ID { get; internal set; }
	public bool IsLocal { get; private set; }
	public string NickName { get; set; }
	public string UserId { get; set; }
	public Hashtable CustomProperties { get; internal set; }
	public PhotonPlayer(bool isLocal, int actorID, string name) { IsLocal = isLocal; ID = actorID; NickName = name; CustomProperties = new Hashtable(); }

	public bool IsMasterClient
	{
		get { Room r = PhotonNetwork.room; return PhotonNetwork.offlineMode ? IsLocal : r != null && r.masterId == ID && r.players.Contains(this); }
	}
	public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false) { PhotonNetwork.Merge(CustomProperties, propertiesToSet); }
	public static PhotonPlayer Find(int id)
	{
		Room r = PhotonNetwork.room;
		if (r == null) return id != 0 && id == PhotonNetwork.player.ID ? PhotonNetwork.player : null;
		return r.players.Find(p => p.ID == id);
	}
}

public class RoomInfo
{
	internal int playerCount;
	public string Name { get; internal set; }
	public bool IsOpen { get; protected set; }
	public bool IsVisible { get; protected set; }
	public int MaxPlayers { get; protected set; }
	public int PlayerCount { get { return this is Room r ? r.players.Count : playerCount; } }
	public Hashtable CustomProperties { get; internal set; }
	internal RoomInfo(string name) { Name = name; IsOpen = true; IsVisible = true; CustomProperties = new Hashtable(); }
	internal RoomInfo(Room r, Hashtable props) : this(r.Name) { IsOpen = r.IsOpen; IsVisible = r.IsVisible; MaxPlayers = r.MaxPlayers; playerCount = r.PlayerCount; CustomProperties = props; }
}

// A room on the stand-in's server (PhotonNetwork.room is the joined one).
public class Room : RoomInfo
{
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal int masterId, lastActor;
	internal string[] lobbyKeys;
	internal Room(string name) : base(name) {}
	public new bool IsOpen { get { return base.IsOpen; } set { base.IsOpen = value; } }
	public new bool IsVisible { get { return base.IsVisible; } set { base.IsVisible = value; } }
	public new int MaxPlayers { get { return base.MaxPlayers; } set { base.MaxPlayers = value; } }
	internal void Add(PhotonPlayer p)
	{
		p.ID = ++lastActor;
		if (players.Count == 0) masterId = p.ID;
		players.Add(p);
	}
}

public struct PhotonMessageInfo
{
	public readonly PhotonPlayer sender;
	public PhotonMessageInfo(PhotonPlayer player) { sender = player; }
}

// OnPhotonSerializeView's stream: views are serialized for other clients, which are not on this machine, so none is made.
public class PhotonStream
{
	PhotonStream() { }
	public bool isWriting { get { return false; } }
	public void SendNext(object obj) { }
	public object ReceiveNext() { return null; }
}
