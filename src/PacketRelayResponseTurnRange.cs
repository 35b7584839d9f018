/*
 * Builds and parses message 125, which returns a span of turns with their command bytes: start,
 * end and a four-byte length after the header, then that many bytes of command data. Serialize
 * fills the caller's array through a fixed-size MemoryStream, and Deserialize exposes the command
 * bytes as a stream over the received buffer.
 */
using System;

using System.Text;
using System.Runtime.InteropServices;

using System.IO;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public class PacketRelayResponseTurnRange : PacketHeader
{
    public int nStartIndex;	// turn
    public int nEndIndex;	// turn

    public int nCommandDataLength = 0;
    /// <summary>
    /// Must be non-null when nCommandDataLength is positive in Serialize; the length prefix comes
    /// from nCommandDataLength but the written bytes come from the whole stream, so the two must
    /// match.
    /// </summary>
    public MemoryStream commandStream = null;

    public PacketRelayResponseTurnRange()
        : base()
    {
        this.packet_id = 125;
    }

    public void Serialize(byte[] buffer)
    {
        System.IO.MemoryStream packetBuf = null;
        packetBuf = new System.IO.MemoryStream(buffer);

        this.packet_size = 0;
        this.packet_size += (ushort)BitConverter.GetBytes(packet_id).Length;
        this.packet_size += (ushort)BitConverter.GetBytes(packet_size).Length;
        this.packet_size += (ushort)BitConverter.GetBytes(nStartIndex).Length;
        this.packet_size += (ushort)BitConverter.GetBytes(nEndIndex).Length;
        // With two-byte header fields and 10 command bytes, packet_size is 2 + 2 + 4 + 4 + 4 + 10
        // = 26.
        this.packet_size += (ushort)BitConverter.GetBytes(nCommandDataLength).Length;
        if (nCommandDataLength > 0)
        {
            this.packet_size += (ushort)commandStream.ToArray().Length;
        }

        packetBuf.Write(BitConverter.GetBytes(packet_id), 0, BitConverter.GetBytes(packet_id).Length);
        packetBuf.Write(BitConverter.GetBytes(packet_size), 0, BitConverter.GetBytes(packet_size).Length);

        packetBuf.Write(BitConverter.GetBytes(nStartIndex), 0, BitConverter.GetBytes(nStartIndex).Length);
        packetBuf.Write(BitConverter.GetBytes(nEndIndex), 0, BitConverter.GetBytes(nEndIndex).Length);
        packetBuf.Write(BitConverter.GetBytes(nCommandDataLength), 0, BitConverter.GetBytes(nCommandDataLength).Length);
        if (nCommandDataLength > 0)
        {
            packetBuf.Write(commandStream.ToArray(), 0, commandStream.ToArray().Length);
        }

        packetBuf.Close();
    }

    public void Deserialize(byte[] buffer, int index)
    {
        this.packet_id = (ushort)BitConverter.ToInt16(buffer, index);
        this.packet_size = (ushort)BitConverter.ToInt16(buffer, 2 + index);
        this.nStartIndex = BitConverter.ToInt32(buffer, 4 + index);	// turn
        this.nEndIndex = BitConverter.ToInt32(buffer, 8 + index); 	// turn
        this.nCommandDataLength = BitConverter.ToInt32(buffer, 12 + index);	// length

        // Zero or negative lengths skip this block and leave commandStream from any earlier call;
        // a length that overruns buffer is reset to zero with a null stream.
        if (nCommandDataLength > 0)
        {
            if (FitsInBuffer(buffer, 16 + index, nCommandDataLength))
            {
                this.commandStream = new MemoryStream(buffer, 16 + index, nCommandDataLength);
            }
            else
            {
                this.nCommandDataLength = 0;
                this.commandStream = null;
            }
        }
    }

    private static bool FitsInBuffer(byte[] buffer, int offset, int count)
    {
        return count >= 0 && offset >= 0 && offset <= buffer.Length && count <= buffer.Length - offset;
    }
};
