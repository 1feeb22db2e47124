/*
 * Sets every child renderer's sortingOrder to minus round(y × 100), so lower objects draw in
 * front; at y = 1.234 the order is -123. Static objects sort once and then remove this component.
 */
using UnityEngine;

public class SpriteSorting : MonoBehaviour
{
    public bool isStatic;
    Renderer[] _renderers;
    Transform _t;

    void Start()
    {
        _t = transform;
        // Renderers are cached once, so children added later are never sorted.
        _renderers = GetComponentsInChildren<Renderer>();
        if (isStatic)
        {
            Sort();
            // Removing the component stops LateUpdate, so a static object keeps its first order.
            Destroy(this);
        }
    }

    void LateUpdate()
    {
        Sort();
    }

    void Sort()
    {
        foreach (var r in _renderers)
        {
            r.sortingOrder = Mathf.RoundToInt(_t.position.y * 100) * -1;
        }
    }
}
