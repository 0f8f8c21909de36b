/*
 * Undo for a drag swap. tf1 is the cell that received the dragged piece and tf2 the cell that
 * received the other one. UnDo finds each piece by name and swaps their parents back.
 */
using UnityEngine;
/// <summary>
/// 交换步长
/// </summary>
public class CommandExChange : CommandBase
{
    public Transform tf1;
    public Transform tf2;
    public string ModelName1;
    public string ModelName2;
    public CommandExChange(string name1,string name2,Transform tf1,Transform tf2)
    {
        ModelName1 = name1;
        ModelName2 = name2;
        this.tf1 = tf1;
        this.tf2 = tf2;
    }
    public override void ReDo()
    {
       
    }

    public override void UnDo()
    {
        // Finds pieces by name under their current cells. If a cell holds two pieces with the same
        // name, the first one is used.
        GameObject ob1 = tf1.Find(ModelName1).gameObject;
        GameObject ob2 = tf2.Find(ModelName2).gameObject;
        ob1.transform.SetParent(tf2);
        ob2.transform.SetParent(tf1);
        ob1.transform.localPosition = Vector3.zero;
        ob2.transform.localPosition = Vector3.zero;
    }
}
