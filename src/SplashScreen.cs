/*
 * Runs the boot splash. It initialises language, ads and push notifications and counts the
 * session. A chain of Invoke calls then fades two logos in and out, starts preloading and loads
 * the "Start" scene. StartFade stores one target renderer, alpha and rate, and Update steps that
 * single fade each frame. The timeline is: fade in at 0.5 s, preload at 1.0 s, fade out at 2.3 s,
 * second logo at 3.3 s, its fade out at 5.1 s, and the scene change at 5.6 s.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class SplashScreen : MonoBehaviour {
    public GameObject prefabGeyser;
    public SpriteRenderer logoVelvenia;
    public SpriteRenderer logoLanlanex;
    private float splashTime = 1.3f;
    private float fadeTime = 0.50f;
    private float deltaAplha;
    private float targetAlpha;
    private SpriteRenderer targetSR;

    /// <summary>
    /// Uses exact float equality, so a fade counts as finished only once Update snaps the alpha to
    /// the target.
    /// </summary>
    public bool isFading {get {return !(this.targetSR.color.a == this.targetAlpha);}}

    private void Start() {
        Language.Init();

        // Ads are set up only on platforms that report support; other platforms just log.
        if (Advertisement.isSupported) {
            Advertisement.allowPrecache = true;
            Advertisement.Initialize ("UNITY_ADS_GAME_ID", false);
        } else {
            Debug.Log("[Unity Ads] Platform not supported");
        }

        OneSignal.Init("ONESIGNAL_APP_ID", "GOOGLE_PROJECT_NUMBER", null);

        // The session counter goes up once each time the splash starts.
        StorageSystem.Increment(StorageSystem.Key.nSessions);

        this.targetSR = this.logoVelvenia;
        this.SetAlpha(this.logoVelvenia, 0f);
        this.SetAlpha(this.logoLanlanex, 0f);

        this.Invoke("FadeInVelvenia", this.fadeTime);
    }

    private void Update() {
        if(this.isFading) {
            // Snaps when the remaining gap is smaller than one frame's step, so the alpha never
            // overshoots. Clearing the rate ends that fade.
            if(Mathf.Abs(this.targetSR.color.a-targetAlpha) < Mathf.Abs(this.deltaAplha)*Time.deltaTime) {
                this.SetAlpha(this.targetSR, this.targetAlpha);
                this.deltaAplha = 0;
            } else {
                this.SetAlpha(this.targetSR, this.targetSR.color.a+this.deltaAplha*Time.deltaTime);
            }
        }
    }

    private void StartFade(SpriteRenderer sr, float targetAlpha, float fadeDuration) {
        this.targetSR = sr;
        // A zero or negative duration sets the alpha at once and returns before the target and
        // rate are stored.
        if(fadeDuration <= 0) {
            this.SetAlpha(sr, targetAlpha);
            return;
        }
        this.targetAlpha = targetAlpha;
        // The rate is in alpha per second. For example, going from 0 to 1 over 0.5 s gives 2.
        this.deltaAplha = (targetAlpha-sr.color.a)/fadeDuration;
    }

    private void SetAlpha(SpriteRenderer sr, float alpha) {
        sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, alpha);
    }

    private void FadeInVelvenia() {
        this.StartFade(this.logoVelvenia, 1f, this.fadeTime);
        this.Invoke("StartLoading", this.fadeTime);
    }

    private void StartLoading() {
        // The preload coroutine runs on this component while the first logo is fully shown.
        StartCoroutine(BlockManager.PreLoad(this.prefabGeyser));
        this.Invoke("FadeOutVelvenia", this.splashTime);
    }

    private void FadeOutVelvenia() {
        this.StartFade(this.logoVelvenia, 0f, this.fadeTime);
        this.Invoke("FadeInLanlanex", this.fadeTime+0.5f);
    }

    private void FadeInLanlanex() {
        Audio.PlaySFX("Splash");
        // The first logo's object is turned off before the second fades in, so the two never
        // overlap.
        this.logoVelvenia.gameObject.SetActive(false);
        this.logoLanlanex.gameObject.SetActive(true);
        this.StartFade(this.logoLanlanex, 1f, this.fadeTime);
        this.Invoke("FadeOutLanlanex", this.splashTime+this.fadeTime);
    }

    private void FadeOutLanlanex() {
        this.StartFade(this.logoLanlanex, 0f, this.fadeTime);
        this.Invoke("ChangeScene", this.fadeTime);
    }

    private void ChangeScene() {
        Application.LoadLevel("Start");
    }
}
