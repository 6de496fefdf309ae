using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The pages shown before the current one, and scene loading.
/// </summary>
public class Navigation : MonoBehaviour
{
    public static Navigation Instance;

    public bool isInLoading;
    public GameObject currentPage;
    public Stack<GameObject> history = new Stack<GameObject>();

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Hides the current page and shows the one before it; does nothing on the first page.
    /// </summary>
    public void Back()
    {
        if (history.Count == 0)
        {
            return;
        }
        currentPage.GetComponent<UIPage>().Hide();
        currentPage.SetActive(false);
        currentPage = history.Pop();
        currentPage.SetActive(true);
    }

    public void LoadLevel(int level, bool isShowProgressBar)
    {
        isInLoading = true;
        if (isShowProgressBar)
        {
            Notification.Instance.ShowProgressBar((isShown) => SceneManager.LoadScene(level));
        }
        else
        {
            SceneManager.LoadScene(level);
        }
    }
}
