/*
 * Creates and shows the alliance event panel, which hosts the check-in panel. Init instantiates
 * the prefab under a fixed name, and Awake relies on that name to find its parts by absolute path.
 * Awake attaches AllianceCheckin and opens the panel. Open and Close toggle the main info and
 * building menu in opposite order. UpdateCheckinInfo passes check-in data on to AllianceCheckin.
 */
using UnityEngine;

public class AllianceEventPanel : MonoBehaviour
{

    Transform midPartTr;
    Transform checkinTr;
    UIShowEffect[] effects;
    AllianceCheckin allianceCheckin;

    public static AllianceEventPanel Init()
    {
        Transform t = UIManager.InstantiateToParent("UI/Alliance/AllianceEventPanel", "/UIRoot/Camera/Stretch/StretchPanel", "AllianceEventPanel");
        return t.gameObject.AddComponent<AllianceEventPanel>();
    }

    void Awake()
    {
        // These paths only resolve because Init names the instance AllianceEventPanel under
        // StretchPanel.
        midPartTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceEventPanel/MidPart");
        checkinTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceEventPanel/MidPart/Checkin Panel");
        allianceCheckin = checkinTr.gameObject.AddComponent<AllianceCheckin>();
        effects = transform.GetComponentsInChildren<UIShowEffect>();

        Open();
    }

    #region Open and close
    public void Open()
    {
        MainInfo.JustUnActive();
        BuildingMenu.Hide();
        gameObject.SetActive(true);

        ActivateCheckin(null);
        StartOpenEffect();
    }

    public void Close()
    {
        gameObject.SetActive(false);

        MainInfo.JustActive();
        BuildingMenu.Show();
    }

    void StartOpenEffect()
    {
        foreach (var effect in effects)
        {
            effect.Show(true, null, string.Empty);
        }

        // Fades MidPart to full alpha over 0.4 s. The closing roll-in sound plays 0.6 s after the
        // opening one.
        TweenAlpha tween = TweenAlpha.Begin(midPartTr.gameObject, 0.4f, 1);
        tween.method = UITweener.Method.EaseInOut;

        AudioManager.PlayRollInAudio();
        TimeManager.RunAfterTime(0.6f, PlayRollInEndAudio, null);
    }

    void PlayRollInEndAudio(object param)
    {
        AudioManager.PlayRollInEndAudio();
    }
    #endregion


    void ActivateCheckin(object args)
    {
        if (checkinTr.gameObject.activeInHierarchy)
        {
            return;
        }
        checkinTr.gameObject.SetActive(true);
    }

    public void Clear()
    {
        // Close runs only while active, so the main info and building menu are restored before the
        // object is destroyed.
        if (gameObject.activeInHierarchy)
        {
            Close();
        }
        Destroy(gameObject);
    }

    #region Logic
    public void UpdateCheckinInfo(AllianceCheckinInfo info)
    {
        allianceCheckin.UpdateCheckinInfo(info);
    }
    #endregion
}
