/*
 * Drives a floating boss that bobs around a rest point, changes form as its health drops and
 * summons minions on a timer. While it is alive, Update runs the health check, the float motion
 * and the minion timer in turn. After death it fades the sprite out over the stats' death delay.
 * The form number is appended to the idle and attack clip names, so it selects which clip plays.
 */
using UnityEngine;
using System.Collections;
using Com.LuisPedroFonseca.ProCamera2D;

public class BossLogic_BreadDeath : BossCommon {

	public float horizontalSpeed = 3f;
	public float horizontalLength = 1f;
	public float horizontalOffset = -1f;
	public float verticalSpeed = 4f;
	public float verticalLength = 1f;
	public float verticalOffset = 1f;
	public AnimationCurve movementCurve;
	public GameObject minionPrefab;
	public Transform minionSpawn;
	public float minionDelay = 10f;

	int _lastHealth;

	/// <summary>
	/// Form 1 to 3, appended to clip names; it starts at 1, matching full health.
	/// </summary>
	int _form = 1;
	float _hTime;

	Vector3 _restPosition;
	float _minionTime;
	float _deathTime;

	void OnEnable () {
		BossStats.onDead += Died;
	}
	
	void OnDisable () {
		BossStats.onDead -= Died;
	}

	void Start () {
		Stats.Set(EnemyManager.Instance.Get(EnemyType.BreadDeath));

		_lastHealth = Stats.CurrentHealth;
		_restPosition = _t.position;
		_restPosition.x += horizontalOffset;
		_restPosition.y += verticalOffset;

		_deathTime = Stats.deathDelay;
	}
	
	void Update () {
		if (Stats.isAlive) {
			CheckHealth();
			Floaties();
			Minion();
		} else if (_deathTime > 0){
			_deathTime -= Time.deltaTime;
			
			Color color = Animation.Animator.Sprite.color;
			// Alpha falls from 1 to 0 as _deathTime counts down; with a delay of 2 and 0.5 s left
			// it is 0.25.
			color.a = Mathf.Lerp(0, 1, _deathTime / Stats.deathDelay);
			Animation.Animator.Sprite.color = color;
		}
	}

	void Died () {
		_r.simulated = false;
		ProCamera2DShake.Instance.Shake(0);
	}

	void Minion () {
		_minionTime += Time.deltaTime;
		if (_minionTime >= minionDelay) {
			_minionTime = 0;
			StartCoroutine(SpawnMinion());
		}
	}

	IEnumerator SpawnMinion () {
		Animation.Animator.Play("BreadDeathAttackF" + _form);

		yield return new WaitForSeconds(0.75f);

		// The boss may die during the 0.75 s wind-up, and no minion is created then.
		if (Stats.isAlive) {
			GameObject minion = Instantiate(minionPrefab, minionSpawn.position, Quaternion.identity);
			minion.GetComponent<MinionSpawner>().Set(Vector2.zero, -5.125f);
			// Returns to the idle clip of the current form once the attack is done.
			UpdateAnimation();
		}
	}

	void Floaties () {
		_hTime += Time.deltaTime;
		// PingPong bounces between 0 and the speed value, so hPos / horizontalSpeed sweeps 0 to 1
		// and back; the speed acts as a half period in seconds.
		float hPos = Mathf.PingPong(_hTime, horizontalSpeed);
		float vPos = Mathf.PingPong(_hTime, verticalSpeed);

		Vector3 newPos = _restPosition;
		// Lerp gives the offset from _restPosition, within each axis's length either way.
		newPos.x += Mathf.Lerp(-horizontalLength, horizontalLength, movementCurve.Evaluate(hPos / horizontalSpeed));
		newPos.y += Mathf.Lerp(-verticalLength, verticalLength, movementCurve.Evaluate(vPos / verticalSpeed));
	
		_t.position = newPos;
	}

	void CheckHealth () {
		if (_lastHealth != Stats.CurrentHealth) {
			_lastHealth = Stats.CurrentHealth;
			// Fraction of max health: 30 of 100 gives 0.3 and form 3, 50 of 100 gives form 2, 70
			// of 100 gives form 1.
			float hp = (float)Stats.CurrentHealth / (float)Stats.MaxHealth;
			if (hp <= 0.33f) {
				_form = 3;
			} else if (hp <= 0.66f) {
				_form = 2;
			} else {
				_form = 1;
			}

			UpdateAnimation();
		}
	}

	void UpdateAnimation () {
		Animation.Animator.Play("BreadDeathIdleF" + _form);
	}
}
