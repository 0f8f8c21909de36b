/*
 * A lazily created holder for two tab-separated tables loaded from Resources "Data/selectItem" and
 * "Data/buildItem". Init must run before any lookup, and GameLoop calls it in Awake.
 * getSelectItemByLines returns every select-table row, and getbuildItemById returns the first
 * build-table row whose Id matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameConfig
{
    /// <summary>
    /// Reused while loading both tables, so after Init it holds the build table's asset.
    /// </summary>
    TextAsset textAsset;
    private static GameConfig _instance;
    public static GameConfig Instance
    {
        get 
        {   
            if (_instance == null)
            {
                _instance = new GameConfig();
            }
            return _instance; 
        }
    }
  
    GameConfigData selectItemConfigData;
    GameConfigData buildItemConfigData;
    public void Init()
    {
        textAsset = Resources.Load<TextAsset>("Data/selectItem");
        // The file name is only used in parse error messages.
        selectItemConfigData = new GameConfigData(textAsset.text,"selectItem.txt");
        textAsset = Resources.Load<TextAsset>("Data/buildItem");
        buildItemConfigData = new GameConfigData(textAsset.text, "buildItem.txt");
    }
    /// <summary>
    /// 得到选择表
    /// </summary>
    /// <returns></returns>
    public List<Dictionary<string, string>> getSelectItemByLines()
    {
        return selectItemConfigData.getLines();
    }
    /// <summary>
    /// 通过id获取建造表数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Dictionary<string,string> getbuildItemById(string id)
    {
        // findOne treats a row without an Id column as a match. An Id that matches no row returns
        // null, so indexing the result throws.
        Dictionary<string, string> dict = new Dictionary<string, string>() { { "Id", id } };
        return buildItemConfigData.findOne(dict);
    }
}
