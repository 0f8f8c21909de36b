/*
 * In-level HUD: it shows the key count and turns the four arrow buttons into MyEvent move actions,
 * which PlayerController subscribes to. Arrows use UIEventListener.onDown, so a move fires on
 * press rather than on release. Reset destroys the map and rebuilds it from RoleManager.levelMap,
 * and return tears it down and opens LoginUI.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainUI : MonoBehaviour
{
    Text keyText;

    /// <summary>
    /// Awake runs once per panel object, when ShowUI adds this component, so each new MainUI starts
    /// the level at zero keys.
    /// </summary>
    private void Awake()
    {
        RoleManager.Instance.KeyCount = 0;
        
    }
    // Start is called before the first frame update
    void Start()
    {
        keyText = transform.Find("key/Text").GetComponent<Text>();
        transform.Find("returnBtn").GetComponent<Button>().onClick.AddListener(OnReturnBtn);
        UIEventListener.Get(transform.Find("content/upBtn").gameObject).onDown = OnUpBtn;
        UIEventListener.Get(transform.Find("content/downBtn").gameObject).onDown = OnDownBtn;
        UIEventListener.Get(transform.Find("content/leftBtn").gameObject).onDown = OnLeftBtn;
        UIEventListener.Get(transform.Find("content/rightBtn").gameObject).onDown = OnRightBtn;

        transform.Find("resetBtn").GetComponent<Button>().onClick.AddListener(OnResetBtn);
    }

    /// <summary>
    /// Snaps the label to zero scale and pops it back with OutBack over 0.25 s while writing the
    /// current KeyCount; keyText is assigned in Start, so this must run after Start.
    /// </summary>
    public void UpdateKeyCountTxt()
    {
        keyText.transform.DOScale(0,0);
        keyText.transform.DOScale(1,0.25f).SetEase(Ease.OutBack);
        keyText.text = RoleManager.Instance.KeyCount.ToString();
    }

    /// <summary>
    /// All UI is closed first so that ShowUI instantiates a fresh MainUI, whose Awake zeroes the
    /// key count again.
    /// </summary>
    public void OnResetBtn()
    {
        MapManager.Instance.DestroyBuildMap();
        UIManager.Instance.CloseAllUI();
        string map = RoleManager.Instance.levelMap;
        MapManager.Instance.CreateMap(map);
        UIManager.Instance.ShowUI<MainUI>("MainUI");
    }

    public void OnReturnBtn()
    {
        UIManager.Instance.CloseAllUI();
        MapManager.Instance.DestroyBuildMap();
        UIManager.Instance.ShowUI<LoginUI>("LoginUI");
    }


    /// <summary>
    /// Each arrow handler plays the same pop sound and raises one MyEvent action; the parameters
    /// only match UIEventListener's delegate signature.
    /// </summary>
    public void OnUpBtn(GameObject obj, PointerEventData data)
    {
        AudioManager.Instance.PlayEffect("pop");
        MyEvent.ExecuteUpAction();

    }
    public void OnDownBtn(GameObject obj, PointerEventData data)
    {
        AudioManager.Instance.PlayEffect("pop");
        MyEvent.ExecuteDownAction();

    }
    public void OnLeftBtn(GameObject obj, PointerEventData data)
    {
        AudioManager.Instance.PlayEffect("pop");
        MyEvent.ExecuteLeftAction();

    }
    public void OnRightBtn(GameObject obj, PointerEventData data)
    {
        AudioManager.Instance.PlayEffect("pop");
        MyEvent.ExecuteRightAction();

    }
}
