/*
 * Finds the tk2d sprite animator among this boss's children at Start.
 */
using UnityEngine;

public class BossAnimation : BossCommon {

	public tk2dSpriteAnimator Animator { get; private set; }

	void Start () {
		Animator = GetComponentInChildren<tk2dSpriteAnimator>();
	}
}
