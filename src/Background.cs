/*
 * Two background tiles follow the main camera with one-fifth-speed parallax, the second placed one
 * tile-width right.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
	private Transform bg1;
	private Transform bg2;

	void Start ()
	{
		bg1 = transform.Find("Background1");
		bg2 = transform.Find("Background2");
	}

	void Update()
	{
		bg1.position = Camera.main.transform.position;
		// Camera x 50, tile width 4: 10%4=2, so x 48; z ends 10 ahead.
		bg1.position -= new Vector3((Camera.main.transform.position.x/5f)%bg1.renderer.bounds.size.x, 0, -10);
		bg2.position = bg1.position;
		bg2.position += new Vector3(bg1.renderer.bounds.size.x, 0, 0);
	}
}
