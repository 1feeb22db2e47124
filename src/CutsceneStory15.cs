/*
 * Plays a two-panel cutscene in a single stage built on CutsceneCommon. Scene1 waits for loading,
 * slides both panels in, and shows a caption, then an angry face. It moves jill to jillend,
 * reveals breadvoid, shows a second caption, and finally swaps breadvoid's sprite before leaving
 * only the continue button. Continue calls Skip when _scene is 1 and does nothing otherwise.
 */
using System.Collections;
using UnityEngine;

public class CutsceneStory15 : CutsceneCommon
{
	[Header("Slide 1")]
	public Transform slide1;
	public Transform jill;
	public tk2dSprite breadvoid;
	public Transform jillend;
	public GameObject angry;
	/// <summary>
	/// Seconds jill takes to reach jillend, moving linearly with no curve.
	/// </summary>
	public float jillspeed = 2f;

	[Header("Slide 2")]
	public Transform slide2;
	public GameObject text1;
	public GameObject text2;

	protected override void Start()
	{
		base.Start();
		
		text1.SetActive(false);
		text2.SetActive(false);
		// breadvoid is hidden through its GameObject because the field holds the sprite component.
		breadvoid.gameObject.SetActive (false);
		angry.SetActive(false);
		
		StartCoroutine (Scene1 ());
	}
	
	public override void Continue()
	{
		base.Continue();
		
		switch (_scene)
		{
			case 1:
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
		
		text1.SetActive(true);
		
		yield return new WaitForSeconds(nextSlideDelay * 6);
		
		text1.SetActive(false);
		angry.SetActive(true);
		
		yield return new WaitForSeconds(nextSlideDelay * 3);
		angry.SetActive(false);
		
		float t = 0f;
		Vector3 jillstart = jill.localPosition;
		
		AudioManager.PlaySFX("CutsceneSFX6");
		
		while (t < jillspeed) 
		{
			t += Time.deltaTime;
			// jillend's localPosition is read every frame, so moving that marker during the walk
			// changes the destination; Lerp clamps t, so jill stops exactly on it.
			jill.localPosition = Vector3.Lerp(jillstart, jillend.localPosition, t / jillspeed);
			yield return new WaitForEndOfFrame();
		}
		breadvoid.gameObject.SetActive (true);
		AudioManager.PlaySFX("CutsceneSFX5");
		yield return new WaitForSeconds(nextSlideDelay * 3);
		
		text2.SetActive(true);
		yield return new WaitForSeconds(nextSlideDelay * 6);
		// The sprite is changed by name within its collection just as the attack sound plays and
		// the skip button is removed.
		breadvoid.SetSprite("bossZone5Form1/1");
		AudioManager.PlaySFX ("Boss1Attack");
		buttonSkip.gameObject.SetActive(false);
		buttonContinue.gameObject.SetActive(true);
	}

}
