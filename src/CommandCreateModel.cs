/*
 * Undo for placing a new piece into an empty sortingOrder slot of a cell: it destroys that piece.
 * If the stored reference no longer exists, it finds the piece again by name under the cell. ReDo
 * does nothing.
 */
using UnityEngine;
/// <summary>
/// 直接添加模型步长
/// </summary>
public class CommandCreateModel : CommandBase
{
    /// <summary>
    /// 创建的物体
    /// </summary>
    public GameObject obj;
    /// <summary>
    /// 存储创建物体的坐标
    /// </summary>
    public Transform tf;
    public string objName;
    public CommandCreateModel(GameObject obj,Transform tf)
    {
        this.tf = tf;
        this.obj = obj;
        objName = obj.name;
    }

    public override void ReDo()
    {
       
    }

    public override void UnDo()
    {
        // A destroyed Unity object compares equal to null, so the piece is looked up again by
        // name. Find returns the first child with that name.
        if(obj == null)
        {
            obj = tf.Find(objName).gameObject;
        }
        GameObject.Destroy(obj);
    }
}
