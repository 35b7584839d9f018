/*
 * Parses message 114: a four-byte length at offset 4, then that many UTF-8 JSON bytes from offset
 * 8, which JsonHelper turns into resultInfo. A negative or overrunning length zeroes dataSize and
 * keeps the prior resultInfo.
 */
using System;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public class PacketGameOverOK : PacketHeader
{
    public int dataSize;
    public PvpInfo resultInfo = new PvpInfo();

    public PacketGameOverOK()
        : base()
    {
        this.packet_id = 114;
    }

    public void Deserialize(byte[] buffer, int index)
    {
        this.packet_id = (ushort)BitConverter.ToInt16(buffer, index);
        this.packet_size = (ushort)BitConverter.ToInt16(buffer, 2 + index);
        this.dataSize = BitConverter.ToInt32(buffer, 4 + index);

        if (!FitsInBuffer(buffer, 8 + index, this.dataSize))
        {
            this.dataSize = 0;
            return;
        }

        string strData = System.Text.Encoding.UTF8.GetString(buffer, 8 + index, this.dataSize);

        this.resultInfo = JsonHelper.Deserialize<PvpInfo>(strData);
    }

    private static bool FitsInBuffer(byte[] buffer, int offset, int count)
    {
        // Checking offset first and then comparing count with Length minus offset avoids int
        // overflow; e.g. Length 20 and offset 8 allow at most 12 bytes.
        return count >= 0 && offset >= 0 && offset <= buffer.Length && count <= buffer.Length - offset;
    }
};
