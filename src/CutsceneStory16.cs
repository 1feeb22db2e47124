/*
 * Plays a three-panel cutscene in two stages on CutsceneCommon's timing, buttons and _scene value.
 * Scene1 animates panel one in detail: the oldman turns and casts, the flower glides to flowerEnd,
 * a large skull flickers, a small skull flies to its end marker, and the cage swings. Continue
 * then appears, and once _scene leaves 0 the panel slides out. Continue starts Scene2 when _scene
 * is 1, which slides in panels two and three, walks the mobs to mobEnd, and fades the fade sprite
 * to opaque white. When _scene is 2, Continue calls Skip.
 */
using System.Collections;
using UnityEngine;

public class CutsceneStory16 : CutsceneCommon
{
	[Header("Slide 1")]
	public Transform slide1;
	public GameObject text1;
	public Transform flower;
	public Transform flowerEnd;
	public tk2dSpriteAnimator oldman;
	public float flowerSpeed = 2f;
	public AnimationCurve flowerCurve;
	public GameObject largeSkull;
	public Transform smallSkull;
	public Transform smallSkullEnd;
	public tk2dSpriteAnimator cage;

	[Header("Slide 2")]
	public Transform slide2;
	public GameObject text2;

	[Header("Slide 3")]
	public Transform slide3;
	public Transform mobs;
	public Transform mobEnd;
	/// <summary>
	/// No default is set; at 0, both mob loops in Scene2 are skipped, so the mobs do not move and
	/// the fade stays transparent.
	/// </summary>
	public float mobSpeed;
	public tk2dSlicedSprite fade;
	
	protected override void Start()
	{
		base.Start();
		
		text1.SetActive(false);
		text2.SetActive(false);
		// The fade sprite starts as fully transparent white, so panel three is visible until
		// Scene2 fades it in.
		fade.color = new Color (1f, 1f, 1f, 0);
		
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
		
		yield return new WaitForSeconds(nextSlideDelay * 2);
		
		text1.SetActive(true);
		
		yield return new WaitForSeconds(nextSlideDelay * 12);
		
		text1.SetActive(false);
		oldman.Sprite.FlipX = true;
		
		yield return new WaitForSeconds(nextSlideDelay * 2);
		
		AudioManager.PlaySFX("BreadFloat");
		oldman.Play ("OldManAttack");
		// Setting parent keeps the flower's world position, so its new localPosition is its offset
		// from flowerEnd, and lerping that to zero lands it on flowerEnd.
		flower.parent = flowerEnd;
		
		float t = 0f;
		Vector3 flowerstart = flower.localPosition;
		
		while (t < flowerSpeed) 
		{
			t += Time.deltaTime;
			// flowerCurve eases the flight; its output goes straight into Lerp, which clamps it to
			// 0..1.
			flower.localPosition = Vector3.Lerp(flowerstart, Vector3.zero, flowerCurve.Evaluate(t / flowerSpeed));
			yield return new WaitForEndOfFrame();
		}
		
		oldman.Play ("OldManIdle");
		
		yield return new WaitForSeconds(nextSlideDelay * 2);
		
		oldman.Sprite.FlipX = false;
		
		yield return new WaitForSeconds(nextSlideDelay);
		
		oldman.Play ("OldManAttack");
		AudioManager.PlaySFX("BreadFloat");
		float n = 0f;
		
		// n grows by 0.05 per pass with a 0.05 s wait, giving about 20 toggles over roughly one
		// second; the SetActive(false) after the loop leaves the skull hidden whatever the toggle
		// count.
		while (n < 1f) {
			n += 0.05f;
			largeSkull.SetActive (!largeSkull.activeSelf);
			yield return new WaitForSeconds (0.05f);
		}
		
		largeSkull.SetActive (false);
		oldman.Play("OldManIdle");
		yield return new WaitForSeconds(nextSlideDelay * 2);
		
		oldman.Sprite.FlipX = true;
		
		yield return new WaitForSeconds(nextSlideDelay * 2);
		
		oldman.Play ("OldManAttack");
		AudioManager.PlaySFX("BreadFloat");
		t = 0f;
		Vector3 skullstart = smallSkull.localPosition;
		
		// The small skull reuses flowerSpeed and flowerCurve, so both flights share one duration
		// and easing.
		while (t < flowerSpeed) 
		{
			t += Time.deltaTime;
			smallSkull.localPosition = Vector3.Lerp(skullstart, smallSkullEnd.localPosition, flowerCurve.Evaluate(t / flowerSpeed));
			yield return new WaitForEndOfFrame();
		}
		
		// The cage swing, idle pose and drop sound mark the skull's arrival; CageIdle replaces the
		// swing after one delay.
		cage.Play ("CageSwing");
		oldman.Play ("OldManIdle");
		AudioManager.PlaySFX ("SkullDrop");
		
		yield return new WaitForSeconds(nextSlideDelay);

		cage.Play ("CageIdle");
		
		yield return new WaitForSeconds(nextSlideDelay * 2);

		buttonSkip.Deselect();
		buttonContinue.gameObject.SetActive(true);
		
		while (_scene == 0)
		{
			yield return new WaitForEndOfFrame();
		}
		
		slideTime = 0f;
		
		// Only panel one slides out; panels two and three are brought in by Scene2.
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			slide1.localPosition = Vector3.Lerp(Vector3.zero, s1Start, slideCurve.Evaluate(slideTime / slideSpeed));
			yield return new WaitForEndOfFrame();
		}
	}

	private IEnumerator Scene2()
	{
		float slideTime = 0f;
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
		
		yield return new WaitForSeconds(nextSlideDelay * 7);
		
		// text2 is hidden before panel three slides in over it.
		text2.SetActive(false);
		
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
		
		float t = 0f;
		Vector3 mobstart = mobs.localPosition;
		
		// Both sounds start in the same frame as the mob walk.
		AudioManager.PlaySFX ("MobWalk");
		AudioManager.PlaySFX ("Growl");
		while (t < mobSpeed) 
		{
			t += Time.deltaTime;
			// The mob walk reuses flowerCurve for its easing, while mobSpeed sets the duration.
			mobs.localPosition = Vector3.Lerp(mobstart, mobEnd.localPosition, flowerCurve.Evaluate(t / mobSpeed));
			yield return new WaitForEndOfFrame();
		}
		t = 0f;
		// The starting colour matches the one set in Start, so the fade runs from transparent to
		// opaque white over another mobSpeed seconds.
		Color c = new Color (1f, 1f, 1f, 0);
		while (t < mobSpeed) 
		{
			t += Time.deltaTime;
			fade.color = Color.Lerp(c, Color.white, t / mobSpeed);
			yield return new WaitForEndOfFrame();
		}
		AudioManager.PlaySFX ("CutsceneSFX7");

		
		yield return new WaitForSeconds(nextSlideDelay * 2);
		buttonSkip.gameObject.SetActive(false);
		buttonContinue.gameObject.SetActive(true);
	}
}
