/*
 * Detects stalled room members through a once-per-second heartbeat kept in Photon player custom
 * properties. StartSync puts a private Sync component on a GameObject that survives scene loads.
 * Each frame that component writes the local whole-second Time.time to "syncTime" and, while in a
 * room, times how long each member's value stays unchanged. A member stuck past TIMEOUT_LIMIT
 * joins a static reject list. The master client then closes that member's connection, or a
 * non-master leaves the room if the stuck member is the master. EndSync clears the reject list and
 * destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class NetworkSync {

	private class Sync : MonoBehaviour {

		private Dictionary<int, int> syncDic;
		private Dictionary<int, float> timeDic;

		void Awake()
		{
			syncDic = new Dictionary<int, int>();
			timeDic = new Dictionary<int, float>();
		}

		void Update()
		{
			int sec = (int)Time.time;
			ExitGames.Client.Photon.Hashtable customProp = PhotonNetwork.player.CustomProperties;
			// Writing only when the second changes gives peers one update per second; the cast
			// expects "syncTime" to already hold an int.
			if((int)customProp["syncTime"] != sec)
			{
				customProp["syncTime"] = sec;
				PhotonNetwork.player.SetCustomProperties(customProp, null, false);
			}
			if(!PhotonNetwork.inRoom)
			{
				return;
			}
			int playerCount = PhotonNetwork.room.PlayerCount;
			for(int i = 0; i < playerCount; ++i)
			{
				int id = PhotonNetwork.playerList[i].ID;
				if(NetworkSync.IsRejectID(id))
				{
					continue;
				}
				int time = (int)PhotonNetwork.playerList[i].CustomProperties["syncTime"];
				if(!syncDic.ContainsKey(id))
				{
					syncDic.Add(id, time);
					timeDic.Add(id, 0.0f);
				}
				else if(syncDic[id] != time)
				{
					syncDic[id] = time;
					timeDic[id] = 0.0f;
				}
				else
				{
					// The timer restarts whenever the value moves, so with the 60 s limit a member
					// is flagged about a minute after its heartbeat stops, and rejected IDs are
					// skipped until EndSync clears them.
					timeDic[id] += Time.deltaTime;
					if(timeDic[id] > NetworkSync.TIMEOUT_LIMIT)
					{
						NetworkSync.AddRejectID(id);
						if(PhotonNetwork.isMasterClient)
						{
							Debug.LogError("Kick Player : " + PhotonNetwork.playerList[i].NickName);
							PhotonNetwork.CloseConnection(PhotonNetwork.playerList[i]);
						}
						else if(PhotonNetwork.playerList[i].IsMasterClient)
						{
							PhotonNetwork.LeaveRoom();
						}
					}
				}
			}
		}

		void OnPhotonPlayerDisconnected(PhotonPlayer player)
		{
			if (syncDic.ContainsKey(player.ID)) {
				syncDic.Remove(player.ID);
			}
			if (timeDic.ContainsKey(player.ID)) {
				timeDic.Remove(player.ID);
			}
		}

		void OnFailedToConnectToPhoton()
		{
			NetworkSync.EndSync();
		}
	}

	private const float TIMEOUT_LIMIT = 60.0f;
	private static GameObject syncGameObject;
	private static List<int> rejectID;

	static NetworkSync()
	{
		rejectID = new List<int>();
	}

	public static void StartSync()
	{
		Debug.Log("StartSync");
		if(syncGameObject != null)
		{
			EndSync();
		}
		syncGameObject = new GameObject("NetworkSync");
		syncGameObject.AddComponent<Sync>();
		GameObject.DontDestroyOnLoad(syncGameObject);
	}

	public static void EndSync()
	{
		Debug.Log("EndSync");
		ClearRejectID();
		if(syncGameObject != null)
		{
			GameObject.Destroy(syncGameObject);
		}
		syncGameObject = null;
	}

	public static void AddRejectID(int id)
	{
		if(!rejectID.Contains(id))
		{
			rejectID.Add(id);
		}
	}

	public static bool IsRejectID(int id)
	{
		return rejectID.Contains(id);
	}

	public static void ClearRejectID()
	{
		rejectID.Clear();
	}

}
