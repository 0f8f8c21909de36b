/*
 * Defeat panel. Replay destroys the current map, rebuilds it from RoleManager.levelMap (the text
 * stored when the level was chosen) and reopens MainUI; return tears the map down and shows
 * LoginUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class LossUI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        transform.Find("bg/rePlayBtn").GetComponent<Button>().onClick.AddListener(OnRePlayBtn);
        transform.Find("bg/returnBtn").GetComponent<Button>().onClick.AddListener(OnReturnBtn);
    }

    public void OnRePlayBtn()
    {
        MapManager.Instance.DestroyBuildMap();
        UIManager.Instance.CloseAllUI();
        string map = RoleManager.Instance.levelMap;
        MapManager.Instance.CreateMap(map);
        UIManager.Instance.ShowUI<MainUI>("MainUI");
    }

    public void OnReturnBtn()
    {
        MapManager.Instance.DestroyBuildMap();
        UIManager.Instance.CloseAllUI();
        UIManager.Instance.ShowUI<LoginUI>("LoginUI");
    }

}
