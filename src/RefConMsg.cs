/*
 * Network message carrying a single client id.
 */
using UnityEngine.Networking;

public class RefConMsg : MessageBase
{
    public int clientId;

    public RefConMsg() { }

    public override void Serialize(NetworkWriter writer)
    { 
        // The cast wraps negatives: -1 is written as 4294967295, and Deserialize casts it back to
        // -1.
        writer.WritePackedUInt32((uint)clientId);
    }

    public override void Deserialize(NetworkReader reader)
    { 
        clientId = (int)reader.ReadPackedUInt32();
    }
}
