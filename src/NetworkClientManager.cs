using UnityEngine;
using UnityEngine.Networking;


public class NetworkClientManager : MonoBehaviour
{

    NetworkClient client;

    public MultiplayerLobbyController lobbyController;
    public string serverAddress = "10.0.0.16";

    private void StartClient()
    {
        ConnectionConfig config = new ConnectionConfig();
        // Channels are indexed in the order they are added: 0 is reliable sequenced and 1 is
        // unreliable sequenced.
        config.AddChannel(QosType.ReliableSequenced);
        config.AddChannel(QosType.UnreliableSequenced);
        config.PacketSize = 1470;

        client = new NetworkClient();
        // Handlers are registered before Connect so that the connect message and the first server
        // messages are not missed.
        client.RegisterHandler(MsgType.Connect, OnConnected);                                                                       //Client connected to server
        client.RegisterHandler(ConstMessages.MSGTYPE_REFRESHCONNECTION, OnRefreshConnection);                                       //Client receive message to refresh connection
        client.RegisterHandler(ConstMessages.MSGTYPE_USERDATA_LOGIN_SUCCESS, OnReceiveLoginSuccess);                                //Client receive message that login was successful
        client.RegisterHandler(ConstMessages.MSGTYPE_USERDATA_LOGIN_FAILED, OnReceiveLoginFailed);                                  //Client receive message that login has failed
        client.RegisterHandler(ConstMessages.MSGTYPE_USERDATA_REGISTER_SUCCESS, OnReceiveRegisterSuccess);                          //Client receive message that register was successful
        client.RegisterHandler(ConstMessages.MSGTYPE_USERDATA_REGISTER_FAILED, OnReceiveRegisterFailed);                            //Client receive message that register has failed
        client.Configure(config, 10);
        client.Connect(serverAddress, 7070);

        Debug.Log("[Client] Client started!");
    }

    // Start is called before the first frame update
    void Start()
    {
        StartClient();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnConnected(NetworkMessage netMsg)                                                                   //On message: Client connected to server
    {
        Debug.Log("[Client] Connected to server");
    }

    /// <summary>
    /// The server expects this acknowledgement back on the same message type to keep the connection
    /// alive.
    /// </summary>
    public void OnRefreshConnection(NetworkMessage netMsg)                                                     //On message: Client receive message to refresh connection
    {
        Debug.Log("[Client] Received connectionrefresh from server. Sending back the acknowledge...");

        RefConMsg msg = new RefConMsg();
        msg.clientId = -1;
        client.Send(ConstMessages.MSGTYPE_REFRESHCONNECTION, msg);

    }

    public void OnReceiveLoginSuccess(NetworkMessage netMsg)                                                //On message: Client receive message that login was successful
    {
        Debug.Log("[Client] Received succeeded login from server");
        // The user data is read from the message body and handed to the lobby.
        lobbyController.Authenticate(netMsg.ReadMessage<UserdataMsg>().userdata);
        
    }

    public void OnReceiveLoginFailed(NetworkMessage netMsg)                                                  //On message: Client receive message that login has failed
    {
        Debug.Log("[Client] Received failed login from server");
        lobbyController.LoginFailed();
    }

    public void OnReceiveRegisterSuccess(NetworkMessage netMsg)                                             //On message: Client receive message that register was successful
    {
        Debug.Log("[Client] Received succeeded registration from server");
    }

    public void OnReceiveRegisterFailed(NetworkMessage netMsg)                                               //On message: Client receive message that register has failed
    {
        Debug.Log("[Client] Received failed registration from server");
    }

    public void Login(string username, string password) 
    {
        // Only the username is logged. The password goes only into the message.
        Debug.Log("[Client] Send login request to server: username: " + username);

        UserdataMsg msg = new UserdataMsg(username, password);
        client.Send(ConstMessages.MSGTYPE_USERDATA_LOGIN, msg);
    }

    public void Register(string username, string password)                                            //Client register request
    {
        Debug.Log("[Client] Send register request to server: username: " + username);

        UserdataMsg msg = new UserdataMsg(username, password);
        client.Send(ConstMessages.MSGTYPE_USERDATA_REGISTER, msg);
    }
}
