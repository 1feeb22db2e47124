using System;

[Serializable]
public class EnemySpawn
{
    /// <summary>
    /// Which enemy to spawn.
    /// </summary>
    public EnemyType Type;
    /// <summary>
    /// When to spawn it.
    /// </summary>
    public float Tick;

    public EnemySpawn() { } //New object

    //New object with parameters
    public EnemySpawn(EnemyType Type, float Tick)
    {
        this.Type = Type;
        this.Tick = Tick;
    }
}
