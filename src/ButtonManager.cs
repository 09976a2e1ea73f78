using System.Collections;
using UnityEngine;

/// <summary>
/// Base for objects whose child sprites act as buttons. A tap or a mouse click on an active child's
/// sprite calls ButtonClicked with that child. The check runs once a frame in a coroutine, since a
/// subclass may declare its own Update.
/// </summary>
public abstract class ButtonManager : MonoBehaviour
{
	public abstract void ButtonClicked(GameObject button);

	protected virtual void OnEnable()
	{
		StartCoroutine(CheckButtons());
	}

	private IEnumerator CheckButtons()
	{
		while (true)
		{
			yield return null;
			bool click = Input.GetMouseButtonDown(0);
			Vector3 mouse = click ? Camera.main.ScreenToWorldPoint(Input.mousePosition) : Vector3.zero;
			foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>())
			{
				if (sr.gameObject == gameObject)
					continue;
				Bounds b = sr.bounds;
				mouse.z = b.center.z;
				if ((click && b.Contains(mouse)) || TouchInput.Check(b, TouchPhase.Began))
					ButtonClicked(sr.gameObject);
			}
		}
	}
}
