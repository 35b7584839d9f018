/*
 * Builds and parses message 121, whose body is a UTF-8 string behind a two-byte length prefix.
 * Serialize writes into the caller's array through a fixed-size MemoryStream, and Deserialize
 * falls back to an empty string when the prefix claims more bytes than the buffer holds.
 */
using UnityEngine;

using System;
using System.Text;
using System.Runtime.InteropServices;

using System.IO;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public class PacketRelayDataCheck : PacketHeader
{
    public string strDataTime;

    public PacketRelayDataCheck()
        : base()
    {
        this.packet_id = 121;
    }

    public void Serialize(byte[] buffer)
    {
        System.IO.MemoryStream packetBuf = null;
        packetBuf = new System.IO.MemoryStream(buffer);

        this.packet_size = 0;
        this.packet_size += (ushort)BitConverter.GetBytes(this.packet_id).Length;
        this.packet_size += (ushort)BitConverter.GetBytes(this.packet_size).Length;

        // Counts the two-byte length prefix written before the string; with the two-byte header
        // fields Deserialize assumes, the text "abc" gives 2 + 2 + 2 + 3 = 9.
        this.packet_size += sizeof(ushort);
        this.packet_size += (ushort)System.Text.Encoding.UTF8.GetBytes(this.strDataTime).Length;

        packetBuf.Write(BitConverter.GetBytes(this.packet_id), 0, BitConverter.GetBytes(this.packet_id).Length);
        packetBuf.Write(BitConverter.GetBytes(this.packet_size), 0, BitConverter.GetBytes(this.packet_size).Length);
        packetBuf.Write(BitConverter.GetBytes((ushort)System.Text.Encoding.UTF8.GetBytes(this.strDataTime).Length), 0, BitConverter.GetBytes((ushort)System.Text.Encoding.UTF8.GetBytes(this.strDataTime).Length).Length);
        packetBuf.Write(System.Text.Encoding.UTF8.GetBytes(this.strDataTime), 0, System.Text.Encoding.UTF8.GetBytes(this.strDataTime).Length);

        packetBuf.Close();
    }

    public void Deserialize(byte[] buffer, int index)
    {
        this.packet_id = (ushort)BitConverter.ToInt16(buffer, index);
        this.packet_size = (ushort)BitConverter.ToInt16(buffer, 2 + index);

        ushort nLength = (ushort)BitConverter.ToInt16(buffer, 4 + index);
        // nLength is unsigned, so only the upper bound can fail; e.g. a 10-byte buffer at index 0
        // leaves 4 bytes after offset 6, so a prefix of 5 yields an empty string.
        if (FitsInBuffer(buffer, 6 + index, nLength))
        {
            this.strDataTime = System.Text.Encoding.UTF8.GetString(buffer, 6 + index, nLength);
        }
        else
        {
            this.strDataTime = string.Empty;
        }
    }

    private static bool FitsInBuffer(byte[] buffer, int offset, int count)
    {
        return count >= 0 && offset >= 0 && offset <= buffer.Length && count <= buffer.Length - offset;
    }
}
