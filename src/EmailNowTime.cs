using UnityEngine;

/// <summary>
/// Label showing the current time, using the time source from UtilMath.
/// </summary>
public class EmailNowTime : MonoBehaviour {
    UILabel timeLabel;
    public string timeFormat = "yyyy.MM.dd HH:mm:ss";

	// Use this for initialization
	void Start () {
        timeLabel = GetComponent<UILabel>();
	}
	 
	// Update is called once per frame
	void Update () {
        // Refreshes every fifth frame; the seconds shown can lag by up to five frames.
        if (Time.frameCount % 5 == 0) //refresh it every 5 frame
        {
            if (timeLabel == null)
            {
                timeLabel = GetComponent<UILabel>();
            }
            // Falls back to the default format if the field is nulled in the inspector.
            if (timeFormat == null)
            {
                timeFormat = "yyyy.MM.dd HH:mm:ss";
            }
            timeLabel.text = UtilMath.FormatTime(UtilMath.UnixTimeStempNow(), timeFormat);
        }
	}
}
