/*
 * When the game starts, moves this transform to x = 0 and keeps its y and z.
 */
using UnityEngine;

public class CameraTarget : MonoBehaviour
{
  private void OnEnable()
  {
    GameManager.onGameStart += GameStarted;
  }

  private void OnDisable()
  {
    GameManager.onGameStart -= GameStarted;
  }

  private void GameStarted()
  {
    Vector3 pos = transform.position;
    pos.x = 0f;
    transform.position = pos;
  }
}
