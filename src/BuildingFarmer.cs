/*
 * Spawns a worker character for a building and makes it circle that building, stopping at each
 * point to play a work animation. StartFarmer stores the building in a static field, and NewFarmer
 * instantiates the role prefab beside the home building, attaches this component, caches the
 * building's size and position and registers it in a shared static list. Each frame DoMove walks
 * toward targetPos. On arrival, OnRich picks the next of six points around the footprint and the
 * moveNextPos coroutine plays the work animation before movement resumes. If the building moves,
 * the cycle restarts around its new position, and the static Del and Get methods find farmers by
 * their building's Uid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuildingFarmer : MonoBehaviour
{
    /// <summary>
    /// In Move the farmer walks toward targetPos each frame; in Stay it holds after arrival until
    /// the coroutine starts; Do covers the work animation. DoMove skips movement in both Stay and
    /// Do.
    /// </summary>
    public enum IdleFarmerState
    {
        Move,
        Stay,
        Do
    }

    private const string perfabName = "n002";
    /// <summary>
    /// Set by StartFarmer and read by NewFarmer, so for each new farmer the two must run in that
    /// order.
    /// </summary>
    private static BuildingBase chosedBuilding;
    private IdleFarmerState state = IdleFarmerState.Stay;
    public float speed = 2.0f;
    public float MoveSpeed = 5.0f;
    public float TakeSpeed = 2.0f;
    public Vector3 moveToPos;
    public Vector3 targetPos;
    private static float bX = 0;
    private static float bZ = 0;
    public BuildingBase mCreadedBuilding = null;
    public float mbX;
    public float mbZ;
    public static int maxGirlCount = 5;
    /// <summary>
    /// Shared registry of every farmer NewFarmer spawns; DelFarmer, DelAllFarmer and
    /// GetSpecifiedFarmer search it by the Uid of each farmer's building.
    /// </summary>
    private static List<BuildingFarmer> mFarmerList = new List<BuildingFarmer>();
    private float ANGLE_OFFSET_DEGREE = 180;
    private string runAnimation = "run";
    private string standAnimation = "stand";
    private string idleAnimation = "idle";
    private string attackAnimation = "attack1";
    private string BuildingId = string.Empty;
    private static string FarmerHouseType = "b1011";
    private static string id = string.Empty;
    private static bool isFarmerBacking = false;
    private BuildingBase mFarmerHouse = null;
    public Int2 mOldCoordinate;
    public Vector3 mOldBuildingPos;
    private static BuildingBase farmerHouse;
    private bool AllowMove = true;
    private ArrayList movePath;
    private int buidingSize;
    /// <summary>
    /// Selects which of the six perimeter points GetRandomTargetPos returns next; it runs from 0 to
    /// 5 and then wraps.
    /// </summary>
    private int index = 0;

    public static void StartFarmer(BuildingBase newCreadedBuilding)
    {
        chosedBuilding = newCreadedBuilding;
        NewFarmer();
    }

    public static Vector3 getBuidingPos(BuildingBase building)
    {
        // Maps the grid coordinate's x and y onto world x and z at a fixed height of 0.2.
        return new Vector3(building.Coordinate.x, (float)(0.2), building.Coordinate.y);
    }

    private static void NewFarmer()
    {
        // The farmer spawns at the home building when one exists, and otherwise at the building it
        // serves.
        BuildingBase temp = CityBuildingCtrl.Instance.Home;
        if (temp == null)
        {
            temp = chosedBuilding;
        }
        farmerHouse = temp;
        object  obj = AssetManager.GetAsset("Role/n002.prefab");
        GameObject prefab = (GameObject)obj;
        GameObject ins = ((UnityEngine.Object.Instantiate(prefab)) as GameObject);
        int size = 0;
        size = temp.Size;
        Vector3 pos =  getBuidingPos(temp);

        // Offsets the spawn by half the footprint along z; a size of 4 adds 2.
        pos.z = pos.z + size / 2f;

        ins.transform.parent = CityBuildingCtrl.Instance.transform;
        ins.transform.localPosition = pos;

        BuildingFarmer script= ins.AddComponent<BuildingFarmer>();
        script.mCreadedBuilding = chosedBuilding;
        // Size, coordinate and local position are cached so that DoMove can detect when the
        // building has been moved.
        script.buidingSize = script.mCreadedBuilding.Size;
        script.mOldCoordinate = script.mCreadedBuilding.Coordinate;
        script.mOldBuildingPos = script.mCreadedBuilding.transform.localPosition;
        script.GoUpdatingBuilding();

        mFarmerList.Add(script);
    }
    

    public static Soldier GetSoldier(string uid)
    {
        // Finds the farmer by building Uid and returns the Soldier component on the same object.
        BuildingFarmer farmer = GetSpecifiedFarmer(uid);
        Soldier soldier = farmer.transform.GetComponent<Soldier>();
        return soldier;
    }
    public void GoUpdatingBuilding()
    {
        state = IdleFarmerState.Move;
        AllowMove = true;
        ResetTargetPos();
        this.transform.LookAt(mCreadedBuilding.transform);
    }

    
    private void Update()
    {
        DoMove();
    }

    public void DoMove()
    {
        // A moved building aborts any running work coroutine and restarts the walk toward a
        // perimeter point around the new position.
        if (mOldBuildingPos != mCreadedBuilding.transform.localPosition)
        {
            cutMoveToNext();
            mOldBuildingPos = mCreadedBuilding.transform.localPosition;
        }
        if(state== IdleFarmerState.Stay || state== IdleFarmerState.Do)
        {
            return;
        }
        if (AllowMove)
        {
            state = IdleFarmerState.Move;
            this.transform.position = Vector3.MoveTowards(this.transform.position, targetPos, Time.deltaTime * MoveSpeed);
            this.transform.LookAt(targetPos);
        }
        // Unity's Vector3 equality is approximate, and MoveTowards lands exactly on the target, so
        // this fires on the frame of arrival.
        if (this.transform.position == targetPos)
        {
            OnRich();
            // OnRich has already picked the next target; the coroutine plays the work animation
            // and then lets the walk resume.
            StartCoroutine("moveNextPos");
        }
    }

    public void OnRich()
    {
        // Stay makes DoMove return early, so the arrival check does not start a second coroutine
        // while this one waits.
        state = IdleFarmerState.Stay;
        AllowMove = false;
        ResetTargetPos();
        this.transform.LookAt(mCreadedBuilding.transform);
    }

    private void cutMoveToNext()
    {
        StopCoroutine("moveNextPos");
        mOldCoordinate = mCreadedBuilding.Coordinate;
        ResetTargetPos();
        ResetToMove();
    }


    private void ResetTargetPos()
    {
        Vector2 vect  =GetRandomTargetPos();
        targetPos = new Vector3(vect.x, 0.2f, vect.y);
    }

    IEnumerator moveNextPos()
    {

        if (mCreadedBuilding == null)
        {
            Destroy(gameObject);
            yield return null;
        }
        state = IdleFarmerState.Do;
        // OnRich has already advanced index twice past the point just reached: arriving at point 4
        // leaves index 0 and arriving at point 5 leaves 1. So in the normal cycle the sound plays
        // only after those two points.
        if (index / 2 == 0)
        {
            AudioManager.PlaySingleBuilding("m150");
        }

        PlayAnimation(attackAnimation);
        // The work lasts 2.5 seconds in total before ResetToMove hands control back to DoMove.
        yield return new WaitForSeconds(1f);
        PlayAnimation(attackAnimation);
        yield return new WaitForSeconds(1f);
        PlayAnimation(attackAnimation);
        yield return new WaitForSeconds(0.5f);
        PlayAnimation(attackAnimation);
        PlayAnimation(runAnimation);
        ResetToMove();
    }

    private void ResetToMove()
    {
        AllowMove = true;
        state = IdleFarmerState.Move;

    }

    /// <summary>
    /// Faces the farmer toward a point on the world y axis chosen by index; an index outside 0 to 5
    /// leaves the rotation unchanged.
    /// </summary>
    private void takeRotate()
    {
        switch (index)
        {
            case 0:
                this.transform.LookAt(new Vector3(0f, 45, 0));
                break;
            case 1:
                this.transform.LookAt(new Vector3(0f, 125, 0));
                break;
            case 2:
                this.transform.LookAt(new Vector3(0f, 225, 0));
                break;
            case 3:
                this.transform.LookAt(new Vector3(0f, 315, 0));
                break;
            case 4:
                this.transform.LookAt(new Vector3(0f, 0, 0));
                break;
            case 5:
                this.transform.LookAt(new Vector3(0f, 90, 0));
                break;
            default:
                break;
        }
    }


    private void PlayAnimation(string aniName)
    {
        this.animation.Play(aniName);
    }


    /// <summary>
    /// Returns perimeter points in a fixed order with no randomness: corner, edge midpoint, corner,
    /// corner, corner, edge midpoint. Each call then advances index, which wraps after 5.
    /// </summary>
    public Vector2 GetRandomTargetPos()
    {
        Vector2 vect = Vector2.zero;
        switch (index)
        {
            case 0:
                vect = (new Vector2(0 + 0, 0));
                break;
            case 1:
                vect = (new Vector2(0 + buidingSize / 2f, 0));
                break;
            case 2:
                vect = (new Vector2(0 + buidingSize, 0));
                break;
            case 3:
                vect = (new Vector2(0 + buidingSize, 0 + buidingSize));
                break;
            case 4:
                vect = (new Vector2(0 + 0, 0 + buidingSize));
                break;
            case 5:
                vect = (new Vector2(0 + 0, 0 + buidingSize / 2f));
                break;
            default:
                break;
        }
        // For size 3 at local position (10, 20), the base is (9, 19) and index 1 gives (10.5, 19).
        vect = (vect + getBuildingPos());
        if (index >= 0)
        {
            index++;
            if (index > 5)
            {
                index = 0;
            }
        }
        return vect;
    }

    public Vector2 getBuildingPos()
    {
         // buidingSize / 2 is integer division, so odd sizes round down: size 3 subtracts 1.
         return new Vector2(mCreadedBuilding.transform.localPosition.x - (buidingSize / 2),
                mCreadedBuilding.transform.localPosition.z -  (buidingSize / 2));
    }

    /// <summary>
    /// Removes only the first farmer whose building Uid matches; returning straight after RemoveAt
    /// keeps the loop index valid.
    /// </summary>
    public static void DelFarmer(string id)
    {
        if (mFarmerList == null || string.IsNullOrEmpty(id))
        {
            return;
        }
        for (int i = 0; i < mFarmerList.Count; i++)
        {
            BuildingFarmer farmer = mFarmerList[i];
            if (id == farmer.mCreadedBuilding.Uid)
            {
                mFarmerList.RemoveAt(i);
                Destroy(farmer.gameObject);
                return;
            }
        }
    }

    public static void DelAllFarmer()
    {
        UtilLog.LogNormal("DelAllFarmer");
        if (mFarmerList == null)
        {
            return;
        }
       
        // Unity defers Destroy to the end of the frame, so the list is cleared only after every
        // object has been queued for destruction.
        foreach (BuildingFarmer farmer in mFarmerList)
        {
            Destroy(farmer.gameObject);
        }
        mFarmerList.Clear();
    }

    /// <summary>
    /// Linear search that logs each Uid it checks and returns the first farmer whose building Uid
    /// equals key, or null if none matches.
    /// </summary>
    public static BuildingFarmer GetSpecifiedFarmer(string key)
    {
        if (mFarmerList == null)
        {
            return null;
        }
        foreach (BuildingFarmer mFarmer in mFarmerList)
        {
            UtilLog.LogNormal("mFarmer.mCreadedBuilding.key=" + mFarmer.mCreadedBuilding.Uid);
            if (key == mFarmer.mCreadedBuilding.Uid)
            {
                return mFarmer;
            }
        }
        return null;
    }
}
