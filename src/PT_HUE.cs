/*
 * Fills the Language dictionary D with a joke slang translation, mapping each UI key used by
 * menus, credits, rating popup, settings, market, results and tutorials to display text. Keys must
 * match those looked up through Language.Get.
 */
using UnityEngine;

public class PT_HUE : Language
{
	public PT_HUE()
	{
		// PauseScreen shows LanguageName as the current language in the settings menu.
		D["SystemLanguage"] = "HUE";
		D["LanguageName"] = "HUE";
		
		D["Yes"] = "AHAM";
		D["No"] = "NEM";

		D["btCredits"] = "QUEIM FEIZ";
		D["btContinue"] = "BORA LOGO";
		// The disabled continue button uses the same text as the enabled one.
		D["btContinueDisabled"] = "BORA LOGO";
		D["btNewGame"] = "NEIL GAIMAN";

		D["ConfirmTitle"] = "TÁ MALOKS?";
		D["ConfirmDescription"] = "ASIM C VAI\nPERDE TUDO!";

		D["Code"] = "NERD";
		D["Music"] = "FUNKEIRO";
		D["Art"] = "PIXADOR";
		D["Thanks"] = "OS TRUTA";
		D["Powered"] = "POWER RANGERS";
		D["Developed"] = "PRINGLES";

		D["RatingTitle"] = "VÉI, AGORA É SÉRIO";
		D["RatingDescription"] = "MEÇA SUAS PALAVRAS\nPRA GENTE!";
		D["btRate"] = "DOAR";

		D["Pause"] = "PERA";

		D["Settings"] = "ENGRENAGENS";
		// ON and OFF are wrapped in colored rich-text tags by PauseScreen, so short symbols work
		// here.
		D["ON"]	 = "=)";
		D["OFF"] = "='(";
		D["BGM"] = "PUTS PUTS";
		D["SFX"] = "TOC TOC PUF BUM";
		D["Language"] = "NÃO MUDA!!";
		D["MoreLanguagesSoon"] = "NÃO VAI TER MAIS, ESTA JÁ É A MELHOR";
		D["RunTimer"] = "CORRE NEGADS";
		D["UnlockOnFinish"] = "UMA HORA AÍ APARECE ESSA OPSSAUM";

		D["QuitConfirmTitle"] = "NÃO FAZ ISSO PLZ";
		D["QuitConfirmDescription"] = "CARA, PENSA BEN\nEÇE JOGO É LEGAU";

		D["Loading"] = "Relaxa ae...";

		D["Record"] = "BAND";

		D["MarketTitle"] = "BRECHÓ";
		D["Speed"] = "+PAPETE DO SENINHA";
		D["Warmth"] = "+CASACO DE LÃ DA VÓ";
		D["Jump"] = "+I BELIEVE I CAN FLY";
		D["Stability"] = "-VIDEOCASSETADAS";
		D["Boost"] = "OSTENTA";
		D["Heal"] = "ME CURA HEALER N00B";
		D["Map"] = "IMPRIME O GOOGLE MAPS";
		D["Magnet"] = "VC VIRA O MAGNETO DO X-MEN";

		D["Reached"] = "pihfbqnfifpofehufenkgrifeibarsg!";
		// {0} is a format placeholder; the text must keep it for the count to appear.
		D["Climbed"] = "VOCÊ SE MATOU {0} VEZES";

		// \n forces line breaks inside the tutorial text boxes.
		D["TutorialObjective"] = "CORRA PARA\nAS COLINAS!";
		D["TutorialCrystal"] = "COMO BRILHA...";
		D["TutorialSpike"] = "PULE AQUI";
		D["TutorialCold"] = "O FRIO TÁ FORTE\nFAÇA POLICHINELOS";
		D["TutorialMarket"] = "AS GEMINHAS COMPRAM\nCOISAS DAHORA";
		D["TutorialBoost"] = "COMPRE UM BÔNUS E\nVRUUUUUUUUUUUUUM";
		D["TutorialSafeHouse"] = "SOU UM TEXTO\nFEITO SOMENTE\nPARA TE ATRAPALHAR!";
	}
}
