/*
 * Drives the map-editor screen. On Awake it fills a category grid from GameConfig rows, and
 * clicking a category rebuilds the left sub-panel with one button per id in that row's
 * dash-separated ModelIds. Choosing a sub-item shows its icon in the build slot and hands its
 * config row to BuildManager.BuildModel. The remaining buttons forward to BuildManager for delete,
 * clear and save, and to CommandManager for undo. Saving and returning both clear the build,
 * destroy the build map and go back to LoginUI.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuildUI : MonoBehaviour
{
    private void Awake()
    {
        List<Dictionary<string, string>> selectItemByLines = GameConfig.Instance.getSelectItemByLines();
        for (int i = 0; i < selectItemByLines.Count; i++)
        {
            var dic = selectItemByLines[i];
            // Each row clones the template item into the grid, and the clone is switched on below
            // whatever the template's own active state is.
            GameObject go = GameObject.Instantiate(transform.Find("content/bg/grid/item").gameObject, transform.Find("content/bg/grid"));
            go.transform.Find("Text").GetComponent<Text>().text = dic["Name"];
            go.SetActive(true);
            // The lambda captures dic, which is declared inside the loop, so each button keeps its
            // own row; a row without Name or ModelIds makes the indexer throw
            // KeyNotFoundException.
            go.GetComponent<Button>().onClick.AddListener(()=> 
            {
                CreateSubItem(dic["ModelIds"]);
            });
        }

        // The whole build slot acts as a button that clears the current selection.
        transform.Find("buildContent").GetComponent<Button>().onClick.AddListener(ClearIconBtn);
        transform.Find("del").GetComponent<Button>().onClick.AddListener(OnDelModelBtn);
        transform.Find("unDoBtn").GetComponent<Button>().onClick.AddListener(OnUnDoBtn);
        transform.Find("saveBtn").GetComponent<Button>().onClick.AddListener(OnSaveBtn);
        transform.Find("returnBtn").GetComponent<Button>().onClick.AddListener(OnReturnLoginUIBtn);
    }
    /// <summary>
    /// Save is called before OnReturnLoginUIBtn clears the build and destroys the build map.
    /// </summary>
    public void OnSaveBtn()
    {
        BuildManager.Instance.Save();
        OnReturnLoginUIBtn();
        UIManager.Instance.ShowMsg("保存成功");
    }

    public void OnReturnLoginUIBtn()
    {
        UIManager.Instance.CloseAllUI();
        BuildManager.Instance.ClearBuild();
        MapManager.Instance.DestroyBuildMap();
        UIManager.Instance.ShowUI<LoginUI>("LoginUI");
    }
    private void OnUnDoBtn()
    {
        CommandManager.Instance.UnDo();
    }

    public void OnDelModelBtn()
    {
        BuildManager.Instance.DelModel();
    }

    /// <summary>
    /// Shrinks the selected icon to zero over 0.25 s and calls BuildManager.ClearBuild; the sprite
    /// itself stays set until another item is picked.
    /// </summary>
    public void ClearIconBtn()
    {
        transform.Find("buildContent/icon").DOScale(0,0.25f).SetEase(Ease.InElastic);
        BuildManager.Instance.ClearBuild();
    }

    public void CreateSubItem(string idsArr)
    {
        // Snaps the panel's Y scale to 0 with a zero-length tween, then grows it to 1 over 0.25 s,
        // so the panel reopens from closed on every category click.
        transform.Find("left").DOScaleY(0f, 0).SetEase(Ease.Linear);
        transform.Find("left").DOScaleY(1f, 0.25f).SetEase(Ease.Linear);

        Transform gridTransform = transform.Find("left/bg/grid");

        // DestroyImmediate is needed here because Destroy is deferred to the end of the frame, so
        // childCount would never drop and the loop would not end.
        while (gridTransform.childCount>0)
        {
            GameObject.DestroyImmediate(gridTransform.GetChild(0).gameObject);
        }

        // ModelIds is dash-separated: for example "3-7-12" yields three buttons, for ids 3, 7 and
        // 12.
        string[] strArray = idsArr.Split('-');
        for (int i = 0; i < strArray.Length; i++)
        {
            string str = strArray[i];

            // Each id is looked up through GameConfig; the row must carry Name and Icon, where
            // Icon is a Resources path loaded as a Sprite.
            Dictionary<string, string> dic = GameConfig.Instance.getbuildItemById(str);
            GameObject go = GameObject.Instantiate(transform.Find("left/bg/item").gameObject, transform.Find("left/bg/grid"));
            go.SetActive(true);
            
            go.transform.Find("Text").GetComponent<Text>().text = dic["Name"];
            go.transform.Find("icon").GetComponent<Image>().sprite = Resources.Load<Sprite>(dic["Icon"]);
            //对每个前按钮进行监听修改icon
            go.GetComponent<Button>().onClick.AddListener(() =>
            {
                // Picking an item swaps the slot icon, pops it in from zero scale, passes the
                // whole config row to BuildModel and collapses the left panel over 0.1 s.
                string path = dic["Icon"];
                this.transform.Find("buildContent/icon").GetComponent<Image>().sprite = Resources.Load<Sprite>(path);
                this.transform.Find("buildContent/icon").localScale = Vector3.zero;
                this.transform.Find("buildContent/icon").DOScale(1, 0.25f).SetEase(Ease.InElastic);
                BuildManager.Instance.BuildModel(dic);
                this.transform.Find("left").DOScaleY(0f, 0.1f).SetEase(Ease.Linear);
            });
           
        }
    }
}
