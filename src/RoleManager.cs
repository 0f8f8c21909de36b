/*
 * Keeps level strings in PlayerPrefs under one key, joined by '=': SaveData appends each new
 * entry, and LoadData splits the stored text back into mapArr, which stays null until LoadData
 * runs.
 */
using System;
using System.Text;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 角色管理类：保存和加载关卡数据、钥匙数量
/// </summary>
public class RoleManager
{
	public static RoleManager Instance = new RoleManager();
    public int KeyCount;
    public List<string> mapArr;

	public string levelMap = "";

	public void Init()
	{
		KeyCount = 0;
	}

	public void SaveData(StringBuilder sb)
	{
		// The first save writes the entry bare, so the stored text has no leading '='.
		if (PlayerPrefs.HasKey("LevelData") == false)
			PlayerPrefs.SetString("LevelData", sb.ToString());
		else
		{
			StringBuilder levelData = new StringBuilder(PlayerPrefs.GetString("LevelData"));
			levelData.Append("=");
			levelData.Append(sb.ToString());
			PlayerPrefs.SetString("LevelData", levelData.ToString());
		}
	}

	public void LoadData()
    {
        mapArr = new List<string>();
        if (PlayerPrefs.HasKey("LevelData") == true)
        {
			//配置解析
			mapArr.AddRange(PlayerPrefs.GetString("LevelData").Split('='));
		}
	}
}
