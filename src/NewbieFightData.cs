/*
 * Holds a fixed table of placed scene objects under the single id newbie_fight and serves lookups
 * into it. A static constructor builds the table once, as an array of entry dictionaries that
 * share one set of fields, and stores it in a shared static dictionary. GetData hands out that
 * dictionary itself. GetValueByKey reads one level below an id: it indexes an array by an int key
 * or a nested dictionary by any key, and turns every lookup failure into null. No call order is
 * needed, because the runtime runs the static constructor before either method first reaches the
 * field.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Derives from UnityEngine.ScriptableObject, yet every member here is static. Reading the table
/// therefore needs no asset instance and no CreateInstance call, and the table exists once for the
/// loaded type rather than once per ScriptableObject object.
/// </summary>
public class NewbieFightData : UnityEngine.ScriptableObject {

    /// <summary>
    /// Shared table for every caller, assigned only by the static constructor. Keys are typed
    /// object, so lookups use the key's own Equals and GetHashCode. Any string holding the text
    /// newbie_fight finds the entry whatever instance it is, and boxed int keys compare by value.
    /// Because GetData returns this same reference, anything a caller adds, removes or replaces
    /// here is seen by every later GetValueByKey call.
    /// </summary>
    static Dictionary<object, object> data;

    /// <summary>
    /// C# runs this exactly once, before the first access to GetData, GetValueByKey or the field,
    /// so neither method can see data unset. If anything in here threw, the type would fail to
    /// initialize. Each later call to either method would then throw TypeInitializationException at
    /// the call itself, before GetValueByKey's try block runs, so that failure does not become a
    /// null result.
    /// </summary>
    static NewbieFightData() {
        // The table is built in a local and published to the static field only as the last step,
        // so the field receives it fully populated. Entries below are ordered by the second
        // coordinate value, falling from 36 to 1, and by the first value rising where the second
        // repeats, e.g. (12,33), (28,33), (35,33), (39,33). No coordinate pair appears twice
        // across the 57 entries, so valid array indexes run from 0 to 56.
        Dictionary<object, object> container = new Dictionary<object, object>();
        // Registers the single id newbie_fight; Add would throw ArgumentException on a repeated
        // key, which one call cannot cause. Its value is an object array of entry dictionaries,
        // each with the same seven keys: idOrPath, scale, objType, animation, coordinate, position
        // and rotation. Scale, position and rotation hold three elements and coordinate two boxed
        // ints. Here objType 1 and 2 pair with bare ids such as b1004_01 or s101_01 and an empty
        // animation. Every objType 3 entry names a .prefab path, and only the Role ones have an
        // animation (die1, die2 or idle).
        container.Add("newbie_fight",
            new object[]{
                new Dictionary<object, object>{
                    {"idOrPath","s102_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 2},
                    {"animation",""},
                    {"coordinate",new object[]{27,36}},
                    {"position",new object[]{30.37f,0.13f,36.26f}},
                    {"rotation",new object[]{0,79.58f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s003.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die2"},
                    {"coordinate",new object[]{12,34}},
                    {"position",new object[]{9.51f,0.02f,34.25f}},
                    {"rotation",new object[]{0,347.89f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Widget/nianye.prefab"},
                    {"scale",new object[]{4.09f,4.09f,4.09f}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{12,33}},
                    {"position",new object[]{9.25f,0.2f,35.59f}},
                    {"rotation",new object[]{2.01f,17.76f,1.32f}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Widget/nianye.prefab"},
                    {"scale",new object[]{7.4f,7.4f,7.4f}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{28,33}},
                    {"position",new object[]{28.68f,0.86f,35.59f}},
                    {"rotation",new object[]{2.5f,17.65f,3.05f}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Widget/nianye.prefab"},
                    {"scale",new object[]{7.4f,7.4f,7.4f}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{35,33}},
                    {"position",new object[]{35.53f,0.52f,35.59f}},
                    {"rotation",new object[]{359.95f,58.66f,0.17f}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s001.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die1"},
                    {"coordinate",new object[]{39,33}},
                    {"position",new object[]{47.14f,0.02f,27.1f}},
                    {"rotation",new object[]{0,351.26f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","b1011_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 1},
                    {"animation",""},
                    {"coordinate",new object[]{21,32}},
                    {"position",new object[]{21.5f,0.2f,32.5f}},
                    {"rotation",new object[]{0,0,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s001.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die1"},
                    {"coordinate",new object[]{16,31}},
                    {"position",new object[]{17.57f,0.02f,32.06f}},
                    {"rotation",new object[]{0,114.13f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Effect/buildinghit_3.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{21,31}},
                    {"position",new object[]{21.69f,0.94f,32.47f}},
                    {"rotation",new object[]{270,0,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s001.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die1"},
                    {"coordinate",new object[]{38,31}},
                    {"position",new object[]{45.81f,0.02f,23.7f}},
                    {"rotation",new object[]{0,117.77f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s001.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die1"},
                    {"coordinate",new object[]{42,31}},
                    {"position",new object[]{49.09f,0.02f,23.7f}},
                    {"rotation",new object[]{0,201.93f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","s101_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 2},
                    {"animation",""},
                    {"coordinate",new object[]{14,29}},
                    {"position",new object[]{17.47f,0,29.64f}},
                    {"rotation",new object[]{0,48.89f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Widget/xueye_02.prefab"},
                    {"scale",new object[]{3.28f,3.28f,3.28f}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{16,29}},
                    {"position",new object[]{19.89f,0.2f,28.43f}},
                    {"rotation",new object[]{1.31f,211.65f,359.97f}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Effect/buildinghit_3.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{23,29}},
                    {"position",new object[]{23.21f,0.18f,28.11f}},
                    {"rotation",new object[]{270,0,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","b1004_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 1},
                    {"animation",""},
                    {"coordinate",new object[]{27,29}},
                    {"position",new object[]{27.5f,0.2f,29.5f}},
                    {"rotation",new object[]{0,0,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","b1005_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 1},
                    {"animation",""},
                    {"coordinate",new object[]{33,29}},
                    {"position",new object[]{33.5f,0.2f,29.5f}},
                    {"rotation",new object[]{0,0,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s003.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die2"},
                    {"coordinate",new object[]{40,29}},
                    {"position",new object[]{46.65f,0.05f,20.55f}},
                    {"rotation",new object[]{0,265.24f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Effect/buildinghit_3.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{28,28}},
                    {"position",new object[]{28.53f,0.19f,29.95f}},
                    {"rotation",new object[]{270,0,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Widget/nianye.prefab"},
                    {"scale",new object[]{6.29f,1,8.15f}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{40,28}},
                    {"position",new object[]{47.49f,0.55f,19.22f}},
                    {"rotation",new object[]{2.5f,0,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","s101_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 2},
                    {"animation",""},
                    {"coordinate",new object[]{11,26}},
                    {"position",new object[]{11.34f,0,25.1f}},
                    {"rotation",new object[]{0,115.4f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","s101_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 2},
                    {"animation",""},
                    {"coordinate",new object[]{24,26}},
                    {"position",new object[]{24.61f,0.27f,27.73f}},
                    {"rotation",new object[]{0,182.12f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s003.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die1"},
                    {"coordinate",new object[]{36,26}},
                    {"position",new object[]{39.42f,0.05f,24.23f}},
                    {"rotation",new object[]{0,57.68f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","s101_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 2},
                    {"animation",""},
                    {"coordinate",new object[]{13,24}},
                    {"position",new object[]{14.1f,0,25.1f}},
                    {"rotation",new object[]{0,246.0f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","b1001_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 1},
                    {"animation",""},
                    {"coordinate",new object[]{19,24}},
                    {"position",new object[]{20,0.2f,25}},
                    {"rotation",new object[]{0,0,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s001.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die1"},
                    {"coordinate",new object[]{15,23}},
                    {"position",new object[]{16.41f,0.02f,24.28f}},
                    {"rotation",new object[]{0,180.93f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Widget/nianye.prefab"},
                    {"scale",new object[]{3.97f,3.97f,3.97f}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{24,23}},
                    {"position",new object[]{23.3f,0.2f,25.49f}},
                    {"rotation",new object[]{2.5f,0,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","b1002_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 1},
                    {"animation",""},
                    {"coordinate",new object[]{27,23}},
                    {"position",new object[]{27.5f,0.2f,23.5f}},
                    {"rotation",new object[]{0,0,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","b1003_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 1},
                    {"animation",""},
                    {"coordinate",new object[]{32,22}},
                    {"position",new object[]{33,0.2f,23}},
                    {"rotation",new object[]{0,0,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","s101_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 2},
                    {"animation",""},
                    {"coordinate",new object[]{37,22}},
                    {"position",new object[]{36.56f,0,24.14f}},
                    {"rotation",new object[]{0,95.64f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s003.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die1"},
                    {"coordinate",new object[]{12,21}},
                    {"position",new object[]{11.81f,0.05f,23.29f}},
                    {"rotation",new object[]{0,49.54f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Widget/xueye.prefab"},
                    {"scale",new object[]{4.11f,5.28f,1.46f}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{15,21}},
                    {"position",new object[]{16.23f,0.2f,25.02f}},
                    {"rotation",new object[]{1.66f,164.55f,0.86f}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","s101_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 2},
                    {"animation",""},
                    {"coordinate",new object[]{24,21}},
                    {"position",new object[]{24.61f,0,22.81f}},
                    {"rotation",new object[]{0,246.14f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Effect/buildinghit_3.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{27,21}},
                    {"position",new object[]{28.07f,0.15f,22.38f}},
                    {"rotation",new object[]{270,0,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Widget/xueye.prefab"},
                    {"scale",new object[]{2.1f,2.1f,2.1f}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{16,20}},
                    {"position",new object[]{18.11f,0.2f,23.22f}},
                    {"rotation",new object[]{2.5f,53.86f,1.01f}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s001.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die2"},
                    {"coordinate",new object[]{18,20}},
                    {"position",new object[]{18.77f,0.02f,22.13f}},
                    {"rotation",new object[]{0,180.93f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s001.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die2"},
                    {"coordinate",new object[]{33,20}},
                    {"position",new object[]{33.44f,0.02f,21.53f}},
                    {"rotation",new object[]{0,161.69f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Widget/xueye_02.prefab"},
                    {"scale",new object[]{3.28f,3.28f,3.28f}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{34,20}},
                    {"position",new object[]{33.54f,0.2f,21.94f}},
                    {"rotation",new object[]{1.68f,48.79f,359.07f}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","s101_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 2},
                    {"animation",""},
                    {"coordinate",new object[]{37,20}},
                    {"position",new object[]{39.17f,0,20.03f}},
                    {"rotation",new object[]{0,143.19f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","s101_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 2},
                    {"animation",""},
                    {"coordinate",new object[]{30,19}},
                    {"position",new object[]{30.34f,0,19.93f}},
                    {"rotation",new object[]{0,68.34f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","s101_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 2},
                    {"animation",""},
                    {"coordinate",new object[]{34,19}},
                    {"position",new object[]{34.59f,0,19.93f}},
                    {"rotation",new object[]{0,310.09f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Effect/buildinghit_3.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{10,18}},
                    {"position",new object[]{2.24f,-0.18f,15.97f}},
                    {"rotation",new object[]{270,0,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s011.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","idle"},
                    {"coordinate",new object[]{11,18}},
                    {"position",new object[]{3.52f,-0.62f,15.96f}},
                    {"rotation",new object[]{-2.5f,73.08f,337.52f}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","s102_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 2},
                    {"animation",""},
                    {"coordinate",new object[]{21,18}},
                    {"position",new object[]{21.55f,0.15f,17.79f}},
                    {"rotation",new object[]{0,146.34f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s003.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die1"},
                    {"coordinate",new object[]{22,18}},
                    {"position",new object[]{21.86f,0.02f,18.18f}},
                    {"rotation",new object[]{0,210.4f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s001.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die1"},
                    {"coordinate",new object[]{31,18}},
                    {"position",new object[]{31.23f,0.02f,18.18f}},
                    {"rotation",new object[]{0,60.89f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","s102_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 2},
                    {"animation",""},
                    {"coordinate",new object[]{24,17}},
                    {"position",new object[]{29.21f,0.12f,17.79f}},
                    {"rotation",new object[]{0,212.33f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Widget/nianye.prefab"},
                    {"scale",new object[]{6.66f,6.66f,6.66f}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{14,16}},
                    {"position",new object[]{9.24f,0.47f,10.42f}},
                    {"rotation",new object[]{0.81f,329.64f,2.1f}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s001.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die2"},
                    {"coordinate",new object[]{15,16}},
                    {"position",new object[]{9.23f,0,10.18f}},
                    {"rotation",new object[]{0,46.35f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s001.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die1"},
                    {"coordinate",new object[]{39,16}},
                    {"position",new object[]{44.19f,0.02f,11.4f}},
                    {"rotation",new object[]{0,161.69f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s001.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die1"},
                    {"coordinate",new object[]{21,15}},
                    {"position",new object[]{20.82f,0.05f,13.21f}},
                    {"rotation",new object[]{0,12.77f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s003.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die1"},
                    {"coordinate",new object[]{36,15}},
                    {"position",new object[]{38.01f,0.05f,10.67f}},
                    {"rotation",new object[]{0,80.25f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Widget/nianye.prefab"},
                    {"scale",new object[]{7.21f,7.21f,7.21f}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{37,15}},
                    {"position",new object[]{38.66f,0.73f,10.9f}},
                    {"rotation",new object[]{2.5f,17.65f,3.05f}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s003.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die1"},
                    {"coordinate",new object[]{20,12}},
                    {"position",new object[]{19.63f,0.05f,9.03f}},
                    {"rotation",new object[]{0,145.52f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Widget/xueye.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation",""},
                    {"coordinate",new object[]{21,11}},
                    {"position",new object[]{19.11f,0.2f,8.47f}},
                    {"rotation",new object[]{2.5f,0,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","s102_01"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 2},
                    {"animation",""},
                    {"coordinate",new object[]{29,7}},
                    {"position",new object[]{29.21f,0.08f,-5.95f}},
                    {"rotation",new object[]{0,275.28f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s001.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die1"},
                    {"coordinate",new object[]{40,3}},
                    {"position",new object[]{47.19f,0.02f,-16.24f}},
                    {"rotation",new object[]{0,169.47f,0}}
                },
                new Dictionary<object, object>{
                    {"idOrPath","Role/s003.prefab"},
                    {"scale",new object[]{1,1,1}},
                    {"objType", 3},
                    {"animation","die1"},
                    {"coordinate",new object[]{30,1}},
                    {"position",new object[]{29.94f,0.05f,-17.46f}},
                    {"rotation",new object[]{0,49.54f,0}}
                }
            });
        // Publishes the finished table. After this the class never assigns the field again, so any
        // later change to its contents can come only through the reference GetData returns, and it
        // would then affect every caller of both methods for the rest of the program's run.
        data = container;
    }

    /// <summary>
    /// Returns the static dictionary itself, not a copy, so callers share and can modify the one
    /// table. Numbers inside stay boxed exactly as written: scale {1,1,1} holds ints,
    /// {4.09f,4.09f,4.09f} holds floats, and scale {6.29f,1,8.15f} or position {20,0.2f,25} mixes
    /// both. A (float) unboxing cast throws InvalidCastException on a boxed int. A reader therefore
    /// needs a numeric conversion such as Convert.ToSingle for each element of scale, position and
    /// rotation.
    /// </summary>
    public static Dictionary<object, object> GetData() {
        // To reach the entries this way, a caller reads GetData()["newbie_fight"] and casts it to
        // object[] before indexing. An unknown id then throws KeyNotFoundException in the caller's
        // own code, unlike GetValueByKey, which would return null for the same id.
        return data;
    }

    /// <summary>
    /// Two-level lookup: id selects a value in the table and key selects one element inside it.
    /// With the data as built, the useful call is GetValueByKey("newbie_fight", i) for an int i
    /// from 0 to 56, which returns that entry's dictionary. Reading a field such as position then
    /// takes a second lookup by the caller on that returned dictionary. A null result covers every
    /// failure and cannot be told apart from a stored null.
    /// </summary>
    public static object GetValueByKey(object id, object key) {
        // Any exception becomes a null result. That includes KeyNotFoundException for a missing id
        // or key, ArgumentNullException for a null id or key, IndexOutOfRangeException for an
        // index outside an array, and InvalidCastException for a value or key of another type.
        try {
            // An object array under id is indexed by key as an int. Otherwise this cast succeeds
            // only when the value stored under id is exactly a Dictionary<object, object>. Any other
            // stored type goes to the catch block and yields null.
            object[] rows = data[id] as object[];
            // An array value is always indexed and never falls through to the dictionary path
            // below. A key that is not an int, used with an array id, ends in the catch and yields
            // null instead.
            if (rows != null) {
                // The key must be a boxed int exactly: unboxing with (int) fails for a boxed long,
                // short or byte and for a string such as "0", each giving null. Example: key 6
                // returns b1011_01 at coordinate {21,32}, whose position {21.5f,0.2f,32.5f} is the
                // coordinate plus 0.5 on the first and third axes. b1001_01 at {19,24} sits at
                // {20,0.2f,25}, plus 1. Other types don't follow coordinate: index 5 has
                // coordinate {39,33} but position {47.14f,0.02f,27.1f}.
                return rows[(int)key];
            }
            // Reached only when the value under id is not an object array, and it looks the id up
            // a second time. With the table as built, the one id holds an array. This path
            // therefore serves only ids whose value is a nested dictionary, where key is matched
            // by Equals and GetHashCode rather than used as a position.
            Dictionary<object, object> valueData = (Dictionary<object, object>)data[id];
            // Returns the nested value exactly as stored, with no conversion or copy. A missing
            // key throws inside the try and becomes null, the same result a missing id gives.
            return valueData[key];
        } catch (Exception exception) {
            // Every failure path converges here and returns null without logging or rethrowing. A
            // caller who must tell a missing id from a missing key or a key of the wrong type has
            // to inspect the dictionary from GetData directly.
            return null;
        }
    }
}
