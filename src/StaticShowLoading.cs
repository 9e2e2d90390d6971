/*
 * Once an object named StaticShow exists, instantiates a fixed set of prefabs under it, one per
 * frame, then removes itself through Main.DelModule. The static constructor builds the
 * path-to-name table before any instance starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StaticShowLoading : MonoBehaviour {
    static Dictionary<string, string> staticGOTab;

    static StaticShowLoading() {
        var goTab = new Dictionary<string, string>();

		goTab.Add("Static/BuildArea.prefab", "BuildArea");
		goTab.Add("Static/scene.prefab", "TestScene");

        staticGOTab = goTab;
    }

    IEnumerator Start() {
        GameObject staticRoot;
        // Polls once per frame until StaticShow exists.
        while ((staticRoot = GameObject.Find("StaticShow")) == null)
            yield return 1;

        foreach (var kvp in staticGOTab) {
            var path = kvp.Key;
            var name = kvp.Value;
            var prefab = AssetManager.GetAsset(path) as GameObject;
            var go =  Instantiate(prefab) as GameObject;
            go.name = name;
            var tr = go.transform;
            var rot = tr.localRotation;
            var pos = tr.localPosition;
            // Setting parent keeps the world pose, so the prefab's own local rotation and position
            // are restored afterward.
            tr.parent = staticRoot.transform;
            tr.localRotation = rot;
            tr.localPosition = pos;
            yield return 0;
        }

        Main.DelModule (this);
    }
}
