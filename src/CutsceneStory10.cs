/*
 * Plays a one-panel cutscene. The panel slides in and a text is shown, then the text is replaced
 * by a crying pop-up while an object moves along a curve. Particles start once the object arrives,
 * and a sprite is swapped before the continue button appears. Continue calls Skip once _scene is
 * 1.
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

public class CutsceneStory10 : CutsceneCommon
{
    //Slide 1
    [Header("Slide 1")]
    public Transform slide1;
    public Transform flower;
    public float flowerSpeed = 2f;
    public Transform flowerEnd;
    public AnimationCurve flowerCurve;
    public tk2dSprite girl;
    public GameObject cry;
    public GameObject text;
    public ParticleSystem particles;

    protected override void Start()
    {
        base.Start();

        cry.SetActive(false);
        text.SetActive(false);
        // Stopped here so the particles begin only after the flower move in Scene1.
        particles.Stop();

        StartCoroutine(Scene1());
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

        text.SetActive(true);

        // The text stays up for five delay units; if nextSlideDelay were 0.5, that is 2.5 s.
        yield return new WaitForSeconds(nextSlideDelay * 5);

        text.SetActive(false);
        cry.SetActive(true);

        float t = 0f;
        Vector3 start = flower.position;

        AudioManager.PlaySFX("BreadFloat");

        // If flowerSpeed is 0 or less the loop is skipped, and the particles start without the
        // flower having moved.
        while (t < flowerSpeed)
        {
            t += Time.deltaTime;

            flower.position = Vector3.Lerp(start, flowerEnd.position, flowerCurve.Evaluate(t / flowerSpeed));
            
            yield return new WaitForEndOfFrame();
        }

        particles.Play();

        yield return new WaitForSeconds(nextSlideDelay * 5);

        girl.SetSprite("story10-coatGirlUmbrella");

        yield return new WaitForSeconds(nextSlideDelay * 2);

        // Skip is hidden, so the cutscene is left only through Continue.
        buttonSkip.gameObject.SetActive(false);
        buttonContinue.gameObject.SetActive(true);
    }
}
