/*
 * Holds the client's alliance state in two static fields, Alliance and CheckinInfo, and turns
 * server replies into updates of that state and of AllianceCtrl. Request methods send TcpRpc
 * commands, and the matching On… handlers parse the reply. Each reply is a List<object> whose
 * second element is either a long result code or a payload of nested lists and dictionaries.
 * Members and join requests are kept free of repeated ids by IsDuplicateMember and
 * IsDuplicateRequest. Leaving, being kicked or dismissal replace Alliance with a fresh
 * AllianceDetail.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AllianceDataStore : MonoBehaviour
{
    public static AllianceDetail Alliance = new AllianceDetail();
    public static AllianceCheckinInfo CheckinInfo = new AllianceCheckinInfo();

    public static void GetAllianceInfo()
    {
        // Sends command 2023 and then command 2019, both with no parameters.
        TcpRpc.Call(2023, new List<object>());
        TcpRpc.Call(2019, new List<object>());
    }

    public static void GetRandomNAlliance()
    {
        int cmd = 2021;
        List<object> param = new List<object>();
        int amount = 20;
        param.Add(amount);
        TcpRpc.Call(cmd, param);
    }

    public static void GetAllianceCheckinInfo()
    {
        TcpRpc.Call(2026, new List<object>());
    }

    public static void PickReward(int id)
    {
        int cmd = 2025;
        List<object> param = new List<object>();
        param.Add(id);
        TcpRpc.Call(cmd, param);
        // The pick is recorded locally and pushed to the UI before any reply. The package then
        // turns Picked, which disables its button. OnRewardPickReturn changes nothing afterwards.
        CheckinInfo.PickLevel.Add(id);
        AllianceCtrl.UpdateCheckinInfo(CheckinInfo);
    }

    public static void UpdateAllianceInfo(object json)
    {
        List<object> data = (List<object>)json;

        // A long here is a result code rather than alliance data, so the stored state stays as it
        // was.
        if (data[1] is long)
        {
            return;
        }

        Dictionary<string, object> info = (Dictionary<string, object>)(data[1]);
        Alliance.Id = Convert.ToInt32(info["id"]);
        Alliance.MaxMember = Convert.ToInt32(info["max_amount"]);
        Alliance.JungongLimit = Convert.ToInt32(info["need_jungong"]);
        Alliance.Announcement = info["title"].ToString();

        Dictionary<string, object> quarks = (Dictionary<string, object>)info["quarks"];
        Alliance.BattleExp = Convert.ToInt32(quarks["battle"]);
        Alliance.DonateExp = Convert.ToInt32(quarks["donate"]);
        // Total experience is the sum of both parts, e.g. 300 battle plus 120 donate gives 420.
        Alliance.Exp = Alliance.BattleExp + Alliance.DonateExp;
        Alliance.NextExp = Convert.ToInt32(info["next_level_quarks"]);

        // need_approve sets 1 or 0, and accept_join false overrides that with 2. So accept_join
        // false gives 2, need_approve true gives 1, otherwise 0.
        Alliance.Limitation = Convert.ToBoolean(info["need_approve"]) ? 1 : 0;
        Alliance.Limitation = Convert.ToBoolean(info["accept_join"]) ? Alliance.Limitation : 2;
        Alliance.Level = Convert.ToInt32(info["level"]);
        Alliance.Name = info["name"].ToString();

        List<object> members = (List<object>)info["members"];
        foreach (var m in members)
        {
            List<object> temp = (List<object>)m;

            //防重复
            if (IsDuplicateMember(Convert.ToInt32(temp[0])))
            {
                continue;
            }

            int logoutTime = 0;
            // The seventh element is optional. When present it is a list whose second entry
            // becomes OfflineTime; otherwise OfflineTime stays 0.
            if (temp.Count > 6)
            {
                logoutTime = Convert.ToInt32(((List<object>)temp[6])[1]);
            }

            AllianceMember member = new AllianceMember
            {
                Id = Convert.ToInt32(temp[0]),
                Name = temp[1].ToString(),
                Title = (AllianceConsts.AllianceTitle)Convert.ToByte(temp[2]),
                Level = Convert.ToInt32(temp[3]),
                Rank = Convert.ToInt32(temp[4]),
                Exp = Convert.ToInt32(temp[5]),
                OfflineTime = logoutTime
            };
            Alliance.Members.Add(member);
        }

        AllianceCtrl.UpdateAllianceInfo(Alliance);
        AllianceCtrl.InitAllianceMember(Alliance.Members);
    }

    public static void OnCreateAllianceReturn(object json)
    {
        List<object> data = (List<object>)json;

        // Only a long result is handled. Code 1 makes the local user President of league 1 and
        // refreshes the building menu; the other listed codes take no action.
        if (!(data[1] is long))
        {
            return;
        }

        int result = Convert.ToInt32(data[1]);
        switch (result)
        {
            case 1:
                UserData.Instance.LeagueId = 1;
                UserData.Instance.Title = AllianceConsts.AllianceTitle.President;
                BuildingMenu.Refresh();
                break;
            case -3:
                break;
            case -4:
                break;
            case -5:
                break;
            case -6:
                break;
            case -7:
                break;
        }
    }

    public static void OnModifyAllianceReturn(object json)
    {
        List<object> data = (List<object>)json;

        if (!(data[1] is long))
        {
            return;
        }

        int result = Convert.ToInt32(data[1]);
        switch (result)
        {
            case 1:
                AllianceCtrl.OnModifyAllianceSuccess();
                break;

            // Any result other than 1 is logged as a warning and nothing else changes.
            default:
                UtilLog.LogWarning("Modify alliance failed");
                break;
        }
    }

    public static void OnGetRandomAllianceReturn(object json)
    {
        List<object> data = (List<object>)json;

        if (data[1] is long)
        {
            return;
        }

        List<AllianceBrief> alliances = new List<AllianceBrief>();
        Dictionary<string, object> info = (Dictionary<string, object>)data[1];
        // Keys are alliance ids as strings, parsed with Convert.ToInt32. Limitation is derived
        // with the same 0/1/2 rule as in UpdateAllianceInfo.
        foreach (var i in info)
        {
            AllianceBrief brief = new AllianceBrief
            {
                Id = Convert.ToInt32(i.Key)
            };

            Dictionary<string, object> detail = (Dictionary<string, object>)i.Value;
            brief.CurrentMember = Convert.ToInt32(detail["member_amount"]);
            brief.MaxMember = Convert.ToInt32(detail["max_amount"]);
            brief.JungongLimit = Convert.ToInt32(detail["need_jungong"]);
            brief.Announcement = detail["title"].ToString();
            brief.Exp = Convert.ToInt32(detail["quarks"]);
            brief.NextExp = Convert.ToInt32(detail["next_level_quarks"]);
            brief.Limitation = Convert.ToBoolean(detail["need_approve"]) ? 1 : 0;
            brief.Limitation = Convert.ToBoolean(detail["accept_join"]) ? brief.Limitation : 2;
            brief.Level = Convert.ToInt32(detail["level"]);
            brief.Name = detail["name"].ToString();
            brief.Rank = Convert.ToInt32(detail["alliance_top"]);

            alliances.Add(brief);
        }

        AllianceCtrl.OnGetRandomAllianceReturn(alliances);
    }

    public static void OnSearchAllianceReturn(object json)
    {
        // Search replies share the random-list format, so they are parsed by the same code.
        OnGetRandomAllianceReturn(json);
    }

    public static void OnAllianceJoinReturn(object json)
    {
        List<object> data = (List<object>)json;

        // A long result only selects among cases that take no action; the handler then returns
        // without touching state.
        if (data[1] is long)
        {
            int result = Convert.ToInt32(data[1]);
            switch (result)
            {
                case -10:
                    break;
                case -8:
                    //联盟已加入
                    break;
                case -9:
                    //联盟人数已满
                    break;
                case 2:
                    break;
                case -4:
                    //已申请加入联盟
                    break;
                case -3:
                    //正在创建联盟
                    break;
            }
            return;
        }

        //直接加入
        List<object> member = (List<object>)data[1];

        //防重复
        if (IsDuplicateMember(Convert.ToInt32(member[0])))
        {
            return;
        }

        AllianceMember newMember = new AllianceMember
        {
            Id = Convert.ToInt32(member[0]),
            Name = member[1].ToString(),
            Title = (AllianceConsts.AllianceTitle)Convert.ToByte(member[2]),
            Level = Convert.ToInt32(member[3]),
            Rank = Convert.ToInt32(member[4]),
            Exp = Convert.ToInt32(member[5])
        };

        int id = newMember.Id;
        // Ids are compared as strings with the stored user id. If the joiner is the local user,
        // only UserData and the creation UI change, and the user is not added to Members.
        if (id.ToString() == ClientStore.GetUserId())
        {
            UserData.Instance.LeagueId = 1;
            UserData.Instance.Title = AllianceConsts.AllianceTitle.Member;
            AllianceCtrl.ClearCreationAndList();
        }
        else
        {
            Alliance.Members.Add(newMember);
            AllianceCtrl.AddMember(newMember);
            AllianceCtrl.UpdateAllianceInfo(Alliance);
        }
    }

    public static void OnRequestListReturn(object json)
    {
        List<object> data = (List<object>)json;

        // A long means no requests came back, but the panel is still rebuilt from the requests
        // already stored.
        if (data[1] is long)
        {
            //无申请
            AllianceCtrl.InitAllianceRequest(Alliance.Requests);
        }
        else
        {
            List<object> requests = (List<object>)data[1];
            foreach (var request in requests)
            {
                List<object> temp = (List<object>)request;

                //防重复
                if (IsDuplicateRequest(Convert.ToInt32(temp[0])))
                {
                    continue;
                }

                AllianceRequest req = new AllianceRequest
                {
                    Id = Convert.ToInt32(temp[0]),
                    Name = temp[1].ToString(),
                    Level = Convert.ToInt32(temp[2]),
                    Jungong = Convert.ToInt32(temp[3]),
                };
                Alliance.Requests.Add(req);
            }
            AllianceCtrl.InitAllianceRequest(Alliance.Requests);
        }
    }

    public static void OnAllianceDismiss(object rpcdata)
    {
        UserData.Instance.LeagueId = -1;
        Alliance = new AllianceDetail();
        AllianceCtrl.ClearMainPanel();
    }

    public static void OnAllianceMemberLeave(object json)
    {
        List<object> data = (List<object>)json;

        // A long result of 1 here means the local user left, so local alliance state is reset.
        if (data[1] is long)
        {
            int result = Convert.ToInt32(data[1]);
            if (result == 1)
            {
                UserData.Instance.LeagueId = -1;
                Alliance = new AllianceDetail();
                AllianceCtrl.ClearMainPanel();
            }
        }
        else
        {
            Dictionary<string, object> info = (Dictionary<string, object>)data[1];
            int id = Convert.ToInt32(info["uid"]);
            string nick = info["nick_name"].ToString();

            int oriIndex = -1;
            for (int i = 0; i < Alliance.Members.Count; ++i)
            {
                if (Alliance.Members[i].Id == id)
                {
                    oriIndex = i;
                    break;
                }
            }
            if (oriIndex >= 0)
                Alliance.Members.RemoveAt(oriIndex);
            // DeleteMember and UpdateAllianceInfo run even when the id was not found in Members.
            AllianceCtrl.DeleteMember(id);
            AllianceCtrl.UpdateAllianceInfo(Alliance);
        }
    }

    public static void OnAllianceMemberKicked(object json)
    {
        List<object> data = (List<object>)json;

        if (data[1] is long)
        {
            int result = Convert.ToInt32(data[1]);
            if (result == 1)
            {
            }
        }
        else
        {
            Dictionary<string, object> info = (Dictionary<string, object>)data[1];
            int id = Convert.ToInt32(info["uid"]);
            string nick = info["nick_name"].ToString();

            // When the kicked id is the local user, the alliance state is dropped and the member
            // list is not searched.
            if (id.ToString() == ClientStore.GetUserId())
            {
                UserData.Instance.LeagueId = -1;
                Alliance = new AllianceDetail();
                AllianceCtrl.ClearMainPanel();
                return;
            }

            int oriIndex = -1;
            for (int i = 0; i < Alliance.Members.Count; ++i)
            {
                if (Alliance.Members[i].Id == id)
                {
                    oriIndex = i;
                    break;
                }
            }
            if (oriIndex >= 0)
                Alliance.Members.RemoveAt(oriIndex);
            AllianceCtrl.DeleteMember(id);
            AllianceCtrl.UpdateAllianceInfo(Alliance);
        }
    }

    public static void OnAllianceMemberAppointed(object json)
    {
        List<object> data = (List<object>)json;
        if (data[1] is long)
        {
            int result = Convert.ToInt32(data[1]);
            if (result == 1)
            {
            }
        }
        else
        {
            List<object> info = (List<object>)data[1];
            // The third element holds [id, ?, title] entries; only positions 0 and 2 are read.
            List<object> users = (List<object>)info[2];
            foreach (List<object> u in users)
            {
                int id = Convert.ToInt32(u[0]);
                AllianceConsts.AllianceTitle title = (AllianceConsts.AllianceTitle)Convert.ToByte(u[2]);

                if (id.ToString() == ClientStore.GetUserId())
                {
                    // The local user's title and permissions are updated as each entry is met. The
                    // member list is refreshed once after all entries.
                    UserData.Instance.Title = title;
                    AllianceCtrl.ApplyPermission();
                }

                foreach (var m in Alliance.Members)
                {
                    if (m.Id == id)
                    {
                        m.Title = title;
                        break;
                    }
                }
            }
            AllianceCtrl.RefreshMembers();
        }
    }

    public static void OnAllianceRequestApprove(object json)
    {
        List<object> data = (List<object>)json;

        if (!(data[1] is long))
        {
            return;
        }

        int result = Convert.ToInt32(data[1]);
        switch (result)
        {
            case 1:
                break;
            case -12:
                break;
        }
    }

    public static void OnAllianceRequestReject(object json)
    {
        List<object> data = (List<object>)json;

        if (data[1] is long)
        {
            int result = Convert.ToInt32(data[1]);
            switch (result)
            {
                case 1:
                    //每个添加的都要判断
                    break;
                case -12:
                    break;
            }
        }
        else
        {
            List<object> userData = (List<object>)data[1];
        }
    }

    public static void OnAllianceNewRequest(object json)
    {
        List<object> data = (List<object>)json;

        // This handler has no result-code branch, so data[1] must be the request list.
        List<object> request = (List<object>)data[1];
        //防重复
        if (IsDuplicateRequest(Convert.ToInt32(request[0])))
        {
            return;
        }

        AllianceRequest req = new AllianceRequest
        {
            Id = Convert.ToInt32(request[0]),
            Name = request[1].ToString(),
            Level = Convert.ToInt32(request[2]),
            Jungong = Convert.ToInt32(request[3]),
        };

        Alliance.Requests.Add(req);
        AllianceCtrl.AddRequest(req);
    }

    public static void OnRequestProcessedOfficer(object json)
    {
        List<object> data = (List<object>)json;

        if (data[1] is long)
        {

            int result = Convert.ToInt32(data[1]);
            switch (result)
            {
                case -6:
                    break;
            }

        }
        else
        {
            List<object> info = (List<object>)data[1];
            int id = Convert.ToInt32(info[0]);

            // The payload's first element is the request id, which is removed from the stored
            // requests and from the panel.
            DeleteRequest(id);
        }
    }

    public static void OnCheckinInfoReturn(object json)
    {
        List<object> data = (List<object>)json;

        if (data[1] is long)
        {
            //no data, main panel is called before response
            return;
        }
        List<object> info = (List<object>)data[1];
        AllianceCheckinInfo checkinInfo = new AllianceCheckinInfo
        {
        };

        // Payload by position: checked flag, checked-in names, reward level, picked package ids.
        checkinInfo.Checked = Convert.ToBoolean(info[0]);
        checkinInfo.Members = new List<string>();
        List<object> members = (List<object>)info[1];
        foreach (var m in members)
        {
            checkinInfo.Members.Add(m.ToString());
        }
        checkinInfo.RewardLevel = Convert.ToInt32(info[2]);

        checkinInfo.PickLevel = new List<int>();
        List<object> pickedLevels = (List<object>)info[3];
        foreach (var p in pickedLevels)
        {
            checkinInfo.PickLevel.Add(Convert.ToInt32(p));
        }

        // The whole object is replaced, so the UI always receives a fully built
        // AllianceCheckinInfo.
        CheckinInfo = checkinInfo;
        AllianceCtrl.UpdateCheckinInfo(CheckinInfo);
    }

    public static void OnCheckinReturn(object json)
    {
        List<object> data = (List<object>)json;

        if (data[1] is long)
        {
            int result = Convert.ToInt32(data[1]);
            switch (result)
            {
                case 1:
                    //成功
                    CheckinInfo.Checked = true;
                    CheckinInfo.Members.Add(UserData.Instance.Nickname);
                    // RewardLevel becomes the highest i from 1 to 4 whose required count is met.
                    // If no threshold is met, it keeps its old value. If GetAmount gave 5, 10, 20
                    // and 30 and 12 members checked in, it would become 2.
                    for (int i = 1; i < 5; ++i)
                    {
                        if (CheckinInfo.Members.Count >= SignRewardInfo.GetAmount(i))
                        {
                            CheckinInfo.RewardLevel = i;
                        }
                    }
                    AllianceCtrl.UpdateCheckinInfo(CheckinInfo);
                    break;
                case -4:
                    //已签到
                    break;

            }
        }
    }

    public static void OnRewardPickReturn(object json)
    {
        List<object> data = (List<object>)json;

        if (data[1] is long)
        {
            int result = Convert.ToInt32(data[1]);
            switch (result)
            {
                case 1:
                    //领取成功
                    break;
                case -3:
                    //已领取
                    break;
            }
        }
    }

    public static void DeleteRequest(int id)
    {
        int index = -1;
        for (int i = 0; i < Alliance.Requests.Count; ++i)
        {
            if (Alliance.Requests[i].Id == id)
            {
                index = i;
                break;
            }
        }
        // An unknown id returns quietly, so AllianceCtrl.DeleteRequest is only called for stored
        // requests.
        if (index == -1)
        {
            return;
        }

        Alliance.Requests.RemoveAt(index);
        AllianceCtrl.DeleteRequest(id);
    }

    public static void Clear()
    {
        Alliance = new AllianceDetail();
        CheckinInfo = new AllianceCheckinInfo();
    }

    static bool IsDuplicateRequest(int id)
    {
        // Linear scan by id; the member check below works the same way.
        foreach (var request in Alliance.Requests)
        {
            if (request.Id == id)
            {
                return true;
            }
        }
        return false;
    }

    static bool IsDuplicateMember(int id)
    {
        foreach (var member in Alliance.Members)
        {
            if (member.Id == id)
            {
                return true;
            }
        }
        return false;
    }
}
