/// <summary>
/// Customers, minions and bosses; prefabs are named "Enemy" + type.
/// </summary>
public enum EnemyType
{
  Peasant,
  Imp,
  Thief,
  Dragobab,
  Knight,
  Skelli,
  Jogger,
  Runner,
  Monk,
  Golem,
  BreadBot,
  MagickedBones,
  BreadEaterPlant,
  Dragon,
  Necromancer,
  IceMage,
  BreadDeath
}
