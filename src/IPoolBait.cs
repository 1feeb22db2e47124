namespace TordaVio
{
  /// <summary>
  /// Told by PoolShark when a pooled object is reused and when it goes back to its pool.
  /// </summary>
  public interface IPoolBait
  {
    void OnSpawned();
    void OnDespawned();
  }
}
