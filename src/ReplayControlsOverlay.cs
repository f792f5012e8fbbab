/*
 * Shows or hides a child canvas of replay controls. The canvas is found lazily on first use, so
 * Enable or Disable works even before Start has run. isActive mirrors the canvas state and guards
 * against repeated calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayControlsOverlay :MonoBehaviour
{
	private Canvas ReplayScreen;
	private bool isActive;
	// Use this for initialization
	void Start()
	{
		CheckInitialized();
	}

	void Init()
	{
		ReplayScreen = GetComponentInChildren<Canvas>();
		isActive = false;
		ReplayScreen.enabled = isActive;
	}

	public void Toggle()
	{
		if (isActive)
		{
			Disable();
		}
		else
		{
			Enable();
		}
	}

	public void Disable()
	{
		if (isActive)
		{
			CheckInitialized();
			ReplayScreen.enabled = false;
			isActive = !isActive;
		}
	}

	public void Enable()
	{
		if (!isActive)
		{
			CheckInitialized();
			ReplayScreen.enabled = true;
			isActive = !isActive;
		}
	}

	private void CheckInitialized()
	{
		if (ReplayScreen == null)
		{
			Init();
		}
	}
}
