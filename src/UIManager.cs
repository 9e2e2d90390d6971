/*
 * Loads UI prefabs, looks up UI objects by slash-separated paths, creates them under a parent and
 * destroys them. Lookups relative to "/UIRoot" use a root transform cached on first use, while the
 * ForAnyRoot variants find the root named by the path's first segment on every call. Instantiation
 * loads the prefab from AssetManager or Resources, finds the parent, reparents while keeping the
 * prefab's local position and scale, and renames the copy; the GetOrCreate methods return an
 * existing child first. Destroying a UI object also unloads unused assets and forces a garbage
 * collection.
 */
using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Cached by GetUITransform; once the root object is destroyed Unity's null comparison is true,
    /// so it is looked up again.
    /// </summary>
    static Transform rootTransform = null;

    //提供UI预设
    public static GameObject GetUIPrefab(string prefabPath)
    {
        //findpath
        string findPath = string.Format("{0:s}.prefab", prefabPath);
        GameObject go = AssetManager.GetAsset(findPath) as GameObject;
        if (!go)
        {
            go = Resources.Load(prefabPath) as GameObject;
        }

        // Null is returned after the warning; callers check it before instantiating.
        if (!go)
        {
            UtilLog.LogWarning("No such Assets in Resources!:\t" + prefabPath);
        }

        return go;
    }

    //获取UI物体的Transform
    public static Transform GetUITransform(string path)
    {
        if (string.IsNullOrEmpty(path))
            return null;

        // The path is reduced by UtilString.GetChildPath before it is searched for under the root.
        path = UtilString.GetChildPath(path);

        if (rootTransform == null)
        {
            GameObject rootObj = GameObject.Find("/UIRoot");

            if (rootObj == null)
            {
                UtilLog.LogError("no ui root obj");
                return null;
            }

            rootTransform = rootObj.transform;
        }


        return rootTransform.Find(path);
    }

    public static Transform GetUITransformForAnyRoot(string path)
    {
        if (path == null)
        {
            return null;
        }

        // The same full path yields both the root to search from and the child path to find under
        // it.
        string childPath = UtilString.GetChildPath(path);
        string rootPath = GetRootPath(path);

        Transform tr = null;
        {
            GameObject rootObj = GameObject.Find(rootPath);
            if (rootObj == null)
            {
                UtilLog.LogError("no ui root obj=" + rootPath);
                return null;
            }
            tr = rootObj.transform;
        }

        return tr.Find(childPath);
    }

    //摧毁UI物体的方法
    public static void DestroyUITransform(string fullPath)
    {
        Transform trans = GetUITransform(fullPath);

        if (!trans)
            return;

        DestoryUI(trans);
    }

    //删除UI物体
    public static void DestoryUI(Transform tr)
    {
        if (!tr)
            return;

        // Immediate destruction, followed by Clear, makes DestoryUI an expensive call.
        Object.DestroyImmediate(tr.gameObject);

        Clear();
    }

    /// <summary>
    /// Splits on '/' and keeps the second piece as the root, so "/UIRoot/Panel/Btn" gives "/UIRoot"
    /// but "A/B" gives "/B"; a path without '/' gives null.
    /// </summary>
    public static string GetRootPath(string path)
    {
        if (path == null)
        {
            return null;
        }
        if (!path.Contains("/"))
        {
            return null;
        }
        string[] chars = path.Split('/');
        if (chars.Length > 1)
        {
            return "/" + chars[1];
        }

        return path;
    }

    //实例化

    /// <summary>
    /// 把UI放到uiroot下指定路径的UI物体下
    /// 如果父亲指定为根节点，不要在第一个位置添加“/”
    /// </summary>
    /// <param name="prefabPath">The UI's factory path</param>
    /// <param name="parentPath">The UI's parent path</param>
    /// <param name="childName">UI object name</param>
    /// <returns>The created UI </returns>
    public static Transform InstantiateToParent(string prefabPath, string parentPath, string childName)
    {
        GameObject goPrefab = GetUIPrefab(prefabPath);
        // A missing prefab returns null before Instantiate is called.
        if (!goPrefab)
            return null;
        GameObject go = Object.Instantiate(goPrefab) as GameObject;

        if (!go)
        {
            return null;
        }

        Transform transParent = GetUITransform(parentPath);
        if (!transParent)
        {
            UtilLog.LogError("The parent is not exits!");
            // Destroy is deferred to the end of the frame, so the orphan copy exists until then.
            Destroy(go);
            return null;
        }

        // Setting the parent keeps the world transform and changes local values, so the prefab's
        // local position and scale are saved and restored relative to the new parent.
        Vector3 localPos = go.transform.localPosition;
        Vector3 localScale = go.transform.localScale;

        go.transform.parent = transParent;
        go.transform.localPosition = localPos;
        go.transform.localScale = localScale;

        go.name = childName;

        return go.transform;
    }

    public static Transform InstantiateToAnyParent(string prefabPath, string parentPath, string childName)
    {
        GameObject goPrefab = GetUIPrefab(prefabPath);
        if (!goPrefab)
            return null;
        GameObject go = Object.Instantiate(goPrefab) as GameObject;

        if (!go)
        {
            return null;
        }

        Transform transParent = GetUITransformForAnyRoot(parentPath);
        if (!transParent)
        {
            if (go)
            {
                Destroy(go);
            }

            return null;
        }

        Vector3 localPos = go.transform.localPosition;
        Vector3 localScale = go.transform.localScale;

        go.transform.parent = transParent;
        go.transform.localPosition = localPos;
        go.transform.localScale = localScale;

        go.name = childName;

        return go.transform;
    }
    //在grid里创建item
    public static Transform InstantiateGirdItem(string itemPath, string itemPrefabPath)
    {
        if (itemPath == null)
        {
            UtilLog.LogError("item path is null!");
            return null;
        }

        //全路径的最后一个物体
        string childName = UtilString.GetChildName(itemPath);

        Transform itemTr = InstantiateToAnyParent(itemPrefabPath, UtilString.GetParentPath(itemPath), childName);

        if (itemTr)
        {
            // Grid items are reset to the parent's origin at unit scale, overriding the prefab's
            // own local values.
            itemTr.localPosition = Vector3.zero;
            itemTr.localScale = Vector3.one;
        }

        return itemTr;
    }


    /// <summary>
    ///     根据 parentPath, childName, prefabPath 创建 prefab指定的UI物体
    /// prefabPath决定了UI物体的Prototype
    /// parentPath决定了物体的父亲
    /// name决定了创建出来的物体的名称
    /// </summary>
    public static Transform GetOrCreateUI(string parentPath, string childName, string prefabPath)
    {
        // The parent is resolved here to look for the child, and InstantiateToParent resolves the
        // same path again.
        Transform tr = GetUITransform(parentPath);

        if (tr == null)
        {
            UtilLog.LogError("no parent tr when get or create ui:" + parentPath);
            return null;
        }

        Transform t = tr.Find(childName);
        if (t)
            return t;

        t = InstantiateToParent(prefabPath, parentPath, childName);

        return t;
    }

    public static Transform GetOrCreateUIForAnyParent(string parentPath, string childName, string prefabPath)
    {
        Transform tr = GetUITransformForAnyRoot(parentPath);

        if (tr == null)
        {
            UtilLog.LogError("no parent tr when get or create ui:" + parentPath);
            return null;
        }

        Transform t = tr.Find(childName);
        if (t)
            return t;

        t = InstantiateToAnyParent(prefabPath, parentPath, childName);

        return t;
    }

    public static Transform GetOrCreateUI(string path)
    {
        string parentPath = UtilString.GetParentPath(path);
        string childName = UtilString.GetChildName(path);

        // The child name doubles as the prefab path.
        return GetOrCreateUI(parentPath, childName, childName);
    }

    /// <summary>
    /// Each child name maps to its found or created transform, or to null when the parent or prefab
    /// is missing.
    /// </summary>
    public static Hashtable GetOrCreateUI(string parentPath, Hashtable childName2Prefabs)
    {
        Hashtable rslt = new Hashtable();
        foreach (string cName in childName2Prefabs.Keys)
        {
            string prefabPath = childName2Prefabs[cName] as string;
            rslt[cName] = GetOrCreateUI(parentPath, cName, prefabPath);
        }
        return rslt;
    }

    /// <summary>
    /// Reports whether UICamera currently has a hovered or selected object.
    /// </summary>
    public static bool IsUITouched()
    {
        if (UICamera.hoveredObject != null) return true;

        if (UICamera.selectedObject != null) return true;

        return false;
    }

    //清楚没有用的零碎内存
    static void Clear()
    {
        // UnloadUnusedAssets starts asynchronously and GC.Collect forces a full collection, so
        // every UI destruction pays both costs.
        Resources.UnloadUnusedAssets();

        System.GC.Collect();
    }
}
