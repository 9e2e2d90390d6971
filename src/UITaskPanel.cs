/*
 * Holds the scene hierarchy paths for the task panel and the table that binds its buttons to
 * TaskCtrl click handlers. Each path is the parent path plus "/" and a NAME constant, so the
 * constants mirror the node tree under StretchPanel. All are const strings, so the concatenations
 * are fixed when the code is compiled.
 */
using UnityEngine;
using System;
using System.Collections;

public class UITaskPanel
{

    public const string NAME_TASK_PANEL = "TaskPanel";
    /// <summary>
    /// Every other path extends this one, so renaming or moving the panel node requires changing
    /// only NAME_TASK_PANEL or this prefix.
    /// </summary>
    public const string PATH_TASK_PANEL = "/UIRoot/Camera/Stretch/StretchPanel" + "/" + NAME_TASK_PANEL;

    public const string NAME_TASK_LEFT_PART = "LeftPart";
    public const string PATH_TASK_LEFT_PART = PATH_TASK_PANEL + "/" + NAME_TASK_LEFT_PART;

    public const string NAME_TASK_BRANCH_BTN = "BranchBtn";
    public const string PATH_TASK_BRANCH_BTN = PATH_TASK_LEFT_PART + "/" + NAME_TASK_BRANCH_BTN;

    public const string NAME_TASK_CHALLENGE_BTN = "ChallengeBtn";
    public const string PATH_TASK_CHALLENGE_BTN = PATH_TASK_LEFT_PART + "/" + NAME_TASK_CHALLENGE_BTN;

    public const string NAME_TASK_DAILY_BTN = "DailyBtn";
    public const string PATH_TASK_DAILY_BTN = PATH_TASK_LEFT_PART + "/" + NAME_TASK_DAILY_BTN;

    public const string NAME_TASK_MAIN_BTN = "MainBtn";
    public const string PATH_TASK_MAIN_BTN = PATH_TASK_LEFT_PART + "/" + NAME_TASK_MAIN_BTN;

    public const string NAME_TASK_MID_PART = "MidPart";
    public const string PATH_TASK_MID_PART = PATH_TASK_PANEL + "/" + NAME_TASK_MID_PART;

    public const string NAME_TASK_BACK_BTN = "BackBtn";
    public const string PATH_TASK_BACK_BTN = PATH_TASK_MID_PART + "/" + NAME_TASK_BACK_BTN;

    public const string NAME_TASK_MAIN_TASK = "Main";
    public const string PATH_TASK_MAIN_TASK = PATH_TASK_MID_PART + "/" + NAME_TASK_MAIN_TASK;

    public const string NAME_TASK_DAILY_TASK = "Daily";
    public const string PATH_TASK_DAILY_TASK = PATH_TASK_MID_PART + "/" + NAME_TASK_DAILY_TASK;

    public const string NAME_TASK_MAIN_CHAPTERS = "ChapterContent";
    public const string PATH_TASK_MAIN_CHAPTERS = PATH_TASK_MAIN_TASK + "/" + NAME_TASK_MAIN_CHAPTERS;
    /// <summary>
    /// ScrollParent and ScrollCamera sit directly under Main for chapters, but under DetailContent
    /// for details and under Other for the other tasks.
    /// </summary>
    public const string PATH_TASK_CHAPTERS_PARENT = PATH_TASK_MAIN_TASK + "/" + "ScrollParent";
    public const string PATH_TASK_CHAPTERS_CAMERA = PATH_TASK_MAIN_TASK + "/" + "ScrollCamera";

    public const string NAME_TASK_MAIN_DETAILS = "DetailContent";
    public const string PATH_TASK_MAIN_DETAILS = PATH_TASK_MAIN_TASK + "/" + NAME_TASK_MAIN_DETAILS;
    public const string PATH_TASK_DETAILS_PARENT = PATH_TASK_MAIN_DETAILS + "/" + "ScrollParent";
    public const string PATH_TASK_DETAILS_CAMERA = PATH_TASK_MAIN_DETAILS + "/" + "ScrollCamera";

    public const string NAME_TASK_OTHER_TASK = "Other";
    public const string PATH_TASK_OTHER_TASK = PATH_TASK_MID_PART + "/" + NAME_TASK_OTHER_TASK;
    public const string PATH_TASK_OTHER_PARENT = PATH_TASK_OTHER_TASK + "/" + "ScrollParent";
    public const string PATH_TASK_OTHER_CAMERA = PATH_TASK_OTHER_TASK + "/" + "ScrollCamera";

    public const string NAME_TASK_RIGHT_PART = "RightPart";
    public const string PATH_TASK_RIGHT_PART = PATH_TASK_PANEL + "/" + NAME_TASK_RIGHT_PART;

    public const string NAME_TASK_CLOSE_BTN = "CloseBtn";
    public const string PATH_TASK_CLOSE_BTN = PATH_TASK_RIGHT_PART + "/" + NAME_TASK_CLOSE_BTN;

    /// <summary>
    /// Keys must be exactly the full path strings above; only buttons have entries, and the task
    /// containers and scroll nodes get no click handler from this table.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable()
    {
        {PATH_TASK_BRANCH_BTN,new UIStaticEvent.EventHandler(TaskCtrl.OnBranchBtnClicked)},
        {PATH_TASK_CHALLENGE_BTN,new UIStaticEvent.EventHandler(TaskCtrl.OnChallengeBtnClicked)},
        {PATH_TASK_DAILY_BTN,new UIStaticEvent.EventHandler(TaskCtrl.OnDailyBtnClicked)},
        {PATH_TASK_MAIN_BTN,new UIStaticEvent.EventHandler(TaskCtrl.OnMainBtnClicked)},
       
        {PATH_TASK_BACK_BTN,new UIStaticEvent.EventHandler(TaskCtrl.OnBackBtnClicked)},
        {PATH_TASK_CLOSE_BTN,new UIStaticEvent.EventHandler(TaskCtrl.OnCloseBtnClicked)}
    };
}
