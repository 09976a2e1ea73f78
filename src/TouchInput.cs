/*
 * Tests whether any current touch, optionally limited to one phase, falls on a GUITexture, a
 * screen-fraction rectangle, the whole screen or world-space bounds. Every Check returns false on
 * non-mobile platforms.
 */
using UnityEngine;

public static class TouchInput
{
	public static bool IsMobile
	{
		get {
			return ( Application.platform == RuntimePlatform.Android ||
					 Application.platform == RuntimePlatform.IPhonePlayer ||
					 Application.platform == RuntimePlatform.WP8Player ||
					 Application.platform == RuntimePlatform.BB10Player );
		}
	}

	static TouchInput() // static constructor
	{
		// Enables mouse simulation from touches.
		Input.simulateMouseWithTouches = true;
	}

	public static bool Check(GUITexture guiTexture, TouchPhase? touchPhase = null)
	{
		if (IsMobile)
		{
			foreach (Touch t in Input.touches)
			{
				if (touchPhase != null && t.phase != touchPhase) continue;

				if (guiTexture.HitTest(t.position)) {
					return true;
				}
			}
		}
		return false;
	}

	public static bool Check(Rect rect, TouchPhase? touchPhase = null)
	{
		if (IsMobile)
		{
			// rect is given in screen fractions from the bottom-left, matching the pixel positions
			// of touches. For example, (0.5, 0, 0.5, 1) on an 800x480 screen becomes x 400, width
			// 400, which is the right half.
			rect = new Rect(
				rect.xMin   * Screen.width,
				rect.yMin   * Screen.height,
				rect.width  * Screen.width,
				rect.height * Screen.height
			);
			foreach (Touch t in Input.touches)
			{
				if (touchPhase != null && t.phase != touchPhase) continue;

				if (rect.Contains(t.position)) {
					return true;
				}
			}
		}
		return false;
	}

	public static bool Check(TouchPhase? touchPhase = null)
	{
		if (IsMobile)
		{
			// The unit rect scales to the full screen, so any touch in the requested phase counts.
			Rect rect = new Rect(0,0, 1, 1);
			rect = new Rect(
				rect.xMin * Screen.width,  rect.yMin * Screen.height,
				rect.width * Screen.width, rect.height * Screen.height
			);
			foreach (Touch t in Input.touches)
			{
				if (touchPhase != null && t.phase != touchPhase) continue;

				if (rect.Contains(t.position)) {
					return true;
				}
			}
		}
		return false;
	}

	public static bool Check(Bounds bounds, TouchPhase? touchPhase = null)
	{
		if (IsMobile)
		{
			foreach (Touch t in Input.touches)
			{
				Vector3 v = Camera.main.ScreenToWorldPoint(t.position);
				// Copying z from the bounds leaves only x and y to decide whether the point is
				// contained.
				v.z = bounds.center.z;

				if (touchPhase != null && t.phase != touchPhase) continue;

				if (bounds.Contains(v))
				{
					return true;
				}
			}
		}
		return false;
	}
}
