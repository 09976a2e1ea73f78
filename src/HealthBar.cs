/*
 * Draws an immediate-mode GUI bar whose filled width is size.x times barDisplay. That value grows
 * with game time and reaches 1 after 20 seconds.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{

    void OnGUI()
    {
        GUI.Box(new Rect(pos.x, pos.y, size.x, size.y), progressBarEmpty);
        GUI.Box(new Rect(pos.x, pos.y, size.x * barDisplay, size.y), progressBarFull);
    }

    void Update()
    {
        barDisplay = Time.time * 0.05f;
    }

    public float barDisplay;
    public Texture2D progressBarEmpty;
    public Texture2D progressBarFull;
    public Vector2 pos = new Vector2(20, 40);
    public Vector2 size = new Vector2(60, 20);
}
