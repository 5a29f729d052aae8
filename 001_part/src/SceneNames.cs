/// <summary>
/// String constants naming scenes, plus a static array of some of them.
/// </summary>
public class SceneNames
{
	public const string Main = "Scene_Main";
	public const string Loading = "Scene_Loading";
	public const string TitleMenu = "Scene_TitleMenu";
	public const string Intro = "Scene_Intro";
	public const string EndOfDay = "Scene_EndOfDay";
	public const string EndOfDemo = "Scene_EndOfDemo";
	public const string GameOver = "Scene_GameOver";
	public const string Diary = "Scene_Diary";
	public const string EndGameSummary = "Scene_EndGameSummary";
	public const string HeartOfTheShop = "Scene_HeartOfTheShop";

	/// <summary>
	/// Contains only five of the ten constants; Loading, GameOver, Diary, EndGameSummary and
	/// HeartOfTheShop are not in it.
	/// </summary>
	public static string[] List = new string[]
	{
		Main,
		TitleMenu,
		Intro,
		EndOfDay,
		EndOfDemo,
	};
}
