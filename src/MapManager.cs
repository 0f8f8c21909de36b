/*
 * Owns the grid of RowCount by ColCount cells, 11 by 6 unless changed in the inspector. For
 * editing, CreateBuildMap fills it with empty cell prefabs in row-major order, and BuildManager
 * depends on that order. For play, CreateMap reads the text written by BuildManager.Save,
 * instantiates each piece with a 2D collider and the component for its config Type, and records
 * only Wall and Floor pieces in mapArr. IsOverMap and ExChange work on that array. DestroyBuildMap
 * removes everything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapManager : MonoBehaviour
{
    public static MapManager Instance;
    /// <summary>
    /// Holds only Wall and Floor pieces. If a cell lists both, the later one overwrites the
    /// earlier. Every other cell stays null.
    /// </summary>
    public BlockBase[,] mapArr;
    /// <summary>
    /// 行
    /// </summary>
    public int RowCount = 11;
    /// <summary>
    /// 列
    /// </summary>
    public int ColCount = 6;
    private void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// 创建建造场景
    /// </summary>
    public void CreateBuildMap()
    {
        for (int i = 0; i < RowCount; i++)
        {
            for (int j = 0; j < ColCount; j++)
            {
                //取出预制体
                GameObject obj = Instantiate(Resources.Load("block"), transform) as GameObject;
                //放到对应位置
                obj.transform.position = new Vector3(j * (0.64f), -i * (0.64f), 0);
            }
        }

    }
    /// <summary>
    /// 根据字符串生成地图
    /// </summary>
    /// <param name="str"></param>
    public void CreateMap(string str)
    {
        // Sized from RowCount and ColCount, so a Wall or Floor in a row or column past those
        // counts indexes out of range.
        mapArr = new BlockBase[RowCount, ColCount];
        string[] rows = str.Split('\n');
        for (int i = 0; i < rows.Length; i++)
        {
            // Trim removes the space Save adds after each cell and any '\r'. "Null" marks an empty
            // cell.
            string[] cols = rows[i].Trim().Split(' ');
            for (int j = 0; j < cols.Length; j++)
            {
                string cell = cols[j];
                if (cell == "Null")
                {
                    continue;
                }
                else
                {
                    string[] modelIds = cell.Split('-');
                    for (int k = 0; k < modelIds.Length; k++)
                    {
                        // Each Id separated by '-' is looked up in the build table. An unknown Id
                        // gives a null row, and reading Model from it throws.
                        Dictionary<string, string> dict = GameConfig.Instance.getbuildItemById(modelIds[k]);
                        GameObject model = Instantiate(Resources.Load(dict["Model"]), transform) as GameObject;
                        model.transform.position = new Vector3(j * (0.64f), -i * (0.64f), 0);
                        // The 2D collider lets Physics2D.OverlapPoint in CheckAround detect this
                        // piece.
                        model.AddComponent<BoxCollider2D>();
                        model.GetComponent<SpriteRenderer>().sortingOrder = int.Parse(dict["Order"]);
                        string type = dict["Type"];
                        BlockBase baseClass = null;
                        // Type chooses the behaviour component. Unknown types get a plain
                        // BlockBase, which never moves.
                        switch (type)
                        {
                            case "Player":
                                baseClass = model.AddComponent<PlayerController>();
                                break;
                            case "Wall":
                                baseClass = model.AddComponent<Wall>();
                                mapArr[i, j] = baseClass;
                                break;
                            case "Floor":
                                baseClass = model.AddComponent<Floor>();
                                mapArr[i, j] = baseClass;
                                break;
                            case "Bucket":
                                baseClass = model.AddComponent<Bucket>();
                                break;
                            case "Door":
                                baseClass = model.AddComponent<Door>();
                                break;
                            default:
                                baseClass = model.AddComponent<BlockBase>();
                                break;
                        }
                        baseClass.RowIndex = i;
                        baseClass.ColIndex = j;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 清空建造地图
    /// </summary>
    public void DestroyBuildMap()
    {
        while (transform.childCount > 0)
        {
            // DestroyImmediate lowers childCount at once. Deferred Destroy would leave the count
            // unchanged, and this loop would never end.
            DestroyImmediate(transform.GetChild(0).gameObject);
        }
        mapArr = null;
    }
    /// <summary>
    /// 判断是否越界
    /// </summary>
    /// <param name="row"></param>
    /// <param name="col"></param>
    /// <returns></returns>
    public bool IsOverMap(int row, int col)
    {
        // Returns true for a cell outside the grid and for a cell with no Wall or Floor, so movers
        // treat both cases as blocked.
        if (row < 0 || col < 0 || row > RowCount - 1 || col > ColCount - 1)
        {
            return true;
        }
        if (mapArr[row, col] == null)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 交换
    /// </summary>
    /// <param name="b1"></param>
    /// <param name="b2"></param>
    public void ExChange(BlockBase b1, BlockBase b2)
    {
        // Both slots are written before the indexes are swapped, because each slot is found from
        // its block's old indexes. Transforms are not moved here.
        mapArr[b1.RowIndex, b1.ColIndex] = b2;
        mapArr[b2.RowIndex, b2.ColIndex] = b1;
        int temp = b1.RowIndex;
        b1.RowIndex = b2.RowIndex;
        b2.RowIndex = temp;
        temp = b1.ColIndex; 
        b1.ColIndex = b2.ColIndex;
        b2.ColIndex = temp;
    }
}
