/*
 * Places a market tutorial overlay on one attribute button, shows the crystal count and marks the
 * tutorial as seen. After a one-second guard, a touch release or Jump press removes it. Objects
 * whose name contains "Boost" use a separate flag and point at the highest-index attribute above
 * level 3.
 */
using UnityEngine;

public class TutorialMarket : MonoBehaviour {
    public UnityEngine.UI.Text crystals;
    public RectTransform group;

    private float timer;

    private void Start() {
        // Input is ignored for the first second, so the tap that opened the market cannot close
        // the tutorial at once.
        this.timer = Time.time+1f;
        // Passing false keeps the local transform, so the overlay lays out in the market's first
        // child.
        this.transform.SetParent(GameManager.Instance.market.transform.GetChild(0), false);

        int attSel = Att.Speed;
        if(name.Contains("Boost")) {
            // The boost tutorial targets the last attribute above level 3. With none, it stays on
            // Speed, and any index past Jump maps to Stability.
            for(int i=0; i<CharacterScript.Instance.attLevel.Length; i++) {
                if(CharacterScript.Instance.attLevel[i] > 3)
                    attSel = i;
            }
        }
        string butName = (attSel == Att.Speed ? "Speed" : (attSel == Att.Coat ? "Warmth" : (attSel == Att.Jump ? "Jump" : "Stability")));
        this.group.position = GameObject.Find("Button"+butName).transform.position;
        this.crystals.text = CharacterScript.Instance.crystals.ToString();

        // The flag is saved as soon as the tutorial appears, before the player dismisses it.
        StorageSystem.SetOption((name.Contains("Boost") ? StorageSystem.Key.tutorialMarketBoost : StorageSystem.Key.tutorialMarket), true);
    }

    private void Update() {
        if(Time.time > this.timer) {
            if(TouchInput.Check(TouchPhase.Ended) || Input.GetButtonDown("Jump")) {
                this.gameObject.SetActive(false);
                Destroy(this.gameObject);
            }
        }
    }
}
