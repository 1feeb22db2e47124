/*
 * Presents the end-of-level results when GameManager raises onGameOver. ShowResults opens the
 * window, plays a win or lose jingle and starts the ShowValues coroutine. ShowValues resets every
 * label, then counts up bread sold, bread taken and money one after another through CountItUp. It
 * then reveals stars one at a time and, on a perfect run, a medal. The Continue, Retry and Exit
 * buttons load scenes through LoadManager when it exists, and through SceneManager otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIGameOver : MonoBehaviour
{
    public GameObject window;
    public GameObject[] stars;

    public float nextDelay = 0.25f;
    public float countDelay = 0.15f;
    public float starDelay = 0.3f;
    public float countSpeed = 1f;

    public tk2dTextMesh headerLabel;
    public tk2dTextMesh breadSoldLabel;
    public tk2dTextMesh breadTakenLabel;
    public tk2dTextMesh moniesLabel;

    public GameObject perfectMedal;

    public AnimationCurve countCurve;
    public AudioClip musicWin;
    public AudioClip musicLose;

    private void OnEnable()
    {
        GameManager.onGameOver += ShowResults;
    }

    private void OnDisable()
    {
        GameManager.onGameOver -= ShowResults;
    }

    private void Start()
    {
        // The window starts hidden and is only shown by ShowResults.
        window.SetActive(false);
    }

    private void ShowResults(bool success, int rating, int breadSold, int breadTaken, int totalEnemies, int monies)
    {
        window.SetActive(true);
        AudioManager.PlayJingle(success ? musicWin : musicLose);
        StartCoroutine(ShowValues(success, rating, breadSold, breadTaken, totalEnemies, monies));
    }

    private IEnumerator CountItUp(tk2dTextMesh label, int total, int max)
    {
        // If total is 0 the loop never runs and the label keeps the "0/max" text that ShowValues
        // set.
        int current = 0;
        int prev = 0;
        float time = 0.0f;

        while (current < total)
        {
            // Time advances by countDelay per step and is scaled by countSpeed into the curve's
            // input; with 0.15 and 1, the steps sample the curve at 0.15, 0.30, 0.45 and so on.
            time += countDelay;
            current = Mathf.FloorToInt(Mathf.Lerp(0, total, countCurve.Evaluate(time / countSpeed)));
            // A max above zero appends "/max", so bread counts read like "7/10" while money shows
            // only the number.
            label.text = current.ToString("N0") + (max > 0 ? "/" + max : "");
            // The tick sound plays only when the shown value changes, not on every step.
            if (prev != current)
            {
                prev = current;
                AudioManager.PlaySFX("UITick");
            }

            yield return new WaitForSeconds(countDelay);
        }
    }

    private IEnumerator ShowValues(bool success, int rating, int breadSold, int breadTaken, int totalEnemies, int monies)
    {
        int currentRating = 0;

        //Set starting values
        for (int i = 1; i < 4; i ++ ) { stars[i - 1].SetActive(false); }
        perfectMedal.SetActive(false);
        headerLabel.text = string.Empty;
        // Both bread labels start at zero over the enemy total, so the display is right before the
        // first delay ends.
        breadSoldLabel.text = "0/" + totalEnemies;
        breadTakenLabel.text = "0/" + totalEnemies;
        moniesLabel.text = "0";

        //Wait a moment before showing values
        yield return new WaitForSeconds(nextDelay);

        //Count up breads
        yield return StartCoroutine(CountItUp(breadSoldLabel, breadSold, totalEnemies));

        //Next delay
        yield return new WaitForSeconds(nextDelay);

        //Count up buns
        yield return StartCoroutine(CountItUp(breadTakenLabel, breadTaken, totalEnemies));

        //Next delay
        yield return new WaitForSeconds(nextDelay);

        //Count up money
        yield return StartCoroutine(CountItUp(moniesLabel, monies, 0));

        //Next delay
        yield return new WaitForSeconds(nextDelay);

        //Show stars
        while (currentRating < rating)
        {
            // Stars fill in index order with one per rating point, each followed by starDelay.
            stars[currentRating++].SetActive(true);
            AudioManager.PlaySFX("StarGet");
            yield return new WaitForSeconds(starDelay);
        }

        //Show bonus medal if applicable
        if (rating == 3 && breadSold == totalEnemies && breadTaken == totalEnemies)
        {
            perfectMedal.SetActive(true);
            AudioManager.PlaySFX("Perfect");
        }
    }

    public void Continue() { if (LoadManager.Instance) { LoadManager.Instance.LoadScene("MapLoader"); } else { SceneManager.LoadScene("MapLoader"); } }
    public void Retry() { if (LoadManager.Instance) { LoadManager.Instance.ReloadScene(); } else {SceneManager.LoadScene(SceneManager.GetActiveScene().name); } }
    public void Exit() { if (LoadManager.Instance) { LoadManager.Instance.LoadScene("Title"); } else { SceneManager.LoadScene("Title"); } }
}
