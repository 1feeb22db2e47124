/*
 * Plays a two-step cutscene of sliding panels, using CutsceneCommon's timing fields. Scene1 waits
 * for loading, slides slide1 and then slide2 to the local origin, shows text and a smiley, and
 * shows continue. It then keeps running: once _scene leaves 0 it slides both panels back to where
 * they started. Continue starts Scene2 at that moment, so slide3 slides in while the first two
 * panels leave. Scene2 drops the skull to skullEnd and hides skip, and the next Continue calls
 * Skip.
 */
using System.Collections;
using UnityEngine;

public class CutsceneStory04 : CutsceneCommon
{
	[Header("Slide 1")]
	public Transform slide1;
	public GameObject text1;
	[Header("Slide 2")]
	public Transform slide2;
	public GameObject smiley;
	[Header("Slide 3")]
	public Transform slide3;
	public GameObject text2;
	public Transform skull;
	public tk2dSpriteAnimator oldMan;
	public tk2dSpriteAnimator demon;
	/// <summary>
	/// Seconds the skull drop lasts; skullTime / skullSpeed goes from 0 to 1 over this time, e.g.
	/// 0.5 s into a 1 s drop puts the skull halfway.
	/// </summary>
	public float skullSpeed = 1;
	public Transform skullEnd;

	protected override void Start()
	{
		base.Start();
		text1.SetActive(false);
		text2.SetActive(false);
		smiley.SetActive(false);
		skull.gameObject.SetActive(false);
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
		// Recorded here so the slide-out at the end of this coroutine can return slide1 to its
		// starting spot.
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
		yield return new WaitForSeconds(nextSlideDelay * 10);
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

		yield return new WaitForSeconds(nextSlideDelay * 3);
		smiley.SetActive(true);
		AudioManager.PlaySFX("HappyFace");

		yield return new WaitForSeconds(nextSlideDelay * 2);
		buttonSkip.Deselect(true);
		buttonContinue.gameObject.SetActive(true);

		// The coroutine stays alive after showing continue and checks once per frame until _scene
		// is no longer 0.
		while(_scene == 0)
		{
			yield return new WaitForEndOfFrame();
		}

		slideTime = 0;

		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			// Both panels use the same curve fraction, so they leave together and end on their
			// recorded starts; the first slide-in captured s1Start and s2Start.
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
		yield return new WaitForSeconds(nextSlideDelay * 5);
		text2.SetActive(false);
		yield return new WaitForSeconds(nextSlideDelay);
		oldMan.Play();
		AudioManager.PlaySFX("SkullBonk");
		yield return new WaitForSeconds(nextSlideDelay);

		float skullTime = 0;
		// Captured before the skull is shown, so the drop starts from where the skull was placed
		// in the scene.
		Vector3 skullStart = skull.position;
		skull.gameObject.SetActive(true);
		demon.Play();
		AudioManager.PlaySFX("SkullDrop");

		while (skullTime < skullSpeed)
		{
			skullTime += Time.deltaTime;
			// The skull moves linearly, with no slideCurve, in world space to skullEnd.
			skull.position = Vector3.Lerp(skullStart, skullEnd.position, skullTime / skullSpeed);
			yield return new WaitForEndOfFrame();
		}
		skull.gameObject.SetActive(false);
		AudioManager.PlaySFX("SkullHit");
		// A fixed 0.625 s gap, not scaled by nextSlideDelay, separates the hit sound from the
		// flame sound.
		yield return new WaitForSeconds(0.625f);
		AudioManager.PlaySFX("Flame");
		yield return new WaitForSeconds(nextSlideDelay * 3);

		buttonSkip.gameObject.SetActive(false);
		buttonContinue.gameObject.SetActive(true);
	}
}
