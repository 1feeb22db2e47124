/*
 * Plays a three-slide comic cutscene in two coroutine stages, driven by state inherited from
 * CutsceneCommon. Start hides the overlays and freezes the skull's physics, then runs Scene1.
 * Scene1 slides in panels one and two, shows their text, reveals the continue button, and waits
 * until _scene leaves 0 before sliding both panels back out. After the base call, Continue starts
 * Scene2 when _scene is 1 or calls Skip when it is 2. Scene2 plays slide three with the skull
 * throw and ends by swapping the skip button for continue.
 */
using System.Collections;
using UnityEngine;

public class CutsceneStory12 : CutsceneCommon
{
	[Header("Slide 1")]
	public Transform slide1;
	public GameObject text1;

	[Header("Slide 2")]
	public Transform slide2;
	public GameObject text2;

	[Header("Slide 3")]
	public Transform slide3;
	public GameObject madFace;
	public Rigidbody2D skull;
	public GameObject madFace2;
	public GameObject bigWizard;
	public tk2dSpriteAnimator oldman;
	public Transform skulltarget;
	/// <summary>
	/// Seconds the skull takes to travel to skulltarget; at 60 frames per second the default 0.5
	/// gives about 30 frames.
	/// </summary>
	public float skullspeed = 0.5f;

	protected override void Start()
	{
		base.Start();

		text1.SetActive(false);
		text2.SetActive(false);
		madFace.SetActive (false);
		madFace2.SetActive (false);
		bigWizard.SetActive (false);
		// Physics is off so gravity cannot move the skull before Scene2 throws it; it is switched
		// back on only once the scripted flight ends.
		skull.simulated = false;

		StartCoroutine(Scene1());
	}

	public override void Continue()
	{
		base.Continue();
		
		// Any _scene value other than 1 or 2 does nothing here.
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
		// Each wait loop checks once per frame; if LoadManager.Instance is missing, the loading
		// wait ends at once.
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
		
		// Summing Time.deltaTime makes the slide last slideSpeed seconds whatever the frame rate;
		// slideCurve maps the elapsed fraction to progress, and Lerp clamps that progress, so the
		// last frame lands on the local origin.
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			slide1.localPosition = Vector3.Lerp(s1Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));
			yield return new WaitForEndOfFrame();
		}
		
		// Delays are multiples of the shared nextSlideDelay; with 0.25 s, text1 appears 0.5 s
		// after the slide settles and stays 2 s before slide two moves.
		yield return new WaitForSeconds(nextSlideDelay * 2);

		text1.SetActive(true);
		
		yield return new WaitForSeconds(nextSlideDelay * 8);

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
		
		yield return new WaitForSeconds(nextSlideDelay * 8);

		buttonSkip.Deselect();
		buttonContinue.gameObject.SetActive(true);
		
		// Blocks until _scene changes from 0, so the slide-out below runs only after that change,
		// alongside Scene2 when Continue starts it.
		while (_scene == 0)
		{
			yield return new WaitForEndOfFrame();
		}

		slideTime = 0f;
		
		while (slideTime < slideSpeed)
		{
			slideTime += Time.deltaTime;
			// Both panels return from the origin to the starting positions captured before they
			// slid in.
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
		
		madFace.SetActive(true);
		
		yield return new WaitForSeconds(nextSlideDelay * 4);
		
		madFace.SetActive(false);
		oldman.Play ("OldManAttack");
		AudioManager.PlaySFX ("SkullDrop");
		
		float t = 0f;
		Vector3 skullstart = skull.transform.localPosition;
		
		while (t < skullspeed) 
		{
			t += Time.deltaTime;
			// Plain linear interpolation with no curve; t / skullspeed passes 1 on the final
			// frame, but Lerp clamps it, so the skull stops on the target.
			skull.transform.localPosition = Vector3.Lerp (skullstart, skulltarget.position, t / skullspeed);
			yield return new WaitForEndOfFrame();
		}
		AudioManager.PlaySFX ("SkullHit");
		// Physics is enabled only at impact; the impulse (-3, 5) then knocks the skull up and to
		// the left, and the negative torque spins it clockwise.
		skull.simulated = true;
		skull.AddForce(new Vector2(-3f, 5f), ForceMode2D.Impulse);
		skull.AddTorque(-15f);
		oldman.Play ("OldManIdle");
		
		yield return new WaitForSeconds(nextSlideDelay * 4);
		
		madFace2.SetActive(true);
		
		yield return new WaitForSeconds(nextSlideDelay * 4);
		
		madFace2.SetActive(false);
		bigWizard.SetActive (true);
		AudioManager.PlaySFX ("CutsceneSFX5");
		yield return new WaitForSeconds(nextSlideDelay * 4);
		// Skip is hidden here, leaving continue as the way out; Continue calls Skip once _scene is
		// 2.
		buttonSkip.gameObject.SetActive(false);
		buttonContinue.gameObject.SetActive(true);
	}

}
