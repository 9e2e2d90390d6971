/*
 * Builds a hard-coded battle request as JSON and logs it when clicked. FakeData nests string-keyed
 * dictionaries and lists (four buildings, five attacker troop counts and five positioned
 * defenders) and serializes them with MiniJSON.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object=UnityEngine.Object;
using Random=UnityEngine.Random;

public class StartPve : MonoBehaviour
{
    /// <summary>
    /// The JSON goes only to the log as a warning; nothing is sent or stored.
    /// </summary>
    void OnClick()
    {
        string msg = FakeData();
        Debug.LogWarning(msg);
    }

    string FakeData()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        // Each building has a type id, level 1 and an [x, y] coordinate pair held as a list of two
        // ints.
        var building1 = new Dictionary<string, object> {{"bldtype", "b1001"}, {"bldlvl", 1}, {"bldcoor", new List<int> {10, 20}}};
        var building2 = new Dictionary<string, object> {{"bldtype", "b1002"}, {"bldlvl", 1}, {"bldcoor", new List<int> {20, 25}}};
        var building3 = new Dictionary<string, object> {{"bldtype", "b1003"}, {"bldlvl", 1}, {"bldcoor", new List<int> {34, 41}}};
        var building4 = new Dictionary<string, object> {{"bldtype", "b1004"}, {"bldlvl", 1}, {"bldcoor", new List<int> {11, 41}}};

        var buildings = new List<Dictionary<string, object>> {building1, building2, building3, building4};

        // Attacker entries give a soldier id and an amount of 10 each, with no position.
        var tempSoldier1 = new Dictionary<string, object> {{"id", "s001_01"}, {"amount", 10}};
        var tempSoldier2 = new Dictionary<string, object> {{"id", "s002_01"}, {"amount", 10}};
        var tempSoldier3 = new Dictionary<string, object> {{"id", "s003_01"}, {"amount", 10}};
        var tempSoldier4 = new Dictionary<string, object> {{"id", "s004_01"}, {"amount", 10}};
        var tempSoldier5 = new Dictionary<string, object> {{"id", "s005_01"}, {"amount", 10}};

        var tempSoldiers = new List<Dictionary<string, object>> {tempSoldier1, tempSoldier2, tempSoldier3, tempSoldier4, tempSoldier5};


        // Defenders reuse the same ids, placed in a row at y 10 with x running from 10 to 14.
        var soldier1 = new Dictionary<string, object> {{"id", "s001_01"}, {"x", 10}, {"y", 10}};
        var soldier2 = new Dictionary<string, object> {{"id", "s002_01"}, {"x", 11}, {"y", 10}};
        var soldier3 = new Dictionary<string, object> {{"id", "s003_01"}, {"x", 12}, {"y", 10}};
        var soldier4 = new Dictionary<string, object> {{"id", "s004_01"}, {"x", 13}, {"y", 10}};
        var soldier5 = new Dictionary<string, object> {{"id", "s005_01"}, {"x", 14}, {"y", 10}};

        var soldiers = new List<Dictionary<string, object>> {soldier1, soldier2, soldier3, soldier4, soldier5};

        // The cast stores fight_type as a byte rather than an int. battle_id is a fresh GUID
        // string, so the output differs on every call.
        data.Add("fight_type", (byte) 0);
        data.Add("fuben_id", 1);
        data.Add("battle_id", Guid.NewGuid().ToString());
        data.Add("buildings", buildings);
        data.Add("attacker_soldier", tempSoldiers);
        data.Add("defender_soldier", soldiers);

        return MiniJSON.Json.Serialize(data);
    }
}
