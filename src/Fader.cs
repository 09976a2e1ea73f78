using UnityEngine;

/// <summary>
/// Fades its sprite in from clear to the alpha it was given, over fadeTime seconds, as the splash
/// fades its logos. isFading stays true until the target alpha is reached.
/// </summary>
public class Fader : MonoBehaviour
{
	public float fadeTime = 0.5f;

	private SpriteRenderer sr;
	private float targetAlpha;

	public bool isFading { get { return sr && sr.color.a != targetAlpha; } }

	void Awake()
	{
		sr = GetComponent<SpriteRenderer>();
		targetAlpha = sr.color.a;
		sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0f);
	}

	void Update()
	{
		float a = Mathf.Min(targetAlpha, sr.color.a + targetAlpha * Time.deltaTime / fadeTime);
		sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, a);
	}
}
