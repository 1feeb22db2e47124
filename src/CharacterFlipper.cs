/*
 * Plays a one-time flip: the object arcs from its start position to endPoint while spinning, then
 * swaps to an end character. At Start the saved baker type decides which copy stays. Its children
 * stay hidden until GameManager reports game start. Update then runs the arc, taking speed
 * seconds.
 */
using UnityEngine;

public class CharacterFlipper : MonoBehaviour
{
  public Transform endPoint;
  public bool isCharacter;
  public GameObject startCharacter;
  public GameObject endCharacter;
  public float speed = 1f;
  public float rotations = 2f;
  public float height = 2f;

  private bool _started;
  private float _timer;
  private Transform _t;
  private Vector3 _startPoint;

  private void OnEnable()
  {
    GameManager.onGameStart += GameStarted;
  }

  private void OnDisable()
  {
    GameManager.onGameStart -= GameStarted;
  }

  private void Start()
  {
    _t = transform;
    _startPoint = _t.position;
    endCharacter.SetActive(false);

    BakerType type = (BakerType) SD.Load<int>("bakerType", SteamManager.Username, 0);

    // Character objects are removed for the Baker type and other objects for every other type, so
    // only one variant stays in the scene.
    if (isCharacter)
    {
      if (type == BakerType.Baker)
      {
        Destroy(gameObject);
      }

      GetComponentInChildren<tk2dSprite>().SetSprite(type + "/Jump");
    }
    else if (type != BakerType.Baker)
    {
      Destroy(gameObject);
    }

    foreach (Transform child in _t)
    {
      child.gameObject.SetActive(false);
    }
  }
  
  private void GameStarted()
  {
    _started = true;    

    foreach (Transform child in _t)
    {
      child.gameObject.SetActive(true);
    }

    startCharacter.SetActive(false);
  }

  private void Update()
  {
    if (_started && _timer < speed)
    {
      _timer += Time.deltaTime;

      // The control point is the midpoint between start and end, raised by height; the nested
      // lerps below trace a quadratic curve through it.
      Vector3 half = (_startPoint + (endPoint.position - _startPoint) / 2f) + (Vector3.up * height);

      Vector3 a = Vector3.Lerp(_startPoint, half, _timer / speed);
      Vector3 b = Vector3.Lerp(half, endPoint.position, _timer / speed);

      // Vector3.Lerp clamps t to 0..1, so a last frame that pushes _timer past speed still lands
      // exactly on endPoint.
      _t.position = Vector3.Lerp(a, b, _timer / speed);
      // A negative z angle turns clockwise; with rotations 2, the object turns -720 degrees over
      // the flight.
      _t.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(0f, -360f * rotations, _timer / speed));

      // Runs once, on the frame the timer reaches speed, because the outer check stops later
      // frames.
      if (_timer >= speed)
      {
        foreach (Transform child in _t)
        {
          child.gameObject.SetActive(false);
        }

        endCharacter.SetActive(true);
      }
    }
  }
}
