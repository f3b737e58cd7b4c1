using System;
using UnityEngine;

[Serializable]
public class CategoryInfo
{
	public string name;
	public string description;
	public Sprite icon;
	public LevelInfo[] levelInfos;
}

/// <summary>
/// One level of a category: the words the player must find on the letter board.
/// </summary>
[Serializable]
public class LevelInfo
{
	public string[] words;
}
