using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The board of one level: a tile for each letter of the level's words, in random order. The player
/// touches tiles in turn and lets go; a selection that spells a word not yet found hides its tiles.
/// </summary>
public class LetterBoard : MonoBehaviour
{
	public event Action<string> OnSelectedWordChanged;

	[SerializeField] private Text letterTilePrefab;

	private List<Text> tiles = new List<Text>();
	private List<Text> selectedTiles = new List<Text>();
	private List<string> wordsLeft = new List<string>();
	private System.Random random = new System.Random();

	/// <summary>
	/// Replaces the tiles with new ones for the given words. Tile i is named "Tile i".
	/// </summary>
	public void Setup(string[] words)
	{
		for (int i = 0; i < tiles.Count; i++)
		{
			Destroy(tiles[i].gameObject);
		}
		tiles.Clear();
		selectedTiles.Clear();
		wordsLeft = new List<string>(words);

		var letters = new List<char>(string.Concat(words));
		for (int i = 0; letters.Count > 0; i++)
		{
			int letter = random.Next(letters.Count);
			var tile = Instantiate(letterTilePrefab);
			tile.gameObject.name = "Tile " + i;
			tile.transform.SetParent(transform, false);
			tile.text = letters[letter].ToString();
			letters.RemoveAt(letter);
			tiles.Add(tile);
		}
	}

	/// <summary>
	/// Called by the board's pointer events for the tile at the given position. A tile already
	/// selected or already used is ignored.
	/// </summary>
	public void OnTileTouched(int position)
	{
		Text tile = tiles[position];
		if (selectedTiles.Contains(tile) || !tile.gameObject.activeSelf)
		{
			return;
		}
		selectedTiles.Add(tile);
		RaiseSelectedWordChanged(SelectedWord());
	}

	/// <summary>
	/// Called when the pointer lets go: clears the selection, and if it spelled a word of the level
	/// not yet found, hides its tiles. When the last word is found, the board is complete.
	/// </summary>
	public void OnPointerReleased()
	{
		string word = SelectedWord();
		var selected = new List<Text>(selectedTiles);
		selectedTiles.Clear();
		RaiseSelectedWordChanged(string.Empty);

		if (!wordsLeft.Remove(word))
		{
			return;
		}
		for (int i = 0; i < selected.Count; i++)
		{
			selected[i].gameObject.SetActive(false);
		}
		if (wordsLeft.Count == 0)
		{
			SingletonComponent<GameManager>.Instance.OnBoardCompleted();
		}
	}

	private string SelectedWord()
	{
		return string.Concat(selectedTiles.ConvertAll(tile => tile.text));
	}

	private void RaiseSelectedWordChanged(string selectedWord)
	{
		if (OnSelectedWordChanged != null)
		{
			OnSelectedWordChanged(selectedWord);
		}
	}
}
