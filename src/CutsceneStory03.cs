/*
 * Plays a three-step comic cutscene as coroutines, using timing fields and buttons inherited from
 * CutsceneCommon. Start hides the later props and starts Scene1, which waits for loading, slides
 * slide1 in and reveals text. Each scene ends by showing the continue button. Continue then reads
 * _scene after base.Continue() and starts Scene2 or Scene3, and after the third scene it calls
 * Skip. Every pause is a multiple of nextSlideDelay, so that one field scales the pacing of the
 * whole cutscene.
 */
using System.Collections;
using UnityEngine;

public class CutsceneStory03 : CutsceneCommon
{
	[Header("Slide 1")]
	public Transform slide1;
	public tk2dSpriteAnimator oldMan;
	public GameObject lad1;
	public GameObject lad2;
	public GameObject exclamation1;
	public GameObject exclamation2;
	[Header("Slide 2")]
	public Transform slide1Extra;
	/// <summary>
	/// Target for slide1Extra's local position; when passed to Vector3.Lerp this Vector2 converts
	/// to a Vector3 with z set to 0.
	/// </summary>
	public Vector2 slide1ExtraEndpoint;

	public tk2dSpriteAnimator breadEater;
	[Header("Bolth")]
	public GameObject text1;
	public GameObject text2;
	public GameObject text3;
	public GameObject text4;
	public GameObject text5;

	protected override void Start()
	{
		base.Start();
		lad2.SetActive(false);
		exclamation1.SetActive(false);
		exclamation2.SetActive(false);
		text1.SetActive(false);
		text2.SetActive(false);
		text3.SetActive(false);
		text4.SetActive(false);
		text5.SetActive(false);
		StartCoroutine(Scene1());
	}

	public override void Continue()
	{
		base.Continue();
		// Any _scene value other than 1, 2 or 3 starts nothing.
		switch (_scene)
		{
			case 1:
				StartCoroutine(Scene2());
				break;
			case 2:
				StartCoroutine(Scene3());
				break;
			case 3:
				this.Skip();
				break;
			default:
				break;
		}
	}

	IEnumerator Scene1()
	{
		// Setup waits until the base class reports the scene loaded, then until any LoadManager
		// finishes loading; a missing manager skips its step.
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
			// slideTime / slideSpeed runs from 0 to 1 over slideSpeed seconds (0.25 s of 0.5 s
			// samples the curve at 0.5); Vector3.Lerp clamps t, so a last frame past 1 still lands
			// on zero.
			slide1.localPosition = Vector3.Lerp(s1Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(nextSlideDelay);
		text1.SetActive(true);
		yield return new WaitForSeconds(nextSlideDelay * 8);
		text1.SetActive(false);
		yield return new WaitForSeconds(nextSlideDelay / 2);
		text2.SetActive(true);
		yield return new WaitForSeconds(nextSlideDelay * 3);
		text2.SetActive(false);
		exclamation1.SetActive(true);
		yield return new WaitForSeconds(nextSlideDelay * 2);
		buttonSkip.Deselect(true);
		buttonContinue.gameObject.SetActive(true);
	}

	IEnumerator Scene2()
	{
		breadEater.Play("BreadEaterPlantIdle");

		float slideTime = 0;
		Vector3 s2Start = slide1Extra.localPosition;

		AudioManager.PlaySFX("FrameSlide");
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			slide1Extra.localPosition = Vector3.Lerp(s2Start, slide1ExtraEndpoint, slideCurve.Evaluate(slideTime / slideSpeed));
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(nextSlideDelay * 3);
		text3.SetActive(true);
		exclamation1.SetActive(false);
		yield return new WaitForSeconds(nextSlideDelay * 8);
		AudioManager.PlaySFX("Boss1Attack");
		// Starting the walk clip at frame 1 and pausing at once holds that single frame as a still
		// pose.
		breadEater.PlayFromFrame("BreadEaterPlantWalk", 1);
		breadEater.Pause();
		text3.SetActive(false);
		text4.SetActive(true);
		yield return new WaitForSeconds(nextSlideDelay * 4);
		exclamation2.SetActive(true);
		oldMan.Sprite.FlipX = false;
		yield return new WaitForSeconds(nextSlideDelay * 2);
		buttonSkip.Deselect(true);
		buttonContinue.gameObject.SetActive(true);
	}

	IEnumerator Scene3()
	{
		AudioManager.PlaySFX("LadAttack");
		exclamation2.SetActive(false);
		lad1.SetActive(false);
		lad2.SetActive(true);
		yield return new WaitForSeconds(nextSlideDelay * 3);
		text5.SetActive(true);
		yield return new WaitForSeconds(nextSlideDelay * 8);
		buttonContinue.gameObject.SetActive(true);
		// Hiding skip leaves continue as the only way on, and the next Continue reaches case 3.
		buttonSkip.gameObject.SetActive(false);
	}
}
