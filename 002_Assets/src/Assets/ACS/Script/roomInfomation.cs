/*
 * Acts as one lobby room entry. When _roomPassword is empty, intoRoom joins the room named
 * _roomName_serverside directly. Otherwise it gives that name and the room's password to lobbyMain
 * and opens its password window.
 */
using UnityEngine;

public class roomInfomation : Photon.PunBehaviour
{
	public UILabel _roomName;
	public UILabel _roomInfo;
	public GameObject _roomLock;
    public string _roomPassword;
    public string _roomName_serverside;

    public lobbyMain _lobbyMain;

    public void intoRoom()
    {
        if (this._roomPassword != string.Empty)
        {
            _lobbyMain._currentTargetRoomName = _roomName_serverside;
            _lobbyMain._currentPassword = _roomPassword;

            _lobbyMain._passwordInputWindow.SetActive(true);
        }
        else
        {
            PhotonNetwork.JoinRoom(_roomName_serverside);
        }
    }
}
