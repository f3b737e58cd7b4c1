using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the categories and the player's progress, and starts each level on the letter board.
/// </summary>
public class GameManager : SingletonComponent<GameManager>
{
	[SerializeField] private ScreenUIManager screenUIManager;
	[SerializeField] private LetterBoard letterBoard;
	[SerializeField] private CategoryInfo[] categoryInfos;
	[SerializeField] private int numberOfHints;

	private Dictionary<string, int> completedLevels = new Dictionary<string, int>();
	private CategoryInfo activeCategory;

	private void Start()
	{
		screenUIManager.Initialize(categoryInfos, false);
		screenUIManager.UpdateHintText(numberOfHints);
	}

	/// <summary>
	/// Starts the category's first level not yet completed. Returns false when every level is.
	/// </summary>
	public bool StartLevel(string categoryName)
	{
		CategoryInfo category = Array.Find(categoryInfos, info => info.name == categoryName);
		int completed = GetCompletedLevels(categoryName);
		if (completed >= category.levelInfos.Length)
		{
			return false;
		}

		activeCategory = category;
		letterBoard.Setup(category.levelInfos[completed].words);
		screenUIManager.UpdateGameUI(category.name, completed + 1, category.icon);
		return true;
	}

	/// <summary>
	/// Called by the letter board when the last word of the level is found.
	/// </summary>
	public void OnBoardCompleted()
	{
		int completed = GetCompletedLevels(activeCategory.name) + 1;
		completedLevels[activeCategory.name] = completed;
		screenUIManager.BoardCompleted(activeCategory.name, completed, activeCategory.icon, activeCategory.levelInfos.Length, completed);
	}

	private int GetCompletedLevels(string categoryName)
	{
		int completed;
		completedLevels.TryGetValue(categoryName, out completed);
		return completed;
	}
}
