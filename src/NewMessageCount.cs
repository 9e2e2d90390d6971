using System.Collections.Generic;

/// <summary>
/// Unread counts of the mail inbox and the battle reports, shown as badges on the main panel's
/// mail and report buttons.
/// </summary>
public class NewMessageCount
{
	public enum NewsCountType
	{
		Email,
		Junqing
	}

	private static Dictionary<NewsCountType, int> counts = new Dictionary<NewsCountType, int>();

	/// <summary>
	/// Asks the server for the counts; the reply arrives through EmailInbox.S2CNewNum.
	/// </summary>
	public static void GetS2CNewAmount()
	{
		EmailInbox.CallEmailUnreadInfo();
	}

	/// <summary>
	/// A rise in unread reports plays the new-report sound; the first report count of a session may
	/// open the report page (EmailBattleReport.FirstLoginOpenReport decides).
	/// </summary>
	public static void SetCount(int count, NewsCountType type)
	{
		int before = GetAmountType(type);
		counts[type] = count;
		if (type == NewsCountType.Email)
		{
			LoginActivity.SetNewCountByParentPath(UIMainInfo.PATH_MAIN_MAIL_BTN, count);
		}
		else
		{
			LoginActivity.SetNewCountByParentPath(UIMainInfo.PATH_MAIN_JUN_QING_BTN, count);
			if (count > before)
			{
				AudioManager.PlayNewFightEmailAudio();
			}
			if (!EmailBattleReport.firstOpenLock)
			{
				EmailBattleReport.FirstLoginOpenReport();
			}
		}
	}

	public static int GetAmountType(NewsCountType type)
	{
		int count = 0;
		counts.TryGetValue(type, out count);
		return count;
	}

	public static void Clear()
	{
		counts.Clear();
	}
}
