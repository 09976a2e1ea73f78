/*
 * Runs the play scene. Start finds or spawns the player character, restores any saved progress,
 * places HUD elements against the camera's visible width, and launches the ResetRun coroutine.
 * ResetRun shows a loading screen while blocks reload, then places the character and hands control
 * to Update. Each frame, Update passes through the loading, tutorial, score, game-over and market
 * states before it handles pause input, the run timer, block generation, a left-edge clamp and
 * camera follow. GameOver records the rank and achievements and shows the ending. The static
 * Instance, loadingStartTime and LostFocusByAd are shared with other scripts such as SafeHouse.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, not Awake, so a script that reads it before this Start has run sees null.
    /// </summary>
    public static GameManager Instance = null;

    public static void UpdateLoadingTime()
    {
        // Rounds the unscaled seconds since loadingStartTime to one decimal. For example, 12.34
        // minus 10.00 is 2.34; times 10 is 23.4, which rounds to 23, and divided by 10 gives 2.3.
        // Unscaled time keeps counting while timeScale is 0, as it is during LoadMoreBlocks.
        loadingTime = Mathf.Round((Time.unscaledTime - loadingStartTime) * 10) / 10;
    }

    void Start()
    {
        Instance = this;

        // load the character
        cObj = GameObject.FindGameObjectWithTag("Player") ?? Instantiate(Resources.Load("Prefabs/Character")) as GameObject;
        cScript = cObj.GetComponent<CharacterScript>();
        // Only when a save exists does this remove the crystal from the first block and load the
        // saved state into the character.
        if(StorageSystem.HasSave()) {
            BlockManager.Instance.RemoveCrystalFromBlockA();
            StorageSystem.Load(cScript);
        }
        // The market starts hidden, because Update treats an active market as a state in which
        // only the camera moves.
        market.gameObject.SetActive(false);

        // interface stuff
        lifebar.transform.localPosition = new Vector3(3.3f - Camera.main.aspect * Camera.main.orthographicSize, lifebar.transform.localPosition.y);
        // Half the visible width is aspect times orthographicSize. With size 5 and aspect 1.6 that
        // is 8, so the lifebar sits at x = 3.3 - 8 = -4.7, near the left edge, and the pause
        // button at 8 - 0.6 = 7.4, near the right edge.
        pauseButton.transform.localPosition = new Vector3(Camera.main.aspect * Camera.main.orthographicSize - 0.6f, pauseButton.transform.localPosition.y);
        snowflakes.renderer.sortingLayerName = "Snowflakes";

        StartCoroutine(ResetRun());
    }

    /// <summary>
    /// Must be run through StartCoroutine because it yields until BlockManager.ReloadBlocks
    /// finishes. The background, sounds, inputs and character position are set only after that
    /// load.
    /// </summary>
    public IEnumerator ResetRun()
    {
        // show the loading screen
        loadingStartTime = Time.unscaledTime;
        pauseScreen.SetActive(false);
        // While the loading screen is active, Update returns at its first check, so no input,
        // timer or camera work runs during the load.
        loadingScreen.SetActive(true);
        Audio.StopBGM();

        // load blocks
        yield return StartCoroutine(BlockManager.ReloadBlocks());

        // change background
        bg1.sprite = bg0.sprite = BackgroundSystem.CurrentBG;

        // activate sounds
        Audio.PlayBGM("Play");
        // The run timer is shown only when the runTimer option is on; GameOver turns that option
        // on after the first completed climb.
        runTimer.transform.parent.gameObject.SetActive(StorageSystem.IsOptionOn(StorageSystem.Key.runTimer));
        Audio.PlayWind();

        // activate inputs
        touch.transform.parent.gameObject.SetActive(true);
        // The touch container is enabled, but the touch pad inside it appears only on mobile.
        touch.SetActive(TouchInput.IsMobile);

        // reset blocks and place character over them
        BlockManager.Instance.ResetRun();
        // Places the character 1 unit right of the blocks' left edge and 4 units above their
        // bottom.
        cObj.transform.position = new Vector2(BlockManager.Instance.GetLeftPos() + 1.0f, BlockManager.Instance.GetDownPos() + 4.0f);
        cScript.ResetRun();

        // Moves the camera right away, so the first frame after loading already frames the new
        // position.
        UpdateCamera();
        // Simulate pre-advances the particles by 10 seconds, so snowfall starts already spread
        // over the screen.
        snowflakes.Simulate(10.0f);
        snowflakes.Play();
        // Invoke counts scaled time, so the hide fires only once timeScale is nonzero, which the
        // last line of this method ensures.
        Invoke("DeactivateLoadingScreen", 0.1f);
        // A stored tutorialPlay value of 0 spawns the tutorial, which hides the pause button and
        // touch pad until DeactivateTutorial.
        if (StorageSystem.GetOption(StorageSystem.Key.tutorialPlay) == 0)
        {
            ActivateTutorial();
        }
        // Measured before the 0.1 second delayed hide, so that delay is not included in
        // loadingTime.
        UpdateLoadingTime();
        Time.timeScale = 1.0f;
    }

    private void DeactivateLoadingScreen()
    {
        loadingScreen.SetActive(false);
    }

    void Update()
    {
        // doing nothing
        if (loadingScreen.activeInHierarchy || TutorialPlay.IsActive)
        {
            return;
        }
        // The debug toggle is checked in every state that gets past the loading and tutorial
        // guard, including the score and market screens.
        UpdateDebugCommand();
        if (isDebug)
        {
            if (!market.gameObject.activeInHierarchy)
            {
                UpdateDebugText();
            }
            // In debug mode the crystal count is forced to 100 every frame.
            cScript.crystals = 100;

            if (snowflakes.isPlaying)
            {
                snowflakes.Stop();
                snowflakes.Clear();
            }
        }
        else if (snowflakes.isStopped)
        {
            snowflakes.Play();
        }

        // player's score
        if (scoreScreen != null)
        {
            // The score screen can be dismissed only after its Fader stops fading, by Jump or by a
            // touch ending anywhere in the full 0 to 1 rect. The early return keeps the rest of
            // Update from running while the score screen is shown.
            if (!scoreScreen.GetComponentInChildren<Fader>().isFading && (Input.GetButtonDown("Jump") || TouchInput.Check(new Rect(0f, 0f, 1f, 1f), TouchPhase.Ended)))
            {
                Destroy(scoreScreen);
                market.Activate();
            }
            return;
        }

        // After game over, or while the market is open, only the camera follows the character.
        if (cScript.gameOver || market.gameObject.activeInHierarchy)
        {
            UpdateCamera();
            return;
        }

        // player's death
        if (cScript.deathTime == 0)
        {
            // Because scoreScreen is non-null from the next frame on, the check above returns
            // early, so only one score screen is created per death.
            touch.transform.parent.gameObject.SetActive(false);
            scoreScreen = Instantiate(Resources.Load<GameObject>("Prefabs/Score")) as GameObject;
        }

        // pause screen
        if (!market.gameObject.activeInHierarchy && !loadingScreen.activeInHierarchy && ((!pauseScreen.activeInHierarchy && TouchInput.Check(pauseTouchPad, TouchPhase.Began)) || Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("Start") || Input.GetKeyDown(KeyCode.Escape)))
        {
            // The corner touch pad only opens the pause screen, while Return, Start or Escape
            // toggle it either way.
            Audio.PlaySFX("Menu_Select_Pick");
            pauseScreen.SetActive(!pauseScreen.activeInHierarchy);
        }

        // Minutes and seconds are both truncated: 125.7 seconds gives 2 and 5.7, which becomes 5,
        // shown as 2:05.
        runTimer.text = string.Format("{0:0}:{1:00}", Math.Truncate(cScript.totalTime / 60f), Math.Truncate(cScript.totalTime % 60f));

        // Generation is checked first, then the clamp and the camera, so the camera frames the
        // corrected position.
        BlockManager.Instance.CheckNextBlockGeneration(cObj);
        LimitPlayerX();
        UpdateCamera();
    }

    private void LimitPlayerX()
    {
        // Keeps the character's center at least half its sprite width right of the blocks' left
        // edge, so it cannot walk back off screen.
        float limitX = BlockManager.Instance.GetLeftPos() + (cObj.renderer.bounds.size.x / 2);
        if (cObj.transform.position.x < limitX) cObj.transform.position = new Vector3(limitX, cObj.transform.position.y);
    }

    void UpdateDebugText()
    {
        if (Time.time > nextFps)
        {
            nextFps = Time.time + 0.5f;
            // The fps value is refreshed twice a second from smoothDeltaTime; a delta of 0.0167
            // gives about 60.
            fps = 1 / Time.smoothDeltaTime;
        }
        // Names block0 while the character is within one block width of the left edge, and block1
        // otherwise.
        DebugText.text = fps.ToString("0") + "fps\n" + ((cObj.transform.position.x < (BlockManager.Instance.GetLeftPos() + BlockManager.Instance.BlockPixelWidth)) ? "block0: " + BlockManager.Instance.block0.GameObject.name + "\n" : "block1: " + BlockManager.Instance.block1.GameObject.name + "\n");

        if (Input.GetKeyDown(KeyCode.T))
        {
            DebugAddLevelAtt(Att.Speed, 1);
        }
        else if (Input.GetKeyDown(KeyCode.G))
        {
            DebugAddLevelAtt(Att.Speed, -1);
        }
        if (Input.GetKeyDown(KeyCode.Y))
        {
            DebugAddLevelAtt(Att.Coat, 1);
        }
        else if (Input.GetKeyDown(KeyCode.H))
        {
            DebugAddLevelAtt(Att.Coat, -1);
        }
        if (Input.GetKeyDown(KeyCode.U))
        {
            DebugAddLevelAtt(Att.Jump, 1);
        }
        else if (Input.GetKeyDown(KeyCode.J))
        {
            DebugAddLevelAtt(Att.Jump, -1);
        }
        if (Input.GetKeyDown(KeyCode.I))
        {
            DebugAddLevelAtt(Att.Spike, 1);
        }
        else if (Input.GetKeyDown(KeyCode.K))
        {
            DebugAddLevelAtt(Att.Spike, -1);
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            // The debug level is kept within 0 to 7.
            BlockManager.Instance.currentLevel = Mathf.Clamp(BlockManager.Instance.currentLevel + 1, 0, 7);
        }
        else if (Input.GetKeyDown(KeyCode.L))
        {
            BlockManager.Instance.currentLevel = Mathf.Clamp(BlockManager.Instance.currentLevel - 1, 0, 7);
        }
        DebugLevelsText.text = "LoadTime: " + loadingTime + "s\nSpeed (T/G):" + cScript.attLevel[Att.Speed] + "\nCoat (Y/H): " + cScript.attLevel[Att.Coat] + "\nJump (U/J): " + cScript.attLevel[Att.Jump] + "\nSpike (I/K):" + cScript.attLevel[Att.Spike] + "\nLevel (O/L): " + BlockManager.Instance.currentLevel;
    }

    void DebugAddLevelAtt(int att, int x)
    {
        // Debug attribute levels are kept within 0 to 5.
        cScript.attLevel[att] = Mathf.Clamp(cScript.attLevel[att] + x, 0, 5);
    }

    void UpdateCamera()
    {
        float camOffset = BlockManager.Instance.GetLeftPos() + (Camera.main.aspect * Camera.main.orthographicSize);
        // The camera x never goes below the point where the view's left edge meets the blocks'
        // left edge. Y tracks 1.25 above the character, and z is kept.
        Camera.main.transform.position = new Vector3((cObj.transform.position.x > camOffset) ? cObj.transform.position.x : camOffset, cObj.transform.position.y + 1.25f, Camera.main.transform.position.z);
    }

    void UpdateDebugCommand()
    {
        // Both touch corners, or both fire buttons, must be held together. Releasing them resets
        // the count. After 3 seconds the mode flips and the count restarts, so holding on toggles
        // again every 3 seconds.
        if ((TouchInput.Check(leftDebugButton) && TouchInput.Check(rightDebugButton)) || (Input.GetButton("Fire2") && Input.GetButton("Fire3")))
        {
            debugTime += Time.deltaTime;
            if (debugTime > 3.0f)
            {
                debugTime = 0.0f;
                isDebug = !isDebug;
                Audio.PlaySFX("End");
                DebugText.text = string.Empty;
                DebugLevelsText.text = string.Empty;
            }
        }
        else debugTime = 0;
    }

    public void GameOver()
    {
        Audio.PlayBGM("Ending");
        StorageSystem.SetRank(cScript.totalTime);

        // achievements
        UpUpSocial.Unlock(Achiev.MountainMaster);
        // The four achievements are revealed first, and each is unlocked only if its condition
        // below holds.
        UpUpSocial.Reveal(Achiev.Underdressed);
        UpUpSocial.Reveal(Achiev.OlympicMedalist);
        UpUpSocial.Reveal(Achiev.EveryStepCounts);
        UpUpSocial.Reveal(Achiev.QuickClimber);
        if (cScript.attLevel[Att.Coat] <= 3) UpUpSocial.Unlock(Achiev.Underdressed);
        if (cScript.attLevel[Att.Spike] <= 0) UpUpSocial.Unlock(Achiev.OlympicMedalist);
        if (cScript.nRuns <= 7) UpUpSocial.Unlock(Achiev.EveryStepCounts);
        // The time tiers stack. For example, 800 seconds unlocks QuickClimber and FasterThanLight
        // and reveals HaveYouHeardOfSpeedrunning, but does not unlock it.
        if (cScript.totalTime < 1800.0f) // 30 minutes
        {
            UpUpSocial.Unlock(Achiev.QuickClimber);
            UpUpSocial.Reveal(Achiev.FasterThanLight);
        }
        if (cScript.totalTime < 900.0f) // 15 minutes
        {
            UpUpSocial.Unlock(Achiev.FasterThanLight);
            UpUpSocial.Reveal(Achiev.HaveYouHeardOfSpeedrunning);
        }
        if (cScript.totalTime < 420.0f) // 07 minutes
        {
            UpUpSocial.Unlock(Achiev.HaveYouHeardOfSpeedrunning);
        }

        // some cleanings
        StorageSystem.ResetSave();

        // The completion count is increased after the save is reset. The first completion switches
        // runTimer on, so later runs show the timer.
        StorageSystem.Increment(StorageSystem.Key.nCompletes);
        if (StorageSystem.GetOption(StorageSystem.Key.nCompletes) == 1)
        {
            StorageSystem.SetOption(StorageSystem.Key.runTimer, true);
        }

        // activate ending screen
        if (StorageSystem.GetLang() == SystemLanguage.Portuguese.ToString() || StorageSystem.GetLang() == "HUE") endingScreenBG.sprite = pt_EndingScreenBG;
        endingScreen.SetActive(true);
        touch.transform.parent.gameObject.SetActive(false);
        endingClimbedTimes.text = string.Format(Language.Get("Climbed"), "<size=50>" + cScript.nRuns + "</size>");
        // The timer is moved onto the ending screen and forced visible whatever the option says.
        runTimer.transform.parent.localPosition = new Vector3(0, 60);
        runTimer.transform.parent.gameObject.SetActive(true);
    }

    public void QuitGame()
    {
        // Overlays are hidden and the character destroyed before the Start scene loads.
        loadingScreen.SetActive(true);
        market.gameObject.SetActive(false);
        pauseScreen.SetActive(false);
        Destroy(cObj);
        BlockManager.Instance.ResetCurrentBlocks();
                
        Application.LoadLevel("Start");
    }

    void ActivateTutorial()
    {
        Instantiate(Resources.Load("Prefabs/Tutorial/TutorialPlay"));
        pauseButton.SetActive(false);
        touch.SetActive(false);
    }

    public void DeactivateTutorial()
    {
        pauseButton.SetActive(true);
        touch.SetActive(TouchInput.IsMobile);
    }

    private void OnApplicationFocus(bool focusStatus)
    {
        // if the lost focus was caused by an ad, don't activate the pause screen
        if (!focusStatus && LostFocusByAd)
        {
            // Only one focus loss is skipped per flag, and the flag is cleared when it is used.
            LostFocusByAd = false;
            return;
        }

        // The pause screen opens only when no other screen, state or tutorial owns the display.
        if (!focusStatus && !market.gameObject.activeInHierarchy && !loadingScreen.activeInHierarchy && !pauseScreen.activeInHierarchy && scoreScreen == null && !cScript.gameOver && !TutorialPlay.IsActive)
        {
            pauseScreen.SetActive(true);
        }
    }

    [HideInInspector]
    public GameObject cObj;
    [HideInInspector]
    public CharacterScript cScript;
    public static bool isDebug;

    /// <summary>
    /// Touch areas are given as fractions, 0.2 wide and 0.2 high, at the 0.8 or 0 corners. The
    /// pause pad is the same area as the right debug pad.
    /// </summary>
    private Rect pauseTouchPad = new Rect(0.8F, 0.8F, 0.2F, 0.2F);
    private float nextFps = 0.1f;
    private float fps;
    private float debugTime;
    private Rect leftDebugButton = new Rect(0, 0.8F, 0.2F, 0.2F);
    private Rect rightDebugButton = new Rect(0.8F, 0.8F, 0.2F, 0.2F);

    public GameObject lifebar;
    public GameObject pauseButton;
    public GameObject pauseScreen;
    public GameObject loadingScreen;
    /// <summary>
    /// Public so that SafeHouse.LoadMoreBlocks can start a timing measured by UpdateLoadingTime.
    /// </summary>
    public static float loadingStartTime;
    private static float loadingTime;
    public ParticleSystem snowflakes;
    public GameObject touch;
    private GameObject scoreScreen;
    public Market market;

    public Text runTimer;
    public SpriteRenderer bg0;
    public SpriteRenderer bg1;

    public GameObject endingScreen;
    public Image endingScreenBG;
    public Sprite pt_EndingScreenBG;
    public Text endingClimbedTimes;

    public GUIText DebugText;
    public TextMesh DebugLevelsText;

    public static bool LostFocusByAd = false;
}
