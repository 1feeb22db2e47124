/*
 * Plays a four-panel cutscene in two stages, using the slide timing and buttons inherited from
 * CutsceneCommon. Scene1 waits for loading and slides panels one to three in back to back. It then
 * shows text1, replaces it with the question mark, adds text2 and offers continue; once _scene
 * leaves 0, it slides all three panels out together. Continue starts Scene2 when _scene is 1,
 * which slides panel four in, cycles two captions while flipping the crystal, then shows the smile
 * and both sweat drops. When _scene is 2, Continue calls Skip.
 */
using System.Collections;
using UnityEngine;

public class CutsceneStory14 : CutsceneCommon
{
	[Header("Slide 1")]
	public Transform slide1;
	public GameObject text2;

	[Header("Slide 2")]
	public Transform slide2;
	public GameObject text1;

	[Header("Slide 3")]
	public Transform slide3;
	public GameObject question;

	[Header("Slide 4")]
	public Transform slide4;
	public GameObject text3;
	public GameObject text4;
	public GameObject smile;
	public GameObject sweat1;
	public GameObject sweat2;
	public tk2dSprite crystal;

	protected override void Start()
	{
		base.Start();
		
		text1.SetActive(false);
		text2.SetActive(false);
		text3.SetActive(false);
		text4.SetActive(false);
		sweat1.SetActive(false);
		sweat2.SetActive(false);
		smile.SetActive(false);
		// Every overlay starts hidden; the crystal is not reset, so it keeps the facing it has in
		// the scene until Scene2 flips it.
		question.SetActive(false);
		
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

		// Only one nextSlideDelay separates the three slide-ins; with slideSpeed 0.5 s and delay
		// 0.25 s, all three panels are in place after about 2 s.
		yield return new WaitForSeconds(nextSlideDelay);

		slideTime = 0f;
		Vector3 s2Start = slide2.localPosition;

		AudioManager.PlaySFX("FrameSlide");
		
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			slide2.localPosition = Vector3.Lerp(s2Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForSeconds(nextSlideDelay);
		
		slideTime = 0f;
		Vector3 s3Start = slide3.localPosition;

		AudioManager.PlaySFX("FrameSlide");
		
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			slide3.localPosition = Vector3.Lerp(s3Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForSeconds(nextSlideDelay);
		
		text1.SetActive(true);
		
		yield return new WaitForSeconds(nextSlideDelay * 7);
		
		// text1 is hidden as the question mark appears, so they never overlap; the question mark
		// stays visible through the rest of Scene1.
		text1.SetActive(false);
		question.SetActive (true);
		
		yield return new WaitForSeconds(nextSlideDelay * 3);

		text2.SetActive(true);
		
		yield return new WaitForSeconds(nextSlideDelay * 5);
		
		buttonSkip.Deselect();
		buttonContinue.gameObject.SetActive(true);
		
		while (_scene == 0)
		{
			yield return new WaitForEndOfFrame();
		}
		
		slideTime = 0f;
		
		// All three panels share one timer, so they leave together and end on their captured start
		// positions.
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			slide1.localPosition = Vector3.Lerp(Vector3.zero, s1Start, slideCurve.Evaluate(slideTime / slideSpeed));
			slide2.localPosition = Vector3.Lerp(Vector3.zero, s2Start, slideCurve.Evaluate(slideTime / slideSpeed));
			slide3.localPosition = Vector3.Lerp(Vector3.zero, s3Start, slideCurve.Evaluate(slideTime / slideSpeed));
			yield return new WaitForEndOfFrame();
		}
	}
	
	private IEnumerator Scene2()
	{
		float slideTime = 0f;
		Vector3 s4Start = slide4.localPosition;

		AudioManager.PlaySFX("FrameSlide");
		
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			slide4.localPosition = Vector3.Lerp(s4Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForSeconds(nextSlideDelay * 2);
		
		text3.SetActive(true);
		
		yield return new WaitForSeconds(nextSlideDelay * 8);
		
		// FlipX mirrors the crystal sprite at the moment text3 gives way to text4.
		crystal.FlipX = true;
		
		text3.SetActive(false);

		text4.SetActive(true);
		
		// text4 is held for nine delays, the longest wait in this file: 2.25 s with a 0.25 s
		// delay.
		yield return new WaitForSeconds(nextSlideDelay * 9);
		
		text4.SetActive(false);
		smile.SetActive(true);
		AudioManager.PlaySFX ("HappyFace");
		yield return new WaitForSeconds(nextSlideDelay * 2);
		// Both sweat drops appear in the same frame and share one sound effect.
		sweat1.SetActive (true);
		sweat2.SetActive (true);
		AudioManager.PlaySFX ("SweatDrop");
		yield return new WaitForSeconds(nextSlideDelay * 2);
		// Hiding skip leaves only continue, which calls Skip once _scene reaches 2.
		buttonSkip.gameObject.SetActive(false);
		buttonContinue.gameObject.SetActive(true);
	}

}
