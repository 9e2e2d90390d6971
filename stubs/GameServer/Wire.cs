// Stand-in for the game's server: JSON writing and the TCP frames as the client reads and writes
// them (4-byte big-endian length, then the body; server to client the body is zlib-compressed).
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
	static class Wire
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
		};

		public static string Serialize(JsonNode node)
		{
			return node == null ? "null" : node.ToJsonString(options);
		}

		/// <summary>
		/// A server-to-client frame: length prefix, then zlib of the UTF-8 JSON.
		/// </summary>
		public static byte[] Frame(JsonNode message)
		{
			byte[] json = Encoding.UTF8.GetBytes(Serialize(message));
			byte[] packed;
			using (MemoryStream ms = new MemoryStream())
			{
				using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal, true))
					z.Write(json, 0, json.Length);
				packed = ms.ToArray();
			}
			byte[] frame = new byte[4 + packed.Length];
			BinaryPrimitives.WriteInt32BigEndian(frame, packed.Length);
			Buffer.BlockCopy(packed, 0, frame, 4, packed.Length);
			return frame;
		}

		/// <summary>
		/// Reads one client-to-server frame body (plain UTF-8 JSON); null at the end of the stream.
		/// </summary>
		public static string ReadFrame(Stream stream)
		{
			byte[] head = new byte[4];
			if (!ReadAll(stream, head))
				return null;
			int length = BinaryPrimitives.ReadInt32BigEndian(head);
			if (length <= 0)
				return null;
			byte[] body = new byte[length];
			if (!ReadAll(stream, body))
				return null;
			return Encoding.UTF8.GetString(body);
		}

		static bool ReadAll(Stream stream, byte[] buffer)
		{
			int read = 0;
			while (read < buffer.Length)
			{
				int n = stream.Read(buffer, read, buffer.Length - read);
				if (n <= 0)
					return false;
				read += n;
			}
			return true;
		}

		public static int Int(JsonNode node)
		{
			JsonValue value = node as JsonValue;
			if (value == null)
				throw new FormatException("not a number");
			double d;
			if (value.TryGetValue(out d))
				return (int)d;
			string s;
			if (value.TryGetValue(out s))
				return int.Parse(s);
			throw new FormatException("not a number");
		}

		public static string Str(JsonNode node)
		{
			if (node == null)
				return null;
			JsonValue value = node as JsonValue;
			string s;
			if (value != null && value.TryGetValue(out s))
				return s;
			return node.ToJsonString();
		}
	}
}
