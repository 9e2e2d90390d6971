/*
 * Keeps one TCP client socket that is polled once per frame from Update. Received bytes are added
 * to a pending buffer and split into length-prefixed frames for TcpRpc.OnRpcClient, and bytes
 * queued by TcpSend are sent whenever the socket can accept them. InitTcp starts an asynchronous
 * connect whose callback only records a failure in errorCode, and the next Update turns that
 * failure into NetError.OnConnectException. Each non-empty NetError handler calls Net.Clear, which
 * resets the buffers and drops the socket, then passes a message to Login.OnSocketErrorMsg.
 * HttpSend is a separate coroutine for WWW requests.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using System;

public class Net : MonoBehaviour {
	/// <summary>
	/// Set in Awake; GetInstance and Clear reach the component through it.
	/// </summary>
	public static Net instance = null;
	private int BUF_SIZE=2048;
	public static int RPC_HEADER_LENGTH = 4;
	private byte[] readBuffer;
	private byte[] readData;
	private byte[] writeBuffer;
	private Socket clientSocket = null;
	private enum ErrorCode
	{
		None,
		ConnectError,
	};
	
	private bool connecting = false;
	/// <summary>
	/// Static, and written from the connect callback, so a connect failure is reported on a later
	/// Update rather than inside the callback.
	/// </summary>
	private static ErrorCode errorCode = ErrorCode.None;
	
	private void Awake() {
		instance = this;
		readBuffer = new byte[BUF_SIZE];
		readData = new byte[0];
		writeBuffer = new byte[0];
		errorCode = ErrorCode.None;
	}
	
	private void DoClear()
	{
		readBuffer = new byte[BUF_SIZE];
		readData = new byte[0];
		writeBuffer = new byte[0];
		errorCode = ErrorCode.None;
		if (clientSocket != null && clientSocket.Connected)
		{
			clientSocket.Close();
		}
		clientSocket = null;
	}
	
	private void Update() {
		DealTcp();
	}
	
	/// <summary>
	/// Steps run in a fixed order: pending error, error poll, read, then write. Each Poll uses a
	/// zero timeout, so the frame never waits on the network.
	/// </summary>
	private void DealTcp()
	{
		if (errorCode != ErrorCode.None)
		{
			DealErrorCode();
			return;
		}
		
		if (clientSocket == null ||
			!clientSocket.Connected)
			return;
		
		if (clientSocket.Poll(0, SelectMode.SelectError))
		{
			UtilLog.LogError("socket select error");
			NetError.OnSocketSelectError();
			return;
		}
		
		if (clientSocket.Poll(0, SelectMode.SelectRead))
		{
			try
			{
				int recvLength = clientSocket.Receive(readBuffer);
				if (recvLength < 0)
				{
					UtilLog.LogError("socket receive error:"+recvLength);
					NetError.OnReadError(recvLength);
					return;
				}
				
				if (recvLength == 0)
				{
					UtilLog.LogError("socket read 0,可能是协议错误");
					NetError.OnReadZero();
					return;
				}
				
				// This joins data split across reads: with 3 bytes pending and 10 received,
				// copyReadData holds 13 bytes with the older bytes first.
				byte[] recvData = new byte[recvLength];
				Array.Copy(readBuffer, recvData, recvLength);
				
				byte[] copyReadData = new byte[readData.Length+recvLength];
				readData.CopyTo(copyReadData, 0);
				recvData.CopyTo(copyReadData, readData.Length);
				readData = copyReadData;
				
				DealRpcClient();
			}
			catch (SocketException e)
			{
				UtilLog.LogError("socket read exception:"+e);
				NetError.OnSocketReadException(e);
			}
		}
		
		// Skipped after a read error, since Clear has nulled the field by then.
		if (clientSocket != null && clientSocket.Poll(0, SelectMode.SelectWrite))
		{
			int writeLength = writeBuffer.Length;
			if (writeLength > 0)
			{
				try
				{
					// Send may accept fewer bytes than it was given. With 100 bytes queued and 60
					// sent, leftData keeps bytes 60 to 99 (40 bytes) for a later frame.
					int sendLength = clientSocket.Send(writeBuffer);
					writeLength -= sendLength;
					if (writeLength > 0)
					{
						byte[] leftData = new byte[writeLength];
						Array.Copy(writeBuffer, sendLength, leftData, 0, writeLength);
						writeBuffer = leftData;
					} 
					else if (writeLength == 0)
					{
						writeBuffer = new byte[0];
					}
					else
					{
						UtilLog.LogError("write buffer less than 0");
						NetError.OnBadWriteBuffer();
					}
				}
				catch (SocketException e) 
				{
					// sometimes windows seems to want to write, but it can't 
					if (e.SocketErrorCode == SocketError.WouldBlock ||     // non-blocking sockets
						e.SocketErrorCode == SocketError.IOPending ||      // non-blocking sockets
						e.SocketErrorCode == SocketError.NoBufferSpaceAvailable) {   // buffer is full
					}
					else
					{
						// Any other socket error drops the connection through the handler.
						UtilLog.LogError("socket write exception:"+e);
						NetError.OnSocketWriteException(e);
					}
				}
			}
		}
	}
	
	private void DealErrorCode()
	{
		if (errorCode == ErrorCode.ConnectError)
		{
			NetError.OnConnectException();
		}
	}
	
	/// <summary>
	/// A frame is a 4-byte header, read by UtilString.BytesToInt, followed by that many payload
	/// bytes. The loop stops when fewer than 4 bytes remain or the frame is incomplete, keeping the
	/// partial data for the next read. Example: with a header of 6 and 14 bytes buffered, bytes 4
	/// to 9 are dispatched and 4 bytes stay at the front.
	/// </summary>
	private void DealRpcClient()
	{
		while(true)
		{
			if (readData.Length < RPC_HEADER_LENGTH)
				break;
			
			byte[] lengthByte = new byte[RPC_HEADER_LENGTH];
			Array.Copy(readData, lengthByte, RPC_HEADER_LENGTH);
			int length = UtilString.BytesToInt(lengthByte);
			
			if (length > 0 && readData.Length >= length+RPC_HEADER_LENGTH)
			{
				byte[] codeData = new byte[length];
				Array.Copy(readData, RPC_HEADER_LENGTH, codeData, 0, length);
				int endLength = readData.Length-RPC_HEADER_LENGTH-length;
				if (endLength > 0)
				{
					byte[] endData = new byte[endLength];
					Array.Copy(readData, RPC_HEADER_LENGTH+length, endData, 0, endLength);
					readData = endData;
				}
				else
				{
					readData = new byte[0];
				}
				
				// readData is trimmed before dispatch, so the handler sees the buffer already
				// advanced.
				TcpRpc.OnRpcClient(codeData);
			}
			else
				break;
		}
	}
	
	private void OnConnect(IAsyncResult ar)
	{
		try
		{
			// AsyncState is the socket that InitTcp passed to BeginConnect.
			Socket socket=(Socket)ar.AsyncState;
			socket.EndConnect(ar);
			connecting = false;
		}
		catch (Exception e)
		{
			UtilLog.LogError("socket connect failed:"+e);
			errorCode = ErrorCode.ConnectError;
		}
		finally
		{
			// Cleared on both paths, so InitTcp can start another attempt.
			connecting = false;
		}
	}
	
	/// <summary>
	/// Runs as a coroutine. It yields until the request finishes, then hands the WWW to callback. A
	/// null form sends an empty body, and null headers become an empty table.
	/// </summary>
	public IEnumerator HttpSend(string url, Hashtable headers, WWWForm form, WWWCallback callback)
	{
		byte[] content;
		if (form == null)
		{
			content = new byte[0];
		}
		else
		{
			content = form.data;
		}

		if (headers == null)
		{
			headers = new Hashtable();
		}

		WWW www = new WWW(url, content, headers);
		yield return www;

		if (callback != null)
		{
			callback(www);
		}
	}

	/// <summary>
	/// Only queues the data, appending it after any unsent bytes. The send itself happens in
	/// DealTcp when the socket is writable. Returns false when there is no socket.
	/// </summary>
	public bool TcpSend(byte[] tcpData)
	{
		if (instance == null || 
			clientSocket == null)
			return false;

		int sendLength = writeBuffer.Length;
		byte[] copyWriteData = new byte[tcpData.Length+sendLength];
		writeBuffer.CopyTo(copyWriteData, 0);
		tcpData.CopyTo(copyWriteData, sendLength);
		writeBuffer = copyWriteData;
		return true;
	}
	
	/// <summary>
	/// Ignored while a connect is pending. Errors from closing the previous socket are swallowed so
	/// that a fresh socket is always created.
	/// </summary>
	public void InitTcp(string ip, int port)
	{
		if (connecting)
			return;
		
		connecting = true;

		if (clientSocket != null)
		{
			try
			{
				clientSocket.Close();
			}
			catch (System.Exception)
			{
			}
		}
		
		clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		
		clientSocket.BeginConnect(ip, port, new AsyncCallback(OnConnect), clientSocket);
	}

	public bool HaveConnected()
	{
		if (clientSocket == null)
			return false;
		
		if (!clientSocket.Connected)
			return false;
		
		return true;
	}

	public static Net GetInstance()
	{
		return instance;
	}
	
	/// <summary>
	/// Does nothing before Awake has set instance.
	/// </summary>
	public static void Clear()
	{
		if (instance == null)
			return;
		
		instance.DoClear();
	}
}

/// <summary>
/// DealTcp and DealErrorCode call one handler for each kind of failure. The select-error and
/// zero-byte-read handlers show the same message.
/// </summary>
public class NetError
{
	
	public static void OnUnkonwonError()
	{
		
	}
	
	public static void OnConnectError()
	{
		Net.Clear();
		Login.OnSocketErrorMsg("网络内部错误");
	}
	
	public static void OnSocketSelectError()
	{
		Net.Clear();
		Login.OnSocketErrorMsg("网络异常，请检查您的网络连接或账号是否在别处登录");
	}
	
	public static void OnReadError(int errorNumber)
	{
		Net.Clear();
		Login.OnSocketErrorMsg("数据接收错误");
	}
	
	public static void OnReadZero()
	{
		Net.Clear();
		Login.OnSocketErrorMsg("网络异常，请检查您的网络连接或账号是否在别处登录");
	}
	
	public static void OnBadWriteBuffer()
	{
		Net.Clear();
		Login.OnSocketErrorMsg("发送数据为空");
	}
	
	public static void OnSocketReadException(SocketException e)
	{
		Net.Clear();
		Login.OnSocketErrorMsg("接收数据失败");
	}
	
	public static void OnSocketWriteException(SocketException e)
	{
		Net.Clear();
		Login.OnSocketErrorMsg("发送数据失败");
	}
	
	public static void OnConnectException()
	{
		Net.Clear();
		Login.OnSocketErrorMsg("暂时无法连接服务器");
	}
}
