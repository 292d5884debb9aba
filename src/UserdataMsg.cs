/*
 * Network message that wraps a Userdata for login and register requests and replies. The
 * parameterless constructor lets ReadMessage create an instance before Deserialize replaces its
 * Userdata, and serialization uses the _WriteUserdata_None and _ReadUserdata_None helpers.
 */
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

    public override void Serialize(NetworkWriter writer)
    {
        Unity.GeneratedNetworkCode._WriteUserdata_None(writer, userdata);
    }

    public override void Deserialize(NetworkReader reader)
    {
        userdata = Unity.GeneratedNetworkCode._ReadUserdata_None(reader);
    }
}
