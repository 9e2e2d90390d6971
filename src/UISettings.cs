/// <summary>
/// Builds slash-joined hierarchy paths for the settings panel's buttons and volume sliders under
/// the stretch panel path, and maps three button paths to Settings click handlers through
/// clickEventTable, keyed by the full path string.
/// </summary>
public class UISettings{
    //settings
    public const string NAME_SETTINGS_PANEL                 = "SettingsPanel"; 
    /// <summary>
    /// Every path below starts from this one, so changing the panel name or
    /// UIHierarchy.PATH_STRETCH_PANEL moves them all.
    /// </summary>
    public const string PATH_SETTINGS_PANEL                 = UIHierarchy.PATH_STRETCH_PANEL + "/" + NAME_SETTINGS_PANEL;
    public const string NAME_SETTINGS_CHANGE_BTN            = "ChangeAccount";  
    public const string PATH_SETTINGS_CHANGE_BTN            = PATH_SETTINGS_PANEL + "/" + NAME_SETTINGS_CHANGE_BTN;
    public const string NAME_SETTINGS_CLOSE_BTN             = "CloseBtn";  
    public const string PATH_SETTINGS_CLOSE_BTN             = PATH_SETTINGS_PANEL + "/" + NAME_SETTINGS_CLOSE_BTN;
    public const string NAME_SETTINGS_USER_CENTER_BTN       = "UserCenter";  
    public const string PATH_SETTINGS_USER_CENTER_BTN       = PATH_SETTINGS_PANEL + "/" + NAME_SETTINGS_USER_CENTER_BTN;
    public const string NAME_SETTINGS_EFFECT_AUDIO          = "EffectAudio";  
    public const string NAME_SETTINGS_EFFECT_VOLUME_SLIDER  = "EffectVolume";
    public const string PATH_SETTINGS_EFFECT_VOLUME_SLIDER  = PATH_SETTINGS_PANEL + "/" + NAME_SETTINGS_EFFECT_AUDIO + "/" + NAME_SETTINGS_EFFECT_VOLUME_SLIDER;
    public const string NAME_SETTINGS_BG_AUDIO              = "BgAudio";  
    /// <summary>
    /// Shares its leaf name with the effect slider; the two paths differ only in the parent
    /// segment, BgAudio versus EffectAudio.
    /// </summary>
    public const string NAME_SETTINGS_BG_VOLUME_SLIDER      = "EffectVolume";
    public const string PATH_SETTINGS_BG_VOLUME_SLIDER      = PATH_SETTINGS_PANEL + "/" + NAME_SETTINGS_BG_AUDIO + "/" + NAME_SETTINGS_BG_VOLUME_SLIDER;

    /// <summary>
    /// The sliders have no entry here. A duplicate key would throw ArgumentException during static
    /// initialization.
    /// </summary>
    public static System.Collections.Hashtable clickEventTable = new System.Collections.Hashtable(){
        {PATH_SETTINGS_CHANGE_BTN,      new UIStaticEvent.EventHandler(Settings.OnChangeAccountBtnClicked)},
        {PATH_SETTINGS_CLOSE_BTN,       new UIStaticEvent.EventHandler(Settings.OnCloseBtnClicked)},
        {PATH_SETTINGS_USER_CENTER_BTN, new UIStaticEvent.EventHandler(Settings.OnUserCenterBtnClicked)},
    };
}
