using System.Runtime.InteropServices;

/// <summary>
/// Header of every match/relay packet: packet_id then packet_size (2 bytes each, little-endian),
/// the size counting these 4 bytes. Each packet class writes and reads the rest itself.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class PacketHeader
{
	public ushort packet_id;
	public ushort packet_size;

	public const int HeaderSize = 4;

	public PacketHeader()
	{
		packet_id = 0;
		packet_size = HeaderSize;
	}
}
