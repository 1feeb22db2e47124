/*
 * Plays a two-part comic-panel cutscene: panels slide in, a mob group moves up, and a sprinter's
 * pass turns three enemies to death sprites and launches them with physics. It uses the same
 * per-frame coroutine loops and inherited timing fields as CutsceneStory01. Unlike that class, it
 * sets _sceneLoaded itself from LoadManager.onSceneLoaded, subscribing in OnEnable and
 * unsubscribing in OnDisable. Scene1 shows the continue button, waits for _scene to leave 0 and
 * then slides its panels back. Continue starts Scene2, and after Scene2 a further press calls
 * Skip.
 */
using System.Collections;
using UnityEngine;

public class CutsceneStory02 : CutsceneCommon
{
    [Header("Slide 1")]
    public Transform slide1;
    public Vector2 slide1Endpoint;
    public tk2dSpriteAnimator spriteOldMan;
    public GameObject sleepBubble;
    public Transform extraSlide;
    public Vector2 extraSlideEndpoint;
    public GameObject s1ChatBubble;
    public Transform mob1Parent;
    /// <summary>
    /// Target for the mob's parent transform, so every child moves with it as a group.
    /// </summary>
    public Vector2 mob1Target;
    public AnimationCurve mob1Curve;
    public float mob1Speed = 1;

    [Header("Slide 2")]
    public Transform slide2;
    public Vector2 slide2Endpoint;
    public GameObject s2ChatBubble;
    public Transform sprinter;
    public GameObject ladSprite;
    public GameObject sweatBubble;
    public Vector2 sprinterEndpoint;
    /// <summary>
    /// Has no default. At zero or less the loop is skipped, and the sprinter appears at its start
    /// position without moving.
    /// </summary>
    public float sprinterSpeed;
    public AnimationCurve sprinterCurve;
    public tk2dSprite enemy1;
    public tk2dSprite enemy2;
    public tk2dSprite enemy3;
    public Transform mob2Parent;
    public Vector2 mob2Target;
    public AnimationCurve mob2Curve;
    public float mob2Speed = 1;

    [Header("Misc")]
    public float mobForce = 5f;
    /// <summary>
    /// Needs at least three entries, indexed 0–2 in the same order as enemy1–3. Scene2 turns on
    /// each body's simulation just before pushing it.
    /// </summary>
    public Rigidbody2D[] mobRigidbodies;

    private void OnEnable()
    {
        // Pairs with the removal in OnDisable, which stops the static event from calling this
        // component once it is disabled or destroyed.
        LoadManager.onSceneLoaded += OnSceneLoaded;
    }

    private void OnDisable()
    {
        LoadManager.onSceneLoaded -= OnSceneLoaded;
    }

    protected override void Start()
    {
        base.Start();
        sleepBubble.SetActive(false);
        s1ChatBubble.SetActive(false);
        sprinter.gameObject.SetActive(false);
        ladSprite.SetActive(false);
        sweatBubble.SetActive(false);
        s2ChatBubble.SetActive(false);
        StartCoroutine(Scene1());
    }

    private void OnSceneLoaded()
    {
        // This is the only place in this class that sets _sceneLoaded. Scene1's first loop waits
        // on it.
        _sceneLoaded = true;
    }

    public override void Continue()
    {
        // After base.Continue, a value of 1 starts Scene2 and 2 calls Skip. Any other value starts
        // nothing.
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

    IEnumerator Scene1()
    {
        while (!_sceneLoaded)
            yield return new WaitForEndOfFrame();

        if (SettingsManager.Instance)
            SettingsManager.Instance.SetPalette(palette, false);

        while (LoadManager.Instance && LoadManager.Instance.isLoading)
            yield return new WaitForEndOfFrame();

        float slideTime = 0;
        Vector3 s1Start = slide1.localPosition;
        AudioManager.PlaySFX("FrameSlide");

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;
            slide1.localPosition = Vector3.Lerp(s1Start, slide1Endpoint, slideCurve.Evaluate(slideTime / slideSpeed));
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay);

        s1ChatBubble.SetActive(true);

        // The chat bubble stays for four delay units, then gives way to the sleep bubble and the
        // sleep animation.
        yield return new WaitForSeconds(nextSlideDelay * 4);

        s1ChatBubble.SetActive(false);
        sleepBubble.SetActive(true);
        spriteOldMan.Play("OldManTitleSleep");

        yield return new WaitForSeconds(nextSlideDelay);

        slideTime = 0;
        Vector3 e1Start = extraSlide.localPosition;
        AudioManager.PlaySFX("FrameSlide");

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;
            extraSlide.localPosition = Vector3.Lerp(e1Start, extraSlideEndpoint, slideCurve.Evaluate(slideTime / slideSpeed));
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay);

        slideTime = 0;
        // Both sounds start together at the beginning of the mob's move and are not timed to its
        // end.
        Vector3 mob1Start = mob1Parent.localPosition;
        AudioManager.PlaySFX("MobWalk");
        AudioManager.PlaySFX("Growl");

        while (slideTime < mob1Speed)
        {
            slideTime += Time.deltaTime;
            mob1Parent.localPosition = Vector3.Lerp(mob1Start, mob1Target, mob1Curve.Evaluate(slideTime / mob1Speed));
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay);

        buttonSkip.Deselect(true);
        buttonContinue.gameObject.SetActive(true);

        // Waits until Continue moves _scene off 0, then returns slide 1 and the extra slide to
        // their captured starts.
        while (_scene == 0)
            yield return new WaitForEndOfFrame();

        slideTime = 0;

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;
            slide1.localPosition = Vector3.Lerp(slide1Endpoint, s1Start, slideCurve.Evaluate(slideTime / slideSpeed));
            extraSlide.localPosition = Vector3.Lerp(extraSlideEndpoint, e1Start, slideCurve.Evaluate(slideTime / slideSpeed));
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator Scene2()
    {
        // The opening delay gives Scene1's slide-out time to play before slide 2 enters.
        yield return new WaitForSeconds(nextSlideDelay);

        float slideTime = 0;
        Vector3 s2Start = slide2.localPosition;
        AudioManager.PlaySFX("FrameSlide");

        while (slideTime < slideSpeed)
        {
            slideTime += Time.deltaTime;
            slide2.localPosition = Vector3.Lerp(s2Start, slide2Endpoint, slideCurve.Evaluate(slideTime / slideSpeed));
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay);

        slideTime = 0;
        Vector3 mob2Start = mob2Parent.localPosition;
        AudioManager.PlaySFX("MobWalk");
        AudioManager.PlaySFX("Growl");

        while (slideTime < mob2Speed)
        {
            slideTime += Time.deltaTime;
            mob2Parent.localPosition = Vector3.Lerp(mob2Start, mob2Target, mob2Curve.Evaluate(slideTime / mob2Speed));
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay);

        slideTime = 0;
        Vector3 sprintStart = sprinter.localPosition;
        // The sprinter stays inactive from Start until its run begins here.
        sprinter.gameObject.SetActive(true);
        AudioManager.PlaySFX("LadAttack");

        while (slideTime < sprinterSpeed)
        {
            slideTime += Time.deltaTime;
            sprinter.localPosition = Vector3.Lerp(sprintStart, sprinterEndpoint, sprinterCurve.Evaluate(slideTime / sprinterSpeed));
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(nextSlideDelay / 2);

        // The enemies are hit nextSlideDelay/4 apart, each getting a death sprite, a sound and an
        // impulse. The vertical flips follow in the same order and spacing, beginning as the third
        // enemy is launched.
        enemy1.SetSprite("Dragobab/Death");
        AudioManager.PlaySFX("EnemyHitB1");
        mobRigidbodies[0].simulated = true;
        mobRigidbodies[0].AddForce(Vector2.up * mobForce, ForceMode2D.Impulse);
        yield return new WaitForSeconds(nextSlideDelay / 4);
        enemy2.SetSprite("Imp/Death");
        AudioManager.PlaySFX("EnemyHitC3");
        mobRigidbodies[1].simulated = true;
        mobRigidbodies[1].AddForce(Vector2.up * mobForce, ForceMode2D.Impulse);
        yield return new WaitForSeconds(nextSlideDelay / 4);
        enemy3.SetSprite("Skelli/Dead");
        AudioManager.PlaySFX("EnemyHitA2");
        mobRigidbodies[2].simulated = true;
        mobRigidbodies[2].AddForce(Vector2.up * mobForce, ForceMode2D.Impulse);
        enemy1.FlipY = true;
        yield return new WaitForSeconds(nextSlideDelay / 4);
        enemy2.FlipY = true;
        yield return new WaitForSeconds(nextSlideDelay / 4);
        enemy3.FlipY = true;

        yield return new WaitForSeconds(nextSlideDelay);

        s2ChatBubble.SetActive(true);

        yield return new WaitForSeconds(nextSlideDelay * 4);

        s2ChatBubble.SetActive(false);
        // Swaps the moving sprinter for the static ladSprite.
        sprinter.gameObject.SetActive(false);
        ladSprite.SetActive(true);

        yield return new WaitForSeconds(nextSlideDelay);

        sweatBubble.SetActive(true);
        AudioManager.PlaySFX("SweatDrop");

        yield return new WaitForSeconds(nextSlideDelay);

        // Hides skip and leaves continue, whose next press reaches case 2 and Skip.
        buttonSkip.gameObject.SetActive(false);
        buttonContinue.gameObject.SetActive(true);
    }

    /// <summary>
    /// In the editor, draws lines from slide 1 and the extra slide to their endpoints, skipping
    /// either one if it is unassigned.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (slide1)
            Gizmos.DrawLine(slide1.localPosition, slide1Endpoint);

        if (extraSlide)
            Gizmos.DrawLine(extraSlide.localPosition, extraSlideEndpoint);
    }
}
