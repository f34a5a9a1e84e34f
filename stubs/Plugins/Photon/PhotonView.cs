// Stand-in for Photon PUN classic's PhotonView, Photon.MonoBehaviour / Photon.PunBehaviour, PhotonTransformView and PhotonAnimatorView:
// the Photon cloud is a game's server; this is a plain single-client stand-in. RPCs that this client would receive run here, by method name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour {}

	// PUN's callbacks as overridable methods (those the scripts override); PhotonNetwork calls them by name like the plain ones.
	public class PunBehaviour : MonoBehaviour
	{
		public virtual void OnConnectedToMaster() {}
		public virtual void OnCreatedRoom() {}
		public virtual void OnJoinedRoom() {}
		public virtual void OnLeftRoom() {}
		public virtual void OnMasterClientSwitched(PhotonPlayer newMasterClient) {}
		public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) {}
		public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) {}
	}
}

public class PhotonView : Photon.MonoBehaviour
{
	public int viewID;    // creator actor * 1000 + n; scene views (set by the scene) are below 1000
	public int ownerId;   // 0: a scene object (owned by the master client)
	public List<Component> ObservedComponents = new List<Component>();

	public int CreatorActorNr { get { return viewID / PhotonNetwork.MAX_VIEW_IDS; } }
	public bool isSceneView { get { return CreatorActorNr == 0; } }
	public PhotonPlayer owner { get { return PhotonPlayer.Find(ownerId); } }
	public bool isMine { get { return (ownerId != 0 && ownerId == PhotonNetwork.player.ID) || (owner == null && PhotonNetwork.isMasterClient); } }

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (!CanSend(methodName)) return;
		if (target == PhotonTargets.Others) return;   // other clients are not on this machine
		if (target == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient) return;
		Execute(methodName, parameters);
	}
	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		if (!CanSend(methodName)) return;
		if (targetPlayer == null) { Debug.LogError("RPC can't be sent to target PhotonPlayer being null! Did not send \"" + methodName + "\" call. Fix and try again."); return; }
		if (targetPlayer == PhotonNetwork.player) Execute(methodName, parameters);
	}
	static bool CanSend(string methodName)
	{
		if (PhotonNetwork.connected) return true;
		Debug.LogError("Cannot send messages when not connected. Either connect to Photon OR use offline mode! (RPC \"" + methodName + "\")");
		return false;
	}

	// runs the RPC on every MonoBehaviour of this GameObject that has the method; the PhotonMessageInfo goes last when declared
	void Execute(string methodName, object[] parameters)
	{
		object[] args = parameters ?? new object[0];
		var info = new PhotonMessageInfo(PhotonNetwork.player);
		bool found = false;
		foreach (UnityEngine.MonoBehaviour mb in GetComponents<UnityEngine.MonoBehaviour>())
			foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (m.Name != methodName) continue;
				ParameterInfo[] ps = m.GetParameters();
				object[] a = args;
				if (ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(PhotonMessageInfo)) { a = new object[ps.Length]; args.CopyTo(a, 0); a[args.Length] = info; }
				else if (ps.Length != args.Length) continue;
				found = true;
				try { m.Invoke(mb, a); }
				catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
				break;
			}
		if (!found) Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC](C#) or @PunRPC(JS) property! Args: " + string.Join(", ", Array.ConvertAll(args, x => x == null ? "null" : x.GetType().Name)));
	}
}

public class PhotonTransformView : UnityEngine.MonoBehaviour
{
	public void SetSynchronizedValues(Vector3 speed, float turnSpeed) {}
}

public class PhotonAnimatorView : UnityEngine.MonoBehaviour {}
