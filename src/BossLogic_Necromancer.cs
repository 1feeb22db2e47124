/*
 * Controls a hovering boss that bobs on a sine wave above its ground height. It alternates two
 * spells on timers: raising three skeleton minions, then speeding up skeleton and bone enemies.
 * While hovering, the animator is paused and the direction of the bob picks its frame. Casting
 * resumes the animator, plays the attack clip and stops hovering for castingTime. On death it
 * plays the dead clip once, turns physics off and shakes from side to side.
 */
using UnityEngine;
using System.Collections;

public class BossLogic_Necromancer : BossCommon {

	public float hoverSpeed = 1f;
	public float hoverHeight = 1f;
	public float oscilation = 0.5f;
	public float castingTime = 2;
	public float raiseDelay = 10;
	public float speedDelay = 7;
	public float snortDelay = 5;
	public float deathShake = 0.25f;
	public float deathShakeSpeed = 0.15f;
	public GameObject minionPrefab;

	/// <summary>
	/// 1 means the next spell raises minions, 2 means it speeds them up; CastComplete swaps the
	/// value.
	/// </summary>
	int _attack = 1;
	/// <summary>
	/// Kept apart from Stats.isAlive so the death setup runs only once.
	/// </summary>
	bool _alive = true;
	float _hover;
	float _gY;
	float _lastSine;
	float _spellTime;
	bool _casting;

	protected override void Awake () {
		base.Awake();
		Stats.Set(EnemyManager.Instance.Get(EnemyType.Necromancer));
	}

	void Start () {
		_gY = _t.position.y;
		Animation.Animator.Play("NecromancerIdle");
		Animation.Animator.Pause();
		Animation.Animator.SetFrame(0);

		InvokeRepeating("Snortle", snortDelay, snortDelay);
	}
	
	void Update () {
		if (Stats.isAlive) {
			if (!_casting) {
				_hover += Time.deltaTime;
				float s = Mathf.Sin(_hover * hoverSpeed);
				Vector3 newPos = _t.position;

				// Frame 0 while the sine is falling, frame 1 while it rises.
				Animation.Animator.SetFrame(_lastSine > s ? 0 : 1);
				_lastSine = s;
				// Height runs from _gY + hoverHeight at s = -1 to _gY + hoverHeight + 2 *
				// oscilation at s = 1; with the defaults that is 1 to 2 units above ground.
				newPos.y = _gY + hoverHeight + oscilation + (s * oscilation);
				_t.position = newPos;

				_spellTime += Time.deltaTime;
				// Each spell has its own delay. The timer restarts at each cast and does not run
				// while casting.
				if ((_attack == 1 && _spellTime >= raiseDelay) || (_attack == 2 && _spellTime >= speedDelay)) {
					_spellTime = 0f;
					StartCoroutine(Cast());
				}
			}
		} else if (_alive){
			_alive = false;
			Animation.Animator.Resume();
			Animation.Animator.Play("NecromancerDead");
			_r.simulated = false;

			StartCoroutine(ShimmyAndShake());
		}
	}

	IEnumerator ShimmyAndShake () {
		bool left = false;
		Vector3 origin = _t.position;
		while (true) {
			// Alternates between +deathShake and -deathShake around the death position every
			// deathShakeSpeed seconds.
			_t.position = origin + new Vector3(deathShake, 0) * (left ? -1 : 1);
			left = !left;
			yield return new WaitForSeconds(deathShakeSpeed);
		}
	}

	void Snortle () {
		if (Stats.isAlive) {
			AudioManager.PlaySFX("Boss3Snort");
		}
	}

	IEnumerator Cast () {
		if (!_casting) {

			_casting = true;
			Animation.Animator.Resume();
			Animation.Animator.Play("NecromancerAttack" + _attack);

			AudioManager.PlaySFX("Boss3Spell");

			yield return new WaitForSeconds(castingTime);

			// If the boss dies during the cast, _casting stays true and no spell takes effect.
			if (Stats.isAlive) {
				CastComplete();
			}
		}
	}

	void CastComplete () {
		if (Stats.isAlive) {
			_casting = false;
			Animation.Animator.Play("NecromancerIdle");
			Animation.Animator.Pause();

			if (_attack == 1) {
				_attack = 2;
				Enemy skelli = EnemyManager.Instance.Get(EnemyType.Skelli);
				// Three skeletons are placed at fixed world positions.
				EnemyManager.Instance.SpawnEnemy(minionPrefab, skelli, new Vector3(1.9375f, -4.875f), false);
				EnemyManager.Instance.SpawnEnemy(minionPrefab, skelli, new Vector3(3.75f, -4.875f), false);
				EnemyManager.Instance.SpawnEnemy(minionPrefab, skelli, new Vector3(5.5625f, -4.875f), false);

				AudioManager.PlaySFX("Boss3Raise");
			} else {
				_attack = 1;
				
				System.Collections.Generic.List<EnemyMovement> enemies = EnemyManager.Instance.GetEnemies(EnemyType.Skelli);
				System.Collections.Generic.List<EnemyMovement> moreEnemies = EnemyManager.Instance.GetEnemies(EnemyType.MagickedBones);

				foreach (EnemyMovement e in enemies) {
					e.IncreaseSpeed();
				}

				foreach (EnemyMovement e in moreEnemies) {
					e.IncreaseSpeed();
				}

				AudioManager.PlaySFX("Boss3Speed");
			}
		}
	}
}
