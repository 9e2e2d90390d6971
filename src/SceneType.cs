/// <summary>
/// The scene the game is in: the player's city, or a fight.
/// </summary>
public enum SceneType
{
	MainCity,
	Fight,
}
