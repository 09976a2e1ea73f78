/*
 * Controls the title menu. It sets the background, the continue button state and the music, logs
 * in to the social service and sends the rank. It routes Escape, Return and the UI button ids to
 * back, quit, play, new game, options or credits. A hidden hold gesture either wipes saved
 * preferences or changes language.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScreen : MonoBehaviour {
    public GameObject startScreen;
    public GameObject creditsScreen;
    public GameObject btContinueDisabled;
    public GameObject confirmationPanel;
    public GameObject pauseScreen;

    public UnityEngine.UI.Image bgImage;

    private Rect leftDebugButton = new Rect(0f, 0.8f, 0.2f, 0.2f);
    private Rect rightDebugButton = new Rect(0.8f, 0.8f, 0.2f, 0.2f);
    private float debugTime;

    private void Start () {
        this.bgImage.sprite = BackgroundSystem.CurrentBG;
        // The disabled overlay covers Continue whenever storage has no save.
        this.btContinueDisabled.SetActive(!StorageSystem.HasSave());
        this.confirmationPanel.SetActive(false);
        this.pauseScreen.SetActive(false);
        Audio.PlayBGM("Intro");

        UpUpSocial.Login();
        StorageSystem.SendRank();
    }

    private void Update () {
        // Escape backs out one layer at a time: credits first, then the options panel, and quits
        // only from the base menu.
        if(Input.GetKeyDown(KeyCode.Escape)) {
            if(creditsScreen.activeInHierarchy) {
                this.startScreen.SetActive(true);
                this.creditsScreen.SetActive(false);
            } else if(pauseScreen.activeInHierarchy) {
                pauseScreen.SetActive(false);
            } else {
                Application.Quit();
            }
        }

        // Return or the Start button always loads the Play scene, even with no save.
        if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("Start")) {
            this.PlayGame();
        }

        this.UpdateDebugCommand();
    }

    public void ButtonClicked(string id) {
        switch(id) {
            case "CONTINUE" :
                this.PlayGame();
                break;
            case "NEWGAME" :
                // An existing save is overwritten only after the player answers yes on the
                // confirmation panel, which calls NewGame.
                if(StorageSystem.HasSave()) {
                    this.confirmationPanel.SetActive(true);
                }  else {
                    this.NewGame();
                }
                break;
            case "OPTIONS" :
                this.pauseScreen.SetActive(true);
                break;
            case "CREDITS" :
                UpUpSocial.Unlock(Achiev.ThankYou);
                break;
        }
        // The pick sound plays for every id, including ids the switch does not handle.
        Audio.PlaySFX("Menu_Select_Pick");
    }

    private void NewGame() {
        StorageSystem.ResetSave();
        this.PlayGame();
    }

    private void PlayGame() {
        Application.LoadLevel("Play");
    }

    public void OnClickYes() {
        Audio.PlaySFX("Menu_Select_Pick");
        this.NewGame();
    }

    public void OnClickNo() {
        Audio.PlaySFX("Menu_Select_Pick");
        this.confirmationPanel.SetActive(false);
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so this fires for both debug rects touched together, or
    /// for Fire2 and Fire3 held together. The hold must last over 3 s, and any frame without it
    /// resets the timer.
    /// </summary>
    private void UpdateDebugCommand() {
        if( TouchInput.Check(this.leftDebugButton) &&
            TouchInput.Check(this.rightDebugButton) ||
            Input.GetButton("Fire2") &&
            Input.GetButton("Fire3") ) {

            this.debugTime += Time.deltaTime;

            if(this.debugTime > 3f) {
                this.debugTime = 0f;
                Audio.PlaySFX("End");
                // When the continue button's parent is active, all PlayerPrefs are deleted and the
                // continue state is refreshed. Otherwise Language.Change(-2) is called.
                if(this.btContinueDisabled.transform.parent.gameObject.activeInHierarchy) {
                    PlayerPrefs.DeleteAll();
                    this.btContinueDisabled.SetActive(!StorageSystem.HasSave());
                } else {
                    Language.Change(-2);
                }
            }
        } else
            this.debugTime = 0f;
    }
}
