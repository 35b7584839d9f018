/*
 * Parses message 112: a two-byte id and size, then two four-byte values at offsets 4 and 8 stored
 * in the turn fields, read in host byte order by BitConverter, with no check that the buffer holds
 * index plus 12 bytes.
 */
using System;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public class PacketGameOtherOut : PacketHeader
{
    public int otherLastReadyTurn;
    public int otherLastCommandTurn;

    public PacketGameOtherOut()
        : base()
    {
        this.packet_id = 112;
    }

    public void Deserialize(byte[] buffer, int index)
    {
        this.packet_id = (ushort)BitConverter.ToInt16(buffer, index);
        this.packet_size = (ushort)BitConverter.ToInt16(buffer, 2 + index);
        this.otherLastReadyTurn = (ushort)BitConverter.ToInt32(buffer, 4 + index);
        this.otherLastCommandTurn = (ushort)BitConverter.ToInt32(buffer, 8 + index);
    }
};
