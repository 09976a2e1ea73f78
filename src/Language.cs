/*
 * Holds the translation tables and the index of the active one. Init picks a table from the saved
 * or system language, Change switches tables, refreshes every registered LangText and saves the
 * choice, and Get reads from the active table.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Language
{
	protected Hashtable D = new Hashtable();

	private static List<Language> List = new List< Language >
	{
		new EN_US(),
		new PT_BR(),
		new PT_HUE()
	};

	public static List<LangText> LangTexts = new List<LangText>();

	static int Current = 0;

	public static void Init()
	{
		string currentLang = StorageSystem.GetLang();
			
		if (currentLang == string.Empty) {
			currentLang = Application.systemLanguage.ToString();
		}
		
		for (int i=0; i<List.Count; ++i)
		{
			if (currentLang == List[i].D["SystemLanguage"].ToString() )
			{
				Change(i);
			}
		}
	}

	public static void Change(int id=-1)
	{
		if (id == -1) {
			// With three tables this alternates between 0 and 1, because reaching Count-1 wraps to
			// 0; the last table is chosen only by -2 or by its index.
			if (++Current >= List.Count-1) {
				Current = 0;
			}
		}
		else if (id == -2) {
			Current = List.Count-1; // Last
		}
		else {
			Current = id;
		}

		foreach(LangText langText in LangTexts) {
			langText.UpdateLang();
		}

		StorageSystem.SetLang();
	}

	public static string Get(string key)
	{
		try {
			// A missing key gives null, whose ToString throws; the catch logs it and the method
			// returns an empty string.
			return (List[Current].D[key]).ToString();
		}
		catch (Exception e) {
			Debug.Log("[Language] '" + key + "' not found. " + e.Message );
		}
		return string.Empty;
	}
}
