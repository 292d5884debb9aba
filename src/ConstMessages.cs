/*
 * Numbers eight custom network message types consecutively just above MsgType.Highest, the last id
 * reserved by Unity's networking, so they don't collide with built-in types.
 */
using UnityEngine.Networking;

public static class ConstMessages
{
    public const short MSGTYPE_REFRESHCONNECTION = MsgType.Highest + 1;
    public const short MSGTYPE_USERDATA_LOGIN = MsgType.Highest + 2;
    public const short MSGTYPE_USERDATA_LOGIN_SUCCESS = MsgType.Highest + 3;
    public const short MSGTYPE_USERDATA_LOGIN_FAILED = MsgType.Highest + 4;
    public const short MSGTYPE_USERDATA_REGISTER = MsgType.Highest + 5;
    public const short MSGTYPE_USERDATA_REGISTER_SUCCESS = MsgType.Highest + 6;
    public const short MSGTYPE_USERDATA_REGISTER_FAILED = MsgType.Highest + 7;
    public const short MSGTYPE_USERDATA_SEARCHGAME = MsgType.Highest + 8;
}
