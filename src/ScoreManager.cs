/*
 * Drives the results screen shown after the character dies. Start attaches the object to the main
 * camera, reads height, record and crystal totals from the character, and works out fill ratios
 * and the camera's target. Update waits until the child Fader stops fading. It then drops the "you
 * died" sprite, glides the camera toward the character, grows the mountain gauge and its height
 * and record markers, and plays a ticking sound while the gauge rises. Start must run first,
 * because Update depends on the targets and deltas it stores.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {
    public Sprite youDiedPT;

    /// <summary>
    /// Scene objects located by name in Start. The panel stays hidden until the first Update that
    /// runs after the fade.
    /// </summary>
    private GameObject youDied, deadChar, panel;
    private GameObject cObj;
    private float cameraMoveDuration = 0.5f;
    private Vector3 deltaPos;
    private Vector3 cameraTargetPos;
    private float ydPosYMax = -0.8f;
    /// <summary>
    /// Each frame ydAcc is added to ydSpeed before the move, so the drop accelerates: the steps are
    /// -0.017, then -0.024, then -0.031. These are per frame and not scaled by time.
    /// </summary>
    private Vector3 ydSpeed = new Vector3(0, -0.01f, 0);
    private Vector3 ydAcc = new Vector3(0, -0.007f, 0);

    public TextMesh recordText;
    public TextMesh heightText;
    public TextMesh crystalsText;
    public Transform record;
    public Transform height;
    public Transform recordMaxPos, heightMaxPos;
    /// <summary>
    /// The offsets from each marker's start position to its max position. A marker sits at start
    /// plus offset times its fill, so a fill of 1 puts it on its max transform.
    /// </summary>
    private Vector3 recordDelta, heightDelta;
    private Vector3 recordInitPos, heightInitPos;

    public SpriteRenderer mountainSR;
    private Texture2D mountainTexture;
    private Sprite fillSprite;

    /// <summary>
    /// These are ratios of height to mountain height, clamped to 0..1. The current values climb
    /// toward the max values in Update.
    /// </summary>
    private float maxFill;
    private float maxRecordFill;
    private float currentFill;
    private float currentRecordFill;
    
    private float nextScoreSFX;

    private void Start() {
        transform.parent = Camera.main.transform;
        // Parented to the camera and placed 3 units in front on z, so the screen follows the
        // camera as it moves.
        transform.position = Camera.main.transform.position + new Vector3(0, 0, 3);

        this.youDied = GameObject.Find("you_died");
        this.deadChar = GameObject.Find("dead_char");
        this.panel = GameObject.Find("Panel");
        this.panel.SetActive(false);

        // The Portuguese sprite is used both for the Portuguese system language and for the stored
        // "HUE" language value.
        if(StorageSystem.GetLang() == SystemLanguage.Portuguese.ToString() || StorageSystem.GetLang() == "HUE") {
            this.youDied.GetComponent<SpriteRenderer>().sprite = youDiedPT;
        }

        GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        this.cObj = gm.cObj;
        
        this.recordInitPos = this.record.localPosition;
        this.recordDelta = this.recordMaxPos.localPosition - this.record.localPosition;
        this.heightInitPos = this.height.localPosition;
        this.heightDelta = this.heightMaxPos.localPosition - this.height.localPosition;
        
        CharacterScript cs = this.cObj.GetComponent<CharacterScript>();
        // MaxH is computed before it is read for the height label and the fill ratio below.
        cs.CalculateMaxH();
        this.recordText.text = cs.recordHeight.ToString()+"m";
        this.heightText.text = cs.MaxH.ToString()+"m";

        this.crystalsText.text = "+"+cs.crystalsInThisRun.ToString();

        this.cameraTargetPos = this.cObj.transform.position + new Vector3(3, 1, -10);
        // Velocity that covers the whole gap in cameraMoveDuration seconds. For example, a 3-unit
        // x gap over 0.5 s gives 6 units per second.
        this.deltaPos = (this.cameraTargetPos - Camera.main.transform.position)/this.cameraMoveDuration;
        
        this.deadChar.transform.position = this.cObj.transform.position;
        this.deadChar.transform.localScale = this.cObj.transform.localScale;
        
        this.mountainTexture = this.mountainSR.sprite.texture;
        // For example, a MaxH of 150 on a mountain of 300 gives 0.5, which is just enough for the
        // HalfwayThere unlock below. Heights above the mountain clamp to 1.
        this.maxFill = Mathf.Clamp01((float)gm.cScript.MaxH/BlockManager.Instance.MountainHeight);
        this.maxRecordFill = Mathf.Clamp01((float)gm.cScript.recordHeight/BlockManager.Instance.MountainHeight);

        // With no record yet (0), the record marker is hidden, but its fill is still animated in
        // Update.
        this.record.gameObject.SetActive(cs.recordHeight > 0);

        if(maxFill >= 0.5f) {
            UpUpSocial.Unlock(Achiev.HalfwayThere);
        }

        // The product is the camera's half-width in world units. When it is under 5, the record
        // group is moved to 2.8 units inside the right edge, keeping its y.
        if(Camera.main.aspect*Camera.main.orthographicSize < 5f) {
            this.record.parent.localPosition = new Vector3(Camera.main.aspect*Camera.main.orthographicSize-2.8f, this.record.parent.localPosition.y);
        }
    }

    private void Update() {
        this.deadChar.transform.position = this.cObj.transform.position;

        // Everything below is skipped while the Fader child is fading, so the animation starts
        // only after the fade ends.
        if(!this.GetComponentInChildren<Fader>().isFading) {
            if(this.youDied.transform.localPosition.y>this.ydPosYMax)
                this.youDied.transform.localPosition += (this.ydSpeed+=this.ydAcc);

            Vector3 position = Camera.main.transform.position;
            // Snap once the remaining x gap is no larger than one frame's step, so the camera never
            // overshoots, and at once when x starts on the target. Only x is tested, and the snap
            // fixes y and z.
            if(Mathf.Abs(position.x-this.cameraTargetPos.x) <= Mathf.Abs(this.deltaPos.x)*Time.deltaTime) {
                Camera.main.transform.position = this.cameraTargetPos;
            } else {
                Camera.main.transform.position += this.deltaPos*Time.deltaTime;
            }

            this.panel.SetActive(true);

            // The gauge grows by 0.003 per frame, so reaching 0.5 takes about 167 frames. The
            // record marker rises faster, at 0.004 per frame.
            this.currentFill = Mathf.Clamp(this.currentFill+0.003f, 0, maxFill);
            // A new sprite is built every frame, with height equal to texture height times fill,
            // and the one built the frame before is destroyed. The bottom pivot makes the gauge
            // rise upward.
            Destroy(this.fillSprite);
            this.mountainSR.sprite = this.fillSprite = Sprite.Create(this.mountainTexture, new Rect(0, 1-this.currentFill, this.mountainTexture.width, this.mountainTexture.height*this.currentFill), new Vector2(0.5f, 0));

            // The height marker moves in step with the gauge fill, not with the record fill.
            this.height.localPosition = this.heightInitPos+this.heightDelta*this.currentFill;

            this.currentRecordFill = Mathf.Clamp(this.currentRecordFill+0.004f, 0, maxRecordFill);
            this.record.localPosition = this.recordInitPos+this.recordDelta*this.currentRecordFill;

            // While the gauge is still rising, "Score" plays at most once every 0.05 s. The clamp
            // makes currentFill land exactly on maxFill, which stops the sound.
            if(this.currentFill != this.maxFill && this.nextScoreSFX<Time.time) {
                this.nextScoreSFX = Time.time+0.05f;
                Audio.PlaySFX("Score");
            }
        }
    }
}
