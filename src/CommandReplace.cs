/*
 * Undo for a build that replaced a same-order piece. UnDo destroys the new piece, finding it by
 * name if its reference is gone, and then rebuilds the replaced piece from the build table using
 * its Id.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 替换物品步长
/// </summary>
public class CommandReplace : CommandBase
{
    /// <summary>
    /// 创建的物体
    /// </summary>
    public Transform tf;
    /// <summary>
    /// 替换物体名字
    /// </summary>
    public string DelModelId;
    //新创建的物体对象
    public GameObject newObj;
    public string newObjId;
    public CommandReplace(Transform tf, string delId, GameObject obj)
    {
        this.tf = tf;
        DelModelId = delId;
        newObj = obj;
        newObjId = newObj.name;
    }
    public override void ReDo()
    {
        
    }

    public override void UnDo()
    {
        //销毁obj 再生成删掉的物品
        if (newObj == null)
        {
            // A destroyed reference compares equal to null, so the piece is looked up by name
            // under the cell instead.
            newObj = tf.Find(newObjId).gameObject;
        }
        GameObject.Destroy(newObj);
        //重新生成这个物体
        Dictionary<string, string> data =  GameConfig.Instance.getbuildItemById(DelModelId);
        GameObject objModel = GameObject.Instantiate(Resources.Load(data["Model"]), tf) as GameObject;
        objModel.transform.localPosition = Vector3.zero;
        //更新Order
        objModel.GetComponent<SpriteRenderer>().sortingOrder = int.Parse(data["Order"]);
        objModel.name = data["Id"];
    }
}
