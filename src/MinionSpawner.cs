/*
 * Holds a thrown minion placeholder. Set launches it and records a ground height, and Update stops
 * it from falling below that height. After delay seconds it spawns the configured enemy type at
 * its position and destroys itself. If the type has no enemy record, it logs an error and destroys
 * itself at Start.
 */
using UnityEngine;

public class MinionSpawner : MonoBehaviour {

	public EnemyType type;
	public float delay;

	float _ground;
	Transform _t;
	Rigidbody2D _r;
	float _delay;
	Enemy _enemy;

	void Awake () {
		_t = transform;
		_r = GetComponent<Rigidbody2D>();
		_delay = delay;
	}

	void Start () {
		_enemy = EnemyManager.Instance.Get(type);
		if (_enemy == null) {
			Debug.LogError("NULL ENEMY");
			Destroy(gameObject);
		}
	}

	void Update () {
		if (_r.simulated && _t.position.y < _ground) {
			_r.simulated = false;
			_t.position = new Vector3(_t.position.x, _ground);
		}

		if (_delay > 0) {
			_delay -= Time.deltaTime;
			if (_delay <= 0) {
				// The placeholder is destroyed once the real enemy is spawned.
				EnemyManager.Instance.SpawnEnemy(_enemy, _t.position, true);
				Destroy(gameObject);
			}
		}
	}

	public void Set (Vector2 force, float ground) {
		_r.AddForce(force, ForceMode2D.Impulse);
		_ground = ground;
	}
}
