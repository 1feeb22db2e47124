/*
 * Walks a boss back and forth between its start x and walkDistance to the left. Each time it
 * returns to the start point it roars into an attack. Animation events drive sound and the gust:
 * footstep frames play a walk sound, and the gust frame knocks back enemies on the side it faces.
 * Walking pauses until the attack clip completes, and the walk clip then resumes.
 */
using UnityEngine;

public class BossLogic_Dragon : BossCommon {

	public float speed = 2f;
	public float walkDistance = 1f;
	public Vector2 gustPower = new Vector2(3f, 5f);

	float _startPoint;
	bool _left = true;
	bool _attacking;

	protected override void Awake () {
		base.Awake();

		Stats.Set(EnemyManager.Instance.Get(EnemyType.Dragon));
	}

	void Start () {
		_startPoint = _t.position.x;
		// These handlers run the footstep and gust logic and end the attack.
		Animation.Animator.AnimationEventTriggered += HandleEvent;
		Animation.Animator.AnimationCompleted += AnimationComplete;
		Animation.Animator.Play("DragonWalk");
	}
	
	void Update () {
		if (GameManager.isStarted) {
			if (Stats.isAlive) {
				if (!_attacking) {
					_t.Translate(new Vector3(_left ? -1 : 1, 0, 0) * speed * Time.deltaTime);
					if (_left && _t.position.x <= _startPoint - walkDistance) {
						_left = false;

						Animation.Animator.Sprite.FlipX = true;
					} else if (_t.position.x >= _startPoint) {
						_left = true;

						Animation.Animator.Sprite.FlipX = false;

						Attack();
					}
				}
			} else {
				Animation.Animator.Play("DragonDead");
			}
		}
	}

	void Attack () {
		if (!_attacking) {
			_attacking = true;

			Animation.Animator.Play("DragonAttack");
			AudioManager.PlaySFX("Boss2Roar");
		}
	}

	void AnimationComplete (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
		// Checking the clip name ignores completion of any other clip.
		if (_attacking && clip.name == "DragonAttack") {
			_attacking = false;

			Animation.Animator.Play("DragonWalk");
		}
	}

	void HandleEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int n) {
		string evt = clip.GetFrame(n).eventInfo;
		switch (evt) {
			case "Footstep":
				AudioManager.PlaySFX("Boss2Walk");
				break;
			case "WindGust":
				BlowEnemies();
				break;
		}
	}

	void BlowEnemies(){
		foreach (GameObject entity in EnemyManager.Instance.SpawnList) {
			// Only entities on the side the dragon faces are blown, and the dragon itself is
			// skipped.
			if (entity != gameObject && ((_left && entity.transform.position.x < _t.position.x) || (!_left && entity.transform.position.x > _t.position.x))) {
				EnemyMovement mov = entity.GetComponent<EnemyMovement>();
				if (mov) {
					// Entities without an EnemyMovement component are left alone.
					mov.Knockback(new Vector2(gustPower.x * (_left ? -1 : 1), gustPower.y));
				}
			}
		}
		AudioManager.PlaySFX("Boss2Gust");
	}
}
