using System;
using System.Collections;

/// <summary>
/// 邮件UI路径，因为邮件UI是编辑器构建的，不写成static避免无法获取属性
/// 在编辑器修改后需要同时修改此文件
/// </summary>
public class UIEmail
{
    /// <summary>
    /// 邮件主界面路径
    /// </summary>
    public const string ROOT_EMAIL_PATH = "/UIRoot/Camera/Stretch/StretchPanel";
    /// <summary>
    /// 邮件panel
    /// </summary>
    public const string NAME_EMAIL_PANEL = "Email";
    /// <summary>
    /// 邮件panel路径
    /// </summary>
    public const string PATH_EMAIL_PANEL = ROOT_EMAIL_PATH + "/" + NAME_EMAIL_PANEL;
    /// <summary>
    /// 邮件panel关闭按钮
    /// </summary>
    public const string NAME_EMAIL_CLOSE_BT = "CloseBtn";
    /// <summary>
    /// 邮件panel关闭按钮路径
    /// </summary>
    public const string PATH_EMAIL_CLOSE_BT = PATH_EMAIL_PANEL + "/" + NAME_EMAIL_CLOSE_BT;
    /// <summary>
    /// 邮件left panel子按钮
    /// </summary>
    public const string NAME_EMAIL_CLASSES = "ClassesBtns";
    /// <summary>
    /// 邮件left panel子按钮路径
    /// </summary>
    public const string PATH_EMAIL_CLASSES = PATH_EMAIL_PANEL + "/" + NAME_EMAIL_CLASSES;
    /// <summary>
    /// 邮件联系人按钮
    /// </summary>
    public const string NAME_EMAIL_CONTACT_BT = "ContactBtn";
    /// <summary>
    /// 邮件联系人按钮路径
    /// </summary>
    public const string PATH_EMAIL_CONTACT_BT = PATH_EMAIL_CLASSES + "/" + NAME_EMAIL_CONTACT_BT;
    /// <summary>
    /// 邮箱按钮
    /// </summary>
    public const string NAME_EMAIL_INBOX_BT = "InboxBtn";
    /// <summary>
    /// 邮箱按钮路径
    /// </summary>
    public const string PATH_EMAIL_INBOX_BT = PATH_EMAIL_CLASSES + "/" + NAME_EMAIL_INBOX_BT;
    /// <summary>
    /// 战斗报告按钮
    /// </summary>
    public const string NAME_EMAIL_REPORT_BT = "ReportBtn";
    /// <summary>
    /// 战斗报告按钮路径
    /// </summary>
    public const string PATH_EMAIL_REPORT_BT = PATH_EMAIL_CLASSES + "/" + NAME_EMAIL_REPORT_BT;
    /// <summary>
    /// 邮件的容器
    /// </summary>
    public const string NAME_CONTENT_NODE = "ContentLists";
    /// <summary>
    /// 容器路径
    /// </summary>
    public const string PATH_CONTENT_NODE = PATH_EMAIL_CENTER_PANEL + "/" + NAME_CONTENT_NODE;
    /// <summary>
    /// 邮件摄像机区域
    /// </summary>
    public const string NAME_CONTENT_CAMERA = "ScrollCamera";
    /// <summary>
    /// 邮件摄像机区域
    /// </summary>
    public const string PATH_CONTENT_CAMERA = PATH_CONTENT_NODE + "/" + NAME_CONTENT_CAMERA;
    /// <summary>
    /// 滚动视图
    /// </summary>
    public const string NAME_CONTENT_SCROLL_PARENT = "ScrollParent";
    /// <summary>
    /// 滚动视图
    /// </summary>
    public const string PATH_CONTENT_SCROLL_PARENT = PATH_CONTENT_NODE + "/" + NAME_CONTENT_SCROLL_PARENT;
    /// <summary>
    /// 切换标签的滚动视图
    /// </summary>
    public const string NAME_CONTENT_SCROLL_PARENTSWITCH = "ScrollParentSwitch";
    /// <summary>
    /// 切换标签的滚动视图
    /// </summary>
    public const string PATH_CONTENT_SCROLL_PARENTSWITCH = PATH_CONTENT_NODE + "/" + NAME_CONTENT_SCROLL_PARENTSWITCH;
    /// <summary>
    /// center panel
    /// </summary>
    public const string NAME_EMAIL_CENTER_PANEL = "CenterPanel";
    /// <summary>
    /// center panel路径
    /// </summary>
    public const string PATH_EMAIL_CENTER_PANEL = PATH_EMAIL_PANEL + "/" + NAME_EMAIL_CENTER_PANEL;
    /// <summary>
    /// 邮件头部
    /// </summary>
    public const string NAME_EMAIL_HEAD = "MailHead";
    /// <summary>
    /// 邮件头部
    /// </summary>
    public const string PATH_EMAIL_HEAD = PATH_EMAIL_CENTER_PANEL + "/" + NAME_EMAIL_HEAD;
    /// <summary>
    /// 战斗报告头部
    /// </summary>
    public const string NAME_EMAIL_REPORT_HEAD = "BattleReportHead";
    /// <summary>
    /// 战斗报告头部
    /// </summary>
    public const string PATH_EMAIL_REPORT_HEAD = PATH_EMAIL_CENTER_PANEL + "/" + NAME_EMAIL_REPORT_HEAD;
    /// <summary>
    /// 邮件反馈panel
    /// </summary>
    public const string NAME_EMAIL_FEEDBACK = "Feedback";
    /// <summary>
    /// 邮件反馈panel
    /// </summary>
    public const string PATH_EMAIL_FEEDBACK = PATH_EMAIL_CENTER_PANEL + "/" + NAME_EMAIL_FEEDBACK;
    /// <summary>
    /// 反馈邮件content
    /// </summary>
    public const string NAME_EMAIL_FEEDBACK_CONTENT = "Content";
    /// <summary>
    /// 反馈邮件content
    /// </summary>
    public const string PATH_EMAIL_FEEDBACK_CONTENT = PATH_EMAIL_FEEDBACK + "/" + NAME_EMAIL_FEEDBACK_CONTENT;
    /// <summary>
    /// 反馈邮件类型
    /// </summary>
    public const string NAME_EMAIL_FEEDBACK_TYPE = "MailType";
    /// <summary>
    /// 反馈邮件类型
    /// </summary>
    public const string PATH_EMAIL_FEEDBACK_TYPE = PATH_EMAIL_FEEDBACK + "/" + NAME_EMAIL_FEEDBACK_TYPE;
    /// <summary>
    /// 反馈邮件回复bt
    /// </summary>
    public const string NAME_EMAIL_FEEDBACK_BT = "Reply";
    /// <summary>
    /// 反馈邮件回复bt
    /// </summary>
    public const string PATH_EMAIL_FEEDBACK_BT = PATH_EMAIL_FEEDBACK + "/" + NAME_EMAIL_FEEDBACK_BT;
    /// <summary>
    /// 反馈邮件时间
    /// </summary>
    public const string NAME_EMAIL_FEEDBACK_TIME = "NowTime";
    /// <summary>
    /// 反馈邮件时间
    /// </summary>
    public const string PATH_EMAIL_FEEDBACK_TIME = PATH_EMAIL_FEEDBACK + "/" + NAME_EMAIL_FEEDBACK_TIME;
    /// <summary>
    /// 战斗报告
    /// </summary>
    public const string NAME_EMAIL_REPORT_ITEM = "BattleReportItem";
    /// <summary>
    /// 战斗报告
    /// </summary>
    public const string PATH_EMAIL_REPORT_ITEM = PATH_CONTENT_SCROLL_PARENT + "/" + NAME_EMAIL_REPORT_ITEM;
    /// <summary>
    /// 邮件item
    /// </summary>
    public const string NAME_EMAIL_ITEM = "EmailItem";
    /// <summary>
    /// 邮件item
    /// </summary>
    public const string PATH_EMAIL_ITEM = PATH_CONTENT_SCROLL_PARENT + "/" + NAME_EMAIL_ITEM;
    /// <summary>
    /// 邮件附件
    /// </summary>
    public const string NAME_EMAIL_ACCESSORY_ITEM = "EmailAccessory";
    /// <summary>
    /// 邮件附件
    /// </summary>
    public const string PATH_EMAIL_ACCESSORY_ITEM = PATH_CONTENT_SCROLL_PARENT + "/" + NAME_EMAIL_ACCESSORY_ITEM;
    /// <summary>
    /// 邮箱查看
    /// </summary>
    public const string NAME_EMAIL_READ = "EmailRead";
    /// <summary>
    /// 邮箱查看
    /// </summary>
    public const string PATH_EMAIL_READ = PATH_EMAIL_CENTER_PANEL + "/" + NAME_EMAIL_READ;
    /// <summary>
    /// 邮箱查看back btn
    /// </summary>
    public const string NAME_EMAIL_READ_BACK_BT = "Back";
    /// <summary>
    /// 邮箱查看back btn
    /// </summary>
    public const string PATH_EMAIL_READ_BACK_BT = PATH_EMAIL_READ + "/" + NAME_EMAIL_READ_BACK_BT;

    /// <summary>
    /// Keys are full scene paths matched against the sender's full path. Several keys depend on
    /// PATH_EMAIL_CENTER_PANEL and PATH_CONTENT_SCROLL_PARENT, so renaming a parent node moves
    /// every child key with it.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable { // full path, callback
        {PATH_EMAIL_CLOSE_BT, new UIStaticEvent.EventHandler(Email.OnCloseBtOnClick)},
        {PATH_EMAIL_CONTACT_BT, new UIStaticEvent.EventHandler(Email.OnClickContactBt)},
        {PATH_EMAIL_INBOX_BT, new UIStaticEvent.EventHandler(Email.OnClickInboxBt)},
        {PATH_EMAIL_REPORT_BT, new UIStaticEvent.EventHandler(Email.OnClickReportBt)},
        {PATH_EMAIL_FEEDBACK_BT, new UIStaticEvent.EventHandler(EmailFeedback.OnReply)},
        {PATH_EMAIL_READ_BACK_BT, new UIStaticEvent.EventHandler(EmailRead.OnBackClick)}
    };
}
