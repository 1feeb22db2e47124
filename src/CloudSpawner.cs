/*
 * Fills a rectangular area with a random number of clouds when the current map has clouds enabled.
 * Each cloud gets its height range from the area. Its wrap limits are the area's horizontal edges
 * pushed out by edgeBuffer. Gizmos draw the area and those limits in the editor.
 */
using UnityEngine;

public class CloudSpawner : MonoBehaviour
{
  public int minClouds = 3;
  public int maxClouds = 10;
  public float edgeBuffer = 2f;
  public Vector2 spawnArea;
  public GameObject cloudPrefab;

  private void Start()
  {
    if (MapManager.Instance.CurrentMap.Clouds)
    {
      // The int overload of Random.Range excludes the maximum, so the defaults give 3 to 9 clouds.
      int count = Random.Range(minClouds, maxClouds);

      for (int i = 0; i < count; i++)
      {
        // Only the random offset is halved, so clouds start within half the area's size on each
        // side of this transform.
        CloudObject cloud = Instantiate(cloudPrefab, transform.position + new Vector3(Random.Range(-spawnArea.x, spawnArea.x), Random.Range(-spawnArea.y, spawnArea.y)) / 2f, Quaternion.identity).GetComponent<CloudObject>();

        cloud.minHeight = transform.position.y - (spawnArea.y / 2f);
        cloud.maxHeight = transform.position.y + (spawnArea.y / 2f);
        // Widening by edgeBuffer lets a cloud leave the visible area before it wraps: with x at 0,
        // an area 20 wide and a buffer of 2, clouds wrap from 12 back to -12.
        cloud.minX = transform.position.x - (spawnArea.x / 2f) - edgeBuffer;
        cloud.maxX = transform.position.x + (spawnArea.x / 2f) + edgeBuffer;
      }
    }
  }

  void OnDrawGizmos()
  {
    Gizmos.color = Color.green;
    Gizmos.DrawWireCube(transform.position, spawnArea);

    Gizmos.color = Color.red;
    // The red lines mark the same minX and maxX that are given to each cloud.
    Gizmos.DrawLine(new Vector3(transform.position.x - (spawnArea.x / 2f) - edgeBuffer, transform.position.y - 3f), new Vector3(transform.position.x - (spawnArea.x / 2f) - edgeBuffer, transform.position.y + 3f));
    Gizmos.DrawLine(new Vector3(transform.position.x + (spawnArea.x / 2f) + edgeBuffer, transform.position.y - 3f), new Vector3(transform.position.x + (spawnArea.x / 2f) + edgeBuffer, transform.position.y + 3f));
  }
}
