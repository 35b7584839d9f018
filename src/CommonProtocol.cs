/*
 * Defines fixed-id packet classes on PacketHeader for a binary protocol. Outgoing packets write
 * their fields into a caller-supplied byte array with BitConverter; incoming ones read fields back
 * from a byte array starting at a given index. Each Serialize first sums the byte widths of what
 * it will write into packet_size, then writes packet_id, packet_size and the body in that order,
 * so the size counts the header as well. Each Deserialize reads the same layout at fixed offsets
 * from index.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

/// <summary>
/// Ping packet with id 1. Its body length depends on nType: the four-byte nParam1 is written and
/// read only when nType is above zero.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class PacketPing : PacketHeader
{
    public ushort nType;
    public int nParam1;

    //--------------------------------------------------------------------------
    public PacketPing()
    {
        packet_id = 1;
    }

    /// <summary>
    /// buffer must hold the whole packet from offset 0. A MemoryStream wrapped around an array
    /// cannot grow, so writing past its end throws NotSupportedException. BitConverter uses the
    /// machine's byte order, so both ends must share it.
    /// </summary>
    public void Serialize(byte[] buffer)
    {
        MemoryStream stream = null;
        stream = new MemoryStream(buffer);

        // Rebuilt from the widths of the values written below, including packet_size itself, whose
        // width and not its value is added. With two-byte id, size and nType this gives 6 bytes
        // when nType is 0, and 6 + 4 = 10 when nType is 5.
        packet_size = 0;
        packet_size += (UInt16)BitConverter.GetBytes(packet_id).Length;
        packet_size += (UInt16)BitConverter.GetBytes(packet_size).Length;
        packet_size += (UInt16)BitConverter.GetBytes(nType).Length;
        if (nType > 0)
        {
            packet_size += (UInt16)BitConverter.GetBytes(nParam1).Length;
        }

        byte[] bytePacketID = BitConverter.GetBytes(packet_id);
        stream.Write(bytePacketID, 0, bytePacketID.Length);

        byte[] bytePacketSize = BitConverter.GetBytes(packet_size);
        stream.Write(bytePacketSize, 0, bytePacketSize.Length);

        byte[] byteType = BitConverter.GetBytes(nType);
        stream.Write(byteType, 0, byteType.Length);

        if (nType > 0)
        {
            byte[] byteParam1 = BitConverter.GetBytes(nParam1);
            stream.Write(byteParam1, 0, byteParam1.Length);
        }
    }

    /// <summary>
    /// Reads the id at index, the size at index+2, nType at index+4 and, only when nType is
    /// positive, nParam1 at index+6. The buffer therefore needs index+6 bytes, or index+10 with
    /// nParam1, or BitConverter throws.
    /// </summary>
    public void Deserialize(byte[] buffer, int index)
    {
        // Reading Int16 and casting to UInt16 keeps the bit pattern in an unchecked context. A
        // stored 40000 reads as -25536 and casts back to 40000.
        packet_id = (UInt16)BitConverter.ToInt16(buffer, index);
        packet_size = (UInt16)BitConverter.ToInt16(buffer, 2 + index);
        nType = (UInt16)BitConverter.ToInt16(buffer, 4 + index);
        if (nType > 0)
        {
            nParam1 = BitConverter.ToInt32(buffer, 6 + index);
        }
    }
}

// 매치 메이킹 서버 프로토콜
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class PacketRegister : PacketHeader
{
    public Int32 deck_id;

    public int hottime;

    /// <summary>
    /// The MarshalAs size affects only marshaling. Serialize writes exactly the UTF-8 bytes of this
    /// string, with no padding or length prefix, so a receiver must know its length.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)] public string sessionid;

    public PacketRegister() { packet_id = 100; }
    /// <summary>
    /// Writes id 100, size, deck_id, sessionid, then hottime, which is not the declaration order. A
    /// 48-character ASCII session id gives 2 + 2 + 4 + 48 + 4 = 60 bytes with two-byte header
    /// fields. A null sessionid makes Encoding.UTF8.GetBytes throw.
    /// </summary>
    public void Serialize(byte[] buffer)
    {
        MemoryStream stream = null;
        stream = new MemoryStream(buffer);

        packet_size = 0;
        packet_size += (UInt16)BitConverter.GetBytes(packet_id).Length;
        packet_size += (UInt16)BitConverter.GetBytes(packet_size).Length;
        packet_size += (UInt16)BitConverter.GetBytes(deck_id).Length;
        packet_size += (UInt16)Encoding.UTF8.GetBytes(sessionid).Length;
        packet_size += (UInt16)BitConverter.GetBytes(hottime).Length;

        byte[] bytePacketID = BitConverter.GetBytes(packet_id);
        stream.Write(bytePacketID, 0, bytePacketID.Length);

        byte[] bytePacketSize = BitConverter.GetBytes(packet_size);
        stream.Write(bytePacketSize, 0, bytePacketSize.Length);

        byte[] byteParam1 = BitConverter.GetBytes(deck_id);
        stream.Write(byteParam1, 0, byteParam1.Length);

        byte[] byteParam3 = Encoding.UTF8.GetBytes(sessionid);
        stream.Write(byteParam3, 0, byteParam3.Length);

        byte[] byteParam4 = BitConverter.GetBytes(hottime);
        stream.Write(byteParam4, 0, byteParam4.Length);
        stream.Close();
    }
}

//매치 메이킹 서버 프로토콜
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class PacketRegisterOK : PacketHeader
{
    public PacketRegisterOK() { packet_id = 101; }
    /// <summary>
    /// Header-only reply that reads the id and size and nothing else. The id set by the constructor
    /// is replaced by whatever the buffer holds at index, with no comparison.
    /// </summary>
    public void Deserialize(byte[] buffer, int index)
    {
        packet_id = (UInt16)BitConverter.ToInt16(buffer, index);
        packet_size = (UInt16)BitConverter.ToInt16(buffer, 2 + index);
    }
}

//매치 메이킹 서버 프로토콜
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class PacketCancelOK : PacketHeader
{
    public PacketCancelOK() { packet_id = 104; }
    public void Deserialize(byte[] buffer, int index)
    {
        packet_id = (UInt16)BitConverter.ToInt16(buffer, index);
        packet_size = (UInt16)BitConverter.ToInt16(buffer, 2 + index);
    }
}

//매치 메이킹 서버 프로토콜
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class PacketEnterOK : PacketHeader
{
    public PacketEnterOK() { packet_id = 106; }
    public void Deserialize(byte[] buffer, int index)
    {
        packet_id = (UInt16)BitConverter.ToInt16(buffer, index);
        packet_size = (UInt16)BitConverter.ToInt16(buffer, 2 + index);
    }
}

//매치 메이킹 서버 프로토콜
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class PacketOthercancel : PacketHeader
{
    public PacketOthercancel() { packet_id = 107; }

    public void Deserialize(byte[] buffer, int index)
    {
        packet_id = (UInt16)BitConverter.ToInt16(buffer, index);
        packet_size = (UInt16)BitConverter.ToInt16(buffer, 2 + index);
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class PacketGameReady : PacketHeader
{
    public int nTravelTime;
    public PacketGameReady() { packet_id = 108; }
    /// <summary>
    /// Writes id 108, the size and the four-byte nTravelTime. With two-byte header fields,
    /// packet_size comes to 8.
    /// </summary>
    public void Serialize(byte[] buffer)
    {
        MemoryStream stream = null;
        stream = new MemoryStream(buffer);

        packet_size = 0;
        packet_size += (UInt16)BitConverter.GetBytes(packet_id).Length;
        packet_size += (UInt16)BitConverter.GetBytes(packet_size).Length;

        packet_size += (ushort)BitConverter.GetBytes(nTravelTime).Length;

        byte[] bytePacketID = BitConverter.GetBytes(packet_id);
        stream.Write(bytePacketID, 0, bytePacketID.Length);

        byte[] bytePacketSize = BitConverter.GetBytes(packet_size);
        stream.Write(bytePacketSize, 0, bytePacketSize.Length);

        byte[] byteTravleTime = BitConverter.GetBytes(nTravelTime);
        stream.Write(byteTravleTime, 0, byteTravleTime.Length);
        stream.Close();
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class PacketGameStart : PacketHeader
{
    public Int32 current_time_tick;
    public Int32 nTravelTime;         //攻城戰準備狀態(plzReady) 移動 秒

    public PacketGameStart() { packet_id = 109; }
    /// <summary>
    /// Reads a four-byte tick at index+4 and nTravelTime at index+8, so the buffer must hold at
    /// least index+12 bytes.
    /// </summary>
    public void Deserialize(byte[] buffer, int index)
    {
        packet_id = (UInt16)BitConverter.ToInt16(buffer, index);
        packet_size = (UInt16)BitConverter.ToInt16(buffer, 2 + index);
        current_time_tick = (Int32)BitConverter.ToInt32(buffer, 4 + index);
        nTravelTime = (Int32)BitConverter.ToInt32(buffer, 8 + index);
    }
}
