/*
 * Serializes Userdata for Unity networking as the username, then the password, then gamesPlayed as
 * a packed unsigned integer. _ReadUserdata_None must read the fields back in the same order.
 */
using UnityEngine.Networking;

namespace Unity
{
    public class GeneratedNetworkCode
    {
        public static void _WriteUserdata_None(NetworkWriter writer, Userdata value)
        {
            writer.Write(value.username);
            writer.Write(value.password);
            // A negative count becomes a large uint here and turns back into the same int when
            // read with the unchecked cast.
            writer.WritePackedUInt32((uint)value.gamesPlayed);
        }

        public static Userdata _ReadUserdata_None(NetworkReader reader)
        {
            return new Userdata
            {
                username = reader.ReadString(),
                password = reader.ReadString(),
                gamesPlayed = (int)reader.ReadPackedUInt32()
            };
        }
    }
}
