/// <summary>
/// Resolves an audio id to its path by reading the "path" column of AudioData.
/// </summary>
public class AudioInfo 
{
	public AudioInfo ()
	{
	}
	
	public static string GetAudioPath(string audioId)
	{
		return (string)AudioData.GetValueByKey(audioId, "path");
	}
}
