/*
 * Lists playable levels as numbered buttons. It first shows every TextAsset under Resources/Map.
 * It then shows each map string in RoleManager.mapArr after LoadData, and these carry an extra
 * iconTxt label. Numbering restarts at 1 for the second group. Clicking a button stores the map
 * text in RoleManager.levelMap, which replay and reset read later, then closes all UI, builds the
 * map and opens MainUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUI : MonoBehaviour
{

    /// <summary>
    /// These are the grid that receives level buttons and the template button cloned for each one;
    /// both are found in Start, so InitLevelData relies on Start having run.
    /// </summary>
    Transform gridTf;
    Transform itemTf;

    // Start is called before the first frame update
    void Start()
    {
        gridTf = transform.Find("bg/scroll/bg/grid");
        itemTf = transform.Find("bg/scroll/bg/item");
        transform.Find("bg/closeBtn").GetComponent<Button>().onClick.AddListener(onCloseBtn);
        transform.Find("bg/clearBtn").GetComponent<Button>().onClick.AddListener(onClearBtn);
        //读取关数据
        InitLevelData();
    }

    public void InitLevelData()
    {

        // Loads saved data before mapArr is read below; onClearBtn calls this again, so the list
        // is rebuilt from freshly loaded data.
        RoleManager.Instance.LoadData();
        //普通关卡
        TextAsset[] maps = Resources.LoadAll<TextAsset>("Map");

        for (int i = 0; i < maps.Length; i++)
        {
            GameObject go = GameObject.Instantiate(itemTf.gameObject, gridTf);
            go.SetActive(true);
            go.transform.Find("Text").GetComponent<Text>().text = (i + 1).ToString();
            // The map text is copied into a loop-local variable so each lambda captures its own
            // level instead of the shared loop index.
            var map = maps[i].text;

            go.GetComponent<Button>().onClick.AddListener(() =>
            {
                RoleManager.Instance.levelMap = map;
                UIManager.Instance.CloseAllUI();
                MapManager.Instance.CreateMap(map);
                UIManager.Instance.ShowUI<MainUI>("MainUI");

            });

        }

        // Saved maps are snapshotted into an array, and the buttons below are numbered from 1
        // again.
        string[] maparr = RoleManager.Instance.mapArr.ToArray();
        for (int i = 0; i < maparr.Length; i++)
        {
            GameObject go = GameObject.Instantiate(itemTf.gameObject, gridTf);
            go.SetActive(true);
            go.transform.Find("Text").GetComponent<Text>().text = (i + 1).ToString();
            go.transform.Find("iconTxt").gameObject.SetActive(true);
            var map = maparr[i];

            go.GetComponent<Button>().onClick.AddListener(() =>
            {

                RoleManager.Instance.levelMap = map;
                UIManager.Instance.CloseAllUI();
                MapManager.Instance.CreateMap(map);
                UIManager.Instance.ShowUI<MainUI>("MainUI");
            });
        }

    }
    public void onClearBtn()
    {

        // This erases every PlayerPrefs key, not only saved maps, and removes every button; the
        // built-in ones are then listed again.
        PlayerPrefs.DeleteAll();
        // DestroyImmediate lets childCount fall inside the loop, which a deferred Destroy would
        // not.
        while (gridTf.childCount>0)
        {
            GameObject.DestroyImmediate(gridTf.GetChild(0).gameObject);
        }
        InitLevelData();
    }

    /// <summary>
    /// Closes only this panel, then shows LoginUI.
    /// </summary>
    public void onCloseBtn()
    {
        UIManager.Instance.CloseUI("LevelUI");
        UIManager.Instance.ShowUI<LoginUI>("LoginUI");

    }

}
