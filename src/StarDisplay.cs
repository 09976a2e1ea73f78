/*
 * Shows the five collectable star icons, each active only if storage records that star. They are
 * refreshed every time the display is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarDisplay : MonoBehaviour {
    public List<GameObject> stars;

    private void Awake() {
        // In the "Start" scene the display is moved to x = -500, keeping its y.
        if(Application.loadedLevelName == "Start")
            this.transform.localPosition = new Vector3(-500, this.transform.localPosition.y);
    }

    private void OnEnable() {
        // Reads indices 0–4, so the stars list needs at least five entries.
        for(int i=0; i<5; i++) {
            this.stars[i].SetActive(StorageSystem.HasStar(i));
        }
    }
}
