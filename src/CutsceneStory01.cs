/*
 * Plays a three-part comic-panel cutscene in which panels slide in, characters move and fade, and
 * sound effects fire. Every animation is a coroutine loop that advances once per frame with
 * WaitForEndOfFrame. Start hides the later props and runs Scene1, and Continue starts Scene2 or
 * Scene3 depending on the inherited _scene value. Scene1 and Scene2 keep running after they show
 * the continue button: each waits for _scene to leave its own value and then slides its panels
 * back to their captured starting positions. slideSpeed, slideCurve and nextSlideDelay come from
 * CutsceneCommon and set the pacing of every scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class CutsceneStory01 : CutsceneCommon
{
    [Header("Slide 1")]
    public Transform slide1;
    /// <summary>
    /// Each Vector2 endpoint is a local-position target. It widens to a Vector3 with z 0 when
    /// lerped, so a panel's local z is also pulled toward 0 while it moves.
    /// </summary>
    public Vector2 slide1Endpoint;
    public Transform oldMan;
    public tk2dSprite spriteOldMan;
    public Vector2 oldManEndpoint;
    /// <summary>
    /// The curve is sampled at elapsed/oldManSpeed and drives both the position and the alpha, so
    /// the move and the fade-in share one easing. Lerp clamps its t to [0,1], so curve keys above 1
    /// don't overshoot.
    /// </summary>
    public AnimationCurve oldManCurve;
    public Transform s1barTop;
    public Transform s1barBottom;
    /// <summary>
    /// This is only the y target. Scene1 builds new Vector3(0, s1topEndpoint), so the bar's x and z
    /// also end at 0.
    /// </summary>
    public float s1topEndpoint;
    public float s1bottomEndpoint;
    /// <summary>
    /// Duration in seconds of the bar move. Zero or less skips the loop, and the bars then stay
    /// where they started instead of snapping to the endpoints.
    /// </summary>
    public float s1barSpeed;
    public AnimationCurve s1barCurve;
    public tk2dSpriteAnimator oldManEyes;

    [Header("Slide 2")]
    public Transform slide2;
    public Vector2 slide2Endpoint;
    public Transform jill;
    public tk2dSprite spriteJill;
    public Vector2 jillEndpoint;
    public AnimationCurve jillCurve;
    public Transform s2barTop;
    public Transform s2barBottom;
    public float s2topEndpoint;
    public float s2bottomEndpoint;
    public float s2barSpeed;
    public AnimationCurve s2barCurve;
    public tk2dSpriteAnimator jillEyes;

    [Header("Slide 3")]
    public Transform slide3;
    public Vector2 slide3Endpoint;
    public tk2dSpriteAnimator oldManAnimator;
    public tk2dSprite jillSprite;
    public tk2dSprite lightning;
    /// <summary>
    /// Although it sits under the Slide 3 header, Scene1 uses this value (and jillSpeed) to time
    /// the slide-1 and slide-2 character entrances.
    /// </summary>
    public float oldManSpeed = 0.75f;
    public float jillSpeed = 0.75f;
    /// <summary>
    /// Scene1 waits this four times between the attack animation and the return to idle, so the
    /// default 0.15 gives 0.6 s.
    /// </summary>
    public float lightningFlash = 0.15f;
    /// <summary>
    /// Seconds for the lightning alpha to fall from 1 to 0. This fade is linear in time and uses no
    /// curve.
    /// </summary>
    public float lightningFade = 1;

    [Header("Slide 4")]
    public Transform slide4;
    public Vector2 slide4Endpoint;
    public GameObject s4ChatBubble;
    public GameObject s4TripleDot;
    /// <summary>
    /// Scene2 waits this twice: before the chat bubble and again before the triple dot. The default
    /// 2 therefore adds 4 s.
    /// </summary>
    public float s4ChatDelay = 2;

    [Header("Slide 5")]
    public Transform slide5;
    public Vector2 slide5Endpoint;
    public GameObject s5ChatBubble;
    public GameObject s5TripleDot;
    public GameObject s5SmileyFace;
    public tk2dSpriteAnimator s5OldMan;
    public Transform s5Bread;
    public Vector2 s5BreadEndpoint;
    public AnimationCurve s5BreadCurve;
    public float s5BreadFloatSpeed = 2;
    /// <summary>
    /// Scene2 waits half, half, full, full and half of this around the bread float. The default 1
    /// therefore adds 3.5 s on top of s5BreadFloatSpeed.
    /// </summary>
    public float s5ChatDelay = 1;

    [Header("Slide 6")]
    public Transform slide6;
    public Vector2 slide6Endpoint;
    public GameObject s6ChatBubble;
    public GameObject s6SweatBubble;
    public GameObject[] s6SweatDrops;
    public tk2dSpriteAnimator s6OldMan;
    /// <summary>
    /// Scene3 waits 1, 3, 2 and 1 times this after slide 6 arrives, which is 7 s with the default
    /// 1.
    /// </summary>
    public float s6ChatDelay = 1;

    [Header("Misc")]
    public float eyeDelay = 0.25f;

    /// <summary>
    /// Hides each sweat drop up front. Scene3 shows them all at once when the dead animation plays.
    /// </summary>
    private void Awake()
    {
        foreach (var item in s6SweatDrops)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the slide 4–6 props so none of them appear before their scene reveals them. Scene1 is
    /// the only coroutine started here; the later scenes come from Continue.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        s4ChatBubble.SetActive(false);
        s4TripleDot.SetActive(false);
        s5ChatBubble.SetActive(false);
        s5TripleDot.SetActive(false);
        s5SmileyFace.SetActive(false);
        s6ChatBubble.SetActive(false);
        s6SweatBubble.SetActive(false);
        StartCoroutine(Scene1());
    }

    /// <summary>
    /// _scene is read only after base.Continue has run. A value of 1 starts Scene2, 2 starts Scene3
    /// and 3 calls Skip; any other value starts nothing here.
    /// </summary>
    public override void Continue()
    {
        base.Continue();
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
        // Waits for _sceneLoaded, applies the palette, then waits while LoadManager reports
        // loading. Both managers are checked for existence, so the sequence still runs when either
        // is absent.
        while (!_sceneLoaded)
            yield return new WaitForEndOfFrame();

        if (SettingsManager.Instance)
            SettingsManager.Instance.SetPalette(palette, false);

        while (LoadManager.Instance && LoadManager.Instance.isLoading)
            yield return new WaitForEndOfFrame();

        // Each timed loop adds Time.deltaTime and samples the curve at elapsed/duration. For
        // example, with slideSpeed 0.5 a frame at 0.25 s samples slideCurve(0.5). The final frame
        // may pass 1, but Lerp clamps, so the panel ends at the curve's clamped last value.
        float slideTime = 0;
        Vector3 s1Start = slide1.localPosition;
        // Alpha starts at 0 so the old man fades in during his move. The eyes stay hidden until
        // both bar pairs have closed.
        spriteOldMan.color = new Color(1, 1, 1, 0);
        oldManEyes.gameObject.SetActive(false);
        AudioManager.PlaySFX("FrameSlide");

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;
            slide1.localPosition = Vector3.Lerp(s1Start, slide1Endpoint, slideCurve.Evaluate(slideTime / slideSpeed));
            yield return new WaitForEndOfFrame();
        }

        slideTime = 0;
        Vector3 startPoint = oldMan.transform.localPosition;

        while (slideTime < oldManSpeed)
        {
            slideTime += Time.deltaTime;
            oldMan.transform.localPosition = Vector3.Lerp(startPoint, oldManEndpoint, oldManCurve.Evaluate(slideTime / oldManSpeed));
            spriteOldMan.color = Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), oldManCurve.Evaluate(slideTime / oldManSpeed));
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay);

        slideTime = 0;
        Vector3 s2Start = slide2.localPosition;
        spriteJill.color = new Color(1, 1, 1, 0);
        jillEyes.gameObject.SetActive(false);
        AudioManager.PlaySFX("FrameSlide");

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;
            slide2.localPosition = Vector3.Lerp(s2Start, slide2Endpoint, slideCurve.Evaluate(slideTime / slideSpeed));
            yield return new WaitForEndOfFrame();
        }

        slideTime = 0;
        // startPoint is reused here, so it now holds Jill's start and no longer the old man's.
        startPoint = jill.transform.localPosition;

        while (slideTime < jillSpeed)
        {
            slideTime += Time.deltaTime;
            jill.transform.localPosition = Vector3.Lerp(startPoint, jillEndpoint, jillCurve.Evaluate(slideTime / jillSpeed));
            spriteJill.color = Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), jillCurve.Evaluate(slideTime / jillSpeed));
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay);

        // Both slide-1 bars share one timer and one curve so they move together. Slide 2's bars
        // start only after these finish.
        slideTime = 0;
        Vector3 topStart = s1barTop.localPosition;
        Vector3 bottomStart = s1barBottom.localPosition;

        while (slideTime < s1barSpeed)
        {
            slideTime += Time.deltaTime;
            s1barTop.localPosition = Vector3.Lerp(topStart, new Vector3(0, s1topEndpoint), s1barCurve.Evaluate(slideTime / s1barSpeed));
            s1barBottom.localPosition = Vector3.Lerp(bottomStart, new Vector3(0, s1bottomEndpoint), s1barCurve.Evaluate(slideTime / s1barSpeed));
            yield return new WaitForEndOfFrame();
        }

        slideTime = 0;
        topStart = s2barTop.localPosition;
        bottomStart = s2barBottom.localPosition;

        while (slideTime < s2barSpeed)
        {
            slideTime += Time.deltaTime;
            s2barTop.localPosition = Vector3.Lerp(topStart, new Vector3(0, s2topEndpoint), s2barCurve.Evaluate(slideTime / s2barSpeed));
            s2barBottom.localPosition = Vector3.Lerp(bottomStart, new Vector3(0, s2bottomEndpoint), s2barCurve.Evaluate(slideTime / s2barSpeed));
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(eyeDelay);

        AudioManager.PlaySFX("EyeFlash");
        oldManEyes.gameObject.SetActive(true);
        oldManEyes.Play();
        jillEyes.gameObject.SetActive(true);
        jillEyes.Play();

        yield return new WaitForSeconds(nextSlideDelay);

        slideTime = 0;
        Vector3 s3Start = slide3.localPosition;
        // Puts slide 3 in its pre-attack state before it slides in: idle animation, the Jill2
        // sprite and the lightning hidden.
        oldManAnimator.Play("OldManIdle");
        jillSprite.SetSprite("story01-Jill2");
        lightning.gameObject.SetActive(false);
        AudioManager.PlaySFX("FrameSlide");

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;
            slide3.localPosition = Vector3.Lerp(s3Start, slide3Endpoint, slideCurve.Evaluate(slideTime / slideSpeed));
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay);

        // The lightning goes on, off and on with lightningFlash between steps. It is left visible,
        // so the fade below starts from the alpha it sets at full.
        oldManAnimator.Play("OldManAttack");
        yield return new WaitForSeconds(lightningFlash);
        AudioManager.PlaySFX("Lightning");
        lightning.gameObject.SetActive(true);
        jillSprite.SetSprite("story01-Jill3");
        yield return new WaitForSeconds(lightningFlash);
        lightning.gameObject.SetActive(false);
        yield return new WaitForSeconds(lightningFlash);
        lightning.gameObject.SetActive(true);
        yield return new WaitForSeconds(lightningFlash);
        oldManAnimator.Play("OldManIdle");

        slideTime = 0;

        while (slideTime < lightningFade)
        {
            slideTime += Time.deltaTime;
            lightning.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), slideTime / lightningFade);
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay);

        // Hands control to the player. This coroutine keeps polling _scene every frame until
        // Continue moves it off 0.
        buttonSkip.Deselect(true);
        buttonContinue.gameObject.SetActive(true);

        while (_scene == 0)
            yield return new WaitForEndOfFrame();

        // Slides all three panels from their endpoints back to the starts captured earlier. This
        // runs alongside the opening wait of the newly started Scene2.
        slideTime = 0;

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;
            slide1.localPosition = Vector3.Lerp(slide1Endpoint, s1Start, slideCurve.Evaluate(slideTime / slideSpeed));
            slide2.localPosition = Vector3.Lerp(slide2Endpoint, s2Start, slideCurve.Evaluate(slideTime / slideSpeed));
            slide3.localPosition = Vector3.Lerp(slide3Endpoint, s3Start, slideCurve.Evaluate(slideTime / slideSpeed));
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator Scene2()
    {
        // The opening delay gives Scene1's slide-out time to play before slide 4 enters.
        yield return new WaitForSeconds(nextSlideDelay);

        float slideTime = 0;
        Vector3 s4Start = slide4.localPosition;
        AudioManager.PlaySFX("FrameSlide");

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;
            slide4.localPosition = Vector3.Lerp(s4Start, slide4Endpoint, slideCurve.Evaluate(slideTime / slideSpeed));
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(s4ChatDelay);

        s4ChatBubble.SetActive(true);

        yield return new WaitForSeconds(s4ChatDelay);

        s4TripleDot.SetActive(true);

        yield return new WaitForSeconds(nextSlideDelay);

        slideTime = 0;
        Vector3 s5Start = slide5.localPosition;
        AudioManager.PlaySFX("FrameSlide");

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;
            slide5.localPosition = Vector3.Lerp(s5Start, slide5Endpoint, slideCurve.Evaluate(slideTime / slideSpeed));
            yield return new WaitForEndOfFrame();
        }

        // With the default s5ChatDelay of 1, this is a 0.5 s wait.
        yield return new WaitForSeconds(s5ChatDelay / 2);

        // The attack animation runs only for the bread float and returns to idle when the float
        // ends.
        s5OldMan.Play("OldManAttack");
        slideTime = 0;
        Vector3 breadStart = s5Bread.localPosition;
        AudioManager.PlaySFX("BreadFloat");

        while (slideTime < s5BreadFloatSpeed)
        {
            slideTime += Time.deltaTime;
            s5Bread.localPosition = Vector3.Lerp(breadStart, s5BreadEndpoint, s5BreadCurve.Evaluate(slideTime / s5BreadFloatSpeed));
            yield return new WaitForEndOfFrame();
        }

        s5OldMan.Play("OldManIdle");
        s5SmileyFace.SetActive(true);
        AudioManager.PlaySFX("HappyFace");

        yield return new WaitForSeconds(s5ChatDelay / 2);

        s5ChatBubble.SetActive(true);

        yield return new WaitForSeconds(s5ChatDelay);

        s5SmileyFace.SetActive(false);

        yield return new WaitForSeconds(s5ChatDelay);

        s5TripleDot.SetActive(true);

        yield return new WaitForSeconds(s5ChatDelay / 2);

        buttonSkip.Deselect(true);
        buttonContinue.gameObject.SetActive(true);

        // Same hand-off as Scene1, except it waits for _scene to leave 1 and then returns slides 4
        // and 5.
        while (_scene == 1)
            yield return new WaitForEndOfFrame();

        slideTime = 0;

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;
            slide4.localPosition = Vector3.Lerp(slide4Endpoint, s4Start, slideCurve.Evaluate(slideTime / slideSpeed));
            slide5.localPosition = Vector3.Lerp(slide5Endpoint, s5Start, slideCurve.Evaluate(slideTime / slideSpeed));
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator Scene3()
    {
        // Final part. It has no wait on _scene and no slide-out.
        yield return new WaitForSeconds(nextSlideDelay);

        float slideTime = 0;
        Vector3 s6Start = slide6.localPosition;
        AudioManager.PlaySFX("FrameSlide");

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;
            slide6.localPosition = Vector3.Lerp(s6Start, slide6Endpoint, slideCurve.Evaluate(slideTime / slideSpeed));
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(s6ChatDelay);

        s6ChatBubble.SetActive(true);

        // The chat bubble stays up for three delay units before the sweat bubble joins it.
        yield return new WaitForSeconds(s6ChatDelay * 3);

        s6SweatBubble.SetActive(true);
        AudioManager.PlaySFX("SweatDrop");

        yield return new WaitForSeconds(s6ChatDelay * 2);

        s6OldMan.Play("OldManDead");

        foreach (var item in s6SweatDrops)
        {
            item.SetActive(true);
        }

        yield return new WaitForSeconds(s6ChatDelay);

        // The skip button is hidden here rather than deselected. Only continue remains, and its
        // next press reaches case 3 and Skip.
        buttonSkip.gameObject.SetActive(false);
        buttonContinue.gameObject.SetActive(true);
    }

    /// <summary>
    /// In the editor, draws a line from each of the first three slides' current local position to
    /// its endpoint, and skips any slide that is unassigned.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (slide1)
            Gizmos.DrawLine(slide1.localPosition, slide1Endpoint);

        if (slide2)
            Gizmos.DrawLine(slide2.localPosition, slide2Endpoint);

        if (slide3)
            Gizmos.DrawLine(slide3.localPosition, slide3Endpoint);
    }
}
