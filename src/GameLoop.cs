using UnityEngine;

public class GameLoop : MonoBehaviour
{
    private void Awake()
    {
        // Order matters: config must be loaded before RoleManager loads saved data, which may
        // rebuild the map from config Ids.
        AudioManager.Instance.Init();
        GameConfig.Instance.Init();
        RoleManager.Instance.Init();
        RoleManager.Instance.LoadData();
    }
    // Start is called before the first frame update
    void Start()
    {
        AudioManager.Instance.PlayBGM("happy",true);
        UIManager.Instance.ShowUI<LoginUI>("LoginUI");
    }
}
