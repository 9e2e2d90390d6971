/*
 * Runs the alliance check-in panel. AllianceCheckin finds its widgets and builds four
 * AllianceCheckinPackage reward slots in Awake, and requests data from AllianceDataStore whenever
 * it is enabled. Replies arrive through UpdateCheckinInfo, which fills a pooled list of
 * AllianceCheckinItem name rows, sets the check-in button, and has every package recompute its
 * status from the same AllianceCheckinInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AllianceCheckin : MonoBehaviour
{
    UILabel packageAmount;
    UILabel checkinAmount;
    Transform checkinBtn;
    UIDraggableCamera draggableCam;
    List<AllianceCheckinPackage> packages = new List<AllianceCheckinPackage>();
    List<string> memberDataSource = new List<string>();

    /// <summary>
    /// Pool of name rows. It only grows: rows past the current member count are hidden rather than
    /// destroyed.
    /// </summary>
    List<AllianceCheckinItem> memberUiItems = new List<AllianceCheckinItem>();

    void Awake()
    {
        packageAmount = transform.Find("Package List/Labels/Picked Value").GetComponent<UILabel>();
        checkinAmount = transform.Find("Checkedin List/Labels/Checkedin Value").GetComponent<UILabel>();
        checkinBtn = transform.Find("Checkin Btn");
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(checkinBtn), Checkin, null, -1);
        draggableCam = transform.Find("Checkedin List/List/DraggableCam").GetComponent<UIDraggableCamera>();
        draggableCam.GetComponent<UIViewport>().sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
        // Four slots get ids 1 to 4, which matches the fixed "/4" in the picked-count label.
        for (int i = 0; i < 4; ++i)
        {
            // SetId writes labels that the package's Awake looks up, so it has to come after that
            // Awake.
            AllianceCheckinPackage package = transform.Find(string.Format("Package List/List/AlliancePackage {0}", i + 1)).gameObject.AddComponent<AllianceCheckinPackage>();
            package.SetId(i + 1);
            packages.Add(package);
        }
    }

    void OnEnable()
    {
        // A zero member count means alliance info has not arrived yet, so it is requested before
        // the check-in info. That count is the denominator of the checked-in label.
        if (AllianceDataStore.Alliance.CurrentMember == 0)
        {
            AllianceDataStore.GetAllianceInfo();
        }
        AllianceDataStore.GetAllianceCheckinInfo();
    }

    void Checkin(object args)
    {
        TcpRpc.Call(2024, new List<object>());
    }

    public void UpdateCheckinInfo(AllianceCheckinInfo info)
    {
        memberDataSource = info.Members;
        // memberDataSource is the same list object as info.Members, so this sorts the caller's
        // list in place.
        memberDataSource.Sort();
        // With 7 members and 5 rows, 2 rows are added. With 3 members none are added, and rows 3
        // and 4 are hidden below.
        int toBeAdded = memberDataSource.Count - memberUiItems.Count;
        for (int i = 0; i < toBeAdded; ++i)
        {
            AddCheckinItem();
        }

        for (int i = 0; i < memberDataSource.Count; ++i)
        {
            memberUiItems[i].ApplyData(memberDataSource[i]);
            memberUiItems[i].gameObject.SetActive(true);
        }

        for (int i = memberDataSource.Count; i < memberUiItems.Count; ++i)
        {
            memberUiItems[i].gameObject.SetActive(false);
        }

        // Once checked in, the button shows the button_ash sprite and its collider is off, so it
        // takes no more clicks.
        checkinBtn.Find("Sprite").GetComponent<UISprite>().spriteName = info.Checked ? "button_ash" : "bluebutton";
        checkinBtn.GetComponent<BoxCollider>().enabled = !info.Checked;
        packageAmount.text = string.Format("{0}/4", info.PickLevel.Count);
        checkinAmount.text = string.Format("{0}/{1}", info.Members.Count, AllianceDataStore.Alliance.CurrentMember);

        foreach (AllianceCheckinPackage package in packages)
        {
            package.Refresh(info);
        }
        // AddCheckinItem attaches the drag camera to every new row, so this final pass decides the
        // real setting.
        EnableDrag();
    }

    void Update()
    {
        // Keeps the count in step with the store between UpdateCheckinInfo calls. The null check
        // covers a CheckinInfo whose Members list is not filled.
        if (checkinAmount != null && AllianceDataStore.CheckinInfo.Members != null)
        {
            checkinAmount.text = string.Format("{0}/{1}", AllianceDataStore.CheckinInfo.Members.Count, AllianceDataStore.Alliance.CurrentMember);
        }
    }

    void EnableDrag()
    {
        foreach (var obj in memberUiItems)
        {
            // 9 or more names attach the drag camera to every row; 8 or fewer clear it.
            obj.GetComponent<UIDragCamera>().draggableCamera = memberDataSource.Count > 8 ? draggableCam : null;
        }
    }

    void AddCheckinItem()
    {
        Transform checkinItem = UIManager.InstantiateToParent("UI/Alliance/AllianceCheckinItem", "/UIRoot/Camera/Stretch/StretchPanel/AllianceEventPanel/MidPart/Checkin Panel/Checkedin List/List", string.Format("Check in Item {0}", memberUiItems.Count));
        checkinItem.GetComponent<UIDragCamera>().draggableCamera = draggableCam;
        // Rows stack 45 units apart by pool index, so index 2 sits at y = -90.
        checkinItem.localPosition = new Vector3(0, -45 * memberUiItems.Count, 0);
        AllianceCheckinItem ci = checkinItem.gameObject.AddComponent<AllianceCheckinItem>();
        ci.InitComponents();
        memberUiItems.Add(ci);
    }
}

public class AllianceCheckinItem : MonoBehaviour
{
    UILabel nameLabel;
    public void InitComponents()
    {
        nameLabel = transform.Find("Name").GetComponent<UILabel>();
    }

    public void ApplyData(string member)
    {
        nameLabel.text = member;
    }
}

public class AllianceCheckinPackage : MonoBehaviour
{
    int id;

    Transform pickBtn;
    UILabel amountLabel;
    UILabel titleLabel;
    AllianceConsts.AlliancePackageStatus status;

    void Awake()
    {
        pickBtn = transform.Find("PickBtn");
        amountLabel = transform.Find("Amount").GetComponent<UILabel>();
        titleLabel = transform.Find("Title").GetComponent<UILabel>();

        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(pickBtn), PickReward, null, -1);
    }

    public void Refresh(AllianceCheckinInfo info)
    {
        // Picked wins over CanPick. With RewardLevel 2 and PickLevel {1}, package 1 is Picked, 2
        // is CanPick, and 3 and 4 are NotEnough.
        if (info.PickLevel.Contains(id))
        {
            status = AllianceConsts.AlliancePackageStatus.Picked;
        }
        else if (info.RewardLevel >= id)
        {
            status = AllianceConsts.AlliancePackageStatus.CanPick;
        }
        else
        {
            status = AllianceConsts.AlliancePackageStatus.NotEnough;
        }

        pickBtn.Find("Label").GetComponent<UILabel>().text = AllianceConsts.AlliancePackageLabelMap[status];
        pickBtn.GetComponent<BoxCollider>().enabled = status == AllianceConsts.AlliancePackageStatus.CanPick;
    }

    public void SetId(int package)
    {
        id = package;
        amountLabel.text = string.Format("X{0}", SignRewardInfo.GetYuanbao(id));
        titleLabel.text = string.Format("{0}[00FF00]人签到礼包[-]", SignRewardInfo.GetAmount(id));
    }

    void PickReward(object args)
    {
        AllianceDataStore.PickReward(id);
    }
}
