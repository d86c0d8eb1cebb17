using UnityEngine;

/// <summary>
/// Full-screen plane that fades the scene in from black and out to black. The scene managers poll
/// GetPhase: 0 black, 1 fading in, 2 clear, 3 fading out.
/// </summary>
[System.Serializable]
public class FaderPlaneController : MonoBehaviour
{
	const int itsPhaseDark = 0;
	const int itsPhaseFadeIn = 1;
	const int itsPhaseNormal = 2;
	const int itsPhaseFadeOut = 3;

	public float itsFadeTime = 0.5f;
	int itsPhase;
	float itsAlpha = 1;

	public virtual void FadeIn ()
	{
		itsPhase = itsPhaseFadeIn;
	}

	public virtual void FadeOut ()
	{
		itsPhase = itsPhaseFadeOut;
	}

	public virtual int GetPhase ()
	{
		return itsPhase;
	}

	public virtual void Update ()
	{
		if (itsPhase == itsPhaseFadeIn) {
			itsAlpha -= Time.deltaTime / itsFadeTime;
			if (itsAlpha <= 0) {
				itsAlpha = 0;
				itsPhase = itsPhaseNormal;
			}
		} else if (itsPhase == itsPhaseFadeOut) {
			itsAlpha += Time.deltaTime / itsFadeTime;
			if (1 <= itsAlpha) {
				itsAlpha = 1;
				itsPhase = itsPhaseDark;
			}
		}
		if (renderer) {
			Color myColor = renderer.material.color;
			myColor.a = itsAlpha;
			renderer.material.color = myColor;
			renderer.enabled = 0 < itsAlpha;
		}
	}
}
