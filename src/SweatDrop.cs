/*
 * Loops a drop animation: after startOffset seconds the sprite shows, falls dropDistance below its
 * first position over speed seconds, fades over half that time, waits resetDelay and repeats.
 */
using System.Collections;
using UnityEngine;

public class SweatDrop : MonoBehaviour
{
	public float dropDistance;
	public float speed = 1f;
	public float resetDelay = 2f;
	public tk2dSprite sprite;
	public float startOffset;

	private Transform _t;

	private void Start()
	{
		_t = transform;
		sprite.color = new Color (1f, 1f, 1f, 0);
		StartCoroutine (DropItDown ());
	}

	private IEnumerator DropItDown()
	{
		yield return new WaitForSeconds (startOffset);
		Vector3 startPoint = _t.localPosition;

		while (true)
		{
			float time = 0f;
			sprite.color = new Color (1f, 1f, 1f, 1f);
			while (time < speed)
			{
				time += Time.deltaTime;
				// Each cycle restarts from startPoint; a speed of 1 gives a 3.5 s cycle with the
				// default delay.
				_t.localPosition = Vector3.Lerp(startPoint, startPoint - new Vector3(0, dropDistance), time / speed);

				yield return new WaitForEndOfFrame();
			}
			
			time = 0f;
			while (time < (speed / 2f))
			{
				time += Time.deltaTime;
				sprite.color = new Color (1f, 1f, 1f, Mathf.Lerp (1f, 0f, time / (speed / 2f)));
				yield return new WaitForEndOfFrame();
			}

			yield return new WaitForSeconds(resetDelay);
		}
	}

}
