using System.Collections.Generic;

namespace NewbieGuide
{
	/// <summary>
	/// Newbie guide rpc manager class
	/// </summary>
	public class NewbieGuideRpc
	{
		public NewbieGuideRpc()
		{
		}
		
		/// <summary>
		/// Updates the newbie guide
		/// </summary>
		/// <param name='param'>
		/// Parameter.
		/// </param>
		public static void UpdateNewbieGuide( object param )
		{
			int step = 0;
			Dictionary<string,object> data = null;
			
			if( null != param )
			{
				List<object> tPgList = (List<object>)param;
				List<object> para  = (List<object>)tPgList[0];
				// The step arrives boxed as a long, so it must be unboxed to long before it is
				// narrowed to int.
				step = (int)((long)para[0]);
				data = (Dictionary<string,object>)para[1];
			}

			// UpdateGuide never receives null data.
			if ( null == data )
			{
				data = new Dictionary<string, object>();
			}
			
			NewbieGuideCtrl.UpdateGuide( step, data );
		}

		public static void RefreshNewbieGuide()
		{
			TcpRpc.Call(1027, string.Empty);
		}

		/// <summary>
		/// Sets the newbie guide info
		/// </summary>
		/// <param name='step'>
		/// Step.
		/// </param>
		/// <param name='data'>
		/// Data.
		/// </param>
		public static void SetNewbieGuideInfo( int step, Dictionary<string,object> data )
		{
			if(data == null)
			{
				data = new Dictionary<string,object>();
			}
			List<object> param = new List<object>();
			param.Add(step);
			param.Add(data);

			TcpRpc.Call( 1026, param );
		}
		
		/// <summary>
		/// Sends the finish.
		/// </summary>
		/// <param name='step'>
		/// Step.
		/// </param>
		public static void SendFinish( int step )
		{
			Dictionary<string,object> data = new Dictionary<string, object>();
			// Stamped with server time, not device time.
			data["finishTime"] = TimeManager.GetServerTime();
			SetNewbieGuideInfo(step, data);
			// Fires as soon as the request is sent, without waiting for a reply.
			EventHook.OnFinishNewbieGuide();
		}

		public static void SendGuideLog(string logKey, string logContent)
		{
			List<object> paramList = new List<object>();
			paramList.Add(logKey);
			paramList.Add(logContent);
			TcpRpc.Call(1049, paramList);
		}
	}
}
