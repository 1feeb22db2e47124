/*
 * Runs a boss that alternates random-length walks and idles around its start point. Every
 * attackDelay seconds it casts a spell that slows others through the static onSpeedChange event.
 * The walk and idle phases share _duration: walking ends when _walkTime reaches it, then the idle
 * phase counts _idleTime up to a fresh random duration. Listeners receive skullSpeedMod one second
 * into the cast, and 1 when the cast ends or the boss dies mid-cast.
 */
using UnityEngine;
using System.Collections;

public class BossLogic_IceMage : BossCommon {

		public delegate void IceMageEvent (float speed);
		public static event IceMageEvent onSpeedChange;

		public float speed = 1f;
		public float walkDistance = 1f;
		public float minWalkTime = 1f;
		public float maxWalkTime = 3f;

		public float attackDelay = 30;
		public float attackDuration = 10;
		public float skullSpeedMod = 0.7f;

		bool _left = true;
		bool _attacking;
		float _startPoint;
		float _walkTime;
		float _duration;
		float _idleTime;
		float _attackTime;

		protected override void Awake () {
			base.Awake();

			Stats.Set(EnemyManager.Instance.Get(EnemyType.IceMage));
		}

		void Start () {
			_startPoint = _t.position.x;
		}
		
		void Update () {
			if (GameManager.isStarted) {
				if (Stats.isAlive) {
					Animation.Animator.Sprite.FlipX = !_left;
					if (!_attacking) {
						// _walkTime below _duration means walking. Both start at 0, so the first
						// frame takes the idle branch and starts a walk at once.
						if (_walkTime < _duration) {
							_walkTime += Time.deltaTime;
							_t.Translate(new Vector3(_left ? -1 : 1, 0, 0) * speed * Time.deltaTime);
							if (_left && _t.position.x <= _startPoint - walkDistance) {
								_left = false;
							} else if (_t.position.x >= _startPoint) {
								_left = true;
							}

							if (_walkTime >= _duration) {
								_idleTime = 0;
								_duration = Random.Range(minWalkTime, maxWalkTime);
								_walkTime = _duration; // So that the whole thing restarts
								Animation.Animator.Play("IceMageIdle");
							}
						} else {
							_idleTime += Time.deltaTime;
							if (_idleTime >= _duration) {
								_walkTime = 0;
								_duration = Random.Range(minWalkTime, maxWalkTime);
								_left = Random.Range(0f, 1f) < 0.5f;
								Animation.Animator.Play("IceMageWalk");
							}
						}


						// The attack timer keeps running through both the walk and the idle
						// phases.
						_attackTime += Time.deltaTime;
						if (_attackTime >= attackDelay) {
							_attacking = true;
							_attackTime = 0;
							_idleTime = 0;
							// Putting the cycle into its idle phase means that, once the cast
							// ends, the boss idles for a random time before walking again.
							_duration = Random.Range(minWalkTime, maxWalkTime);
							_walkTime = _duration; // So that the whole thing restarts
							Animation.Animator.Play("IceMageCasting");
							AudioManager.PlaySFX("Boss4Spell");

							StartCoroutine(SlowThingsDown());
						}
					} else {
						// _attackTime is reused here to time how long the cast lasts.
						_attackTime += Time.deltaTime;
						if (_attackTime >= attackDuration) {
							_attackTime = 0;
							_attacking = false;
						Animation.Animator.Play("IceMageIdle");
							if (onSpeedChange != null) {
								onSpeedChange(1);
							}
						}
					}
				} else {
					// Dying mid-cast cancels a pending slow and restores normal speed for
					// listeners.
					if (_attacking) {
						StopAllCoroutines();
						_attacking = false;
						if (onSpeedChange != null) {
							onSpeedChange(1);
						}
					}

					Animation.Animator.Play("IceMageDead");
				}
			}
		}

		IEnumerator SlowThingsDown () {
			yield return new WaitForSeconds(1);

			if (onSpeedChange != null) {
				onSpeedChange(skullSpeedMod);
			}
		}

}
