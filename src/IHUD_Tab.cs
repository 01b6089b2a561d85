/*
 * A HUD tab that can be shown or hidden and exposes its GameObject.
 */
using UnityEngine;

public interface IHUD_Tab
{
	GameObject gameObject { get; }

	void ShowTab();

	void HideTab();
}
