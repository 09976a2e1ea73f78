/*
 * Runs the upgrade shop shown between runs for four attributes. Activate drops any level of 5 back
 * to 4, saves progress, may show a one-time rating popup and redraws the UI. Each purchase goes
 * through CharacterScript.BuyAtt, then unlocks achievements and redraws. Done hides the shop and
 * starts a new run on GameManager. Levels 0–3 show as filled bars; level 4 swaps the bars for a
 * boost panel, and level 5 lights its marker.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class Market : MonoBehaviour
{
	public Button[] button;
	public Transform[] levelsBarsGroups;
	public Text[] costTexts;
	public GameObject[] boostOn;
	public Text crystalsText;

	public Sprite redButtonSprite;

	public GameObject configScreen;

	private GameObject[,] levelsBars = new GameObject[4,4];
	private GameObject[] boost = new GameObject[4];
	private CharacterScript c;

	public Button btAchievements, btLeaderboards;

	/// <summary>
	/// Expects four entries in each inspector array and children named Level0 to Level3 under each
	/// group; each boost panel is the parent of its boostOn marker.
	/// </summary>
	void Awake ()
	{
		c = CharacterScript.Instance;

		for ( int i = 0; i < 4; i ++ )
		{
			boost[i] = boostOn[i].transform.parent.gameObject;
			for ( int j = 0; j < 4; j ++ )
				levelsBars[i,j] = levelsBarsGroups[i].Find("Level" + j).gameObject;
		}
	}

	public void Activate ()
	{
		gameObject.SetActive(true);

		// A level of 5 marks a bought boost, so every shop visit resets it to 4 and the boost
		// button becomes buyable again.
		for ( int i = 0; i < 4; i ++ ) if ( c.attLevel[i] >= 5 ) c.attLevel[i] = 4;

		Audio.PlayBGM("Market");
		Audio.StopWind();

		c.UpdateRecordHeight();

		StorageSystem.Save(c);

		// The rating popup appears once, after totalTime exceeds 120, because the option is set
		// right after.
		if ( StorageSystem.GetOption(StorageSystem.Key.rating) == 0 && c.totalTime > 120 )
		{
			Instantiate(Resources.Load("Prefabs/PopupRating"));
			StorageSystem.SetOption(StorageSystem.Key.rating, true);
		}

		UpdateUI();
	}

	void Update ()
	{
		if ( Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("Start") ) ButtonDone();

		if ( StorageSystem.GetOption(StorageSystem.Key.tutorialMarket) == 0 ) 
		{
			Instantiate(Resources.Load<GameObject>("Prefabs/Tutorial/TutorialMarket" ));
		}
	}

	void UpdateUI()
	{
		for ( int i = 0; i < 4; i ++ )
		{
			if ( c.attLevel[i] >= 4 )
			{
				levelsBarsGroups[i].gameObject.SetActive(false);
				boost[i].SetActive(true);
				boostOn[i].SetActive( c.attLevel[i] >= 5 );
			}
			else
				for ( int j = 0; j < 4; j ++ ) levelsBars[i,j].SetActive ( (c.attLevel[i] > j) );
		}

		for ( int i = 0; i < 4; i ++ ) 
		{
			// Enabled only below level 5 when crystals cover the price at the current level; a
			// negative level uses column 0. Level 2 with a cost of 30 needs at least 30 crystals.
			button[i].interactable = ( c.attLevel[i] < 5 && !(c.crystals < CharacterScript.attCosts[i,c.attLevel[i] < 0 ? 0 : c.attLevel[i] ]) );
			if ( c.attLevel[i] >= 4 ) button[i].image.sprite = redButtonSprite;
		}

		crystalsText.text = "" + c.crystals;

		// Levels outside 0–3 show the boost price from column 4.
		for ( int i = 0; i < 4; i ++ ) 
			costTexts[i].text = ( c.attLevel[i] < 0 || c.attLevel[i] > 3 ? CharacterScript.attCosts[i,4] : CharacterScript.attCosts[i,c.attLevel[i]] ) + "";
	}

	public void ButtonBuyAtt ( int x )
	{
		Audio.PlaySFX("Menu_Select_Pick");
		c.BuyAtt(x);

		if( c.attLevel[x] >= 4 && StorageSystem.GetOption(StorageSystem.Key.tutorialMarketBoost) == 0 ) 
		{
			Instantiate(Resources.Load<GameObject>("Prefabs/Tutorial/TutorialMarketBoost" ));
		}

		// Reaching level 4 in any attribute unlocks the first-boost achievement and reveals the
		// all-boosts one.
		if( c.attLevel[x] >= 4 )
		{
			UpUpSocial.Unlock("ACHIEVEMENT_ID_FIRST_BOOST");
			UpUpSocial.Reveal("ACHIEVEMENT_ID_ALL_BOOSTS");
		}

		if( c.attLevel[Att.Speed] >= 4 && c.attLevel[Att.Coat] >= 4 && c.attLevel[Att.Jump] >= 4 && c.attLevel[Att.Spike] >= 4 )
		{
			UpUpSocial.Unlock("ACHIEVEMENT_ID_ALL_BOOSTS");
		}
		
		UpdateUI();
	}

	public void ButtonDone ()
	{
		gameObject.SetActive(false);

		Audio.PlaySFX("Menu_Select_Pick");
		
		// The coroutine runs on GameManager because this object was just deactivated and could not
		// run one itself.
		GameManager.Instance.StartCoroutine( GameManager.Instance.ResetRun() );
	}

	public void ButtonConfig()
	{
		configScreen.SetActive(true);
	}
}
