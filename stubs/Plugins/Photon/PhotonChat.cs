// Stand-in for Photon Chat (ExitGames.Client.Photon.Chat): the chat cloud is a game's server; this is a plain single-client stand-in whose
// channels live in this process. Events reach the listener on the client's Service() calls; a published message reaches every subscriber here, the sender too.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon.Chat
{
	public enum ChatState { Uninitialized, ConnectingToFrontEnd, ConnectedToFrontEnd, Disconnected }

	public class AuthenticationValues
	{
		public string UserId { get; set; }
		public AuthenticationValues(string userId) { UserId = userId; }
	}

	public interface IChatClientListener
	{
		void DebugReturn(DebugLevel level, string message);
		void OnDisconnected();
		void OnConnected();
		void OnChatStateChange(ChatState state);
		void OnGetMessages(string channelName, string[] senders, object[] messages);
		void OnPrivateMessage(string sender, object message, string channelName);
		void OnSubscribed(string[] channels, bool[] results);
		void OnUnsubscribed(string[] channels);
		void OnStatusUpdate(string user, int status, bool gotMessage, object message);
	}

	public class ChatClient
	{
		static readonly Dictionary<string, List<ChatClient>> channels = new Dictionary<string, List<ChatClient>>();
		readonly IChatClientListener listener;
		readonly Queue<Action> events = new Queue<Action>();

		public ChatState State { get; private set; }
		public string UserId { get; private set; }
		public bool CanChat { get { return State == ChatState.ConnectedToFrontEnd; } }

		public ChatClient(IChatClientListener listener, ConnectionProtocol protocol = ConnectionProtocol.Udp) { this.listener = listener; }

		public bool Connect(string appId, string appVersion, AuthenticationValues authValues)
		{
			UserId = authValues != null ? authValues.UserId : null;
			State = ChatState.ConnectingToFrontEnd;
			events.Enqueue(() => { State = ChatState.ConnectedToFrontEnd; listener.OnChatStateChange(State); listener.OnConnected(); });
			return true;
		}
		// delivers the events queued so far
		public void Service() { for (int n = events.Count; n > 0 && events.Count > 0; n--) events.Dequeue()(); }

		public bool Subscribe(string[] channelNames)
		{
			if (!Ready("Subscribe") || channelNames == null) return false;
			foreach (string c in channelNames)
			{
				List<ChatClient> l;
				if (!channels.TryGetValue(c, out l)) channels[c] = l = new List<ChatClient>();
				if (!l.Contains(this)) l.Add(this);
			}
			events.Enqueue(() => listener.OnSubscribed(channelNames, Array.ConvertAll(channelNames, c => true)));
			return true;
		}
		public bool PublishMessage(string channelName, object message)
		{
			if (!Ready("PublishMessage")) return false;
			if (string.IsNullOrEmpty(channelName) || message == null) { listener.DebugReturn(DebugLevel.WARNING, "PublishMessage parameters must be non-null and not empty."); return false; }
			Deliver(channelName, UserId, message);
			return true;
		}
		public void Disconnect()
		{
			if (State == ChatState.Uninitialized || State == ChatState.Disconnected) return;
			foreach (List<ChatClient> l in channels.Values) l.Remove(this);
			events.Clear();
			State = ChatState.Disconnected;
			events.Enqueue(() => { listener.OnChatStateChange(State); listener.OnDisconnected(); });
		}

		bool Ready(string what)
		{
			if (CanChat) return true;
			listener.DebugReturn(DebugLevel.ERROR, what + " called while not connected to front end server.");
			return false;
		}
		static void Deliver(string channelName, string sender, object message)
		{
			List<ChatClient> l;
			if (!channels.TryGetValue(channelName, out l)) return;
			foreach (ChatClient c in l.ToArray()) c.events.Enqueue(() => c.listener.OnGetMessages(channelName, new[] { sender }, new[] { message }));
		}

		// ---- host/test API ----
		// a message that another client published to a channel
		public static void SeedMessage(string channelName, string sender, object message) { Deliver(channelName, sender, message); }
		internal static void ResetServer() { channels.Clear(); }
	}
}
