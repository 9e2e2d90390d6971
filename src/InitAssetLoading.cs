/*
 * Starts the login loading screen, then in one coroutine step initialises login, swaps itself out
 * of the module list for StaticShowLoading and marks loading as complete. Update reports www's
 * progress only while www is non-null.
 */
using UnityEngine;
using System.Collections;

public class InitAssetLoading : MonoBehaviour
{
    private WWW www;

    /// <summary>
    /// 若是“”就是没有,
    /// </summary>
    private string assetBundlePath = string.Empty;

    public string GetLocalPath()
    {
        return string.Empty;
    }

    void Start()
    {
		Loading.BeginShow(Loading.LoadingType.LoginProgress);
		StartCoroutine(LoadAssetBundle());
    }

    void Update()
    {
        if (www != null)
        {
            Loading.ShowStage("正在加载资源...", www.progress, 1.0f);
        }
    }

    private IEnumerator LoadAssetBundle()
    {
		Login.Init(false);
        Main.AddModule(typeof(StaticShowLoading), "StaticShowLoading");
        // Removing this module here means its Update no longer runs after this step.
        Main.DelModule(this);
        Loading.ShowStage("资源加载成功", 1.0f, 1.0f);
		yield break;
    }
}
