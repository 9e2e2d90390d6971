// Stand-in for NGUI's UIButton: a clickable button (see UIButtonColor.isEnabled). Clicks reach the
// button's GameObject as the OnClick message (see UICamera.Notify).
public class UIButton : UIButtonColor
{
}
