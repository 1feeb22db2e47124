/*
 * Plays a three-part cutscene in which panels slide into view one after another while the objects
 * on them are animated with timed sound effects. Start hides the pop-up objects, takes the zombie
 * out of physics and launches Scene1. Continue starts each later part according to _scene and
 * calls Skip after the third. Scene1 and Scene2 end by showing the continue button, then wait for
 * _scene to move on. They slide their panels back out while the next part slides its panel in.
 */
using System.Collections;
using System.Collections.Generic;
using InControl;
using Rewired;
using Rewired.ControllerExtensions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using tk2dRuntime.TileMap;

public class CutsceneStory08 : CutsceneCommon
{
	//Scene 1
	[Header("Slide 1")]
	public Transform slide1;
	public Transform flower;
	public Transform flowerEnd;
	public float flowerSpeed = 1f;
	public AnimationCurve flowerCurve;
	public tk2dSpriteAnimator oldMan;
	public GameObject exclamation;

	//Scene 2
	[Header("Slide 2")]
	public Transform slide2;
	/// <summary>
	/// Kept out of the physics simulation from Start until the arrow lands, so it holds still on
	/// its panel until then.
	/// </summary>
	public Rigidbody2D zombie;
	public float zombieForce = 5f;

	//Scene 3
	[Header("Slide 3")]
	public Transform slide3;
	public tk2dSpriteAnimator hunter;
	public Transform arrow;
	public Transform arrowEnd;
	public float arrowSpeed = 0.5f;

	//Scene 4
	[Header("Slide 4")]
	public Transform slide4;
	public GameObject text1;
	public GameObject question;

	//Scene 5
	[Header("Slide 5")]
	public Transform slide5;
	public GameObject sweat;

	protected override void Start()
	{
		base.Start();

		arrow.gameObject.SetActive(false);
		exclamation.SetActive(false);
		question.SetActive(false);
		text1.SetActive(false);
		sweat.SetActive(false);

		zombie.simulated = false;

		StartCoroutine(Scene1());
	}

	public override void Continue()
	{
		base.Continue();

		// The switch reads _scene after base.Continue has run. Case 1 starts the second part, 2
		// starts the third, 3 leaves the cutscene, and any other value does nothing.
		switch (_scene)
		{
			case 1:
				StartCoroutine(Scene2());
				break;
			case 2:
				StartCoroutine(Scene3());
				break;
			case 3:
				Skip();
				break;
		}
	}


	IEnumerator Scene1()
	{
		// Holds the sequence until the base class reports the scene as loaded and, below, until
		// any LoadManager load has finished, so the first slide starts only once both have
		// cleared.
		while (!_sceneLoaded)
		{
			yield return new WaitForEndOfFrame();
		}

		if (SettingsManager.Instance)
		{
			SettingsManager.Instance.SetPalette(palette, false);
		}

		while(LoadManager.Instance && LoadManager.Instance.isLoading)
		{
			yield return new WaitForEndOfFrame();
		}

		float slideTime = 0f;
		Vector3 s1Start = slide1.localPosition;

		AudioManager.PlaySFX("FrameSlide");

		// Example: with slideSpeed 0.5 and frames of 0.2 s, slideTime reaches 0.2, 0.4, then 0.6.
		// On the last step the ratio is 1.2, and Vector3.Lerp clamps its factor to 0..1, so
		// overshooting the duration cannot push the panel past the origin.
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;

			slide1.localPosition = Vector3.Lerp(s1Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));

			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForSeconds(nextSlideDelay * 2);

		oldMan.Play("OldManAttack");
		AudioManager.PlaySFX("BreadFloat");

		float t = 0f;
		Vector3 flowerStart = flower.position;

		while (t < flowerSpeed)
		{
			t += Time.deltaTime;

			flower.position = Vector3.Lerp(flowerStart, flowerEnd.position, flowerCurve.Evaluate(t / flowerSpeed));
			
			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForSeconds(nextSlideDelay * 2);

		oldMan.Play("OldManIdle");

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

		slideTime = 0f;
		Vector3 s3Start = slide3.localPosition;

		AudioManager.PlaySFX("FrameSlide");

		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;

			slide3.localPosition = Vector3.Lerp(s3Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));

			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForSeconds(nextSlideDelay * 2);

		hunter.Play("CS08HuntressAttack");

		yield return new WaitForSeconds(nextSlideDelay / 2);

		arrow.gameObject.SetActive(true);
		AudioManager.PlaySFX("CutsceneSFX4");

		t = 0f;
		Vector3 arrowStart = arrow.position;

		while (t < arrowSpeed)
		{
			t += Time.deltaTime;

			// Linear factor with no curve: with arrowSpeed 0.5 it is 0.4 after 0.2 s and 0.8 after
			// 0.4 s. The 1.2 of the next frame is clamped, so the arrow stops exactly on arrowEnd.
			arrow.position = Vector3.Lerp(arrowStart, arrowEnd.position, t / arrowSpeed);

			yield return new WaitForEndOfFrame();
		}

		arrow.gameObject.SetActive(false);
		// Physics is switched on only now, so the upward impulse launches the zombie at the moment
		// the arrow vanishes.
		zombie.simulated = true;
		zombie.AddForce(new Vector2(0f, zombieForce), ForceMode2D.Impulse);
		AudioManager.PlaySFX("EnemyHitG1");

		yield return new WaitForSeconds(nextSlideDelay);

		exclamation.SetActive(true);
		zombie.transform.localScale = new Vector3(1f, -1f, 1f);

		yield return new WaitForSeconds(nextSlideDelay * 2);
		
		buttonSkip.Deselect(true);
		buttonContinue.gameObject.SetActive(true);

		// _scene is changed by the Continue path, outside this coroutine. Until then Scene1 idles
		// here with slides 1 to 3 on screen.
		while (_scene == 0)
		{
			yield return new WaitForEndOfFrame();
		}

		slideTime = 0f;

		// This runs alongside Scene2, which Continue has just started, so the first three panels
		// return to their recorded starts while slide 4 enters.
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;

			slide1.localPosition = Vector3.Lerp(Vector3.zero, s1Start, slideCurve.Evaluate(slideTime / slideSpeed));
			slide2.localPosition = Vector3.Lerp(Vector3.zero, s2Start, slideCurve.Evaluate(slideTime / slideSpeed));
			slide3.localPosition = Vector3.Lerp(Vector3.zero, s3Start, slideCurve.Evaluate(slideTime / slideSpeed));

			yield return new WaitForEndOfFrame();
		}
	}


	IEnumerator Scene2()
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

		text1.SetActive(true);

		yield return new WaitForSeconds(nextSlideDelay * 9);

		question.SetActive(true);

		yield return new WaitForSeconds(nextSlideDelay * 2);

		buttonSkip.Deselect(true);
		buttonContinue.gameObject.SetActive(true);

		// Same handshake as in Scene1: once _scene passes 1, panel 4 slides back while Scene3
		// brings in panel 5.
		while (_scene == 1)
		{
			yield return new WaitForEndOfFrame();
		}

		slideTime = 0f;

		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;

			slide4.localPosition = Vector3.Lerp(Vector3.zero, s4Start, slideCurve.Evaluate(slideTime / slideSpeed));

			yield return new WaitForEndOfFrame();
		}
	}


	IEnumerator Scene3()
	{
		float slideTime = 0f;
		Vector3 s5Start = slide5.localPosition;

		AudioManager.PlaySFX("FrameSlide");

		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;

			slide5.localPosition = Vector3.Lerp(s5Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));

			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForSeconds(nextSlideDelay * 2);

		sweat.SetActive(true);
		AudioManager.PlaySFX("SweatDrop");

		yield return new WaitForSeconds(nextSlideDelay * 2);

		// Skip is hidden because the only step left is Continue, which calls Skip in the third
		// part.
		buttonSkip.gameObject.SetActive(false);
		buttonContinue.gameObject.SetActive(true);
	}
}
