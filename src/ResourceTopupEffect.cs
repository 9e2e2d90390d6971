/*
 * Pools and shows resource pickup feedback: a floating "+amount" label and a one-second mineral or
 * gas particle burst at a world position. Show takes both from static queues, creating a new
 * object from its prefab when a queue is empty. Labels come back through RecycleTr, which
 * ResourceTopup calls, and particles through a TimeManager callback after one second. The queues
 * exist only after an instance's Awake has run, so Show must not be called before then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResourceTopupEffect : MonoBehaviour {
	private static int initialPoolSize = 5;
    static string mineralColor = "00D6FF";
    static string gasColor = "00FF00";
    private static ResourceTopupEffect _instance;


	void Awake()
	{
		_instance = this;
		transform.localPosition = Vector3.zero;
		// This scales and positions the object itself; pooled objects are parented to
		// BuildingUtil.UIPanel3d instead.
		transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
		InitPool();
	}
	
	static Queue<Transform> pool;
    static Queue<Transform> fightMineralPool;
    static Queue<Transform> fightGasPool;

    public static void Show(int amount, CommonMacro.ResourceType type, Vector3 worldPos)
    {
        if (pool.Count == 0)
        {
            AllocateNewTr();
        }
        Transform tr = pool.Dequeue();
        tr.position = worldPos;
        tr.gameObject.SetActive(true);
        // NGUI color markup, e.g. 250 minerals reads "[00D6FF]+250[-]"; any type other than
        // Mineral gets the gas color, while the particle below is gas only for Gas.
        tr.GetComponentInChildren<UILabel>().text = string.Format("[{0}]+{1}[-]", (byte)type == (byte)CommonMacro.ResourceType.Mineral ? mineralColor : gasColor, amount);
        tr.GetComponentInChildren<Animation>().Play("CollectAmountAnim");

        if (type == CommonMacro.ResourceType.Gas)
        {
            ShowGas(worldPos);
        }
        else
        {
            ShowMineral(worldPos);
        }
    }

    public static void ShowMineral(Vector3 worldPos)
    {
        if (fightMineralPool.Count == 0)
        {
            AllocateNewMineral();
        }
        Transform tr = fightMineralPool.Dequeue();
        tr.position = worldPos;
        tr.gameObject.SetActive(true);
        // Emission is switched back on here because RecycleMineral turns it off before pooling.
        tr.GetComponent<ParticleSystem>().enableEmission = true;
        // tr travels as the callback's object argument and is cast back to Transform in
        // RecycleMineral.
        TimeManager.RunAfterTime(1.0f, RecycleMineral, tr);
    }

    public static void ShowGas(Vector3 worldPos)
    {
        if (fightGasPool.Count == 0)
        {
            AllocateNewGas();
        }
        Transform tr = fightGasPool.Dequeue();
        tr.position = worldPos;
        tr.gameObject.SetActive(true);
        tr.GetComponent<ParticleSystem>().enableEmission = true;
        TimeManager.RunAfterTime(1.0f, RecycleGas, tr);
    }

	static void InitPool()
	{
		// Each Awake starts with empty queues, dropping references to objects pooled before.
		pool = new Queue<Transform>();
        fightMineralPool = new Queue<Transform>();
        fightGasPool = new Queue<Transform>();
	}

    static void AllocateNewTr()
    {
        var asset = (GameObject)AssetManager.GetAsset(BuildingUtil.GetBuildingPrefabPath("ResourceTopup"));
        if (!asset)
        {
            return;
        }
        var go = Instantiate(asset) as GameObject;
        go.transform.parent = BuildingUtil.UIPanel3d;

        pool.Enqueue(go.transform);
        // Named after enqueuing, so the first label is "Resource Top up 1"; it stays inactive
        // until Show.
        go.name = string.Format("Resource Top up {0}", pool.Count);
        go.SetActive(false);
    }

    static void AllocateNewMineral()
    {
        var asset = (GameObject)AssetManager.GetAsset("Effect/hit_jingkuang_(ring_033).prefab");
        if (!asset)
        {
            return;
        }
        var go = Instantiate(asset) as GameObject;
        go.transform.parent = BuildingUtil.UIPanel3d;

        fightMineralPool.Enqueue(go.transform);
        go.name = string.Format("Mineral Top up {0}", fightMineralPool.Count);
        go.SetActive(false);
    }

    static void AllocateNewGas()
    {
        var asset = (GameObject)AssetManager.GetAsset("Effect/hit_qiti_(ring_032).prefab");
        if (!asset)
        {
            return;
        }
        var go = Instantiate(asset) as GameObject;
        go.transform.parent = BuildingUtil.UIPanel3d;

        fightGasPool.Enqueue(go.transform);
        go.name = string.Format("Gas Top up {0}", fightGasPool.Count);
        go.SetActive(false);
    }

    public static void RecycleTr(Transform tr)
	{
		tr.gameObject.SetActive(false);
		// The caller must pass the pool root, the transform Show dequeued, not one of its
		// children.
		pool.Enqueue(tr);
	}

    static void RecycleMineral(object param)
    {
        Transform tr = (Transform)param;
        tr.GetComponent<ParticleSystem>().enableEmission = false;
        tr.gameObject.SetActive(false);
        fightMineralPool.Enqueue(tr);
    }

    static void RecycleGas(object param)
    {
        Transform tr = (Transform)param;
        tr.GetComponent<ParticleSystem>().enableEmission = false;
        tr.gameObject.SetActive(false);
        fightGasPool.Enqueue(tr);
    }
}
