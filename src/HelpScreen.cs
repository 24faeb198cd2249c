/*
 * Shows one page at a time from a list of page objects; Show resets to the first page, NextPage
 * advances, Back hides the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpScreen : MonoBehaviour {

    [SerializeField]
    private GameObject[] _pages;

    private int currentPage;

    public void NextPage()
    {
        // The index is not clamped, so going past the last page leaves no page active.
        currentPage++;
        ShowPage();
    }

    public void Back()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        currentPage = 0;
        ShowPage();
        gameObject.SetActive(true);
    }

    private void ShowPage()
    {
        for(int i = 0; i < _pages.Length;i++)
        {
            _pages[i].SetActive(i == currentPage);
        }
    }
}
