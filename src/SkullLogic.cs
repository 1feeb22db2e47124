/*
 * Holds skull settings and combo state that SkullLogic_Default reads to aim, deal damage and chain
 * hits.
 */
using UnityEngine;

public class SkullLogic : SkullCommon
{
    public float despawnTime = 10;
    public Transform home;
    public bool comboAllowed = true;
    public int damage = 1;
    public bool Combo { get; set; }
    public EnemyType NextTarget { get; set; }
    public IKillable target;
}
