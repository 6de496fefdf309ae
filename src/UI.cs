using UnityEngine;

/// <summary>
/// Shows the menu's pages.
/// </summary>
public class UI : MonoBehaviour
{
    public static UI Instance;

    public GameObject languagePrefab, purchasePrefab, fortuneWheelPrefab;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Shows the page; hideCurrent hides the page shown now, addToHistory lets Back return to it,
    /// and isZoomed zooms the new page in.
    /// </summary>
    public void Show(GameObject page, bool hideCurrent, bool addToHistory, bool isZoomed)
    {
        GameObject current = Navigation.Instance.currentPage;
        if (hideCurrent)
        {
            current.GetComponent<UIPage>().Hide();
            current.SetActive(false);
        }
        if (addToHistory)
        {
            Navigation.Instance.history.Push(current);
        }
        Navigation.Instance.currentPage = page;
        page.SetActive(true);
        if (isZoomed)
        {
            page.transform.localScale = PV.V_0_0_0;
            StartCoroutine(Actions.ZoomTo(page, PV.V_1_1_1, 0.2f));
        }
    }
}
