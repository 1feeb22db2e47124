/*
 * Plays a two-step cutscene. Scene1 waits for loading, slides slide1 and then slide2 to the local
 * origin, steps through the text objects and shows continue. It then waits for _scene to leave 0
 * and slides both panels back to their starts. At the same time Scene2, started from Continue,
 * slides slide3 in, plays sounds and shows the sweat drops. Once Scene2 hides skip, the next
 * Continue calls Skip. OnDrawGizmos draws editor guide lines for the first two panels.
 */
using System.Collections;
using UnityEngine;

public class CutsceneStory05 : CutsceneCommon
{
	[Header("Slide 1")]
	public Transform slide1;
	public GameObject text1;
	public GameObject text3;
	[Header("Slide 2")]
	public Transform slide2;
	public GameObject text2;
	[Header("Slide 3")]
	public Transform slide3;
	public GameObject text4;
	public GameObject sweat1;
	public GameObject sweat2;
	protected override void Start()
	{
		base.Start();
		text1.SetActive(false);
		text2.SetActive(false);
		text3.SetActive(false);
		text4.SetActive(false);
		sweat1.SetActive(false);
		sweat2.SetActive(false);
		StartCoroutine(Scene1());
	}

	public override void Continue()
	{
		base.Continue();
		switch (_scene)
		{
			case 1:
				StartCoroutine(Scene2());
				break;
			case 2:
				this.Skip();
				break;
			default:
				break;
		}
	}

	IEnumerator Scene1()
	{
		while (!_sceneLoaded)
		{
			yield return new WaitForEndOfFrame();
		}
		if (SettingsManager.Instance)
		{
			SettingsManager.Instance.SetPalette(palette);
		}
		while (LoadManager.Instance && LoadManager.Instance.isLoading)
		{
			yield return new WaitForEndOfFrame();
		}
		float slideTime = 0;
		Vector3 s1Start = slide1.localPosition;
		AudioManager.PlaySFX("FrameSlide");
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			slide1.localPosition = Vector3.Lerp(s1Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));
			yield return new WaitForEndOfFrame();
		}

		// A single delay separates the two panel slides, so slide2 follows slide1 with no text in
		// between.
		yield return new WaitForSeconds(nextSlideDelay);

		slideTime = 0;

		Vector3 s2Start = slide2.localPosition;
		AudioManager.PlaySFX("FrameSlide");
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			slide2.localPosition = Vector3.Lerp(s2Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));
			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForSeconds(nextSlideDelay * 2);
		// text2 is shown, swapped for text1, shown again, then replaced by text3; each change
		// comes four delays after the last, e.g. 2 s apart when nextSlideDelay is 0.5.
		text2.SetActive(true);

		yield return new WaitForSeconds(nextSlideDelay * 4);
		text2.SetActive(false);
		text1.SetActive(true);

		yield return new WaitForSeconds(nextSlideDelay * 4);
		text1.SetActive(false);
		text2.SetActive(true);

		yield return new WaitForSeconds(nextSlideDelay * 4);
		text3.SetActive(true);
		text2.SetActive(false);
		yield return new WaitForSeconds(nextSlideDelay * 6);

		buttonSkip.Deselect(true);
		buttonContinue.gameObject.SetActive(true);

		// Checks once per frame while _scene is still 0; the s1Start and s2Start recorded above
		// become the slide-out targets.
		while(_scene == 0)
		{
			yield return new WaitForEndOfFrame();
		}

		slideTime = 0;

		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			slide1.localPosition = Vector3.Lerp(Vector3.zero, s1Start, slideCurve.Evaluate(slideTime / slideSpeed));
			slide2.localPosition = Vector3.Lerp(Vector3.zero, s2Start, slideCurve.Evaluate(slideTime / slideSpeed));
			yield return new WaitForEndOfFrame();
		}
	}

	IEnumerator Scene2()
	{
		float slideTime = 0;
		Vector3 s3Start = slide3.localPosition;

		AudioManager.PlaySFX("FrameSlide");
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			slide3.localPosition = Vector3.Lerp(s3Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(nextSlideDelay);
		// This sound plays one delay after slide3 lands and three delays before text4 appears.
		AudioManager.PlaySFX("CutsceneSFX1");
		yield return new WaitForSeconds(nextSlideDelay * 3);

		text4.SetActive(true);
		yield return new WaitForSeconds(nextSlideDelay * 7);

		sweat1.SetActive(true);
		sweat2.SetActive(true);
		AudioManager.PlaySFX("SweatDrop");
		yield return new WaitForSeconds(nextSlideDelay * 2);

		buttonSkip.gameObject.SetActive(false);
		buttonContinue.gameObject.SetActive(true);
	}

	private void OnDrawGizmos()
	{
		// The Unity null checks skip unassigned slides; each line runs from a slide's world
		// position to the world origin.
		if (slide1)
		{
			Gizmos.DrawLine(slide1.position, Vector3.zero);
		}
		if (slide2)
		{
			Gizmos.DrawLine(slide2.position, Vector3.zero);
		}
	}
}
