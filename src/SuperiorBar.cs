/*
 * Manages the top bar. It shows the star display if any of five stars is owned, and swaps the
 * login button for the achievement and ranking buttons based on UpUpSocial's authentication state.
 * ButtonLogin disables the login button and starts a login, and the static LoginCallBack refreshes
 * every bar in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperiorBar : MonoBehaviour {
    public GameObject starDisplay;
    public UnityEngine.UI.Button loginButton;
    public GameObject achievButton;
    public GameObject rankButton;
    public Sprite gcSprite;

    private void OnEnable() {
        this.starDisplay.SetActive(
            StorageSystem.HasStar(0) ||
            StorageSystem.HasStar(1) ||
            StorageSystem.HasStar(2) ||
            StorageSystem.HasStar(3) ||
            StorageSystem.HasStar(4) );
        this.UpdateUI();
    }

    private void UpdateUI() {
        // Re-enables the login button that ButtonLogin disabled, so each refresh after a login
        // attempt lets it be pressed again.
        this.loginButton.interactable = true;
        this.loginButton.gameObject.SetActive(!UpUpSocial.isAutheticated);
        this.achievButton.SetActive(UpUpSocial.isAutheticated);
        this.rankButton.SetActive(UpUpSocial.isAutheticated);
    }

    public void ButtonAchievement() {
        Audio.PlaySFX("Menu_Select_Pick");
        if(UpUpSocial.isAutheticated) {
            UpUpSocial.ShowAchievements();
        } else {
            // If the player is not authenticated, the bar is just refreshed, which brings back the
            // login button.
            this.UpdateUI();
        }
    }

    public void ButtonRaking() {
        Audio.PlaySFX("Menu_Select_Pick");
        if(UpUpSocial.isAutheticated) {
            UpUpSocial.ShowRanking();
        } else {
            this.UpdateUI();
        }
    }

    public void ButtonConfig() {
        Audio.PlaySFX("Menu_Select_Pick");
    }

    public void ButtonLogin() {
        // Disabled so repeated taps cannot start more logins before LoginCallBack runs UpdateUI.
        this.loginButton.interactable = false;
        UpUpSocial.Login();
    }

    /// <summary>
    /// Static, so the login flow can refresh every active SuperiorBar without holding a reference
    /// to one.
    /// </summary>
    public static void LoginCallBack() {
        foreach(SuperiorBar sb in FindObjectsOfType<SuperiorBar>()) {
            sb.UpdateUI();
        }
    }
}
