namespace ConfigDef
{
	/// <summary>
	/// The platform an asset bundle is built for; AssetManager maps each to its folder name.
	/// </summary>
	public enum AssetPlatform
	{
		Android,
		IPhone,
		IPad,
	}
}
