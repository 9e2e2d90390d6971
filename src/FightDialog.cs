/*
 * Shows a reusable in-battle dialog window whose text, speaker name and portrait are all looked up
 * from FBDialogInfo by dialog id. InitFBWnd creates the window once and caches it in a static
 * field, or re-activates the cached one. It then picks the left or right layout, types the text
 * out with a TypewriterEffect, and wires two inputs. The jump button goes through UIEventManager,
 * and a press anywhere on the window goes to the stored callback. Clear destroys the window and
 * drops both the cache and the callback, so the next InitFBWnd call builds everything again.
 */
using UnityEngine;


public class FightDialog : MonoBehaviour
{

    static string MAIN_UI_PATH = "UI/Panels/FightDialog";
    /// <summary>
    /// Cached window root, shared by every call. It stays non-null between dialogs until Clear
    /// runs, so later calls reuse the same objects and their leftover state.
    /// </summary>
    static Transform FBDialogWnd;
    static string atlasmainpath = "Atlas/";

    public delegate void ButtonClickDelegate();

    /// <summary>
    /// Set by InitFBWnd and invoked by BgPressCallBack. Each InitFBWnd call replaces it, so only
    /// the most recent dialog's callback fires.
    /// </summary>
    private static ButtonClickDelegate clickedCb;

    public static void InitFBWnd(UIEventManager.UIEventCallback jumpBtnCb, ButtonClickDelegate mclickedCb, string dialogId)
    {
        string mContent = FBDialogInfo.GetContent(dialogId);
        int mPosition = FBDialogInfo.GetPosition(dialogId);
        string iconFirst = FBDialogInfo.GetIconFirst(dialogId);
        string iconSecond = FBDialogInfo.GetIconSecond(dialogId);
        int iconWidth = FBDialogInfo.GetIconWidth(dialogId);
        int iconHeight = FBDialogInfo.GetIconHeight(dialogId);
        string jumpName = FBDialogInfo.GetWho(dialogId);
        // Unity's overloaded bool test is false both for a null reference and for a window that
        // has been destroyed, so either case falls through to creating a new one.
        if (FBDialogWnd)
        {

            FBDialogWnd.gameObject.SetActive(true);
        }
        else
        {
            FBDialogWnd = UIManager.InstantiateToParent(MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "FightDialog");
            FBDialogWnd.localPosition = Vector3.zero;
            FBDialogWnd.localScale = Vector3.one;

            FBDialogWnd.gameObject.SetActive(true);
        }

        // A position of 0 selects the left-side set of widgets, and any other value, not just 1,
        // selects the right-side set.
        FBDialogWnd.Find("dialogleft").gameObject.SetActive(mPosition == 0);
        FBDialogWnd.Find("dialogright").gameObject.SetActive(!(mPosition == 0));
        FBDialogWnd.Find("PersonLeft").gameObject.SetActive(mPosition == 0);
        FBDialogWnd.Find("PersonRight").gameObject.SetActive(!(mPosition == 0));
        FBDialogWnd.Find("tipleft").gameObject.SetActive(mPosition == 0);
        FBDialogWnd.Find("tipright").gameObject.SetActive(!(mPosition == 0));
        FBDialogWnd.Find("nameleft").gameObject.SetActive(mPosition == 0);
        FBDialogWnd.Find("nameright").gameObject.SetActive(!(mPosition == 0));

        // Both portraits get the same size, atlas and sprite even though only one is visible, so
        // whichever side is active is already correct.
        FBDialogWnd.Find("PersonLeft").GetComponent<UISprite>().width = iconWidth;
        FBDialogWnd.Find("PersonLeft").GetComponent<UISprite>().height = iconHeight;
        FBDialogWnd.Find("PersonRight").GetComponent<UISprite>().width = iconWidth;
        FBDialogWnd.Find("PersonRight").GetComponent<UISprite>().height = iconHeight;
        // The atlas prefab path is "Atlas/" plus iconFirst plus ".prefab". If the asset or its
        // UIAtlas is missing, the sprites keep whatever atlas they had, which on a reused window
        // is the previous dialog's.
        GameObject atlasGameObj = (GameObject)AssetManager.GetAsset(atlasmainpath + iconFirst + ".prefab");
        if (atlasGameObj != null)
        {
            UIAtlas uiatlas = atlasGameObj.GetComponent<UIAtlas>();
            if (uiatlas != null)
            {
                FBDialogWnd.Find("PersonRight").gameObject.GetComponent<UISprite>().atlas = uiatlas;
                FBDialogWnd.Find("PersonLeft").gameObject.GetComponent<UISprite>().atlas = uiatlas;
            }
        }

        FBDialogWnd.Find("PersonRight").gameObject.GetComponent<UISprite>().spriteName = iconSecond;
        FBDialogWnd.Find("PersonLeft").gameObject.GetComponent<UISprite>().spriteName = iconSecond;

        UILabel leftdialog = FBDialogWnd.Find("dialogleft").gameObject.GetComponent<UILabel>();
        // Both dialog labels are emptied first, so the hidden side never shows stale text and the
        // visible side starts blank for the typewriter.
        string content = string.Empty;
        FBDialogWnd.Find("dialogright").gameObject.GetComponent<UILabel>().text = content;
        leftdialog.text = content;

        UILabel leftname = FBDialogWnd.Find("nameleft").gameObject.GetComponent<UILabel>();
        content = jumpName;
        FBDialogWnd.Find("nameright").gameObject.GetComponent<UILabel>().text = content;
        leftname.text = content;
        if (mPosition == 0)
        {
            // The old effect is removed with DestroyImmediate rather than Destroy. A deferred
            // destroy would leave it attached this frame, and the GetComponent calls below could
            // then configure the old instance instead of the new one.
            if (FBDialogWnd.Find("dialogleft").gameObject.GetComponent<TypewriterEffect>())
            {
                DestroyImmediate(FBDialogWnd.Find("dialogleft").gameObject.GetComponent<TypewriterEffect>());
            }

            FBDialogWnd.Find("dialogleft").gameObject.AddComponent<TypewriterEffect>();
            // At 40 characters per second, a 120-character line finishes typing in about 3
            // seconds.
            FBDialogWnd.Find("dialogleft").gameObject.GetComponent<TypewriterEffect>().charsPerSecond = 40;
            FBDialogWnd.Find("dialogleft").gameObject.GetComponent<TypewriterEffect>().mText = mContent;
        }
        else
        {

            if (FBDialogWnd.Find("dialogright").gameObject.GetComponent<TypewriterEffect>())
            {
                DestroyImmediate(FBDialogWnd.Find("dialogright").gameObject.GetComponent<TypewriterEffect>());
            }


            FBDialogWnd.Find("dialogright").gameObject.AddComponent<TypewriterEffect>();
            FBDialogWnd.Find("dialogright").gameObject.GetComponent<TypewriterEffect>().charsPerSecond = 40;
            FBDialogWnd.Find("dialogright").gameObject.GetComponent<TypewriterEffect>().mText = mContent;
        }
        Transform nextBtn = FBDialogWnd.Find("JumpBtn");
        // The button must carry a UIEventSender before its full hierarchy path is registered with
        // UIEventManager. That path is the key that routes its click to jumpBtnCb.
        if(nextBtn != null)
        {
            UIEventSender sender = nextBtn.gameObject.GetComponent<UIEventSender>();
            if (!sender)
            {
                nextBtn.gameObject.AddComponent<UIEventSender>();
            }

            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(nextBtn), jumpBtnCb);
        }
        
        clickedCb = mclickedCb;
        // Plain assignment replaces any earlier onPress handler, so repeated InitFBWnd calls do
        // not stack press callbacks.
        UIEventListener.Get(FBDialogWnd.gameObject).onPress = BgPressCallBack;
    }

    static void BgPressCallBack(GameObject go, bool state)
    {
        // Reacts only to press-down (state true) and ignores the release, so one tap invokes the
        // callback once.
        if (state)
        {
            clickedCb();
        }
    }

    /// <summary>
    /// Clear & Destroy myself
    /// </summary>
    public static void Clear()
    {

        // Nulling the cache forces the next InitFBWnd to instantiate a fresh window instead of
        // touching a destroyed one.
        if (FBDialogWnd)
        {
            Destroy(FBDialogWnd.gameObject);
            FBDialogWnd = null;
        }
        clickedCb = null;
    }
}
