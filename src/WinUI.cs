using UnityEngine;
using UnityEngine.UI;

public class WinUI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        transform.Find("bg/startBtn").GetComponent<Button>().onClick.AddListener(OnWinBtn);
    }

    /// <summary>
    /// After a win the player returns to level selection.
    /// </summary>
    public void OnWinBtn()
    {
        UIManager.Instance.CloseAllUI();
        MapManager.Instance.DestroyBuildMap();
        UIManager.Instance.ShowUI<LevelUI>("LevelUI");
    }

}
