/*
 * Popup with two buttons. Close hides and destroys it; rate hides it and opens the store page.
 * Awake points its canvas at the main camera.
 */
using UnityEngine;

public class Rating : MonoBehaviour
{
    void Awake() {
        canvas.worldCamera = Camera.main;
    }

    public Canvas canvas;

    public void ButtonCloseClicked()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    public void ButtonRateClicked()
    {
        gameObject.SetActive(false);
        Application.OpenURL("market://details?id=YOUR_APP_ID");
    }
}
