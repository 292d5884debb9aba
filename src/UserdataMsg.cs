using UnityEngine.Networking;

public class UserdataMsg : MessageBase
{
    public Userdata userdata;

    public UserdataMsg()
    {
        userdata = new Userdata();
    }

    public UserdataMsg(string username, string password)
    {
        this.userdata = new Userdata();
        this.userdata.username = username;
        this.userdata.password = password;
    }
}
