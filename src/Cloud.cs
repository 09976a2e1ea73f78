/*
 * A drifting background cloud. On start it picks a random speed, sprite, layer, height and facing,
 * then moves right each frame until it passes x = 10 and destroys itself.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {
    private float speed;
    
    private void Start () {
        // The speed is added once per frame and is not scaled by deltaTime, so the drift rate
        // follows the frame rate.
        this.speed = Random.Range(0.01f,0.03f);
        // The integer overload of Random.Range excludes its upper bound, so this loads nuvem_0,
        // nuvem_1 or nuvem_2.
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Start/nuvem_"+Random.Range(0, 3));
        GetComponent<SpriteRenderer>().sortingOrder = (Random.value>0.5f ? 1 : 3);
        transform.position = new Vector3(-10f, 1f+Random.value, 0);

        if(Random.value > 0.5f)
            this.Flip();
    }

    private void Update () {
        transform.position += new Vector3(this.speed, 0, 0);
        // The cloud starts at x = -10, so it is removed after about 20 units of travel.
        if(transform.position.x > 10f)
            Destroy(gameObject);
    }

    private void Flip() {
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }
}
