/*
 * Shows one alliance's details in an info panel and wires the panel's optional action buttons.
 * Awake caches the value labels by child path. It registers click handlers only for the buttons
 * that exist under this object, so one component serves layouts with different button sets.
 * ApplyTransforms must hand over the sibling panels before the list, update or ranking clicks,
 * since each of those hides this panel and shows another. The two UpdateView overloads fill the
 * same labels, but the AllianceDetail one keeps the record for the update editor and the
 * AllianceBrief one keeps the record whose Id the apply button sends.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceInfo : MonoBehaviour {
    private UILabel nameLabel;
	private UILabel levelLabel;
	private UILabel memberLabel;
	private UILabel limitationLabel;
    private UILabel jungongLimit;
    private UISprite jungongIcon;
	private UILabel expLabel;
	private UILabel announcementLabel;
    private Transform applyBtn;
    private Transform listBtn;
    private Transform updateBtn;
    private Transform rankingBtn;
    private Transform eventButtonTr;
    private Transform dismissButtonTr;
    private Transform allianceListTr;
    private Transform updateAllianceTr;
    private Transform rankTr;
    private AllianceDetail alliance;
	private AllianceBrief allianceBrief;

	private void Awake() {
		nameLabel = transform.Find("Infos/Name/Value").GetComponent<UILabel>();
		announcementLabel = transform.Find ("Infos/Announcement/Value").GetComponent<UILabel> ();
		expLabel = transform.Find ("Infos/Exp/Value").GetComponent<UILabel> ();
		levelLabel = transform.Find ("Infos/Level/Value").GetComponent<UILabel> ();
		jungongLimit = transform.Find ("Infos/JungongLimit/Value").GetComponent<UILabel> ();
        jungongIcon = transform.Find("Infos/JungongLimit/Sprite").GetComponent<UISprite>();
		limitationLabel = transform.Find ("Infos/Limitation/Value").GetComponent<UILabel> ();
		memberLabel = transform.Find ("Infos/Members/Value").GetComponent<UILabel> ();
        applyBtn = transform.Find("ApplyBtn");
        // Each button is optional: when the child is absent, no handler is registered and the
        // field stays null.
        if (applyBtn != null) {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(applyBtn), OnApplyBtnClick);
        }
        listBtn = transform.Find("ListBtn");
        if (listBtn != null) {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(listBtn), OnListBtnClick);
        }
        updateBtn = transform.Find("UpdateBtn");
        if (updateBtn != null) {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(updateBtn), OnUpdateBtnClick);
            // Visibility follows the title read once here; ApplyPermission later changes only the
            // dismiss label, not this button.
            updateBtn.gameObject.SetActive(UserData.Instance.Title == AllianceConsts.AllianceTitle.President);
        }
        rankingBtn = transform.Find("RankingBtn");
        if (rankingBtn != null) {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(rankingBtn), OnRankingBtnClick);
        }
        eventButtonTr = transform.Find("EventBtn");
        if (eventButtonTr != null){
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(eventButtonTr), OnEventButtonClick);
        }
        dismissButtonTr = transform.Find("DismissBtn");
        if (dismissButtonTr != null) {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(dismissButtonTr), OnDismissButtonClick);
        }
    }

    /// <summary>
    /// Gives the dismiss button a dissolve or a leave caption by title. It returns early in layouts
    /// without that button. AllianceMainPanel.ApplyPermission calls it after setting its own
    /// dismiss caption.
    /// </summary>
    public void ApplyPermission() {
        if (dismissButtonTr == null) {
            return;
        }
        dismissButtonTr.Find("Label").GetComponent<UILabel>().text = UserData.Instance.Title == AllianceConsts.AllianceTitle.President ? "解散联盟" : "退出联盟";
    }

    private void OnDismissButtonClick(object args) {
        AllianceCtrl.DismissAlliance();
    }

    private void OnEventButtonClick(object args){
        AllianceCtrl.ActivateEventPanel();
    }

    private void OnRankingBtnClick(object args) {
        gameObject.SetActive(false);
        rankTr.gameObject.SetActive(true);
        // Hides this panel, shows the ranking panel and turns on Ranking's separate page buttons.
        Ranking.ShowPageBtns(true); // 需要显示单独显示上下页按钮
    }

    private void OnUpdateBtnClick(object args) {
        // The editor is prefilled with the stored detail and given this transform before the
        // panels swap; alliance is only set by UpdateView(AllianceDetail).
        updateAllianceTr.GetComponent<AllianceCreation>().UpdateDefaultValue(alliance, this.transform);
        gameObject.SetActive(false);
        updateAllianceTr.gameObject.SetActive(true);
    }
    
    private void OnListBtnClick(object args) {
        gameObject.SetActive(false);
        allianceListTr.gameObject.SetActive(true);
    }

    /// <summary>
    /// Sends RPC request 2012 with the stored brief's Id as its only parameter; allianceBrief is
    /// only set by UpdateView(AllianceBrief).
    /// </summary>
    private void OnApplyBtnClick(object args) {
        int requestId = 2012;
        List<object> _params = new List<object>();
        _params.Add(allianceBrief.Id);       
        TcpRpc.Call(requestId, _params); 
    }

    /// <summary>
    /// Stores the panels the click handlers switch to; callers may pass null for any of them.
    /// </summary>
    public void ApplyTransforms(Transform allianceList, Transform updateAlliance, Transform rank) {
        this.allianceListTr = allianceList;
        this.updateAllianceTr = updateAlliance;
        this.rankTr = rank;
    }

    public void UpdateView(AllianceDetail detail) {
        alliance = detail;
        nameLabel.text = alliance.Name;
        levelLabel.text = alliance.Level.ToString();
        memberLabel.text = string.Format("{0}/{1}", alliance.CurrentMember, alliance.MaxMember);
        // Limitation is used directly as an index into LimitationList, so a value outside its
        // range throws.
        limitationLabel.text = AllianceConsts.LimitationList[ alliance.Limitation];
        jungongLimit.text = alliance.JungongLimit.ToString();
        // Puts the icon to the right of the printed number: x = label x + printed text width +
        // icon width, keeping y and z. For example, label x 100, text 40 wide and icon 20 wide
        // give icon x 160. It comes after the text is set so printedSize measures the new value.
        this.jungongIcon.transform.localPosition = new Vector3(jungongLimit.transform.localPosition.x + jungongLimit.printedSize.x + jungongIcon.width, this.jungongIcon.transform.localPosition.y, this.jungongIcon.transform.localPosition.z);
        expLabel.text = string.Format("{0}/{1}", alliance.Exp, alliance.NextExp);
        announcementLabel.text = alliance.Announcement;
    }

    public void UpdateView(AllianceBrief brief) {
        this.allianceBrief = brief;
        nameLabel.text = brief.Name;
        levelLabel.text = brief.Level.ToString();
        memberLabel.text = string.Format("{0}/{1}", brief.CurrentMember, brief.MaxMember);
        limitationLabel.text = AllianceConsts.LimitationList[brief.Limitation];
        jungongLimit.text = brief.JungongLimit.ToString();
        this.jungongIcon.transform.localPosition = new Vector3(jungongLimit.transform.localPosition.x + jungongLimit.printedSize.x + jungongIcon.width, this.jungongIcon.transform.localPosition.y, this.jungongIcon.transform.localPosition.z);
        expLabel.text = string.Format("{0}/{1}", brief.Exp, brief.NextExp);
        announcementLabel.text = brief.Announcement;
        // When Limitation is 2 the apply button is hidden and the list button moves from (195,
        // -245) to (50, -245).
        this.applyBtn.gameObject.SetActive(!(brief.Limitation == 2));
        this.listBtn.transform.localPosition = brief.Limitation != 2 ? new Vector3(195, -245, 0) : new Vector3(50, -245, 0);
    }
}
