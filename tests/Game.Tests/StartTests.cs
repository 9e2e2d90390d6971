using System.Collections.Generic;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TcpLoginReplyStoresUserAndServerClock()
	{
		// The login goes on to the newbie-guide panel, whose prefab is not shipped.
		Record.Exception(() => TcpRpc.OnRpcClient(Frame(new List<object> { 1L, new List<object> { "u42", 1700000000L, 0L, "tok" } })));
		Assert.Equal("u42", ClientStore.GetUserId());
		Assert.Equal(1700000000, TimeManager.GetServerTime());
	}

	[Fact]
	public void WebProxyRequestGoesOutAsAFrameOnTheWire()
	{
		using (Wire wire = new Wire())
		{
			TcpRpc.Call(RpcDispatch.RPC_SERVER_GET_NEWBIE_GUIDE_INFO, "");
			List<object> request = wire.NextRequest();
			Assert.Equal((long)RpcDispatch.RPC_SERVER_GET_NEWBIE_GUIDE_INFO, request[0]);
		}
	}
}
