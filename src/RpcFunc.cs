/// <summary>
/// Handler of one server message in RpcDispatch's table; rpcParam is the message's data.
/// </summary>
public delegate void RpcFunc(object rpcParam);
