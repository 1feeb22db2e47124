/*
 * Plays a two-part cutscene built from five panels. Scene1 slides three panels to configured
 * endpoints, fades two characters in while moving them, and closes two pairs of bars. It then
 * plays an eye animation and a question pop-up, and flickers a lightning sprite that swaps one
 * character for another object before fading out. Continue starts Scene2 at _scene 1 and calls
 * Skip at 2. Scene1 waits for _scene to leave 0, then slides its three panels back while Scene2
 * brings in the fourth. Scene2 shows panels four and five with timed texts and pop-ups, then ends
 * on the continue button.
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

public class CutsceneStory11 : CutsceneCommon
{
    //Scene 1
    [Header("Slide 1")]
    public Transform slide1;
    /// <summary>
    /// A Vector2 target. Passed to Vector3.Lerp it converts with z = 0, so the panel ends on its
    /// parent's z = 0 plane.
    /// </summary>
    public Vector2 slide1Endpoint;
    public Transform oldMan;
    public tk2dSprite spriteOldMan;
    public tk2dSprite spriteFlower;
    public Vector2 oldManEndpoint;
    public AnimationCurve oldManCurve;
    public Transform s1barTop;
    public Transform s1barBottom;
    /// <summary>
    /// Only the y target of the top bar; its x and z go to 0 during the move.
    /// </summary>
    public float s1topEndpoint;
    public float s1bottomEndpoint;
    public float s1barSpeed;
    public AnimationCurve s1barCurve;
    public float oldManSpeed = 0.75f;
    public tk2dSpriteAnimator oldManEyes;

    [Header("Slide 2")]
    public Transform slide2;
    public Vector2 slide2Endpoint;
    public Transform jack;
    public tk2dSprite spriteJack;
    public Vector2 jackEndpoint;
    public AnimationCurve jackCurve;
    public Transform s2barTop;
    public Transform s2barBottom;
    public float s2topEndpoint;
    public float s2bottomEndpoint;
    public float s2barSpeed;
    public AnimationCurve s2barCurve;
    public float jackSpeed = 0.75f;
    public GameObject jackQuestion;

    //Scene 3
    [Header("Slide 3")]
    public Transform slide3;
    public Vector2 slide3Endpoint;
    public tk2dSpriteAnimator oldManAnimator;
    public GameObject crispyOldMan;
    public tk2dSprite lightning;
    /// <summary>
    /// Length of each step of the lightning flicker: wind-up, on, off, on.
    /// </summary>
    public float lightningFlash = 0.15f;
    public float lightningFade = 1f;

    //Scene 4
    [Header("Slide 4")]
    public Transform slide4;
    public GameObject text1;
    public GameObject sweat;

    //Scene 5
    [Header("Slide 5")]
    public Transform slide5;
    public GameObject text2;
    public GameObject cry;
    public GameObject text3;

    //Misc

    [Header("Misc")]
    public float eyeDelay = 0.25f;

    protected override void Start()
    {
        base.Start();

        jackQuestion.SetActive(false);
        crispyOldMan.SetActive(false);
        text1.SetActive(false);
        text2.SetActive(false);
        text3.SetActive(false);
        cry.SetActive(false);
        sweat.SetActive(false);

        StartCoroutine(Scene1());
    }

    public override void Continue()
    {
        base.Continue();

        // The switch reads _scene after base.Continue has run. Any other value does nothing.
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


    IEnumerator Scene1()
    {
        while (!_sceneLoaded)
        {
            yield return new WaitForEndOfFrame();
        }

        if (SettingsManager.Instance)
        {
            SettingsManager.Instance.SetPalette(palette, false);
        }

        while (LoadManager.Instance && LoadManager.Instance.isLoading)
        {
            yield return new WaitForEndOfFrame();
        }

        float slideTime = 0f;
        Vector3 s1Start = slide1.localPosition;

        // Both sprites are made fully transparent before the panel moves, so they stay invisible
        // until their own fade-in below.
        spriteOldMan.color = new Color(1f, 1f, 1f, 0f);
        spriteFlower.color = new Color(1f, 1f, 1f, 0f);
        // Hidden until after both pairs of bars have closed.
        oldManEyes.gameObject.SetActive(false);

        AudioManager.PlaySFX("FrameSlide");

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;

            slide1.localPosition = Vector3.Lerp(s1Start, slide1Endpoint, slideCurve.Evaluate(slideTime / slideSpeed));

            yield return new WaitForEndOfFrame();
        }

        slideTime = 0f;
        Vector3 startPoint = oldMan.transform.localPosition;

        while (slideTime < oldManSpeed)
        {
            slideTime += Time.deltaTime;

            // Position and alpha share one curve value. A value of 0.25 puts the old man a quarter
            // of the way to oldManEndpoint at alpha 0.25, and both Lerps clamp at the end.
            oldMan.transform.localPosition = Vector3.Lerp(startPoint, oldManEndpoint, oldManCurve.Evaluate(slideTime / oldManSpeed));
            spriteOldMan.color = Color.Lerp(new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), oldManCurve.Evaluate(slideTime / oldManSpeed));
            spriteFlower.color = Color.Lerp(new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), oldManCurve.Evaluate(slideTime / oldManSpeed));

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay);

        slideTime = 0f;
        Vector3 s2Start = slide2.localPosition;

        // Jack is made transparent before panel 2 arrives, for the same reason as the sprites on
        // panel 1.
        spriteJack.color = new Color(1f, 1f, 1f, 0f);

        AudioManager.PlaySFX("FrameSlide");

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;

            slide2.localPosition = Vector3.Lerp(s2Start, slide2Endpoint, slideCurve.Evaluate(slideTime / slideSpeed));

            yield return new WaitForEndOfFrame();
        }

        slideTime = 0f;
        startPoint = jack.transform.localPosition;

        while (slideTime < jackSpeed)
        {
            slideTime += Time.deltaTime;

            jack.transform.localPosition = Vector3.Lerp(startPoint, jackEndpoint, jackCurve.Evaluate(slideTime / jackSpeed));
            spriteJack.color = Color.Lerp(new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), jackCurve.Evaluate(slideTime / jackSpeed));
            
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay);

        slideTime = 0f;
        Vector3 topStart = s1barTop.localPosition;
        Vector3 bottomStart = s1barBottom.localPosition;

        while (slideTime < s1barSpeed)
        {
            slideTime += Time.deltaTime;

            // Each bar moves to x = 0 and its given y, with z reset to 0. The top and bottom bars
            // share one curve value, so they move in step.
            s1barTop.localPosition = Vector3.Lerp(topStart, new Vector3(0f, s1topEndpoint), s1barCurve.Evaluate(slideTime / s1barSpeed));
            s1barBottom.localPosition = Vector3.Lerp(bottomStart, new Vector3(0f, s1bottomEndpoint), s1barCurve.Evaluate(slideTime / s1barSpeed));
            
            yield return new WaitForEndOfFrame();
        }

        slideTime = 0f;
        topStart = s2barTop.localPosition;
        bottomStart = s2barBottom.localPosition;

        while (slideTime < s2barSpeed)
        {
            slideTime += Time.deltaTime;

            s2barTop.localPosition = Vector3.Lerp(topStart, new Vector3(0f, s2topEndpoint), s2barCurve.Evaluate(slideTime / s2barSpeed));
            s2barBottom.localPosition = Vector3.Lerp(bottomStart, new Vector3(0f, s2bottomEndpoint), s2barCurve.Evaluate(slideTime / s2barSpeed));
            
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(eyeDelay);

        AudioManager.PlaySFX("EyeFlash");
        oldManEyes.gameObject.SetActive(true);
        oldManEyes.Play();

        yield return new WaitForSeconds(nextSlideDelay * 2);

        jackQuestion.SetActive(true);

        yield return new WaitForSeconds(nextSlideDelay * 2);

        slideTime = 0f;
        Vector3 s3Start = slide3.localPosition;
        
        // Reset before panel 3 slides in, so it shows the idle pose and no lightning.
        oldManAnimator.Play("OldManIdle");
        lightning.gameObject.SetActive(false);

        AudioManager.PlaySFX("FrameSlide");

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;

            slide3.localPosition = Vector3.Lerp(s3Start, slide3Endpoint, slideCurve.Evaluate(slideTime / slideSpeed));

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay);
        oldManAnimator.Play("OldManAttack");

        // Flicker timing with lightningFlash 0.15: the attack pose holds 0.15 s. The lightning
        // then shows for 0.15 s, hides for 0.15 s, and shows again for 0.15 s before the fade, 0.6
        // s in all.
        yield return new WaitForSeconds(lightningFlash);

        AudioManager.PlaySFX("Lightning");
        lightning.gameObject.SetActive(true);
        // At the first flash the animated old man is swapped for the crispy object under the
        // lightning.
        oldManAnimator.gameObject.SetActive(false);
        crispyOldMan.SetActive(true);

        yield return new WaitForSeconds(lightningFlash);

        lightning.gameObject.SetActive(false);

        yield return new WaitForSeconds(lightningFlash);

        lightning.gameObject.SetActive(true);

        yield return new WaitForSeconds(lightningFlash);

        slideTime = 0f;

        while (slideTime < lightningFade)
        {
            slideTime += Time.deltaTime;

            // Linear fade of alpha from 1 to 0. Once slideTime passes lightningFade the ratio
            // exceeds 1, and Color.Lerp clamps it, leaving alpha at exactly 0.
            lightning.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), slideTime / lightningFade);
            
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay);

        buttonSkip.Deselect(true);
        buttonContinue.gameObject.SetActive(true);

        // Waits for Continue to move _scene off 0, then slides panels 1 to 3 back while Scene2
        // runs.
        while (_scene == 0)
        {
            yield return new WaitForEndOfFrame();
        }

        slideTime = 0f;

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;

            // The return move starts from the configured endpoints, not from each panel's current
            // position.
            slide1.localPosition = Vector3.Lerp(slide1Endpoint, s1Start, slideCurve.Evaluate(slideTime / slideSpeed));
            slide2.localPosition = Vector3.Lerp(slide2Endpoint, s2Start, slideCurve.Evaluate(slideTime / slideSpeed));
            slide3.localPosition = Vector3.Lerp(slide3Endpoint, s3Start, slideCurve.Evaluate(slideTime / slideSpeed));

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

            // Unlike panels 1 to 3, panels 4 and 5 target the parent's origin and are never slid
            // back out.
            slide4.localPosition = Vector3.Lerp(s4Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay * 2);

        text1.SetActive(true);

        yield return new WaitForSeconds(nextSlideDelay * 3);

        sweat.SetActive(true);
        AudioManager.PlaySFX("SweatDrop");

        yield return new WaitForSeconds(nextSlideDelay * 2);

        slideTime = 0f;
        Vector3 s5Start = slide5.localPosition;

        AudioManager.PlaySFX("FrameSlide");

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;

            slide5.localPosition = Vector3.Lerp(s5Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay * 2);

        text2.SetActive(true);

        // text2 stays for eight delay units before it is hidden, and the cry pop-up appears two
        // units after that.
        yield return new WaitForSeconds(nextSlideDelay * 8);

        text2.SetActive(false);

        yield return new WaitForSeconds(nextSlideDelay * 2);

        cry.SetActive(true);

        yield return new WaitForSeconds(nextSlideDelay * 2);

        // The cry pop-up is replaced by text3, which stays for seven units before the continue
        // button shows.
        text3.SetActive(true);
        cry.SetActive(false);

        yield return new WaitForSeconds(nextSlideDelay * 7);

        // With skip hidden, Continue is the only way on, and at _scene 2 it calls Skip.
        buttonSkip.gameObject.SetActive(false);
        buttonContinue.gameObject.SetActive(true);
    }
}
