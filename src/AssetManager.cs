using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public delegate void AssetCallback(Object asset);
public class AssetManager : MonoBehaviour
{
    /// <summary>
    /// Maps each asset platform to its directory name; a platform missing here makes
    /// GetPlatformAssetDir throw KeyNotFoundException.
    /// </summary>
    static Dictionary<ConfigDef.AssetPlatform, string> platformDirTab = new Dictionary<ConfigDef.AssetPlatform, string>()
    {
        {ConfigDef.AssetPlatform.Android, "Android" },
        {ConfigDef.AssetPlatform.IPhone, "IPhone" },
        {ConfigDef.AssetPlatform.IPad, "IPad" },
    };
    public static string extensionName { get { return ".sc"; } }
    public static string bundleSaveName { get { return "Res"; } }
    /// <summary>
    /// when we want to save a asset in assetbundle, we cannot use its
    /// origin filename, we should convert it into a legal one.
    /// </summary>
    /// <param name="assetPath"></param>
    /// <returns></returns>
    public static string FlatAssetPath(string assetPath)
    {
        // Backslashes are normalised first so both separator styles flatten alike, e.g.
        // "ui\\icons/a.png" becomes "ui_icons_a.png".
        string flatted = assetPath.Replace("\\", "/");
        flatted = flatted.Replace("/", "_");
       return flatted; 
    }
    //singleton
    static AssetManager mInstance = null;
    /// <summary>
    /// Null until Awake has run on some instance; the last instance to wake replaces any earlier
    /// one.
    /// </summary>
    public static AssetManager GetInstance() { return mInstance; }
    private AssetBundle mBundle = null;//the resource bundle
    private Dictionary<string, Object> cacheAssetTable;
    private void Awake()
    {
        mInstance = this;
    }
    /// <summary>
    /// get ont platform asset dir
    /// e.g Android
    /// </summary>
    /// <param name="pf"></param>
    /// <returns></returns>
    public static string GetPlatformAssetDir(ConfigDef.AssetPlatform pf)
    {
        string assetLab = platformDirTab[pf];
        return assetLab;
    }

    /// <summary>
    /// set the bundle
    /// </summary>
    /// <param name="b"></param>
    public void SetBundle(AssetBundle b)
    {
        mBundle = b;
    }

    static Object GetEditorAsset(string assetPath)
    {
        // Editor-only lookup: the path is taken relative to the bundle source folder and keeps its
        // extension.
        assetPath = "Assets/StarCraft/AssetBundle/" + assetPath;
        Object r = Resources.LoadAssetAtPath<Object>(assetPath);
        if (r == null)
        {
            UtilLog.LogNormal("GetEditorAsset null:" + assetPath);
        }
        return r;
    }

    private static Object GetCacheAsset(string assetPath)
    {
        // Nothing is cached before the manager exists or before the first successful async load
        // creates the table.
        if (mInstance == null || mInstance.cacheAssetTable == null)
        {
            return null;
        }
        try
        {
            // A path not in the table throws inside the indexer, and that is turned into a null
            // "not cached" result.
            return mInstance.cacheAssetTable[assetPath];
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    private static void TryCacheAsset(string assetPath, Object asset)
    {
        if (asset == null)
        {
            UtilLog.LogWarning("bad asset when try to cache:" + assetPath);
            return;
        }
        // The table is created lazily; this dereferences mInstance, which LoadAssetAsync only
        // reaches through a live instance.
        if (mInstance.cacheAssetTable == null)
        {
            mInstance.cacheAssetTable = new Dictionary<string, Object>();
        }
        // Only paths listed in CacheAssets.pathList are kept, so other async loads are fetched
        // again on every request.
        if (CacheAssets.pathList.Contains(assetPath))
        {
            mInstance.cacheAssetTable[assetPath] = asset;
        }
    }

    /// <summary>
    /// load a asset sync
    /// </summary>
    /// <param name="assetPath"></param>
    /// <returns></returns>
    public static Object GetAsset(string assetPath)
    {
        //try to get from cache
        Object cacheAsset = GetCacheAsset(assetPath);
        if (cacheAsset != null)
        {
            return cacheAsset;
        }
        // Resources.Load takes paths without an extension, so everything from the last '.' is
        // stripped, e.g. "Audio/a.b.wav" loads "Audio/a.b".
        int index = assetPath.LastIndexOf('.');
        if (index >= 0)
            return Resources.Load(assetPath.Substring(0,index));
        else
            return Resources.Load(assetPath);
    }

    /// <summary>
    /// load a asset async
    /// </summary>
    /// <param name="assetPath"></param>
    /// <returns></returns>
    IEnumerator LoadAssetAsync(string assetPath, AssetCallback callback)
    {
        // Requires SetBundle to have been called first; the bundle is looked up by the full path
        // as given.
        AssetBundleRequest abr = mBundle.LoadAsync(assetPath, typeof(Object));
        yield return abr;
        Object asset = abr.asset;
        TryCacheAsset(assetPath, asset);
        // The callback also runs when the load failed, and then it receives null.
        callback(asset);
    }
    /// <summary>
    /// load an asset async
    /// </summary>
    /// <param name="assetPath"></param>
    /// <param name="callback"></param>
    public static void GetAssetAsync(string assetPath, AssetCallback callback)
    {
        //try to get from cache
        Object cacheAsset = GetCacheAsset(assetPath);
        // A cache hit calls back synchronously, before GetAssetAsync returns; a miss calls back in
        // a later frame.
        if (cacheAsset != null)
        {
            callback(cacheAsset);
            return;
        }
        //load via assetbundle
        if (!mInstance)
        {
            UtilLog.LogError("no asset manager when get asset:" + assetPath);
            return;
        }
        // The coroutine belongs to the manager, so it stops if that GameObject is disabled or
        // destroyed.
        mInstance.StartCoroutine(mInstance.LoadAssetAsync(assetPath, callback));
    }
}
