using System.IO;
using System.IO.Compression;

/// <summary>
/// zlib (RFC 1950) helpers for the server's compressed replies (TCP frames and web-proxy bodies).
/// </summary>
public static class UtilCompress
{
	public static byte[] zlibDecompress(byte[] data)
	{
		using (MemoryStream input = new MemoryStream(data))
		using (ZLibStream zlib = new ZLibStream(input, CompressionMode.Decompress))
		using (MemoryStream output = new MemoryStream())
		{
			zlib.CopyTo(output);
			return output.ToArray();
		}
	}
}
