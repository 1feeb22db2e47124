/*
 * Plays a two-part cutscene. The first part slides in one panel, moves a character along a curve,
 * and pops up two smiling faces with sounds. The second slides in another panel, plays an attack
 * animation, and shows two skeleton objects. It then moves two objects one after the other, shows
 * a text and swaps a sprite. Start hides the pop-ups and starts Scene1. Continue starts Scene2
 * when _scene is 1 and calls Skip when it is 2. Neither part slides its panel back out.
 */
using System.Collections;
using System.Collections.Generic;
using InControl;
using Rewired;
using Rewired.ControllerExtensions;
using tk2dRuntime.TileMap;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CutsceneStory09 : CutsceneCommon
{
    //Scene 1
    [Header("Slide 1")]
    public Transform slide1;
    public GameObject jillSmile;
    public GameObject oldmanSmile;
    public Transform jill;
    public Transform flower1;
    public Transform flower2;
    public AnimationCurve jillCurve;
    /// <summary>
    /// Seconds for the jill move. The curve value at t / jillSpeed drives the Lerp, so a curve
    /// rising past 1 is clamped at jillEnd by Vector3.Lerp.
    /// </summary>
    public float jillSpeed = 2f;
    public Transform jillEnd;
    public Transform flower1End;
    public Transform flower2End;
    public float flowerSpeed = 0.5f;
    public GameObject text1;
    public tk2dSprite huntress;

    //Slide 2
    [Header("Slide 2")]
    public Transform slide2;
    public tk2dSpriteAnimator necromancer;
    public GameObject skele1;
    public GameObject skele2;

    protected override void Start()
    {
        base.Start();

        jillSmile.SetActive(false);
        oldmanSmile.SetActive(false);
        skele1.SetActive(false);
        skele2.SetActive(false);
        text1.SetActive(false);

        StartCoroutine(Scene1());
    }

    public override void Continue()
    {
        base.Continue();

        // The switch reads _scene after base.Continue has run. Values other than 1 and 2 are
        // ignored.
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

        AudioManager.PlaySFX("FrameSlide");

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;

            slide1.localPosition = Vector3.Lerp(s1Start, Vector3.zero, slideCurve.Evaluate(slideTime / slideSpeed));

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay * 2);

        float t = 0f;
        Vector3 jillstart = jill.position;

        while (t < jillSpeed)
        {
            t += Time.deltaTime;

            // World-space move. For example, with jillSpeed 2 and a curve value of 0.5 at t = 1,
            // jill sits halfway between her start and jillEnd.
            jill.position = Vector3.Lerp(jillstart, jillEnd.position, jillCurve.Evaluate(t / jillSpeed));
            
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay * 2);

        jillSmile.SetActive(true);
        AudioManager.PlaySFX("HappyFace");

        yield return new WaitForSeconds(nextSlideDelay * 2);

        oldmanSmile.SetActive(true);
        AudioManager.PlaySFX("HappyFace");

        yield return new WaitForSeconds(nextSlideDelay * 2);

        // Scene1 ends here without waiting, because the next part is started by Continue rather
        // than by this coroutine.
        buttonSkip.Deselect(true);
        buttonContinue.gameObject.SetActive(true);
    }


    IEnumerator Scene2()
    {
        // The smiles shown at the end of Scene1 are still active when Scene2 starts, so they are
        // hidden first.
        jillSmile.SetActive(false);
        oldmanSmile.SetActive(false);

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

        necromancer.Play("NecromancerAttack1");
        AudioManager.PlaySFX("Boss3Spell");

        // The attack animation runs for four delay units before the animator returns to idle and
        // both skeletons appear.
        yield return new WaitForSeconds(nextSlideDelay * 4);

        necromancer.Play("NecromancerIdle");

        AudioManager.PlaySFX("Boss3Raise");

        skele1.SetActive(true);
        skele2.SetActive(true);

        yield return new WaitForSeconds(nextSlideDelay);

        float t = 0f;
        Vector3 f1start = flower1.position;

        // flower1 and flower2 move one after the other, each for flowerSpeed seconds at a constant
        // rate, so the pair takes twice flowerSpeed. With the default 0.5, flower1 is halfway
        // after 0.25 s.
        while (t < flowerSpeed)
        {
            t += Time.deltaTime;

            flower1.position = Vector3.Lerp(f1start, flower1End.position, t / flowerSpeed);
            
            yield return new WaitForEndOfFrame();
        }

        t = 0f;
        Vector3 f2start = flower2.position;

        while (t < flowerSpeed)
        {
            t += Time.deltaTime;

            flower2.position = Vector3.Lerp(f2start, flower2End.position, t / flowerSpeed);
            
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay * 2);

        text1.SetActive(true);

        yield return new WaitForSeconds(nextSlideDelay * 4);

        huntress.SetSprite("story09-huntressBattle");

        yield return new WaitForSeconds(nextSlideDelay * 2);

        // Only Continue remains, and with _scene at 2 it calls Skip.
        buttonSkip.gameObject.SetActive(false);
        buttonContinue.gameObject.SetActive(true);
    }
}
