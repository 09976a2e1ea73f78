/*
 * Steps through the tutorial frames held as child canvases, one per touch release or Jump press,
 * each at least a second apart. When the last frame closes, it destroys itself, clears IsActive
 * and tells GameManager to end the tutorial.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialPlay : MonoBehaviour {
    /// <summary>
    /// Static, so other scripts can check whether the tutorial is on screen; it is set in Start and
    /// cleared after the last frame.
    /// </summary>
    public static bool IsActive = false;

    private List<GameObject> frames = new List<GameObject>();
    private int current;
    private float timer;

    private void Start() {
        this.timer = Time.time+1f;
        StorageSystem.SetOption(StorageSystem.Key.tutorialPlay, true);
        IsActive = true;

        foreach(Transform child in transform) {
            this.frames.Add(child.gameObject);
            child.gameObject.GetComponent<Canvas>().worldCamera = Camera.main;
        }

        // The first child is dropped from the sequence, so this script never shows or hides it.
        this.frames.Remove(this.frames[0]);

        // After the removal, the fourth frame is moved onto the lifebar, so at least five children
        // are needed.
        this.frames[3].transform.position = GameObject.Find("Lifebar").transform.position;

        this.frames[0].SetActive(true);
    }

    private void Update() {
        if(Time.time > this.timer) {
            if(TouchInput.Check(TouchPhase.Ended) || Input.GetButtonDown("Jump")) {
                this.timer = Time.time+1f;
                this.frames[this.current].SetActive(false);

                // current is advanced first. Reaching the count ends the tutorial; otherwise the
                // next frame is shown.
                if((this.current+=1) >= this.frames.Count) {
                    Destroy(this.gameObject);
                    IsActive = false;
                    GameManager.Instance.DeactivateTutorial();
                } else {
                    this.frames[this.current].SetActive(true);
                }
            }
        }
    }
}
