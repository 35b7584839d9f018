/*
 * Builds and parses message 117, a relay envelope whose four-byte header is followed by a two-byte
 * sub-protocol ID that selects one of five body layouts: a length-prefixed string, a requested
 * turn, a turn response with command bytes, a turn range, or a range response with command bytes.
 * Serialize walks the same switch twice, first summing widths into packet_size and then writing,
 * so both switches must list the same fields in the same order. An ID no case matches gets no
 * body.
 */
using System;

using System.IO;
using System.Text;
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public class PacketRelayPass : PacketHeader
{
    public ushort packetRelayPassID = 0;

    public string strDataTime;
    public int nRequestTurn;

    public int nResponseTurn;
    public ushort playerType;
    public int nCommandDataLength = 0;
    public long lValue = 0;
    /// <summary>
    /// When nCommandDataLength is positive, Serialize needs a non-null stream, and it writes every
    /// byte from ToArray while the length prefix comes from nCommandDataLength, so the two must
    /// agree for a reader to find the end of the data.
    /// </summary>
    public MemoryStream commandStream = null;

    public int nStartIndex;   // turn
    public int nEndIndex;     // turn

    public PacketRelayPass()
        : base()
    {
        this.packet_id = 117;
    }

    public void Serialize(byte[] buffer)
    {
        System.IO.MemoryStream packetBuf = null;
        packetBuf = new System.IO.MemoryStream(buffer);

        // Every Serialize call overwrites strDataTime with the value from DataManager, whatever
        // sub-protocol is chosen, so a value set by the caller is not sent.
        strDataTime = DataManager.Instance.m_LatestPatchDataTime;

        this.packet_size = 0;
        this.packet_size += (ushort)BitConverter.GetBytes(this.packet_id).Length;
        this.packet_size += (ushort)BitConverter.GetBytes(this.packet_size).Length;

        //sub protocol ID
        this.packet_size += (ushort)BitConverter.GetBytes(this.packetRelayPassID).Length;

        switch ((PacketRelayPassID)packetRelayPassID)
        {
            case PacketRelayPassID.PK_RP_DataCheck:
                // Counts the two-byte length prefix written below, using packetRelayPassID only
                // for its ushort width.
                this.packet_size += (ushort)BitConverter.GetBytes(this.packetRelayPassID).Length;

                this.packet_size += (ushort)System.Text.Encoding.UTF8.GetBytes(this.strDataTime).Length;
                break;

            case PacketRelayPassID.PK_RP_RequestTurn:
                this.packet_size += (ushort)BitConverter.GetBytes(nRequestTurn).Length;
                break;

            case PacketRelayPassID.PK_RP_ResponseTurn:
                // The response body is eight bytes of lValue, four of nResponseTurn, two of
                // playerType and four of length, 18 bytes before any command data; with 10 command
                // bytes and two-byte header fields packet_size is 4 + 2 + 18 + 10 = 34.
                this.packet_size += (ushort)BitConverter.GetBytes(lValue).Length;

                this.packet_size += (ushort)BitConverter.GetBytes(nResponseTurn).Length;
                this.packet_size += (ushort)BitConverter.GetBytes(playerType).Length;
                this.packet_size += (ushort)BitConverter.GetBytes(nCommandDataLength).Length;
                if (nCommandDataLength > 0)
                {
                    this.packet_size += (ushort)commandStream.ToArray().Length;
                }
                break;

            case PacketRelayPassID.PK_RP_RequestTurnRange:
                this.packet_size += (ushort)BitConverter.GetBytes(nStartIndex).Length;
                this.packet_size += (ushort)BitConverter.GetBytes(nEndIndex).Length;
                break;

            case PacketRelayPassID.PK_RP_ResponseTurnRange:
                this.packet_size += (ushort)BitConverter.GetBytes(nStartIndex).Length;
                this.packet_size += (ushort)BitConverter.GetBytes(nEndIndex).Length;
                this.packet_size += (ushort)BitConverter.GetBytes(nCommandDataLength).Length;
                if (nCommandDataLength > 0)
                {
                    this.packet_size += (ushort)commandStream.ToArray().Length;
                }
                break;
        };

        packetBuf.Write(BitConverter.GetBytes(this.packet_id), 0, BitConverter.GetBytes(this.packet_id).Length);
        packetBuf.Write(BitConverter.GetBytes(this.packet_size), 0, BitConverter.GetBytes(this.packet_size).Length);
        packetBuf.Write(BitConverter.GetBytes(this.packetRelayPassID), 0, BitConverter.GetBytes(this.packetRelayPassID).Length);

        // The writes must follow the size switch field for field; an ID with no case writes only
        // the header and the ID.
        switch ((PacketRelayPassID)packetRelayPassID)
        {
            case PacketRelayPassID.PK_RP_DataCheck:
                // The prefix is the UTF-8 byte count, not the character count, cast to ushort to
                // match the two bytes counted above.
                packetBuf.Write(BitConverter.GetBytes((ushort)System.Text.Encoding.UTF8.GetBytes(this.strDataTime).Length), 0, BitConverter.GetBytes((ushort)System.Text.Encoding.UTF8.GetBytes(this.strDataTime).Length).Length);
                packetBuf.Write(System.Text.Encoding.UTF8.GetBytes(this.strDataTime), 0, System.Text.Encoding.UTF8.GetBytes(this.strDataTime).Length);
                break;

            case PacketRelayPassID.PK_RP_RequestTurn:
                packetBuf.Write(BitConverter.GetBytes(nRequestTurn), 0, BitConverter.GetBytes(nRequestTurn).Length);
                break;

            case PacketRelayPassID.PK_RP_ResponseTurn:
                packetBuf.Write(BitConverter.GetBytes(lValue), 0, BitConverter.GetBytes(lValue).Length);
                packetBuf.Write(BitConverter.GetBytes(nResponseTurn), 0, BitConverter.GetBytes(nResponseTurn).Length);
                packetBuf.Write(BitConverter.GetBytes(playerType), 0, BitConverter.GetBytes(playerType).Length);
                packetBuf.Write(BitConverter.GetBytes(nCommandDataLength), 0, BitConverter.GetBytes(nCommandDataLength).Length);
                if (nCommandDataLength > 0)
                {
                    packetBuf.Write(commandStream.ToArray(), 0, commandStream.ToArray().Length);
                }
                break;

            case PacketRelayPassID.PK_RP_RequestTurnRange:
                packetBuf.Write(BitConverter.GetBytes(nStartIndex), 0, BitConverter.GetBytes(nStartIndex).Length);
                packetBuf.Write(BitConverter.GetBytes(nEndIndex), 0, BitConverter.GetBytes(nEndIndex).Length);
                break;

            case PacketRelayPassID.PK_RP_ResponseTurnRange:
                packetBuf.Write(BitConverter.GetBytes(nStartIndex), 0, BitConverter.GetBytes(nStartIndex).Length);
                packetBuf.Write(BitConverter.GetBytes(nEndIndex), 0, BitConverter.GetBytes(nEndIndex).Length);
                packetBuf.Write(BitConverter.GetBytes(nCommandDataLength), 0, BitConverter.GetBytes(nCommandDataLength).Length);
                if (nCommandDataLength > 0)
                {
                    packetBuf.Write(commandStream.ToArray(), 0, commandStream.ToArray().Length);
                }
                break;
        };

        packetBuf.Close();
    }

    public void Deserialize(byte[] buffer, int index)
    {
        this.packet_id = (ushort)BitConverter.ToInt16(buffer, index);
        this.packet_size = (ushort)BitConverter.ToInt16(buffer, 2 + index);

        // Stored before the switch, so after the call it names which body fields were filled; an
        // unmatched ID leaves all of them unchanged.
        this.packetRelayPassID = (ushort)BitConverter.ToInt16(buffer, 4 + index);

        switch ((PacketRelayPassID)packetRelayPassID)
        {
            case PacketRelayPassID.PK_RP_DataCheck:
                ushort nLength = (ushort)BitConverter.ToInt16(buffer, 6 + index);
                // The string starts after the two-byte prefix at offset 8; a prefix that overruns
                // the buffer yields an empty string instead of an exception.
                if (FitsInBuffer(buffer, 8 + index, nLength))
                {
                    this.strDataTime = System.Text.Encoding.UTF8.GetString(buffer, 8 + index, nLength);
                }
                else
                {
                    this.strDataTime = string.Empty;
                }
                break;

            case PacketRelayPassID.PK_RP_RequestTurn:
                this.nRequestTurn = BitConverter.ToInt32(buffer, 6 + index);
                break;

            case PacketRelayPassID.PK_RP_ResponseTurn:
                // Offsets follow the serialized widths: 8-byte lValue at 6, turn at 14, two-byte
                // playerType at 18, length at 20 and command bytes from 24.
                this.lValue = BitConverter.ToInt64(buffer, 6 + index);
                this.nResponseTurn = BitConverter.ToInt32(buffer, 14 + index);
                this.playerType = (ushort)BitConverter.ToInt16(buffer, 18 + index);
                this.nCommandDataLength = BitConverter.ToInt32(buffer, 20 + index);
                // A zero or negative length skips this block and leaves commandStream as it was
                // from any earlier call.
                if (nCommandDataLength > 0)
                {
                    if (FitsInBuffer(buffer, 24 + index, nCommandDataLength))
                    {
                        // The stream is created over the region of buffer itself rather than a
                        // copy, so reusing buffer for a later receive changes what commandStream
                        // reads.
                        this.commandStream = new MemoryStream(buffer, 24 + index, nCommandDataLength);
                    }
                    else
                    {
                        // An overrunning length is treated as no command data rather than
                        // throwing.
                        this.nCommandDataLength = 0;
                        this.commandStream = null;
                    }
                }
                break;

            case PacketRelayPassID.PK_RP_RequestTurnRange:
                this.nStartIndex = BitConverter.ToInt32(buffer, 6 + index);
                this.nEndIndex = BitConverter.ToInt32(buffer, 10 + index);
                break;

            case PacketRelayPassID.PK_RP_ResponseTurnRange:
                // Start at 6, end at 10, length at 14 and command bytes from 18.
                this.nStartIndex = BitConverter.ToInt32(buffer, 6 + index); // turn
                this.nEndIndex = BitConverter.ToInt32(buffer, 10 + index); // turn
                this.nCommandDataLength = BitConverter.ToInt32(buffer, 14 + index); // length
                if (nCommandDataLength > 0)
                {
                    if (FitsInBuffer(buffer, 18 + index, nCommandDataLength))
                    {
                        this.commandStream = new MemoryStream(buffer, 18 + index, nCommandDataLength);
                    }
                    else
                    {
                        this.nCommandDataLength = 0;
                        this.commandStream = null;
                    }
                }
                break;
        };
    }

    private static bool FitsInBuffer(byte[] buffer, int offset, int count)
    {
        // Subtracting offset from Length after checking offset is in range keeps the test free of
        // the int overflow that offset plus count could reach, e.g. offset 24 with count near
        // int.MaxValue.
        return count >= 0 && offset >= 0 && offset <= buffer.Length && count <= buffer.Length - offset;
    }
};
