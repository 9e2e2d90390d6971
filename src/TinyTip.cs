/*
 * Shows a short-lived tip panel: Instance destroys any panel still held in the static myui,
 * instantiates a new one under the top UI root and returns its TinyTip. That component's Awake
 * starts a three-second coroutine that destroys the panel myui refers to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TinyTip : MonoBehaviour
{
    protected TinyTip()
    {
    }
    static string MAIN_UI_PATH = "UI/Panels/TinyTip";
    static GameObject myui;

   IEnumerator End()
    {
        yield return new WaitForSeconds(3.0f);
        Destroy(myui);
    }


    void Awake()
    {        
        StartCoroutine(End());
    }

    public void SetTip( string tip )
    {
        // Requires the prefab to have a child named Label carrying a UILabel.
        myui.transform.Find( "Label" ).gameObject.GetComponent<UILabel>().text = tip;
    }
    public static TinyTip Instance()
    {
        if (myui != null)
        {
            GameObject.Destroy(myui);
        }
        myui = UIManager.InstantiateToParent(MAIN_UI_PATH, "/TopUIRoot/Camera/Stretch/StretchPanel", "TinyTip").gameObject;
        return myui.GetComponent<TinyTip>();
    }

    public static void ShowTips( string tips )
    {
        Instance().SetTip( tips );
    }

    public static void OnServerShowTips(object rpcData)
    {
        // The server payload is a list whose first element is the tip text; null or empty text is
        // logged and not shown.
        List<object> param = (List<object>)rpcData;
        string tips = (string)param[0];
        if(string.IsNullOrEmpty(tips))
        {
            UtilLog.LogNormal("server show bad tiny tips");
            return;
        }
        ShowTips(tips);
    }
}
