using UnityEngine;

/// <summary>
/// Picks the background art. Each read draws one of the backgrounds at random, so the start screen
/// and every new run may show a different one.
/// </summary>
public static class BackgroundSystem
{
	private const int Count = 3;

	public static Sprite CurrentBG
	{
		get { return Resources.Load<Sprite>("Sprites/Backgrounds/bg" + Random.Range(0, Count)); }
	}
}
