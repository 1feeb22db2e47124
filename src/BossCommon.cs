/*
 * Base for boss scripts: Awake caches the transform, rigidbody, and the sibling animation and
 * stats components that subclasses then share.
 */
using UnityEngine;

public class BossCommon : MonoBehaviour {

	protected Transform _t;
	protected Rigidbody2D _r;

	public BossAnimation Animation { get; private set; }
	public BossStats Stats { get; private set; }

	protected virtual void Awake () {
		_t = transform;
		_r = GetComponent<Rigidbody2D>();
		Animation = GetComponent<BossAnimation>();
		Stats = GetComponent<BossStats>();
	}
}
