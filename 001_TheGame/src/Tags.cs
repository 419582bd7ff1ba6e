/// <summary>
/// Lists tag names as string constants so code avoids repeating literals; each value must match a
/// tag defined in the project's tag settings, or lookups by it fail.
/// </summary>
public static class Tags
{
	public const string Untagged = "Untagged";
	public const string Respawn = "Respawn";
	public const string Finish = "Finish";
	public const string EditorOnly = "EditorOnly";
	public const string MainCamera = "MainCamera";
	public const string Player = "Player";
	public const string GameController = "GameController";
	public const string LevelCore = "LevelCore";
	public const string NavigationObstacle = "NavigationObstacle";
	public const string NavigationWalkable = "NavigationWalkable";
}
