/// <summary>
/// Behaviours a customer can have (see EnemyStats).
/// </summary>
public enum TraitType
{
  Thief,
  Burglar,
  Sprinter,
  Jogger,
  SelfSoother,
  Shield,
  Guarder,
  Caster,
  Rester,
  Charger
}
