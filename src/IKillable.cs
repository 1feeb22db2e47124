using UnityEngine;

/// <summary>
/// Anything a skull can target: customers (EnemyStats) and bosses (BossStats).
/// </summary>
public interface IKillable
{
  int CurrentHealth { get; }
  int MaxHealth { get; }
  bool isAlive { get; }
  EnemyType Type { get; }
  bool isHoldingBread { get; }
  bool isGoingToDie { get; }
  Transform Transform { get; }
  Transform TargetPoint { get; }
  bool isBeingAttacked { get; set; }

  void TakeDamage(int amount, float multiplier);
}
