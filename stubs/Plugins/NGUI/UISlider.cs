// Stand-in for NGUI's UISlider: a progress bar with a draggable thumb. sliderValue is the older name
// of value.
public class UISlider : UIProgressBar
{
	public float sliderValue
	{
		get { return value; }
		set { this.value = value; }
	}
}
