/*
 * Paged list of cutscene buttons. Start counts the child TheaterButtons, whose number sets the
 * page size, and works out the page total. LoadPage activates and fills one button per cutscene on
 * the current page and hides the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITheater : MonoBehaviour
{
    public List<TheaterItem> cutscenes = new List<TheaterItem>();
    public GameObject list;
    public tk2dTextMesh labelPage;

    private List<TheaterButton> _items = new List<TheaterButton>();
    private int _page;
    private int _totalPages;

    void Start()
    {
        _items = new List<TheaterButton>(list.GetComponentsInChildren<TheaterButton>());
        // For example, 7 cutscenes and 3 buttons give 3 pages, and the last page shows one button.
        _totalPages = Mathf.CeilToInt((float)cutscenes.Count / (float)_items.Count);

        LoadPage();
    }

    void LoadPage()
    {
        for (int i = 0; i < _items.Count; i++)
        {
            int id = i + (_page * _items.Count);

            if (id < cutscenes.Count)
            {
                _items[i].gameObject.SetActive(true);
                _items[i].Set(cutscenes[id]);
            }
            else
            {
                _items[i].gameObject.SetActive(false);
            }
        }

        labelPage.text = (_page + 1) + "/" + _totalPages;
    }

    void NextPage()
    {
        // Clamping to the last page means a call at the end reloads the same page instead of
        // moving past it.
        _page = Mathf.FloorToInt(Mathf.Clamp(_page + 1, 0, _totalPages - 1));
        LoadPage();
    }

    void PreviousPage()
    {
        _page = Mathf.FloorToInt(Mathf.Clamp(_page - 1, 0, _totalPages - 1));
        LoadPage();
    }
}
