/*
 * Singleton that owns the panels under its own transform, keyed by name in uiDic. ShowUI
 * reactivates a known panel, or loads the prefab from Resources/UI, names it and adds component T.
 * GetUI only looks a panel up and returns null when it is not open. CloseUI and CloseAllUI destroy
 * panels and drop their entries, so a later ShowUI builds a fresh panel whose Awake and Start run
 * again.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    private Dictionary<string, GameObject> uiDic;

    private Transform canvasTf;
    public static UIManager Instance;
    void Awake()
    {
        // Instance is set in Awake, so other scripts can use it only after this Awake has run.
        Instance = this;
        uiDic = new Dictionary<string, GameObject>();
        canvasTf = this.transform;
    }

    public T ShowUI<T>(string uiName) where T : Component
    {
        if (uiDic.ContainsKey(uiName))
        {
            uiDic[uiName].SetActive(true);
            return uiDic[uiName].GetComponent<T>();
        }


        // The prefab must exist at Resources/UI/<name>; its root is renamed to the key so the
        // scene hierarchy matches the dictionary.
        GameObject go = Instantiate(Resources.Load("UI/" + uiName), canvasTf) as GameObject;

        go.name = uiName;
        uiDic.Add(uiName, go);
        // The script is attached here rather than taken from the prefab; when the panel is reused,
        // the GetComponent branch above returns this same instance.
        return go.AddComponent<T>();
    }


    public T GetUI<T>(string uiName) where T : Component
    {
        if (uiDic.ContainsKey(uiName))
        {
            return uiDic[uiName].GetComponent<T>();
        }
        return default;
    }


    public void CloseUI(string uiName)
    {
        if (uiDic.ContainsKey(uiName))
        {
            Destroy(uiDic[uiName]);
            uiDic.Remove(uiName);
        }
    }

    public void CloseAllUI()
    {
        // Destroy is deferred to the end of the frame, so panels stay visible that frame, while
        // the dictionary is cleared at once so a ShowUI in the same frame creates a new panel.
        foreach (var item in uiDic)
        {
            Destroy(item.Value);
        }
        uiDic.Clear();
    }

    /// <summary>
    /// The message is parented to the manager and not recorded in uiDic, so CloseAllUI leaves it
    /// alone; it drifts to local Y 500 and is destroyed after 1.25 s, when the tween ends.
    /// </summary>
    public void ShowMsg(string msg)
    {
        GameObject go = Instantiate(Resources.Load("UI/Text"), this.transform) as GameObject;
        go.transform.DOLocalMoveY(500, 1.25f);
        go.GetComponent<Text>().text = msg;
        Destroy(go,1.25f);
    }

}
