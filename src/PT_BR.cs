/// <summary>
/// Fills the Portuguese string table with the same keys as the English class, so LangText objects
/// show Portuguese text while this table is active. Any key left out here makes Language.Get log
/// the miss and return an empty string for it.
/// </summary>
public class PT_BR : Language
{
	public PT_BR()
	{
		// Init selects this table when the saved or system language equals the enum name
		// Portuguese, and SetLang stores this value.
		D["SystemLanguage"] = UnityEngine.SystemLanguage.Portuguese.ToString();
		D["LanguageName"]   =  "PORTUGUÊS";
		D["Yes"]            = "SIM";
		D["No"]             = "NÃO";
		
		D["btCredits"]      = "CRÉDITOS";
		D["btContinue"]     = "CONTINUAR";
		D["btContinueDisabled"]= "CONTINUAR";
		D["btNewGame"]      = "NOVO JOGO";
		D["ConfirmTitle"]   = "COMEÇAR NOVO JOGO?";
		D["ConfirmDescription"] = "TODO O PROGRESSO\nSERÁ PERDIDO";
		
		D["Code"]           = "PROGRAMAÇÃO";
		D["Music"]          = "MÚSICA & SOM, LEVEL DESIGN";
		D["Art"]            = "ARTE, LEVEL DESIGN";
		D["Thanks"]         = "AGRADECIMENTOS ESPECIAIS";
		// These two credit labels keep their English text in this table.
		D["Powered"]        = "POWERED BY";
		D["Developed"]		= "DEVELOPED BY";

		D["RatingTitle"]        = "SE DIVERTINDO?";
		D["RatingDescription"]  = "NOS AJUDE\nAVALIANDO O JOGO!";
		D["btRate"]             = "AVALIE";

		D["Pause"]          = "PAUSE";
		D["Settings"]       = "AJUSTES";
		// ON and OFF use the same words as Yes and No in this language.
		D["ON"]             = "SIM";
		D["OFF"]            = "NÃO";
		D["BGM"]            = "MÚSICA";
		D["SFX"]            = "SONS";
		D["Language"]       = "IDIOMA";
		D["MoreLanguagesSoon"]="MAIS IDIOMAS EM BREVE";
		D["RunTimer"]       = "CRONÔMETRO";
		D["UnlockOnFinish"] = "DESBLOQUEADO APÓS TERMINAR O JOGO";
		D["QuitConfirmTitle"]       = "VOLTAR AO MENU?";
		D["QuitConfirmDescription"] = "SEU PROGRESSO\nSERÁ SALVO";

		D["Loading"]  = "Carregando...";
		D["Record"]   = "RECORDE";
		D["MarketTitle"]= "LOJA";
		D["Speed"]    = "+VELOCIDADE";
		D["Warmth"]   = "+TEMPO DE VIDA";
		D["Jump"]     = "+PULO";
		D["Stability"]= "+ESTABILIDADE";
		D["Boost"]    = "BÔNUS";
		D["Heal"]     = "RESTAURA VIDA";
		D["Map"]      = "FACILITA A ESCALADA";
		D["Magnet"]   = "ATRAI CRISTAIS";
		D["Reached"]  = "VOCÊ ALCANÇOU O TOPO DA MONTANHA!";
		// {0} is a composite-format placeholder for the climb count; Get returns the string with
		// it still unfilled.
		D["Climbed"]  = "VOCÊ ESCALOU {0} VEZES";
		
		D["TutorialObjective"]    = "CHEGUE NO\nTOPO LOGO!";
		D["TutorialCrystal"]      = "PEGUE ESTES";
		D["TutorialSpike"]        = "ISTO MACHUCA";
		D["TutorialCold"]         = "O FRIO TE CONGELA\nAOS POUCOS";
		D["TutorialMarket"]       = "USE CRISTAIS PARA MELHORAR\nSEUS EQUIPAMENTOS";
		D["TutorialBoost"]        = "AGORA VOCÊ PODE COMPRAR\nUM BÔNUS TEMPORÁRIO";
		D["TutorialSafeHouse"]    = "NESTE ABRIGO VOCÊ\nCOMPRA ITENS QUE\nDURAM UMA ESCALADA";
	}
}
