/*
 * Runs a single shared safe house on map blocks. Static Init spawns it hidden, CheckCreate moves
 * it onto a block that has a safe house spot, and static Reset hides it again and starts a 30
 * second cooldown. When the player enters the trigger, a menu of three power-ups opens. Choosing
 * one reveals a price row, and paying with crystals or a finished ad calls SuccessfulPurchase. The
 * purchased flag survives exits, so only one buff is bought until static Reset clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using X_UniTMX;

public class SafeHouse : ButtonManager
{
    /// <summary>
    /// Inside this class the name refers to this field, except where a type is expected, as in the
    /// casts.
    /// </summary>
    public static GameObject GameObject;
    /// <summary>
    /// Example: if the house is removed at time 100, CheckCreate refuses to place it again until
    /// time 130.
    /// </summary>
    private static float CoolDown = 30f, LastDestroyed;
    public GameObject menu, secondRow;
    public Transform wallet;
    public SpriteRenderer outside, adButton, crystalButton;
    public List<GameObject> powerupsButtons;
    public TextMesh walletText, hint, priceText, priceTextShadow;
    public GameObject tutorial;
    /// <summary>
    /// A value of -1 means no power-up is selected. Otherwise 0 is heal, 1 is map and 2 is magnet,
    /// and the value indexes prices.
    /// </summary>
    private int opt = -1;
    /// <summary>
    /// Prices in crystals: heal 3, map 5, magnet 2.
    /// </summary>
    private int[] prices = {3, 5, 2};
    private bool purchased = false;
    private Vector3 menuOriginalPos, secondRowOriginalPos;
    private List<Vector3> buttonsOriginalPos = new List<Vector3>();

    // Use this for initialization
    void Start()
    {
        menuOriginalPos = menu.transform.localPosition;
        secondRowOriginalPos = secondRow.transform.localPosition;
        for (int i = 0; i < 3; i++)
        {
            buttonsOriginalPos.Add(powerupsButtons[i].transform.localPosition);
        }
        // Zeroing LastDestroyed measures the first cooldown from time 0, so no placement happens
        // before 30 seconds.
        LastDestroyed = 0;
        this.Reset();
    }

    void Reset()
    {
        opt = -1;
        purchased = false;
        menu.SetActive(false);
        hint.text = string.Empty;
        secondRow.SetActive(false);
        secondRow.transform.localPosition = secondRowOriginalPos;
        for (int i = 0; i < 3; i++)
        {
            powerupsButtons[i].SetActive(true);
            powerupsButtons[i].transform.localPosition = buttonsOriginalPos[i];
        }
        // The hint shows while the tutorialSafeHouse option is 0; SuccessfulPurchase sets that
        // option.
        tutorial.SetActive(StorageSystem.GetOption(StorageSystem.Key.tutorialSafeHouse) == 0);
    }

    // Update is called once per frame
    void Update()
    {
        // Buttons drop to 30% alpha when no ad is ready or the crystals fall short of the selected
        // price.
        adButton.color = new Color(1.0f, 1.0f, 1.0f, Advertisement.isReady() ? 1.0f : 0.3f);
        if (opt != -1) crystalButton.color = new Color(1.0f, 1.0f, 1.0f, (CharacterScript.Instance.crystals >= prices[opt]) ? 1.0f : 0.3f);
        if (GameObject.activeInHierarchy && CharacterScript.Instance)
        {
            // Alpha is distance divided by 5, clamped by Lerp. At 2.5 units the outside sprite is
            // half visible, and at 5 or more it is fully opaque.
            outside.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Lerp(0f, 1f, Vector3.Distance(GameObject.transform.position, CharacterScript.Instance.transform.position) / 5f));
        }
        if (menu.activeInHierarchy && CharacterScript.Instance)
        {
            wallet.position = CharacterScript.Instance.transform.position + new Vector3(-1.041f, .58f);
            walletText.text = CharacterScript.Instance.crystals.ToString();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Dead players and non-player colliders are ignored.
        if (other.gameObject.tag != "Player" || !CharacterScript.Instance.isAlive)
        {
            return;
        }
        // The menu opens only if nothing has been bought yet, but the player is marked safe either
        // way.
        if (!purchased)
        {
            UpUpSocial.Unlock(Achiev.SafeHaven);
            menu.SetActive(true);
            iTween.ScaleFrom(wallet.gameObject, Vector3.zero, 1f);
            menu.transform.localPosition = menuOriginalPos;
            iTween.MoveFrom(menu, menu.transform.position - new Vector3(0, 1), 1f);
        }
        CharacterScript.Instance.isSafe = true;
        CharacterScript.Instance.ChangeLifeBarColor();
        tutorial.SetActive(StorageSystem.GetOption(StorageSystem.Key.tutorialSafeHouse) == 0);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag != "Player")
        {
            return;
        }
        iTween.Stop(menu, true);
        CharacterScript.Instance.isSafe = false;
        CharacterScript.Instance.ChangeLifeBarColor();
        // Stopping the tween and restoring the scale keeps a half-finished ScaleFrom from leaving
        // the wallet shrunk.
        wallet.localScale = Vector3.one;
        // The purchased flag is saved across Reset, so leaving and re-entering does not allow a
        // second purchase.
        bool p = purchased;
        this.Reset();
        purchased = p;
        tutorial.SetActive(false);
    }
        
    public override void ButtonClicked(GameObject button)
    {
        // After a purchase every click is ignored.
        if (purchased) return;
        switch(button.name)
        {
            case "HealButton":
                SelectPowerupButton(0);
            break;
            case "MapButton":
                SelectPowerupButton(1);
            break;
            case "MagnetButton":
                SelectPowerupButton(2);
            break;
            case "adButton":
                if (Advertisement.isReady())
                {
                    PurchaseWithAd();
                }
            break;
            case "crystalButton":
                if (CharacterScript.Instance.crystals >= prices[opt])
                {
                    PurchaseWithCrystals();
                }
            break;
            // Reset clears the selection and hides the menu. The menu is then shown again with all
            // three buttons sliding in from local x -2.2.
            case "back":
                Audio.PlaySFX("Menu_Select_Move");
                this.Reset();
                menu.SetActive(true);
                for (int i = 0; i < 3; i++)
                {
                    powerupsButtons[i].transform.localPosition = buttonsOriginalPos[i];
                    iTween.MoveFrom(powerupsButtons[i], iTween.Hash("position", new Vector3(-2.2f, 0), "islocal", true, "time", 1));
                }
            break;
        }
    }

    void SelectPowerupButton(int x)
    {
        // Only the first selection counts until back clears opt.
        if (opt != -1)
        {
            return;
        }
        Audio.PlaySFX("Menu_Select_Move");
        hint.text = ((x == 0) ? Language.Get("Heal") : (x == 1) ? Language.Get("Map") : Language.Get("Magnet"));
        opt = x;
        priceText.text = priceTextShadow.text = prices[opt].ToString();
        secondRow.SetActive(true);
        // The price row slides in from local (-2, 0). The chosen button slides to (-2.2, 0) and
        // the other two are hidden.
        iTween.MoveFrom(secondRow, iTween.Hash("position", new Vector3(-2, 0), "islocal", true, "time", 1));
        for (int i = 0; i < 3; i++)
        {
            if (i == x)
            {
                iTween.MoveTo(powerupsButtons[i], iTween.Hash("position", new Vector3(-2.2f, 0), "islocal", true, "time", 1));
            }
            else
            {
                powerupsButtons[i].SetActive(false);
            }
        }
    }

    void PurchaseWithCrystals()
    {
        if (opt < 0 || opt > 2)
        {
            return;
        }
        if (CharacterScript.Instance.crystals < prices[opt])
        {
            return;
        }
        CharacterScript.Instance.crystals -= prices[opt];
        SuccessfulPurchase();
    }

    void PurchaseWithAd()
    {
        if (opt < 0 || opt > 2)
        {
            return;
        }
        if (Advertisement.isReady())
        {
            // This flag tells GameManager not to open the pause screen when the ad takes focus.
            GameManager.LostFocusByAd = true;
            AnalyticsManager.EventHit("AdReady", "UpUp");
            ShowOptions options = new ShowOptions();
            options.pause = true;
            options.resultCallback = result => {
                // The callback restores timeScale to 1. Only a Finished result grants the buff;
                // any other result is only logged.
                Time.timeScale = 1;
                Debug.Log("[Unity Ads] result=" + result.ToString());
                if (result == ShowResult.Finished)
                {
                    SuccessfulPurchase();
                    AnalyticsManager.EventHit("AdCompleted", "UpUp");
                }
                else
                {
                    AnalyticsManager.EventHit("AdSkipped", "UpUp");
                }
            };
            Advertisement.Show(null, options);
        }
        else
        {
            Debug.Log("[Unity Ads] Not ready!");
            AnalyticsManager.EventHit("AdNotReady", "UpUp");
        }
    }

    void SuccessfulPurchase()
    {
        CharacterScript.Instance.Buff(opt);
        purchased = true;
        menu.SetActive(false);
        Audio.PlaySFX("Menu_Select_Pick");
        tutorial.SetActive(false);

        // achievements
        UpUpSocial.Unlock(Achiev.PowerUp);

        StorageSystem.SetOption(StorageSystem.Key.tutorialSafeHouse, true);
        // Increment returns the new total, so BuffPro is revealed from 10 purchases and
        // BuffAddicted from 50.
        int nBuffs = StorageSystem.Increment(StorageSystem.Key.totalBuffs);
        UpUpSocial.Increment(Achiev.BuffEnthusiast);
        UpUpSocial.Increment(Achiev.BuffPro);

        UpUpSocial.Increment(Achiev.BuffAddicted);
        if (nBuffs >= 10) UpUpSocial.Reveal(Achiev.BuffPro);
        if (nBuffs >= 50) UpUpSocial.Reveal(Achiev.BuffAddicted);

        // Almighty unlocks once the character holds three or more buffs.
        if (CharacterScript.Instance.GetBuffCount() >= 3)
        {
            UpUpSocial.Unlock(Achiev.Almighty);
        }

        // Only the map buff, opt 1, triggers the extra block load.
        if (opt == 1)
        {
            StartCoroutine(LoadMoreBlocks());
        }
    }

    private IEnumerator LoadMoreBlocks()
    {
        GameManager.loadingStartTime = Time.unscaledTime;
        GameManager.Instance.loadingScreen.SetActive(true);
        // Freezing timeScale stops gameplay during the load. The loading time is measured with
        // unscaled time, so it still advances.
        Time.timeScale = 0;

        yield return StartCoroutine(BlockManager.LoadMoreBlocksForMap());

        Time.timeScale = 1;
        GameManager.Instance.loadingScreen.SetActive(false);
        GameManager.UpdateLoadingTime();
    }

    public static void Init(GameObject parent)
    {
        GameObject = Instantiate(Resources.Load("Prefabs/SafeHouse")) as GameObject;
        // Sorting order -2 draws the house behind sprites at the default order. Its sound follows
        // the background music mute.
        GameObject.renderer.sortingOrder = -2;
        GameObject.transform.parent = parent.transform;
        GameObject.SetActive(false);
        GameObject.audio.mute = Audio.BGM.mute;
    }

    public static void CheckCreate(Map block)
    {
        // Placement is skipped while the house is already placed, during the cooldown, or when the
        // block's shPos is the zero vector.
        if (GameObject.activeInHierarchy || Time.time < LastDestroyed + CoolDown || block.shPos == Vector3.zero) return;
        GameObject.transform.parent = block.GameObject.transform;
        // The two constant offsets add up to a shift of (0.595, 0.67) from the tile's world point.
        GameObject.transform.localPosition = block.TiledPositionToWorldPoint(block.shPos.x, block.shPos.y, 0.0f) - new Vector3(0.3f, 0.3f) + new Vector3(179 / 200f, 194 / 200f);
        GameObject.SetActive(true);
        GameObject.audio.Play();
    }

    public static void Reset(Map block)
    {
        if(GameObject.activeInHierarchy == false) return;
        // A null block removes the house unconditionally; otherwise it is removed only if it sits
        // on that block. It is detached onto the BlockManager parent, and the time is recorded to
        // start the cooldown.
        if (block == null || GameObject.transform.parent == block.GameObject.transform)
        {
            GameObject.transform.parent = BlockManager.Instance.parent.transform;
            LastDestroyed = Time.time;
            GameObject.SetActive(false);
            GameObject.GetComponent<SafeHouse>().Reset();
        }
    }
}
