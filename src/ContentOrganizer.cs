/*
 * Places the active children of this transform in a grid. Items run left to right in rows of
 * itemsPerRow, or in one row when that is zero or less, stepping xSpacing across and ySpacing
 * down. When centered is set, each row is shifted so it sits around x = 0.
 */
using UnityEngine;

public class ContentOrganizer : MonoBehaviour
{
  public bool centered;
  public float xSpacing;
  public float ySpacing;

  public int itemsPerRow;

  #region Public methods

  public void Sort()
  {
    int count = 0;

    foreach (Transform t in transform)
    {
      if (t.gameObject.activeSelf)
        ++count;
    }

    // Each row starts from the offset for its own size, so a short last row is centred as well.
    float xPos = centered ? Center(itemsPerRow > 0 ? Mathf.Min(count, itemsPerRow) : count) : 0;
    float yPos = 0;

    int rowCount = 0;

    var c = 0;

    for (int i = 0; c < count; ++i)
    {
      var t = transform.GetChild(i);

      if (t.gameObject.activeSelf)
      {
        if (itemsPerRow > 0 && rowCount >= itemsPerRow)
        {
          xPos = centered ? Center(Mathf.Min(count - c, itemsPerRow)) : 0;
          yPos -= ySpacing;
          rowCount = 0;
        }

        t.localPosition = new Vector3(xPos, yPos);

        ++rowCount;

        xPos += xSpacing;
        ++c;
      }
    }
  }

  #endregion

  #region Private helper methods

  /// <summary>
  /// Gives the start x for a centred row of n items. For example, with xSpacing 2 and n 3 it
  /// returns -2*1.5+1 = -2, which places the items at -2, 0 and 2.
  /// </summary>
  private float Center(int n)
  {
    return -xSpacing * (n / 2f) + xSpacing / 2;
  }

  #endregion
}
