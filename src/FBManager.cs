/*
 * Keeps one shared registry of fight buildings built from prefabs, indexed two ways: by an
 * increasing integer id and by every grid cell a building covers. NewFightBuilding instantiates
 * the prefab, links the unit component and the building to each other, assigns the next id, and
 * then records the building in both maps, while Remove clears both. Clear drops the instance so
 * the next Instance call starts with empty maps, but the static id counter keeps counting.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FBManager
{
    static FBManager _instance;
    /// <summary>
    /// Maps a cell key from MakeCoorKey to the building covering that cell; a later building
    /// covering the same cell overwrites the entry.
    /// </summary>
    Dictionary<int,FightBuilding> coorBuildMap = new Dictionary<int, FightBuilding>();
    public Dictionary<int,FightBuilding> fightBuildingMap = new Dictionary<int, FightBuilding>();
    public FBManager()
    {
    }
    /// <summary>
    /// The counter is raised before it is assigned, so the first building gets 20001.
    /// </summary>
    public static int fightBldIncrId = 20000;
    public static FBManager Instance()
    {
        if (_instance == null)
        {
            _instance = new FBManager();
        }
        return _instance;
    }
    public static void Clear()
    {
        _instance = null;
    }
    public FightBuilding NewFightBuilding(String serverId,String bldType,int level,int x,int y) {
        String path = String.Format("Building/{0}.prefab",bldType);
        var asset = AssetManager.GetAsset(path);
        GameObject obj = (GameObject)GameObject.Instantiate(asset);
        if (obj == null)
        {
            return null;
        }
        FightUnitComponent com = obj.AddComponent<FightUnitComponent>();
        FightBuilding fb = obj.AddComponent<FightBuilding>();
        com.fightUnit = fb;
        fb.fightUnitComp = com;
        fb.ServerId = serverId;
        fb.gameObject.name = serverId;
        fightBldIncrId++;
        fb.Id = fightBldIncrId;
        // AddCoorBuilding runs after Init and reads fb.Size and fb.WorldCoor.
        fb.Init(bldType,level,x,y);
        fightBuildingMap[fb.Id] = fb;
        AddCoorBuilding(fb);
        return fb;
    }

    /// <summary>
    /// Linear scan on ServerId; returns the first match, or null if none matches.
    /// </summary>
    public FightBuilding GetFightBuildingById(String id)
    {
        foreach (var fbs in fightBuildingMap.Values)
        {
            if (fbs.ServerId != id)
            {
                continue;
            }
            return fbs;
        }
        return null;
    }

    public FightBuilding GetFightBuildingById(int id)
    {
        FightBuilding fb = null;
        fightBuildingMap.TryGetValue(id,out fb);
        return fb;
    }
    public void Remove(int id)
    {
        FightBuilding fb = null;
        fightBuildingMap.TryGetValue(id,out fb);
        if (fb != null)
        {
            RemoveCoorBuilding(fb);
        }
        fightBuildingMap.Remove(id);
    }

    int MakeCoorKey(int x,int y)
    {
        // For example, (3,4) gives 13*100+4 = 1304; keys stay distinct only while y is within
        // 0..99 and x is at least -10.
        return (x+10)*100+y; 
    }

    void RemoveCoorBuilding(FightBuilding fb)
    {
        // Visits the size-by-size square with WorldCoor as its lowest corner; size 2 at (5,5)
        // covers (5,5), (5,6), (6,5) and (6,6).
        int size = fb.Size;
        for (int i = 0; i < size;i++)
        {
            for (int j=0; j < size;j++)
            {
                int tx = fb.WorldCoor.x+i;
                int ty = fb.WorldCoor.y+j;
                int key = MakeCoorKey(tx,ty);
                coorBuildMap.Remove(key);
            }
        }
    }

    void AddCoorBuilding(FightBuilding fb)
    {
        int size = fb.Size;
        for (int i = 0; i < size;i++)
        {
            for (int j=0; j < size;j++)
            {
                int tx = fb.WorldCoor.x+i;
                int ty = fb.WorldCoor.y+j;
                int key = MakeCoorKey(tx,ty);
                coorBuildMap[key] = fb;
            }
        }
    }

    public FightBuilding GetBuildingByCoor(int x,int y)
    {
        int key = MakeCoorKey(x,y);
        FightBuilding fb = null;
        coorBuildMap.TryGetValue(key,out fb);
        return fb;
    }

}
