/*
 * Builds and parses message 122, a header followed by one four-byte requested turn. Serialize
 * writes into the caller's array through a fixed-size MemoryStream, so the array needs room for
 * the header plus four bytes.
 */
using System;

using System.IO;
using System.Text;
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.StructLayout( System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1 )]
public class PacketRelayRequestTurn : PacketHeader
{
    public int nRequestTurn;    // turn

    public PacketRelayRequestTurn()
        : base()
    {
        this.packet_id = 122;
    }

    public void Serialize( byte[] buffer )
    {
        System.IO.MemoryStream packetBuf = null;
        packetBuf = new System.IO.MemoryStream( buffer );

        // packet_size is zeroed so the header's own width is summed rather than its old value;
        // with the two-byte header fields Deserialize reads, the total is 2 + 2 + 4 = 8.
        this.packet_size = 0;
        this.packet_size += (ushort)BitConverter.GetBytes( this.packet_id ).Length;
        this.packet_size += (ushort)BitConverter.GetBytes( this.packet_size ).Length;
        this.packet_size += (ushort)BitConverter.GetBytes( nRequestTurn ).Length;

        packetBuf.Write( BitConverter.GetBytes( this.packet_id ), 0, BitConverter.GetBytes( this.packet_id ).Length );
        packetBuf.Write( BitConverter.GetBytes( this.packet_size ), 0, BitConverter.GetBytes( this.packet_size ).Length );
        packetBuf.Write( BitConverter.GetBytes( nRequestTurn ), 0, BitConverter.GetBytes( nRequestTurn ).Length );

        packetBuf.Close();
    }

    public void Deserialize( byte[] buffer, int index )
    {
        this.packet_id = (ushort)BitConverter.ToInt16( buffer, index );
        this.packet_size = (ushort)BitConverter.ToInt16( buffer, 2 + index );
        this.nRequestTurn = BitConverter.ToInt32( buffer, 4 + index );
    }
};
