/*
 * Plays a two-step lava and bread cutscene. Scene1 waits for loading, slides slide1 in and shows
 * text1. It then makes lavaboy hop across to lavaEnd, with the arc shaped by lavaCurve and
 * lavaheight, and reveals the baked bread. Scene2, started from Continue, floats the flower to
 * flowerEnd and reparents it to the old man. It then hops him along the same curve and height
 * before swapping in the burned bread and reaction icons. After Scene2 hides skip, the next
 * Continue calls Skip.
 */
using System.Collections;
using UnityEngine;

public class CutsceneStory07 : CutsceneCommon
{
	[Header("Slide 1")]
	public Transform slide1;
	public GameObject text1;
	public GameObject text2;
	public GameObject breadbaked;
	public GameObject breadburned;
	public Transform lavaboy;
	public Transform flower;
	public Transform lavaEnd;
	/// <summary>
	/// Seconds the hop across lasts; lavaCurve is sampled at t / lavaboyWalk, which runs from 0 to
	/// 1 over this time.
	/// </summary>
	public float lavaboyWalk = 1;
	public AnimationCurve lavaCurve;
	/// <summary>
	/// Peak rise above the starting height for both the lavaboy hop and the old man hop; the curve
	/// value scales it.
	/// </summary>
	public float lavaheight=1;
	public GameObject exclamation;
	public tk2dSpriteAnimator oldman;
	public float flowerSpeed = 3;
	public AnimationCurve flowerCurve;
	public Transform flowerEnd;
	public Transform oldmanend;
	public float oldmanspeed =3;
	public GameObject sweat;
	public GameObject question;
	protected override void Start()
	{
		base.Start();
		text1.SetActive(false);
		text2.SetActive(false);
		breadbaked.SetActive(false);
		breadburned.SetActive(false);
		lavaboy.gameObject.SetActive(false);
		exclamation.SetActive(false);
		sweat.SetActive(false);
		question.SetActive(false);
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
		yield return new WaitForSeconds(nextSlideDelay * 6);
		text1.SetActive(false);

		lavaboy.gameObject.SetActive(true);

		float t = 0;
		Vector3 lavastart = lavaboy.localPosition;

		// False means the hop sound is due on this frame.
		bool jump = false;
		while (t < lavaboyWalk)
		{
			t += Time.deltaTime;
			Vector3 pos = lavaboy.localPosition;
			pos.x = Mathf.Lerp(lavastart.x, lavaEnd.localPosition.x, t / lavaboyWalk);
			// Mathf.Lerp clamps its t, so the height stays between the start and lavaheight above
			// it; with lavaheight 1, a curve value of 0.5 puts y 0.5 above the start.
			pos.y = Mathf.Lerp(lavastart.y, lavastart.y + lavaheight, lavaCurve.Evaluate(t / lavaboyWalk));
			lavaboy.localPosition = pos;
			// Within 0.03 of the starting height counts as ground. The flag clears and the sound
			// plays that same frame, so it sounds on the first frame and on each frame spent near
			// the ground.
			if(pos.y <= lavastart.y + 0.03f)
			{
				jump = false;
			}
			if(!jump)
			{
				jump = true;
				AudioManager.PlaySFX("CutsceneSFX2");
			}
			yield return new WaitForEndOfFrame();
		}
		breadbaked.SetActive(true);
		exclamation.SetActive(true);
		yield return new WaitForSeconds(nextSlideDelay * 2);

		buttonSkip.Deselect(true);
		buttonContinue.gameObject.SetActive(true);
	}

	IEnumerator Scene2()
	{
		exclamation.SetActive(false);
		yield return new WaitForSeconds(nextSlideDelay*2);

		oldman.Play("OldManAttack");
		AudioManager.PlaySFX("BreadFloat");
		float t = 0;
		Vector3 flowerstart = flower.position;
		while(t < flowerSpeed)
		{
			t += Time.deltaTime;
			flower.position = Vector3.Lerp(flowerstart, flowerEnd.position, flowerCurve.Evaluate(t / flowerSpeed));
			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForSeconds(nextSlideDelay);

		// Setting parent keeps the flower's world position; from here on it moves with the old
		// man's hop.
		flower.parent = oldman.transform;
		oldman.Play("OldManIdle");
		oldman.Stop();

		text2.SetActive(true);
		yield return new WaitForSeconds(nextSlideDelay * 8);

		text2.SetActive(false);
		oldman.Sprite.FlipX = false;
		t = 0;
		Vector3 oldmanstart = oldman.transform.localPosition;
		while (t < oldmanspeed)
		{
			t += Time.deltaTime;
			Vector3 pos = oldman.transform.localPosition;
			pos.x = Mathf.Lerp(oldmanstart.x, oldmanend.localPosition.x, t / oldmanspeed);
			// This reuses lavaCurve and lavaheight, so changing either also changes the lavaboy
			// hop in Scene1.
			pos.y = Mathf.Lerp(oldmanstart.y, oldmanstart.y + lavaheight, lavaCurve.Evaluate(t / oldmanspeed));
			oldman.transform.localPosition = pos;
			yield return new WaitForEndOfFrame();
		}

		// Deactivating the old man also hides the flower, which is now his child.
		oldman.gameObject.SetActive(false);
		breadburned.SetActive(true);
		AudioManager.PlaySFX("CutsceneSFX3");
		yield return new WaitForSeconds(nextSlideDelay * 3);

		AudioManager.PlaySFX("SweatDrop");
		sweat.SetActive(true);
		yield return new WaitForSeconds(nextSlideDelay * 2);

		question.SetActive(true);
		yield return new WaitForSeconds(nextSlideDelay * 2);

		buttonSkip.gameObject.SetActive(false);
		buttonContinue.gameObject.SetActive(true);
	}
}
