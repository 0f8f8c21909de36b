/*
 * Undo for a deletion. It stores the deleted piece's config Id and its cell, and UnDo instantiates
 * a new piece from the build table's Model, Order and Id.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommandDeleteModel : CommandBase
{
    /// <summary>
    /// 删除的物体
    /// </summary>
    private Transform delTf;
    /// <summary>
    /// 传入的物体配置表ID
    /// </summary>
    private string id;
    public CommandDeleteModel(string id,Transform tf)
    {
        this.id = id;
        delTf = tf;
    }
    public override void ReDo()
    {
    }

    public override void UnDo()
    {
        //重新生成这个物体
        Dictionary<string, string> data = GameConfig.Instance.getbuildItemById(id);
        // The rebuilt piece is appended as the cell's last child and is centered in it.
        GameObject objModel = GameObject.Instantiate(Resources.Load(data["Model"]), delTf) as GameObject;
        objModel.transform.localPosition = Vector3.zero;
        //更新Order
        objModel.GetComponent<SpriteRenderer>().sortingOrder = int.Parse(data["Order"]);
        objModel.name = data["Id"];
    }
}
