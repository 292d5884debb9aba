/*
 * Runs a UNet server that logs events to a UI Text and answers client login and register messages
 * through AuthentificationController. Start registers the message handlers and then listens.
 * Update sends a refresh broadcast to every client roughly every ten seconds. Replies go only to
 * the connection that sent the request.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class NetworkServerManager : MonoBehaviour
{
    private float time = 0;
    public Text logText;

    private void StartServer()
    {
        // Handlers are registered before Listen so no message can arrive without a handler.
        NetworkServer.RegisterHandler(ConstMessages.MSGTYPE_REFRESHCONNECTION, OnRefreshConnection);
        NetworkServer.RegisterHandler(ConstMessages.MSGTYPE_USERDATA_LOGIN, OnReceiveUserDataLogin);
        NetworkServer.RegisterHandler(ConstMessages.MSGTYPE_USERDATA_REGISTER, OnReceiveUserDataRegister);
        NetworkServer.RegisterHandler(ConstMessages.MSGTYPE_USERDATA_SEARCHGAME, OnReceiveUserDataSearchGame);

        ConnectionConfig config = new ConnectionConfig();
        // Channels get indices in the order they are added: 0 is reliable sequenced and 1 is
        // unreliable sequenced.
        config.AddChannel(QosType.ReliableSequenced);
        config.AddChannel(QosType.UnreliableSequenced);
        config.PacketSize = 1470;
        // The second argument caps the number of simultaneous connections at 10.
        NetworkServer.Configure(config, 10);
        NetworkServer.Listen(7070);

        WriteLog("Server started.");
    }

    private void WriteLog(string text)
    {
        text = "[" + System.DateTime.Now + "] " + text + "\n";
        // New lines are put in front of the old text, so the newest entry appears at the top.
        logText.text = text + logText.text;
    }

    private void Start()
    {
        StartServer();
    }

    private void Update()
    {
        time += Time.deltaTime;
        // The timer resets to 0 instead of subtracting 10, so any overshoot is dropped and the
        // interval drifts slightly longer.
        if (time > 10)
        {
            SendConnectionRefreshToClients();
            time = 0;
        }
    }

    public void OnRefreshConnection(NetworkMessage netMsg)
    {

    }

    public void OnReceiveUserDataLogin(NetworkMessage netMsg)
    {
        UserdataMsg newUserdata = netMsg.ReadMessage<UserdataMsg>();
        WriteLog("Received login attempt from user " + newUserdata.userdata.username + ".");
        Userdata refUserdata;
        if (AuthentificationController.Login(newUserdata.userdata.username, newUserdata.userdata.password, out refUserdata))
        {
            // The received message object is reused as the reply, with its Userdata replaced by
            // the record loaded from disk.
            newUserdata.userdata = refUserdata;
            NetworkServer.SendToClient(netMsg.conn.connectionId, ConstMessages.MSGTYPE_USERDATA_LOGIN_SUCCESS, newUserdata);
        }
        else
        {       
            // On failure the client's own data is sent back unchanged.
            NetworkServer.SendToClient(netMsg.conn.connectionId, ConstMessages.MSGTYPE_USERDATA_LOGIN_FAILED, newUserdata);
        }

    }

    public void OnReceiveUserDataRegister(NetworkMessage netMsg)
    {
        UserdataMsg newUserdata = netMsg.ReadMessage<UserdataMsg>();
        WriteLog("Received register attempt from user " + newUserdata.userdata.username + ".");
        Userdata refUserdata;
        if (AuthentificationController.Register(newUserdata.userdata.username, newUserdata.userdata.password, out refUserdata))
        {
            // refUserdata comes from Register, whose password field now holds the hash string.
            newUserdata.userdata = refUserdata;
            NetworkServer.SendToClient(netMsg.conn.connectionId, ConstMessages.MSGTYPE_USERDATA_REGISTER_SUCCESS,newUserdata);
        }
        else
        {
            NetworkServer.SendToClient(netMsg.conn.connectionId, ConstMessages.MSGTYPE_USERDATA_REGISTER_FAILED, newUserdata);
        }
    }

    public void OnReceiveUserDataSearchGame(NetworkMessage netMsg)
    {

    }

    public void SendConnectionRefreshToClients()
    {
        WriteLog("Send request for refreshing the connection to all clients.");

        RefConMsg refConMsg = new RefConMsg();
        // -1 is sent as the client id for this broadcast.
        refConMsg.clientId = -1;
        NetworkServer.SendToAll(ConstMessages.MSGTYPE_REFRESHCONNECTION, refConMsg);
    }
}
