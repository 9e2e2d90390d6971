using System.IO;
using ProtoBuf;

/// <summary>
/// protobuf-net wrapper; the replay clips are stored and uploaded in this form.
/// </summary>
public static class UtilProtobuf
{
	public static byte[] Serialize<T>(T obj)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			Serializer.Serialize<T>(stream, obj);
			return stream.ToArray();
		}
	}

	public static T Deserialize<T>(byte[] data)
	{
		using (MemoryStream stream = new MemoryStream(data))
		{
			return Serializer.Deserialize<T>(stream);
		}
	}
}
