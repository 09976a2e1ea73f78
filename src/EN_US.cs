/// <summary>
/// Fills the English string table inherited from Language, mapping UI keys to display text.
/// LangText looks keys up by GameObject name, so each key here should also exist in the other
/// language classes. If a key is missing from the active language, Language.Get logs it and returns
/// an empty string.
/// </summary>
public class EN_US : Language
{
	public EN_US()
	{
		// Language.Init compares this value with the saved or system language to choose this
		// table, and SetLang saves it, so it must equal the enum name English.
		D["SystemLanguage"] = UnityEngine.SystemLanguage.English.ToString();
		D["LanguageName"]   = "ENGLISH";
		D["Yes"]            = "YES";
		D["No"]             = "NO";
		
		D["btCredits"]      = "CREDITS";
		D["btContinue"]     = "CONTINUE";
		// Same text as btContinue under its own key, so an object named btContinueDisabled also
		// gets translated.
		D["btContinueDisabled"]= "CONTINUE";
		D["btNewGame"]      = "NEW GAME";
		D["ConfirmTitle"]   = "START A NEW GAME?";
		D["ConfirmDescription"] = "ALL PROGRESS\nWILL BE LOST";
		
		D["Code"]           = "CODE";
		D["Music"]          = "MUSIC & SOUND, LEVEL DESIGN";
		D["Art"]            = "ART, LEVEL DESIGN";
		D["Thanks"]         = "SPECIAL THANKS";
		D["Powered"]        = "POWERED BY";
		D["Developed"]		= "DEVELOPED BY";

		D["RatingTitle"]        = "HAVING FUN?";
		D["RatingDescription"]  = "HELP US BY\nRATING THE GAME!";
		D["btRate"]             = "RATE";

		D["Pause"]          = "PAUSE";
		D["Settings"]       = "SETTINGS";
		D["ON"]             = "ON";
		D["OFF"]            = "OFF";
		D["BGM"]            = "MUSIC";
		D["SFX"]            = "SOUND FX";
		D["Language"]       = "LANGUAGE";
		D["MoreLanguagesSoon"]="MORE LANGUAGES SOON";
		D["RunTimer"]       = "RUN TIMER";
		D["UnlockOnFinish"] = "UNLOCKED AFTER BEATING THE GAME";
		D["QuitConfirmTitle"]       = "GO BACK TO THE MENU?";
		D["QuitConfirmDescription"] = "YOUR PROGRESS\nWILL BE SAVED";
		
		D["Loading"]  = "Loading...";
		D["Record"]   = "RECORD";
		D["MarketTitle"]= "UPGRADE SHOP";
		D["Speed"]    = "+SPEED";
		D["Warmth"]   = "+HEALTH TIME";
		D["Jump"]     = "+JUMP";
		D["Stability"]= "+STABILITY";
		D["Boost"]    = "BOOST";
		D["Heal"]     = "RESTORES HEALTH";
		D["Map"]      = "MAKES CLIMB EASIER";
		D["Magnet"]   = "ATTRACTS CRYSTALS";
		D["Reached"]  = "YOU HAVE REACHED THE TOP OF THE MOUNTAIN!";
		// {0} is a composite-format placeholder for the climb count; Get returns the string with
		// it still unfilled.
		D["Climbed"]  = "YOU CLIMBED {0} TIMES";

		D["TutorialObjective"]    = "RUSH TO THE\nMOUNTAINTOP!";
		D["TutorialCrystal"]      = "YOU WANT THIS";
		D["TutorialSpike"]        = "THIS HURTS!";
		D["TutorialCold"]         = "THE COLD WILL\nFREEZE YOU";
		D["TutorialMarket"]       = "USE CRYSTALS TO UPGRADE\nYOUR EQUIPMENT";
		D["TutorialBoost"]        = "YOU CAN NOW BUY\nA TEMPORARY BOOST";
		D["TutorialSafeHouse"]    = "IN THIS SAFEHOUSE\nYOU BUY ITEMS THAT\nLAST FOR ONE CLIMB";
	}
}
