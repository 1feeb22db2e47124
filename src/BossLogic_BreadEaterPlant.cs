/*
 * Makes a boss hop on a random timer, alternating left and right, and throw a minion shortly after
 * each hop. While the rigidbody is simulated the boss is airborne. Once it falls below the ground
 * level recorded at Start, it is snapped back and physics is switched off, which lets the hop
 * countdown run again.
 */
using UnityEngine;
using System.Collections;

public class BossLogic_BreadEaterPlant : BossCommon {

	public Vector2 hopForce = new Vector2(5, 5);
	public float minHopTime = 4;
	public float maxHopTime = 6;
	public GameObject minionPrefab;

	bool _left = true;
	float _groundLevel;
	float _hopTime;

	protected override void Awake () {
		base.Awake();

		Stats.Set(EnemyManager.Instance.Get(EnemyType.BreadEaterPlant));
	}

	void Start () {
		_groundLevel = _t.position.y;
		_hopTime = Random.Range(minHopTime, maxHopTime);
		Animation.Animator.Play("BreadEaterPlantIdle");
	}
	
	void Update () {
		if (Stats.isAlive && GameManager.isStarted) {
			if (_r.simulated) {
				if (_t.position.y < _groundLevel) {
					_r.simulated = false;
					_t.position = new Vector3(_t.position.x, _groundLevel);
					Animation.Animator.Play("BreadEaterPlantIdle");
				}
			} else {
				// The countdown only runs while the boss is grounded and not simulated.
				if (_hopTime > 0) {
					_hopTime -= Time.deltaTime;
					if (_hopTime <= 0) {
						Hop();
					}
				}
			}
		}
	}

	void Hop () {
		_r.simulated = true;
		_r.velocity = Vector2.zero;
		// Zeroing the velocity first makes every hop start from rest with the same impulse.
		_r.AddForce(new Vector2(hopForce.x * (_left ? -1 : 1), hopForce.y), ForceMode2D.Impulse);
		_hopTime = Random.Range(minHopTime, maxHopTime);
		_left = !_left;
		Animation.Animator.Play("BreadEaterPlantWalk");
		AudioManager.PlaySFX("Boss1Hop");

		StartCoroutine(SpawnMinions());
	}

	IEnumerator SpawnMinions () {
		yield return new WaitForSeconds(0.25f);

		if (Stats.isAlive) {
			GameObject minion = Instantiate(minionPrefab, _t.position, Quaternion.identity);
			// _left was already flipped in Hop, so the minion is thrown the opposite way from the
			// hop, at half the hop force, and lands at the boss's ground level.
			minion.GetComponent<MinionSpawner>().Set(new Vector2(hopForce.x * (_left ? -1 : 1), hopForce.y) / 2f, _groundLevel);
			AudioManager.PlaySFX("Boss1Attack");
		}
	}
}
