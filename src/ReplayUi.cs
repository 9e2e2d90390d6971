/*
 * Wires the replay screen controls. Init finds child widgets by fixed names and registers click
 * handlers keyed by each button's full hierarchy path. Close and Finish both go to
 * ReplayManager.OnPlayBackEnd, and the two speed buttons go to SpeedUp and SlowDown. The remaining
 * methods let replay code set progress, show the current speed, hide the loading view and show the
 * finish panel.
 */
using System;
using UnityEngine;

public class ReplayUi : MonoBehaviour {
    public Transform CloseBtn;

    public Transform SpeedUpBtn;

    public Transform SlowDownBtn;

    public UISlider Progress;

    public UILabel CurrentLabel;

    public Transform Loading;

    public Transform FinishPanel;

    public Transform FinishBtn;

    public void Init()
    {
        CloseBtn = transform.Find("Close");
        SpeedUpBtn = transform.Find("SpeedUp");
        SlowDownBtn = transform.Find("SlowDown");
        Progress = transform.Find("ProgressBar").GetComponent<UISlider>();
        CurrentLabel = transform.Find("CurrentSpeed").GetComponent<UILabel>();
        this.Loading = transform.Find("Loading");
        FinishPanel = transform.Find("Finish");
        FinishBtn = transform.Find("Finish/Btn");

        // Handlers are keyed by full path, so renaming or moving a button in the prefab changes
        // the key used here.
        string strClickFullPath = UtilUnity.GetFullPath(FinishBtn);

        UIEventManager.RegisterClickEvent(
            strClickFullPath, OnClosePlayBack
        );

        strClickFullPath = UtilUnity.GetFullPath(CloseBtn);

        UIEventManager.RegisterClickEvent(
            strClickFullPath, OnClosePlayBack
        );

        strClickFullPath = UtilUnity.GetFullPath(SpeedUpBtn);

        UIEventManager.RegisterClickEvent(
            strClickFullPath, OnSpeedUpPlayBack
        );

        strClickFullPath = UtilUnity.GetFullPath(SlowDownBtn);

        UIEventManager.RegisterClickEvent(
            strClickFullPath, OnSlowDownPlayBack
        );
    }

    public void UpdateProgress(float value)
    {
        Progress.value = value;
        Progress.ForceUpdate();
    }

    public void UpdateLabel(float currentSpeed)
    {
        // Exact float comparisons; 0.5 and 0.25 are exactly representable, so they match when
        // passed as those values. Any other speed is truncated: 2.0 shows "2 x", 1.5 shows "1 x"
        // and 0.125 shows "0 x".
        if (currentSpeed == 0.5f)
        {
            CurrentLabel.text = "1/2 x";
        }
        else if (currentSpeed == 0.25f)
        {
            CurrentLabel.text = "1/4 x";
        }
        else
        {
            CurrentLabel.text = string.Format("{0} x", (int)currentSpeed);
        }
    }

    private void OnSlowDownPlayBack(object args)
    {
        ReplayManager.SlowDown();
    }

    private void OnSpeedUpPlayBack(object args)
    {
        ReplayManager.SpeedUp();
    }

    private void OnClosePlayBack(object args)
    {
        ReplayManager.OnPlayBackEnd();
    }

    public void HideLoading()
    {
        Loading.gameObject.SetActive(false);
    }

    public void ShowFinish()
    {
        FinishPanel.gameObject.SetActive(true);
    }
}
