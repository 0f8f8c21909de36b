/*
 * A level editor driven by Type. In None, a click on a cell drags its top piece to another cell.
 * In Delete, a click removes the top piece of the cell under the mouse. In Build, holding the
 * button places the selected piece. Cells are found with a 3D raycast and pieces are their
 * children, ranked by SpriteRenderer sortingOrder. Every edit pushes a command onto CommandManager
 * so it can be undone. Save turns the cell children into the text that MapManager.CreateMap reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;

public class BuildManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently awoken editor.
    /// </summary>
    public static BuildManager Instance;
    /// <summary>
    /// Starts as None. Only BuildModel, DelModel and ClearBuild change it.
    /// </summary>
    public BuildType Type;
    /// <summary>
    /// A build-table row set by BuildModel. BuildUpdate reads its "Order", "Model" and "Id"
    /// entries.
    /// </summary>
    private Dictionary<string, string> selectData;
    private void Awake()
    {
        Instance = this;
        Type = BuildType.None;
    }
    /// <summary>
    /// 建造完保存当前场景
    /// </summary>
    public void Save()
    {
        // Output format: rows are joined by '\n', each cell ends with a space, a cell's pieces are
        // joined by '-', and an empty cell is "Null". For example, a cell holding pieces named 4
        // and 7 followed by an empty cell writes "4-7 Null ".
        int maxRow = MapManager.Instance.RowCount;
        int maxCol = MapManager.Instance.ColCount;
        Transform mapTf = MapManager.Instance.transform;
        StringBuilder sb = new StringBuilder();
        StringBuilder rowSb = new StringBuilder();
        for (int i = 0; i < maxRow; i++)
        {
            rowSb.Clear();
            for (int j = 0; j < maxCol; j++)
            {
                // Assumes the MapManager children are cells in row-major order, as CreateBuildMap
                // makes them. With 6 columns, row 2, column 3 is child 15.
                int index = j + maxCol * i;
                Transform tf = mapTf.GetChild(index);
                if (tf.childCount == 0)
                {
                    rowSb.Append("Null");
                }
                else
                {
                    for (int k = 0; k < tf.childCount; k++)
                    {
                        rowSb.Append(tf.GetChild(k).name);
                        if (k != tf.childCount - 1)
                        {
                            rowSb.Append("-");
                        }
                    }
                }
                rowSb.Append(" ");
            }
            sb.Append(rowSb);
            if (i != maxRow - 1)
            {
                sb.Append('\n');
            }
        }
        // The assembled text goes to RoleManager.SaveData.
        RoleManager.Instance.SaveData(sb);
    }
    private void Update() 
    {
        switch (Type)
        {
            case BuildType.None:
                // Clicks over UI are ignored. StopAllCoroutines ends any earlier drag before a new
                // one starts.
                if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
                {
                    StopAllCoroutines();
                    StartCoroutine(MouseCo());
                }
                break;
            case BuildType.Delete:
                DeleteUpdate();
                break;
            case BuildType.Build:
                BuildUpdate();
                break;
        }
    }
    /// <summary>
    /// 删除一个物体
    /// </summary>
    public void DeleteUpdate()
    {
        // Acts only on the frame the button goes down, so each click deletes at most one piece.
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out var hit))
                {
                    //找到优先级最高的块
                    int maxOrder = -999;
                    //要删除的物体
                    Transform delTf = null;
                    for (int i = 0; i < hit.transform.childCount; i++)
                    {
                        Transform tf = hit.transform.GetChild(i);
                        int selfOrder = tf.GetComponent<SpriteRenderer>().sortingOrder;
                        // Because the test is >=, the later child wins when orders are equal. The
                        // start value of -999 lets any order above that be picked.
                        if (selfOrder >= maxOrder)
                        {
                            maxOrder = selfOrder;
                            delTf = tf;
                        }
                    }
                    if (delTf != null)
                    {
                        // Destroy is deferred to the end of the frame, so delTf.name is still
                        // readable for the command on the next line.
                        Destroy(delTf.gameObject);
                        // The command stores the piece's name, which is its config Id, and its
                        // cell, so undo can rebuild the piece from the build table.
                        CommandManager.Instance.AddCommand(new CommandDeleteModel(delTf.name, hit.transform));
                        SimpleFactory.CreateEffect("deleteEffect", hit.point,0.333f);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 建造一个物体
    /// </summary>
    public void BuildUpdate()
    {
        // Uses the held button, so dragging paints every cell passed over. Holding over one cell
        // replaces its piece again on every frame and pushes one command each time.
        if (Input.GetMouseButton(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray,out var hit))
            {
                // int.Parse throws if the row's Order is not an integer.
                int selectOrder = int.Parse(selectData["Order"]);
                //遍历当前格子有没有重复的 order 
                bool isCommon = false;
                // A cell holds at most one piece per sortingOrder: a piece with the same order is
                // replaced, and otherwise the new one is added.
                for (int i = hit.transform.childCount-1; i >=0; i--)
                {
                    if (hit.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder == selectOrder)
                    {
                        Destroy(hit.transform.GetChild(i).gameObject);
                        //把当前的model替换掉
                        GameObject objModel = Instantiate(Resources.Load(selectData["Model"]), hit.transform) as GameObject;
                        objModel.transform.localPosition = Vector3.zero;
                        //更新Order
                        objModel.GetComponent<SpriteRenderer>().sortingOrder = selectOrder;
                        isCommon = true;
                        objModel.name = selectData["Id"];
                        // The old piece is still child i this frame, because Destroy is deferred
                        // and the new model was appended at the end. Its name is therefore the
                        // replaced Id.
                        CommandManager.Instance.AddCommand(new CommandReplace(hit.transform, hit.transform.GetChild(i).name, objModel));
                        break;
                    }
                }
                if (!isCommon)
                {
                    GameObject objModel = Instantiate(Resources.Load(selectData["Model"]), hit.transform) as GameObject;
                    objModel.transform.localPosition = Vector3.zero;
                    //更新Order
                    objModel.GetComponent<SpriteRenderer>().sortingOrder = selectOrder;
                    objModel.name = selectData["Id"];
                    CommandManager.Instance.AddCommand(new CommandCreateModel(objModel, hit.transform));
                }
            }
        }
    }
    /// <summary>
    /// 生成模型
    /// </summary>
    /// <param name="data"></param>
    public void BuildModel(Dictionary<string,string> data)
    {
        // Entering Build mode requires a row. DelModel and ClearBuild only switch the mode.
        selectData = data;
        Type = BuildType.Build;
    }
    /// <summary>
    /// 删除模型
    /// </summary>
    public void DelModel()
    {
        Type = BuildType.Delete;
    }
    /// <summary>
    /// 退出编辑器
    /// </summary>
    public void ClearBuild()
    {
        Type = BuildType.None;
    }
    /// <summary>
    /// Picks the top piece in the clicked cell and makes it follow the mouse while the button is
    /// held. On release, it swaps with a piece of the same order in the target cell or moves into
    /// that cell. If no cell is under the mouse, it snaps back to its own cell.
    /// </summary>
    IEnumerator MouseCo()
    {
        Transform moveTf = null;
        if (MouseToRay(Input.mousePosition,out var hit))
        {
            //找出物品最高级的那个
            int order = -999;
            for (int i = 0; i < hit.transform.childCount; i++)
            {
                Transform childTf = hit.transform.GetChild(i);
                int selfOrder = childTf.GetComponent<SpriteRenderer>().sortingOrder;
                if (selfOrder >= order)
                {
                    order = selfOrder;
                    moveTf = childTf;
                }
            }
        }
        while (Input.GetMouseButton(0))
        {
            if (moveTf == null)
            {
                break;
            }
            // Converting to Vector2 drops the camera depth, so the dragged piece stays at z 0.
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            moveTf.position = mousePos;
            //需要在这一帧的最后玩家操作后调用，下一帧开始执行
            yield return null;
        }
        if (moveTf != null)
        {
            // The target cell is found with a fresh raycast at the release position.
            if(MouseToRay(Input.mousePosition, out var endHit))
            {
                //是否需要交换
                int currentOrder = moveTf.GetComponent<SpriteRenderer>().sortingOrder;
                bool isExchange = false;
                for (int i = endHit.transform.childCount - 1; i >= 0; i--)
                {
                    int thisOrder = endHit.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder;
                    Transform thisTf = endHit.transform.GetChild(i);
                    if (thisOrder == currentOrder)
                    {
                        //交换父节点
                        Transform preTf = moveTf.parent;
                        // Swaps parents and recenters both pieces, so the cells trade pieces and
                        // no cell ends up with two pieces of one order.
                        moveTf.SetParent(thisTf.parent);
                        thisTf.SetParent(preTf);
                        //交换局部坐标
                        moveTf.localPosition = Vector3.zero;
                        thisTf.localPosition = Vector3.zero;
                        isExchange = true;
                        // A piece dropped back onto its own cell swaps with itself, which is no edit.
                        if (thisTf != moveTf) CommandManager.Instance.AddCommand(new CommandExChange(moveTf.name, thisTf.name, moveTf.parent, thisTf.parent));
                        break;
                    }
                }
                if (!isExchange)
                {
                    // Created before SetParent, so moveTf.parent is still the cell the piece came
                    // from.
                    CommandManager.Instance.AddCommand(new CommandMove(endHit.transform, moveTf.parent, moveTf.name));
                    moveTf.SetParent(endHit.transform);
                    moveTf.localPosition = Vector2.zero;
                }
            }
            else
            {
                // No cell under the release point, so the piece returns to the center of its old
                // parent.
                moveTf.localPosition = Vector2.zero;
            }
        }
    }

    /// <summary>
    /// 鼠标位置射线检测
    /// </summary>
    /// <param name="mousePos"></param>
    /// <param name="hit"></param>
    /// <returns></returns>
    public bool MouseToRay(Vector2 mousePos,out RaycastHit hit)
    {
        // Uses 3D physics, so only objects with 3D colliders, such as the cells, can be hit. The
        // 2D colliders on pieces are not hit.
        Ray ray = Camera.main.ScreenPointToRay(mousePos);
        if(Physics.Raycast(ray, out hit))
        {
            return true;
        }
        return false;
    }
}
