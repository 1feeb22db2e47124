/*
 * Plays a two-step dragon cutscene. Scene1 waits for loading, slides slide1 in with text, then
 * slides slide2 in, plays dragon1's attack and pushes jill toward jillEndpoint before showing
 * continue. It then waits for _scene to leave 0 and slides both panels back out. Meanwhile Scene2,
 * started from Continue, slides slide3 in, shows two texts in turn and plays dragon2's attack.
 * When Scene2 hides skip, the next Continue calls Skip.
 */
using System.Collections;
using UnityEngine;

public class CutsceneStory06 : CutsceneCommon
{
	[Header("Slide 1")]
	public Transform slide1;
	public GameObject text1;
	public GameObject exclamations;
	[Header("Slide 2")]
	public Transform slide2;
	public tk2dSpriteAnimator dragon1;
	public Transform jill;
	public Transform jillEndpoint;
	/// <summary>
	/// Seconds jill's push lasts; the move is linear and not shaped by slideCurve.
	/// </summary>
	public float jillSpeed = 0.5f;

	[Header("Slide 3")]
	public Transform slide3;
	public tk2dSpriteAnimator dragon2;
	public GameObject text2;
	public GameObject text3;

	protected override void Start()
	{
		base.Start();
		text1.SetActive(false);
		exclamations.SetActive(false);
		text2.SetActive(false);
		text3.SetActive(false);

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

		yield return new WaitForSeconds(nextSlideDelay * 2);
		text1.SetActive(true);
		yield return new WaitForSeconds(nextSlideDelay * 7);
		text1.SetActive(false);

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

		AudioManager.PlaySFX("Boss2Roar");
		dragon1.Play("DragonAttack");
		yield return new WaitForSeconds(nextSlideDelay);
		AudioManager.PlaySFX("Boss2Gust");
		// The exclamations appear with the gust sound, one delay after the roar.
		exclamations.SetActive(true);
		float jtime = 0;
		Vector3 jstart = jill.localPosition;
		while(jtime < jillSpeed)
		{
			jtime += Time.deltaTime;
			// jillEndpoint's local position, measured in its own parent's space, is used as a
			// target in jill's parent's space; with jillSpeed 0.5, jill is halfway there at 0.25
			// s.
			jill.localPosition = Vector3.Lerp(jstart, jillEndpoint.localPosition, jtime / jillSpeed);
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(nextSlideDelay);
		buttonSkip.Deselect(true);
		buttonContinue.gameObject.SetActive(true);

		// Holds until _scene is no longer 0; after that, this coroutine's slide-out runs alongside
		// Scene2's slide-in.
		while (_scene == 0)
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

		yield return new WaitForSeconds(nextSlideDelay * 2);
		text2.SetActive(true);
		yield return new WaitForSeconds(nextSlideDelay * 8);
		text2.SetActive(false);
		text3.SetActive(true);
		// text3 stays up for ten delays, the longest hold here, e.g. 5 s when nextSlideDelay is
		// 0.5.
		yield return new WaitForSeconds(nextSlideDelay * 10);
		text3.SetActive(false);

		AudioManager.PlaySFX("Boss2Roar");
		dragon2.Play("DragonAttack");
		yield return new WaitForSeconds(nextSlideDelay);
		AudioManager.PlaySFX("Boss2Gust");
		yield return new WaitForSeconds(nextSlideDelay * 2);
		buttonSkip.gameObject.SetActive(false);
		buttonContinue.gameObject.SetActive(true);
	}
}
