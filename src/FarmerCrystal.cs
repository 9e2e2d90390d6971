/*
 * Spawns a number of wandering workers scaled by the home building's level and drives each one
 * through a crystal-to-home loop. StartFarmer sets the count through InitMaxCount. NewFarmer then
 * instantiates the role prefab at a random cell under the city controller, registers it in a
 * shared static list and sends it to a random target from the CrystalFarmerTargets table. Each
 * frame DoMove steps toward targetPos. On arrival, moveNextPos sets Get at a crystal or Put at
 * home, plays the work animation and toggles two child objects, and ResetToMove then sends the
 * farmer the other way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class FarmerCrystal : MonoBehaviour
{
    /// <summary>
    /// Move heads to a crystal and Back heads home; Get and Put cover the work at each end, and in
    /// those states, as in Stay, DoMove does nothing.
    /// </summary>
    public enum IdleFarmerState
    {
        Move,
        Back,
        Stay,
        Get,
        Put
    }

    private const string perfabName = "n002";
    private static BuildingBase chosedBuilding;
    private IdleFarmerState state = IdleFarmerState.Stay;
    public float speed = 2.0f;
    public float MoveSpeed = 5.0f;
    public float TakeSpeed = 2.0f;
    public Vector3 targetPos;
    public Vector3 targetPosOld ;
    private static float bX = 0;
    private static float bZ = 0;
    public float mbX;
    public float mbZ;

    /// <summary>
    /// Set by InitMaxCount from the home level and used by StartFarmer as the number of farmers to
    /// spawn.
    /// </summary>
    public static int maxFarmerCount = 1;
    private static List<FarmerCrystal> mFarmerList = new List<FarmerCrystal>();

    private string runAnimation = "run";
    private string standAnimation = "stand";
    private string idleAnimation = "idle";
    private string attackAnimation = "attack1";
    private bool AllowMove = true;

    /// <summary>
    /// Static and overwritten only when a home exists, so without one the last known level,
    /// initially 1, is used.
    /// </summary>
    private static int mainHomeLevel = 1;

    public static void StartFarmer()
    {
        InitMaxCount();
        for (int i = 0; i < maxFarmerCount; i++)
        {
            NewFarmer();
        }
    }

    public static int GetRandomIndex()
    {
        // Integer Random.Range excludes its upper bound, so this yields 1 to Count; with 4 rows it
        // returns 1 to 4.
        int result = UnityEngine.Random.Range(1, CrystalFarmerTargets.GetData().Count+1);
        return result;
    }

    public static Vector2 getRandomCrystalTargetPos(int index)
    {
        // The entry is an object array whose first two elements become world x and z.
        object[] pos =(object[])CrystalFarmerTargets.GetValueByKey(index, "Farmer_Target");
        Vector2 vect = new Vector2((float)Convert.ToDouble(pos[0]), (float)Convert.ToDouble(pos[1]));
        return vect;
    }
    public static float getRandomCrystalTargetRotate(int index)
    {
        object[] res = (object[])CrystalFarmerTargets.GetValueByKey(index, "Farmer_Direction");
        // The first element is unboxed as a float, so the table must store it as a float for the
        // cast to succeed.
        float value = Convert.ToSingle((float)res[0]);
        return value;
    }

    public static void InitMaxCount()
    {
        if (CityBuildingCtrl.Instance.Home)
        {
            mainHomeLevel = CityBuildingCtrl.Instance.Home.Level;
        }
        // For example, level 7 gives 4 farmers and level 9 or higher gives 6; a level below 1
        // leaves the previous count.
        if (mainHomeLevel >= 1 && mainHomeLevel <= 3)
        {
            maxFarmerCount = 1;
        }
        else if (mainHomeLevel >= 4 && mainHomeLevel <= 5)
        {
            maxFarmerCount = 2;
        }
        else if (mainHomeLevel == 6)
        {
            maxFarmerCount = 3;
        }
        else if (mainHomeLevel == 7)
        {
            maxFarmerCount = 4;
        }
        else if (mainHomeLevel == 8)
        {
            maxFarmerCount = 5;
        }
        else if (mainHomeLevel >= 9)
        {
            maxFarmerCount = 6;
        }
    }


    public static void StartFarmer(BuildingBase newCreadedBuilding)
    {
        chosedBuilding = newCreadedBuilding;
    }

    public static Vector3 GetRandomRedDirPos()
    {
        // Integer Range excludes 45, so spawn cells run from 5 to 44 on both axes.
        int x = UnityEngine.Random.Range(5, 45);
        int z = UnityEngine.Random.Range(5, 45);
        return new Vector3(x, (float)(0.2), z);
    }
    public static Vector3 getBuidingPos(BuildingBase building)
    {
        return new Vector3(building.Coordinate.x, (float)(0.2), building.Coordinate.y);
    }

    private static void NewFarmer()
    {
        object  obj = AssetManager.GetAsset("Role/n002.prefab");
        GameObject prefab = (GameObject)obj;
        GameObject ins = ((UnityEngine.Object.Instantiate(prefab)) as GameObject);

        ins.transform.parent = CityBuildingCtrl.Instance.transform;
        ins.transform.localPosition = GetRandomRedDirPos();

        // The new farmer is registered and sets out for a crystal straight away.
        FarmerCrystal script= ins.AddComponent<FarmerCrystal>();
        mFarmerList.Add(script);
        script.GoToRandomCrystal();
    }

    public void GoMainHomeBuilding()
    {
        state = IdleFarmerState.Back;
        AllowMove = true;
        ResetBackToMainHomePos();
        this.transform.LookAt(targetPos);
    }

    private void ResetBackToMainHomePos()
    {
        Vector3 pos = getBuidingPos(CityBuildingCtrl.Instance.Home);
        // The drop-off point lies half the home's size along z and a third along x from its
        // coordinate; size 6 adds 3 and 2.
        pos.z = pos.z + CityBuildingCtrl.Instance.Home.Size / 2f;
        pos.x = pos.x + CityBuildingCtrl.Instance.Home.Size / 3f;

        targetPos = pos ;
        // targetPosOld keeps the computed point for the comparison in DoMove.
        targetPosOld = pos;
    }



    public void GoToRandomCrystal()
    {
        state = IdleFarmerState.Move;
        AllowMove = true;
        ResetTargetPos();
        this.transform.LookAt(targetPos);
    }
    private void Update()
    {
        DoMove();
    }

    public void DoMove()
    {
        if (state == IdleFarmerState.Stay || state == IdleFarmerState.Put || state == IdleFarmerState.Get)
        {
            return;
        }
        // While heading home, the target is recomputed from the home's current coordinate whenever
        // the stored target differs from the home's local position.
        if (state == IdleFarmerState.Back && targetPosOld != CityBuildingCtrl.Instance.Home.transform.localPosition)
        {
            ResetBackToMainHomePos();
        }

        if (AllowMove)
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, targetPos, Time.deltaTime * MoveSpeed);
            this.transform.LookAt(targetPos);
        }
        if (this.transform.position == targetPos)
        {
            OnRich();
            // StartCoroutine runs moveNextPos up to its first yield at once, so the state becomes
            // Get or Put in this same frame. The next DoMove therefore returns early instead of
            // starting another coroutine.
            StartCoroutine("moveNextPos");
        }
    }

    private void ShowJinTi()
    {
        // Both child objects are shown only in Get, which is set at a crystal, and hidden in Put,
        // which is set at home.
        bool flag = false;
        if (state == IdleFarmerState.Get)
        {
            flag = true;
        }
        else if (state == IdleFarmerState.Put)
        {
            flag = false;
        }
        transform.FindChild("n002_jingti").gameObject.SetActive(flag);
        transform.FindChild("UI_wurenkou_01").gameObject.SetActive(flag);
    }

    public void OnRich()
    {
        // Only stops movement; the state change to Get or Put happens in moveNextPos.
        AllowMove = false;
    }

    private void cutMoveToNext()
    {
        // Picks a new crystal target; ResetToMove then redirects only if the state is Get or Put.
        StopCoroutine("moveNextPos");
        ResetTargetPos();
        ResetToMove();
    }


    private void ResetTargetPos()
    {
        int index = GetRandomIndex();
        // One index serves both lookups, so x and z come from the same table row.
        Vector3 vect = new Vector3(getRandomCrystalTargetPos(index)[0], 0.2f, getRandomCrystalTargetPos(index)[1]);
        targetPos = vect;
    }

    IEnumerator moveNextPos()
    {
        if (state == IdleFarmerState.Back)
        {
            state = IdleFarmerState.Put;
        }
        else if (state == IdleFarmerState.Move)
        {
            state = IdleFarmerState.Get;
        }
        PlayAnimation(attackAnimation);
        yield return new WaitForSeconds(1f);
        PlayAnimation(attackAnimation);
        yield return new WaitForSeconds(1f);
        PlayAnimation(attackAnimation);
        // Runs after 2 seconds, while the state is still Get or Put, so the child objects appear
        // at the crystal and vanish at home.
        ShowJinTi();
        yield return new WaitForSeconds(1f);
        PlayAnimation(attackAnimation);
        PlayAnimation(runAnimation);
        // After 3 seconds of work, ResetToMove reverses the trip: Get heads home as Back, and Put
        // picks a new crystal as Move.
        ResetToMove();
    }

    private void ResetToMove()
    {
        if (state == IdleFarmerState.Get)
        {
            ResetBackToMainHomePos();
            state = IdleFarmerState.Back;
        }
        else if (state == IdleFarmerState.Put)
        {
            ResetTargetPos();
            state = IdleFarmerState.Move;
        }
        AllowMove = true;

    }

    private void PlayAnimation(string aniName)
    {
        this.animation.Play(aniName);
    }

    public static void DelFarmer(string id)
    {
        if (mFarmerList == null || string.IsNullOrEmpty(id))
        {
            return;
        }
        for (int i = 0; i < mFarmerList.Count; i++)
        {
            FarmerCrystal farmer = mFarmerList[i];
        }
    }

    public static void DelAllFarmer()
    {
        UtilLog.LogNormal("DelAllFarmer");
        if (mFarmerList == null)
        {
            return;
        }
       
        // Destroy is deferred to the end of the frame, so the loop is unaffected and the list is
        // cleared afterwards.
        foreach (FarmerCrystal farmer in mFarmerList)
        {
            Destroy(farmer.gameObject);
        }
        mFarmerList.Clear();
    }

    public static FarmerCrystal GetSpecifiedFarmer(string key)
    {
        if (mFarmerList == null)
        {
            return null;
        }
        foreach (FarmerCrystal mFarmer in mFarmerList)
        {
        }
        return null;
    }
}
