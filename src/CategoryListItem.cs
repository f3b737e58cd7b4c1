using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One category's entry in the category list.
/// </summary>
public class CategoryListItem : MonoBehaviour
{
	[SerializeField] private Text nameText;
	[SerializeField] private Text descriptionText;
	[SerializeField] private Image iconImage;

	private string categoryName;
	private bool completed;
	private Action<string, bool> onClick;

	public void Initialize(string categoryName, string description, Sprite icon, Action<string, bool> onClick)
	{
		this.categoryName = categoryName;
		this.onClick = onClick;
		nameText.text = categoryName;
		descriptionText.text = description;
		iconImage.sprite = icon;
	}

	/// <summary>
	/// Called by the entry's button.
	/// </summary>
	public void OnClick()
	{
		onClick(categoryName, completed);
	}

	/// <summary>
	/// Shows the progress as "completed / total", and marks the category completed once every level is.
	/// </summary>
	public void UpdateDescriptionText(int numberOfLevels, int totalCompletedLevels)
	{
		descriptionText.text = string.Format("{0} / {1}", totalCompletedLevels, numberOfLevels);
		completed = totalCompletedLevels >= numberOfLevels;
	}
}
