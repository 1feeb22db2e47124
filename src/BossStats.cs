/*
 * Holds a boss's health and death state, filled from an enemy record by Set and exposed through
 * IKillable. TakeDamage lowers health only while the boss is alive. The killing hit turns physics
 * on, launches the body upward, plays the death sound and raises the static onDead event. After
 * deathDelay seconds of being dead, Update asks the enemy manager to remove the object.
 */
using UnityEngine;

public class BossStats : BossCommon, IKillable {

	public delegate void BossDeathEvent ();
	public static event BossDeathEvent onDead;

	public int CurrentHealth { get; set; }

	public int MaxHealth { get; set; }

	public bool isAlive {
		get {
			return CurrentHealth > 0;
		}
	}

	public EnemyType Type { get; set; }

	public Transform Transform {
		get {
			return _t;
		}
	}

	public bool isHoldingBread {
		get {
			return false;
		}
	}

	public bool isBeingAttacked { get; set; }

	public Transform TargetPoint {
		get {
			return targetPoint;
		}
	}

	public bool isGoingToDie {
		get {
			// True only while an attack is under way and exactly one health point remains.
			return isBeingAttacked && CurrentHealth == 1;
		}
	}

	public float deathForce = 5f;
	public string deathSfx = string.Empty;
	public float deathDelay = 2f;
	public Transform targetPoint;

	float _deathTimer;
	bool _discovered;

	void Update () {
		if (!isAlive) {
			_deathTimer += Time.deltaTime;
			if (_deathTimer >= deathDelay) {
				EnemyManager.Instance.Remove(false, gameObject);
			}
		}
	}

	public void Set (Enemy enemy) {
		if (enemy != null) {
		
			Type = enemy.Type;
			CurrentHealth = enemy.Health;
			// Max equals the starting health and is the base for health fractions.
			MaxHealth = CurrentHealth;
		}
	}

	public void TakeDamage (int amount, float multiplier) {
		if (isAlive) {
			// Each hit ends the pending attack flag.
			isBeingAttacked = false;
			CurrentHealth -= amount;
			if (!isAlive) {
				_r.simulated = true;
				_r.velocity = Vector2.zero;
				_r.AddForce(new Vector2(0, deathForce), ForceMode2D.Impulse);
				if (deathSfx.Length > 0) {
					AudioManager.PlaySFX(deathSfx);
				}

				if (onDead != null) {
					onDead();
				}
			}

			// The first hit, not only a kill, marks this enemy type as discovered, once per
			// instance.
			if (!_discovered) {
				_discovered = true;
				UserManager.DiscoverEnemy(EnemyManager.Instance.Get(Type));
			}
		}
	}
}
