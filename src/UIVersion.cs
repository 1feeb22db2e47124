/*
 * Sets the text mesh on this object to the application version with a V prefix.
 */
using UnityEngine;

public class UIVersion : MonoBehaviour
{
    void Start()
    {
        GetComponent<tk2dTextMesh>().text = "V" + Application.version;
    }
}
