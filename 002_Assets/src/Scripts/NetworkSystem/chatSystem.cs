/*
 * Runs an in-room text chat over Photon Chat. connectChat creates the client and connects it, and
 * OnConnected then subscribes to the shared channel. Update pumps the client every frame.
 * sendMessage filters and publishes the player's input, and OnGetMessages keeps the last seven
 * received entries in the body label.
 */
using UnityEngine;

public class chatSystem : MonoBehaviour, ExitGames.Client.Photon.Chat.IChatClientListener {
	public UILabel _uiInRoomChatBody;
	public UIInput _uiInRoomChatInput;
	public ExitGames.Client.Photon.Chat.ChatClient chatClient;
	/// <summary>
	/// Holds the seven most recent display entries, oldest first. Empty slots are null, which
	/// concatenation treats as empty, so unfilled slots show as blank lines.
	/// </summary>
	string[] _rMessages = new string[7];
	string[] _ngWords = new string[]{"死ね","殺す","kill","Kill","KILL","fuck","FUCK","Fuck","ゴミ","産廃","クソ","ポア","しねよ"};

	//---loop---
	void Update () {
		if (chatClient != null) {
			// Service must run each frame for traffic to flow and for callbacks such as
			// OnConnected and OnGetMessages to fire.
			chatClient.Service ();
		}
	}

	//---connect chat room---
	public void connectChat () {
		//---init client---
		chatClient = new ExitGames.Client.Photon.Chat.ChatClient (this, ExitGames.Client.Photon.ConnectionProtocol.Udp);
		// Connects with version "1.0" and the player's network name as the user ID. Subscribing
		// waits until OnConnected.
		chatClient.Connect (PhotonNetwork.PhotonServerSettings.ChatAppID, "1.0", new ExitGames.Client.Photon.Chat.AuthenticationValues (playerParameter._networkName));
	}

	//---send message---
	public void sendMessage () {
		if (chatClient != null) {
			// An empty input publishes nothing and leaves the field as it is.
			if (_uiInRoomChatInput.value == string.Empty) {
				return;
			}
			string _s = _uiInRoomChatInput.value;

			//---ng word check---
			bool _isNgWordsContain = false;
			for (int i = 0; i < _ngWords.Length; i++) {
				// A listed word found anywhere in the text replaces the whole message, not just
				// the word.
				if (_s.IndexOf (_ngWords [i]) >= 0) {
					_isNgWordsContain = true;
				}
			}

			if (_isNgWordsContain) {
				_s = "[Censored]";
			}

			// The sender's name goes into the body because OnGetMessages displays only message
			// bodies and ignores senders.
			_s = playerParameter._networkName + ": " + _s;
			chatClient.PublishMessage (commonVariables._channelName, _s);
			_uiInRoomChatInput.value = string.Empty;
		}
	}

	public void sendSystemMessage (string _mes) {
		// This is published as given, with no filter or name prefix. It needs connectChat to have
		// run first.
		chatClient.PublishMessage (commonVariables._channelName, _mes);
	}

	//---callback---
	public void OnGetMessages (string channelName, string[] senders, object[] messages) {
		// A batch is joined with no separator, so "A: hi" and "B: yo" become one entry, "A: hiB:
		// yo".
		string _allString = string.Empty;
		int _cnt = messages.Length;
		for (int i = 0; i < _cnt; i++) {
			_allString += messages [i];
		}

		// Shifts every entry one slot toward the front, dropping the oldest, so the newest always
		// lands in slot 6.
		for (int j = 0; j < 6; j++) {
			_rMessages [j] = _rMessages [j + 1];
		}
		_rMessages [6] = _allString;

		string _sendString = string.Empty;
		foreach (string _s in _rMessages) {
			_sendString += "\n" + _s;
		}

		// Removes the newline added before the first entry, leaving seven lines.
		_sendString = _sendString.Substring (1);

		_uiInRoomChatBody.text = _sendString;

	}

	//---disconnect---
	public void disconnectChat () {
		if (chatClient != null) {
			chatClient.Disconnect ();
		}
	}

	public void OnApplicationQuit () {
		if (chatClient != null) {
			chatClient.Disconnect ();
		}
	}
	//---OnDisable---

	public void OnDisable () {
		if (chatClient != null) {
			chatClient.Disconnect ();
		}
	}

	//---override chat event---

	public void OnSubscribed (string[] channels, bool[] results) {}
	public void OnStatusUpdate (string user, int status, bool gotMessage, object message) {}
	public void OnUnsubscribed(string[] channels) {}
	public void OnPrivateMessage (string sender, object message, string channelName) {}
	public void OnChatStateChange (ExitGames.Client.Photon.Chat.ChatState state) {}
	public void OnConnected () {
		// The subscription is made here because the client must be connected first.
		chatClient.Subscribe(new string[] { commonVariables._channelName });
		Debug.Log ("#CONNECTED CHAT");
	}
	public void OnDisconnected () {}
	public void DebugReturn (ExitGames.Client.Photon.DebugLevel level, string message) {
		if (level == ExitGames.Client.Photon.DebugLevel.ERROR) {
			Debug.LogError (message);
		} else if (level == ExitGames.Client.Photon.DebugLevel.WARNING) {
			Debug.LogWarning (message);
		} else {
			Debug.Log (message);
		}
	}
}
