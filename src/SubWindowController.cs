using UnityEngine;

/// <summary>
/// Zoom of the terminal window: the rate runs from 0 (shut) to 1 (open) while opening, and back to
/// 0 while closing. The terminal draws the window at this rate and polls OpenTest/CloseTest.
/// </summary>
[System.Serializable]
public class SubWindowController : MonoBehaviour {

	// A full zoom takes 1 / itsZoomSpeed seconds.
	const float itsZoomSpeed = 2.0f;

	private float itsZoomRate;
	private bool  isOpening;

	//=====  Internal Methods  =====

	public virtual void Awake() {
		itsZoomRate = 0;
		isOpening = false;
	}

	public virtual void Update() {
		if (isOpening) itsZoomRate = Mathf.Min(itsZoomRate + itsZoomSpeed * Time.deltaTime, 1);
		else itsZoomRate = Mathf.Max(itsZoomRate - itsZoomSpeed * Time.deltaTime, 0);
	}

	//=====  Public Methods  =====

	public virtual void OpenWindow() {
		isOpening = true;
	}

	public virtual void CloseWindow() {
		isOpening = false;
	}

	/// <summary>
	/// True once the window is fully open.
	/// </summary>
	public virtual bool OpenTest() {
		return isOpening && 1 <= itsZoomRate;
	}

	/// <summary>
	/// True once the window is fully shut.
	/// </summary>
	public virtual bool CloseTest() {
		return !isOpening && itsZoomRate <= 0;
	}

	public virtual float RefZoomRate() {
		return itsZoomRate;
	}
}
