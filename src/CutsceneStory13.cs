/*
 * Runs a three-panel cutscene in two stages on the timing fields inherited from CutsceneCommon.
 * Start hides the four captions and the sweat drop. Scene1 then waits for loading, slides in panel
 * one, swaps its caption for the sweat drop, slides in panel two with its caption, and shows the
 * continue button. Once _scene leaves 0, Scene1 slides both panels back. Continue starts Scene2
 * for panel three when _scene is 1, or calls Skip when it is 2.
 */
using System.Collections;
using UnityEngine;

public class CutsceneStory13 : CutsceneCommon
{
	[Header("Slide 1")]
	public Transform slide1;
	public GameObject text1;
	public GameObject sweat;

	[Header("Slide 2")]
	public Transform slide2;
	public GameObject text2;

	[Header("Slide 3")]
	public Transform slide3;
	public GameObject text3;
	public GameObject text4;

	protected override void Start()
	{
		base.Start();
		
		text1.SetActive(false);
		text2.SetActive(false);
		text3.SetActive(false);
		text4.SetActive(false);
		sweat.SetActive(false);
		
		StartCoroutine (Scene1 ());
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
				Skip();
				break;
		}
	}
	
	private IEnumerator Scene1()
	{
		while (!_sceneLoaded)
		{
			yield return new WaitForEndOfFrame();
		}
		
		if (SettingsManager.Instance)
			SettingsManager.Instance.SetPalette(palette);
		
		while (LoadManager.Instance && LoadManager.Instance.isLoading)
		{
			yield return new WaitForEndOfFrame();
		}
		
		float slideTime = 0f;
		Vector3 s1Start = slide1.localPosition;

		AudioManager.PlaySFX("FrameSlide");
		
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			slide1.localPosition = Vector3.Lerp(s1Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));
			yield return new WaitForEndOfFrame();
		}
		
		// With nextSlideDelay at 0.25 s, the caption appears 0.25 s after the slide settles and
		// stays 1.75 s before the sweat drop replaces it.
		yield return new WaitForSeconds(nextSlideDelay);

		text1.SetActive(true);
		
		yield return new WaitForSeconds(nextSlideDelay * 7);
		
		// The caption is hidden in the same frame the sweat drop appears, so the two never show
		// together.
		text1.SetActive(false);
		sweat.SetActive (true);
		AudioManager.PlaySFX ("SweatDrop");
		
		yield return new WaitForSeconds(nextSlideDelay * 2);
		
		slideTime = 0f;
		Vector3 s2Start = slide2.localPosition;

		AudioManager.PlaySFX("FrameSlide");
		
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			slide2.localPosition = Vector3.Lerp(s2Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForSeconds(nextSlideDelay * 2);

		text2.SetActive(true);
		
		yield return new WaitForSeconds(nextSlideDelay * 5);

		// After the last caption the continue button appears, and the coroutine idles below until
		// _scene is no longer 0.
		buttonSkip.Deselect();
		buttonContinue.gameObject.SetActive(true);
		
		while (_scene == 0)
		{
			yield return new WaitForEndOfFrame();
		}

		slideTime = 0f;
		
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			// Panels return along the same curve to the positions captured before their slide-in.
			slide1.localPosition = Vector3.Lerp(Vector3.zero, s1Start, slideCurve.Evaluate(slideTime / slideSpeed));
			slide2.localPosition = Vector3.Lerp(Vector3.zero, s2Start, slideCurve.Evaluate(slideTime / slideSpeed));
			yield return new WaitForEndOfFrame();
		}
	}
	
	private IEnumerator Scene2()
	{
		float slideTime = 0f;
		Vector3 s3Start = slide3.localPosition;

		AudioManager.PlaySFX("FrameSlide");
		
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			slide3.localPosition = Vector3.Lerp(s3Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForSeconds(nextSlideDelay * 2);
		
		// text3 stays alone for eight delays before text4 joins it; neither is hidden before
		// continue appears.
		text3.SetActive(true);
		
		yield return new WaitForSeconds(nextSlideDelay * 8);
		
		text4.SetActive(true);
		
		yield return new WaitForSeconds(nextSlideDelay * 4);
		// Skip is hidden so the only way forward is continue, which calls Skip once _scene is 2.
		buttonSkip.gameObject.SetActive(false);
		buttonContinue.gameObject.SetActive(true);
	}

}
