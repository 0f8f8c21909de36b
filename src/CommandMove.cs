/*
 * Undo for dragging a piece into a cell with no same-order piece. It stores the target cell, the
 * previous cell and the piece's name, and UnDo moves that piece back and recenters it.
 */
using UnityEngine;
/// <summary>
/// 拖动步长
/// </summary>
public class CommandMove : CommandBase
{
    /// <summary>
    /// 存储被移动的物体位置
    /// </summary>
    public Transform curTf;
    /// <summary>
    /// 存储之前父节点的位置
    /// </summary>
    public Transform preTf;
    /// <summary>
    /// 存储移动物体的名字
    /// </summary>
    public string modelName;
    public CommandMove(Transform cur,Transform pre,string name)
    {
        curTf = cur;
        preTf = pre;
        modelName = name;
    }
    public override void ReDo()
    {
        
    }

    public override void UnDo()
    {
        // The first child with the stored name is the one moved back.
        GameObject go = curTf.Find(modelName).gameObject;
        go.transform.SetParent(preTf);
        go.transform.localPosition = Vector2.zero;
    }
}
