using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 配置表的数据
/// </summary>
public class GameConfigData
{
    /// <summary>
    /// The parsed rows in file order. getLines and Append share this list directly.
    /// </summary>
    private List<Dictionary<string, string>> m_data = new List<Dictionary<string, string>>();

    /// <summary>
    /// 构造方法 读取所有Key,读取每一行数据
    /// </summary>
    /// <param name="text"></param>
    public GameConfigData(string text,string fileName)
    {
        char[] splitChar = new char[] { '\t' };
        char[] trimChar = new char[] { '\r' };
        string[] lines = text.Split('\n');
        int maxLine = lines.Length;
        // Trimming '\r' lets files with CRLF line endings parse like LF files.
        string[] keys = lines[0].TrimEnd(trimChar).Split(splitChar);
        // Starts at 2, so the second line is never read. For example, header "Id\tOrder" with data
        // line "3\t2" gives {Id: "3", Order: "2"}.
        for (int i = 2; i < maxLine; i++)
        {
            string line = lines[i].TrimEnd(trimChar);
            if (line.Length == 0)
            {
                // A trailing newline leaves an empty last element, so only blank lines before the
                // end are reported.
                if (i != maxLine - 1)
                {
                    Debug.LogError("txt File error:" + fileName + " line:" + i);
                }
                continue;
            }
            string[] values = line.Split(splitChar);
            if (keys.Length != values.Length)
            {
                Debug.LogError("txt File error:" + fileName + " line:" + i);
                // Parsing stops at the first row with the wrong column count. Rows before it are
                // kept and all later rows are dropped.
                return;
            }
            int maxValue = values.Length;
            Dictionary<string, string> _dict = new Dictionary<string, string>();
            for (int j = 0; j < maxValue; j++)
            {
                // A key repeated in the header makes Add throw an ArgumentException.
                _dict.Add(keys[j], values[j]);
            }
            m_data.Add(_dict);
        }
    }
    /// <summary>
    /// 返回多行数据
    /// </summary>
    /// <returns></returns>
    public List<Dictionary<string, string>> getLines()
    {
        // Returns the live list, not a copy, so changes made by callers affect this table.
        return m_data;
    }
    /// <summary>
    /// 拼接数据
    /// </summary>
    /// <param name="cnf"></param>
    public void Append(GameConfigData cnf)
    {
        // Appends the other table's row dictionaries themselves, so both tables then share them.
        this.m_data.AddRange(cnf.getLines());
    }
    /// <summary>
    /// 返回某一行数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Dictionary<string, string> getLine(int index)
    {
        // Returns null past the end, but a negative index still throws from the list indexer.
        if (m_data.Count <= index)
        {
            return null;
        }
        return m_data[index];
    }
    /// <summary>
    /// 查询一行
    /// </summary>
    /// <param name="dict"></param>
    /// <returns></returns>
    public Dictionary<string, string> findOne(Dictionary<string, string> dict)
    {
        int num = m_data.Count;
        for (int i = 0; i < num; i++)
        {
            Dictionary<string, string> data = m_data[i];
            bool bfind = true;
            foreach (KeyValuePair<string, string> kvp in dict)
            {
                // A key missing from the row does not rule it out. An empty query therefore
                // matches the first row, or every row in findAll.
                if (data.ContainsKey(kvp.Key)
                   && data[kvp.Key] != kvp.Value)
                {
                    bfind = false;
                    break;
                }
            }
            if (bfind)
                return data;
        }
        return null;
    }
    /// <summary>
    /// 查询所有
    /// </summary>
    /// <param name="dict"></param>
    /// <returns></returns>
    public List<Dictionary<string, string>> findAll(Dictionary<string, string> dict)
    {
        int num = m_data.Count;
        List<Dictionary<string, string>> rtnData = new List<Dictionary<string, string>>();
        for (int i = 0; i < num; i++)
        {
            Dictionary<string, string> data = m_data[i];
            bool bfind = true;
            foreach (KeyValuePair<string, string> kvp in dict)
            {
                if (data.ContainsKey(kvp.Key)
                   && data[kvp.Key] != kvp.Value)
                {
                    bfind = false;
                    break;
                }
            }
            if (bfind)
            {
                rtnData.Add(data);
            }
        }
        return rtnData;
    }
    /// <summary>
    /// Trims only trailing '\r', so a line ending in CRLF splits like one ending in LF.
    /// </summary>
    public static string[] Split(string str, char[] splitChar)
    {
        char[] trimChar = new char[] { '\r' };
        str = str.TrimEnd(trimChar);
        return str.Split(splitChar);
    }
}
