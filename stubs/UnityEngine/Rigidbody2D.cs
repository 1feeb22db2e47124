// Stands in for Unity's engine runtime: a 2D rigid body that only falls, moves and spins (no collisions).
namespace UnityEngine
{
  public enum ForceMode2D
  {
    Force,
    Impulse,
  }

  /// <summary>Mass 1; each frame, while simulated, gravity 9.81 × gravityScale pulls it down and it moves its transform.</summary>
  public class Rigidbody2D : Component
  {
    float _angle;

    public Vector2 velocity { get; set; }

    public float angularVelocity { get; set; }

    public bool simulated { get; set; } = true;

    public float gravityScale { get; set; } = 1f;

    public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
    {
      if (mode == ForceMode2D.Force) force = force * Time.deltaTime;
      velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }

    public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
      => angularVelocity += mode == ForceMode2D.Impulse ? torque : torque * Time.deltaTime;

    internal void Step()
    {
      if (!simulated) return;
      float dt = Time.deltaTime;
      velocity = new Vector2(velocity.x, velocity.y - 9.81f * gravityScale * dt);
      transform.position = transform.position + new Vector3(velocity.x * dt, velocity.y * dt, 0f);
      if (angularVelocity == 0f) return;
      _angle += angularVelocity * dt;
      transform.rotation = Quaternion.Euler(0f, 0f, _angle);
    }
  }
}
