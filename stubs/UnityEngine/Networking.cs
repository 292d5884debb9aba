// Stand-in for Unity's old networking (UnityEngine.Networking, not rebuilt), over real TCP.
// A message is its length, its type and its writer's bytes; handlers run inside the frame loop.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UnityEngine.Networking
{
    public delegate void NetworkMessageDelegate(NetworkMessage netMsg);

    public class MsgType
    {
        public const short Connect = 32;
        public const short Highest = 47;
    }

    public enum QosType
    {
        ReliableSequenced,
        UnreliableSequenced
    }

    public class ConnectionConfig
    {
        public ushort PacketSize = 1440;
        private readonly List<QosType> channels = new List<QosType>();

        /// <summary>
        /// Channels are only counted here, and every message goes down one TCP stream, so an
        /// UnreliableSequenced channel still arrives reliably and in order, unlike Unity, where
        /// such a channel may drop messages.
        /// </summary>
        public byte AddChannel(QosType value)
        {
            channels.Add(value);
            return (byte)(channels.Count - 1);
        }
    }

    public class MessageBase
    {
        public virtual void Serialize(NetworkWriter writer)
        {
        }

        public virtual void Deserialize(NetworkReader reader)
        {
        }
    }

    public class NetworkWriter
    {
        private readonly MemoryStream stream = new MemoryStream();

        /// <summary>
        /// This writes seven bits per byte, with the high bit set on all but the last byte. Unity's
        /// own packing keeps values up to 240 in one byte, so bytes from this writer don't match
        /// Unity's.
        /// </summary>
        public void WritePackedUInt32(uint value)
        {
            while (value >= 0x80)
            {
                stream.WriteByte((byte)(value | 0x80));
                value >>= 7;
            }
            stream.WriteByte((byte)value);
        }

        public void Write(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            WritePackedUInt32((uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }

        public byte[] ToArray()
        {
            return stream.ToArray();
        }
    }

    public class NetworkReader
    {
        private readonly byte[] buffer;
        private int position;

        public NetworkReader(byte[] buffer)
        {
            this.buffer = buffer;
        }

        public uint ReadPackedUInt32()
        {
            uint value = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte b = buffer[position++];
                value |= (uint)(b & 0x7f) << shift;
                if (b < 0x80)
                {
                    return value;
                }
            }
        }

        public string ReadString()
        {
            int length = (int)ReadPackedUInt32();
            string value = Encoding.UTF8.GetString(buffer, position, length);
            position += length;
            return value;
        }
    }

    public class NetworkConnection
    {
        public int connectionId;
        private readonly NetworkStream stream;

        internal NetworkConnection(int connectionId, TcpClient client)
        {
            this.connectionId = connectionId;
            stream = client.GetStream();
        }

        internal bool Send(short msgType, MessageBase msg)
        {
            NetworkWriter writer = new NetworkWriter();
            msg.Serialize(writer);
            byte[] payload = writer.ToArray();
            byte[] frame = new byte[4 + payload.Length];
            BitConverter.TryWriteBytes(frame.AsSpan(0, 2), (ushort)(payload.Length + 2));
            BitConverter.TryWriteBytes(frame.AsSpan(2, 2), msgType);
            payload.CopyTo(frame, 4);
            try
            {
                stream.Write(frame, 0, frame.Length);
                return true;
            }
            catch (IOException e)
            {
                Debug.LogError("Send failed: " + e.Message);
                return false;
            }
        }

        /// <summary>Reads messages on a socket thread and hands each to the frame loop.</summary>
        internal void Receive(Dictionary<short, NetworkMessageDelegate> handlers, Action closed)
        {
            Dispatch(handlers, MsgType.Connect, new byte[0]);
            new Thread(() =>
            {
                byte[] header = new byte[2];
                try
                {
                    while (true)
                    {
                        stream.ReadExactly(header);
                        byte[] body = new byte[BitConverter.ToUInt16(header)];
                        stream.ReadExactly(body);
                        Dispatch(handlers, BitConverter.ToInt16(body), body[2..]);
                    }
                }
                catch (Exception e) when (e is IOException || e is EndOfStreamException || e is ObjectDisposedException)
                {
                    // A closed socket only drops the connection from the server's table, and no
                    // Disconnect message reaches any handler, unlike Unity, which calls the
                    // MsgType.Disconnect handler.
                    closed?.Invoke();
                }
            }) { IsBackground = true }.Start();
        }

        private void Dispatch(Dictionary<short, NetworkMessageDelegate> handlers, short msgType, byte[] payload)
        {
            Engine.mainThread.Enqueue(() =>
            {
                if (handlers.TryGetValue(msgType, out NetworkMessageDelegate handler))
                {
                    handler(new NetworkMessage { msgType = msgType, conn = this, reader = new NetworkReader(payload) });
                }
            });
        }
    }

    public class NetworkMessage
    {
        public short msgType;
        public NetworkConnection conn;
        public NetworkReader reader;

        public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new()
        {
            TMsg msg = new TMsg();
            msg.Deserialize(reader);
            return msg;
        }
    }

    public static class NetworkServer
    {
        private static readonly Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();
        private static readonly ConcurrentDictionary<int, NetworkConnection> connections = new ConcurrentDictionary<int, NetworkConnection>();
        private static int lastConnectionId;

        public static void RegisterHandler(short msgType, NetworkMessageDelegate handler)
        {
            handlers[msgType] = handler;
        }

        /// <summary>
        /// This ignores the config and the connection limit and returns true, unlike Unity, which
        /// applies both to the host it sets up; here any number of clients may connect.
        /// </summary>
        public static bool Configure(ConnectionConfig config, int maxConnections)
        {
            return true;
        }

        public static bool Listen(int serverPort)
        {
            TcpListener listener = new TcpListener(IPAddress.Any, serverPort);
            try
            {
                listener.Start();
            }
            catch (SocketException e)
            {
                Debug.LogError("Listen failed: " + e.Message);
                return false;
            }
            new Thread(() =>
            {
                while (true)
                {
                    NetworkConnection conn = new NetworkConnection(Interlocked.Increment(ref lastConnectionId), listener.AcceptTcpClient());
                    connections[conn.connectionId] = conn;
                    conn.Receive(handlers, () => connections.TryRemove(conn.connectionId, out _));
                }
            }) { IsBackground = true }.Start();
            return true;
        }

        public static bool SendToClient(int connectionId, short msgType, MessageBase msg)
        {
            return connections.TryGetValue(connectionId, out NetworkConnection conn) && conn.Send(msgType, msg);
        }

        public static bool SendToAll(short msgType, MessageBase msg)
        {
            bool result = true;
            foreach (NetworkConnection conn in connections.Values)
            {
                result &= conn.Send(msgType, msg);
            }
            return result;
        }
    }

    public class NetworkClient
    {
        private readonly Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();
        private NetworkConnection connection;

        public void RegisterHandler(short msgType, NetworkMessageDelegate handler)
        {
            handlers[msgType] = handler;
        }

        public bool Configure(ConnectionConfig config, int maxConnections)
        {
            return true;
        }

        public void Connect(string serverIp, int serverPort)
        {
            new Thread(() =>
            {
                try
                {
                    TcpClient client = new TcpClient();
                    client.Connect(serverIp, serverPort);
                    connection = new NetworkConnection(0, client);
                    connection.Receive(handlers, null);
                }
                catch (SocketException e)
                {
                    Engine.mainThread.Enqueue(() => Debug.LogError("Connect failed: " + e.Message));
                }
            }) { IsBackground = true }.Start();
        }

        public bool Send(short msgType, MessageBase msg)
        {
            return connection != null && connection.Send(msgType, msg);
        }
    }
}
