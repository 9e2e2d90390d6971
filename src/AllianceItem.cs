/*
 * Binds one alliance row in the list. Awake finds the labels and the apply button and registers
 * the button's click. ApplyData stores the AllianceBrief and writes its fields into the labels.
 * Clicking apply sends RPC 2012 with the stored alliance's Id, so ApplyData must have run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllianceItem : MonoBehaviour
{
    UILabel rankLabel;
    UILabel nameLabel;
    UILabel levelLabel;
    UILabel memberLabel;
    UILabel expLabel;

    Transform applyBtn;

    public AllianceBrief Alliance;

    public int Id
    {
        get { return Alliance.Id; }
    }

    void Awake()
    {
        rankLabel = transform.Find("Rank").GetComponent<UILabel>();
        nameLabel = transform.Find("Name").GetComponent<UILabel>();
        levelLabel = transform.Find("Level").GetComponent<UILabel>();
        memberLabel = transform.Find("Member").GetComponent<UILabel>();
        expLabel = transform.Find("Exp").GetComponent<UILabel>();

        applyBtn = transform.Find("ApplyBtn");
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(applyBtn), OnApplyBtnClick);
    }

    void OnApplyBtnClick(object args)
    {
        const int RPCID = 2012;
        List<object> l = new List<object> { Id };
        TcpRpc.Call(RPCID, l);
    }

    public void ApplyData(AllianceBrief brief)
    {
        Alliance = brief;
        nameLabel.text = Alliance.Name;
        rankLabel.text = Alliance.Rank.ToString();
        levelLabel.text = Alliance.Level.ToString();
        // Shown as current over maximum, for example 12/50.
        memberLabel.text = string.Format("{0}/{1}", Alliance.CurrentMember, Alliance.MaxMember);
        expLabel.text = Alliance.Exp.ToString();
        // The apply button is hidden only when Limitation is 2.
        applyBtn.gameObject.SetActive(Alliance.Limitation != 2);
    }
}
