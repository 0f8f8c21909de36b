/*
 * Main menu. The start button plays a sound and scales the bg/content panel up to full size, and
 * the close button scales it back to zero; both take 0.35 s with an InBack ease. From that panel,
 * level select and build each play a sound, close every open UI and open LevelUI or BuildUI, and
 * build mode also creates the build map. Quit calls Application.Quit.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LoginUI : MonoBehaviour
{
    void Start()
    {
        transform.Find("bg/startBtn").GetComponent<Button>().onClick.AddListener(OnStartBtn);
        transform.Find("bg/content/selectBtn").GetComponent<Button>().onClick.AddListener(OnSelectLevel);
        transform.Find("bg/content/buildBtn").GetComponent<Button>().onClick.AddListener(OnBuildBtn);
        transform.Find("bg/content/close").GetComponent<Button>().onClick.AddListener(OnCloseBtn);
        transform.Find("bg/quitBtn").GetComponent<Button>().onClick.AddListener(OnQuitGame);
    }

    /// <summary>
    /// Application.Quit has no effect inside the Unity editor.
    /// </summary>
    public void OnQuitGame()
    {
        Application.Quit();
    }
    public void OnStartBtn()
    {
        AudioManager.Instance.PlayEffect("misc_menu");
        transform.Find("bg/content").DOScale(1, 0.35f).SetEase(Ease.InBack);
    }

    public void OnSelectLevel()
    {
        AudioManager.Instance.PlayEffect("load");
        UIManager.Instance.CloseAllUI();
        UIManager.Instance.ShowUI<LevelUI>("LevelUI");
    }

    public void OnBuildBtn()
    {
        AudioManager.Instance.PlayEffect("load");
        UIManager.Instance.CloseAllUI();
        UIManager.Instance.ShowUI<BuildUI>("BuildUI");
        MapManager.Instance.CreateBuildMap();
    }

    public void OnCloseBtn()
    {
        AudioManager.Instance.PlayEffect("click");
        transform.Find("bg/content").DOScale(0, 0.35f).SetEase(Ease.InBack);
    }
}
