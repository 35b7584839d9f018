/*
 * Builds and parses message 124, which asks for a span of turns as two four-byte integers, start
 * then end, after the header. Serialize writes into the caller's array through a fixed-size
 * MemoryStream; Deserialize reads the same fields at offsets 4 and 8 with no range check.
 */
using System;

using System.IO;
using System.Text;
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public class PacketRelayRequestTurnRange : PacketHeader
{
    public int nStartIndex;	// turn
    public int nEndIndex;	// turn

    public PacketRelayRequestTurnRange()
        :
        base()
    {
        this.packet_id = 124;
    }

    public void Serialize(byte[] buffer)
    {
        System.IO.MemoryStream packetBuf = null;
        packetBuf = new System.IO.MemoryStream(buffer);

        // Only the widths are summed, so the size is independent of the values; with two-byte
        // header fields it is 2 + 2 + 4 + 4 = 12, and Deserialize needs index plus 12 bytes.
        this.packet_size = 0;
        this.packet_size += (ushort)BitConverter.GetBytes(this.packet_id).Length;
        this.packet_size += (ushort)BitConverter.GetBytes(this.packet_size).Length;
        this.packet_size += (ushort)BitConverter.GetBytes(nStartIndex).Length;
        this.packet_size += (ushort)BitConverter.GetBytes(nEndIndex).Length;

        packetBuf.Write(BitConverter.GetBytes(this.packet_id), 0, BitConverter.GetBytes(this.packet_id).Length);
        packetBuf.Write(BitConverter.GetBytes(this.packet_size), 0, BitConverter.GetBytes(this.packet_size).Length);
        packetBuf.Write(BitConverter.GetBytes(nStartIndex), 0, BitConverter.GetBytes(nStartIndex).Length);
        packetBuf.Write(BitConverter.GetBytes(nEndIndex), 0, BitConverter.GetBytes(nEndIndex).Length);

        packetBuf.Close();
    }

    public void Deserialize(byte[] buffer, int index)
    {
        this.packet_id = (ushort)BitConverter.ToInt16(buffer, index);
        this.packet_size = (ushort)BitConverter.ToInt16(buffer, 2 + index);
        this.nStartIndex = BitConverter.ToInt32(buffer, 4 + index);
        this.nEndIndex = BitConverter.ToInt32(buffer, 8 + index);
    }
};
