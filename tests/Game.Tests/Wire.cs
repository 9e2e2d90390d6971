using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

/// <summary>
/// The server's end of the client's TCP connection, on loopback: the client's real Net module connects to it, so a
/// test reads the frames the game sends (`[id, data]`) and writes frames to it as the server does.
/// </summary>
public sealed class Wire : IDisposable
{
	TcpListener listener;
	Socket peer;
	byte[] pending = new byte[0];

	public Net Net;

	public Wire()
	{
		listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Net = new GameObject("Net").AddComponent<Net>();
		Net.InitTcp("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		peer = listener.AcceptSocket();
		for (int i = 0; i < 100 && !Net.HaveConnected(); i++)
			System.Threading.Thread.Sleep(10);
		Engine.Step();
	}

	/// <summary>The next frame the game sent, as `[id, data]`; the frames are stepped until one arrives.</summary>
	public List<object> Next()
	{
		for (int i = 0; i < 200; i++)
		{
			List<object> message = Take();
			if (message != null)
				return message;
			Engine.Step();
			if (peer.Available == 0)
				System.Threading.Thread.Sleep(5);
		}
		throw new TimeoutException("the game sent no frame");
	}

	/// <summary>The next web-proxy request the game sent (`[2,[msgId,data]]`), as `[msgId, data]`.</summary>
	public List<object> NextRequest()
	{
		List<object> message = Next();
		Xunit.Assert.Equal((long)TcpRpc.RPC_TYPE_WEB_PROXY, message[0]);
		return (List<object>)message[1];
	}

	/// <summary>Every frame the game has sent by now.</summary>
	public List<List<object>> All()
	{
		Engine.Step();
		List<List<object>> all = new List<List<object>>();
		for (List<object> m = Take(); m != null; m = Take())
			all.Add(m);
		return all;
	}

	List<object> Take()
	{
		while (peer.Available > 0)
		{
			byte[] buffer = new byte[peer.Available];
			int n = peer.Receive(buffer);
			byte[] joined = new byte[pending.Length + n];
			pending.CopyTo(joined, 0);
			Array.Copy(buffer, 0, joined, pending.Length, n);
			pending = joined;
		}
		if (pending.Length < 4)
			return null;
		int length = (pending[0] << 24) | (pending[1] << 16) | (pending[2] << 8) | pending[3];
		if (pending.Length < 4 + length)
			return null;
		string json = Encoding.UTF8.GetString(pending, 4, length);
		byte[] rest = new byte[pending.Length - 4 - length];
		Array.Copy(pending, 4 + length, rest, 0, rest.Length);
		pending = rest;
		return (List<object>)MiniJSON.Json.Deserialize(json);
	}

	/// <summary>A server frame as it goes on the wire: the big-endian length, then the zlib body.</summary>
	public static byte[] Framed(object message)
	{
		byte[] body = GameTest.Frame(message);
		byte[] frame = new byte[4 + body.Length];
		frame[0] = (byte)(body.Length >> 24);
		frame[1] = (byte)(body.Length >> 16);
		frame[2] = (byte)(body.Length >> 8);
		frame[3] = (byte)body.Length;
		body.CopyTo(frame, 4);
		return frame;
	}

	/// <summary>Writes a frame to the game as the server does (length prefix, zlib body) and lets it be read.</summary>
	public void Send(object message)
	{
		byte[] frame = Framed(message);
		SendBytes(frame, 0, frame.Length);
		Engine.Step();
	}

	/// <summary>Writes raw bytes, e.g. part of a frame.</summary>
	public void SendBytes(byte[] bytes, int offset, int count)
	{
		peer.Send(bytes, offset, count, SocketFlags.None);
		System.Threading.Thread.Sleep(5);
	}

	public void Dispose()
	{
		Net.Clear();
		peer.Close();
		listener.Stop();
	}
}
