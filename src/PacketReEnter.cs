/*
 * Builds message 118, which carries a session id, and parses message 119, which returns four
 * four-byte turn values. Serialize fills a caller-supplied array through a fixed-size
 * MemoryStream, so the array must hold the header plus the id's UTF-8 bytes or the write throws;
 * PacketReEnter.Deserialize reads only the header.
 */
using System;

using System.IO;
using System.Text;
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public class PacketReEnter : PacketHeader
{
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 48)]
    public string sessionid;

    public PacketReEnter()
        : base()
    {
        this.packet_id = 118;
    }

    public void Serialize(byte[] buffer)
    {
        System.IO.MemoryStream packetBuf = null;
        packetBuf = new System.IO.MemoryStream(buffer);

        // Only widths are summed after clearing packet_size, so the header value equals every byte
        // written below; it is complete before the first write because the header carries it.
        this.packet_size = 0;
        this.packet_size += (ushort)BitConverter.GetBytes(this.packet_id).Length;
        this.packet_size += (ushort)BitConverter.GetBytes(this.packet_size).Length;

        // The session id is sent with no length prefix or padding, so its length is packet_size
        // minus the header bytes; a null sessionid makes the UTF-8 encoder throw.
        this.packet_size += (ushort)System.Text.Encoding.UTF8.GetBytes(this.sessionid).Length;

        packetBuf.Write(BitConverter.GetBytes(this.packet_id), 0, BitConverter.GetBytes(this.packet_id).Length);
        packetBuf.Write(BitConverter.GetBytes(this.packet_size), 0, BitConverter.GetBytes(this.packet_size).Length);
        packetBuf.Write(System.Text.Encoding.UTF8.GetBytes(this.sessionid), 0, System.Text.Encoding.UTF8.GetBytes(this.sessionid).Length);

        packetBuf.Close();
    }

    public void Deserialize(byte[] buffer, int index)
    {
        this.packet_id = (ushort)BitConverter.ToInt16(buffer, index);
        this.packet_size = (ushort)BitConverter.ToInt16(buffer, 2 + index);
    }
};
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public class PacketReEnterOK : PacketHeader
{
    public int myLastRelayTurn;
    public int myLastCommandTurn;
    public int otherLastRelayTurn;
    public int otherLastCommandTurn;

    public PacketReEnterOK()
        : base()
    {
        this.packet_id = 119;
    }

    public void Deserialize(byte[] buffer, int index)
    {
        this.packet_id = (ushort)BitConverter.ToInt16(buffer, index);
        this.packet_size = (ushort)BitConverter.ToInt16(buffer, 2 + index);
        // Four integers at offsets 4, 8, 12 and 16 are read unchecked, so buffer needs at least
        // index plus 20 bytes.
        this.myLastRelayTurn = BitConverter.ToInt32(buffer, 4 + index);
        this.myLastCommandTurn = BitConverter.ToInt32(buffer, 8 + index);
        this.otherLastRelayTurn = BitConverter.ToInt32(buffer, 12 + index);
        this.otherLastCommandTurn = BitConverter.ToInt32(buffer, 16 + index);
    }
};
