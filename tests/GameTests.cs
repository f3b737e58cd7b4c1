/*
 * xUnit tests that drive the scene as Program does and check the results through object state and
 * the captured console output. xUnit makes a new instance for each test, so the constructor
 * redirects Console, builds a new scene and runs one frame so that Start has run. TilesOf finds
 * tiles by their letters, because Setup shuffles them. CompleteLevel touches every word of a level
 * in turn. Count checks the lines printed by the ad and error code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The frame loop is static: one test at a time, each with its own scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	private readonly Scene scene;
	/// <summary>
	/// Every text, sprite and active-state change is printed, so this holds the whole session's
	/// trace.
	/// </summary>
	private readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		Console.SetOut(output);
		scene = Scene.Build();
		// One frame runs Awake and Start, which fill the category list and hint text that the
		// tests read.
		Loop.Run(1f / 60f);
	}

	private string Text(string name)
	{
		// Gives the value as last set, or null if it was never set.
		return scene.Get<Text>(name).text;
	}

	private bool Active(string name)
	{
		// Works for every object made by Scene.Make, since Get<Transform> matches a RectTransform
		// too.
		return scene.Get<Transform>(name).gameObject.activeSelf;
	}

	/// <summary>
	/// The positions of active tiles that spell the word.
	/// </summary>
	private int[] TilesOf(string word)
	{
		List<Transform> tiles = scene.letterBoard.transform.children;
		var positions = new List<int>();
		foreach (char letter in word)
		{
			// For each letter, takes the first active tile showing it whose position is not
			// already taken, so repeated letters get distinct tiles; a missing letter gives -1.
			positions.Add(tiles.FindIndex(tile => tile.gameObject.activeSelf && !positions.Contains(tiles.IndexOf(tile)) && tile.gameObject.GetComponent<Text>().text == letter.ToString()));
		}
		return positions.ToArray();
	}

	private void CompleteLevel(string categoryName, int level)
	{
		// The level is 1-based. Each word's release hides its tiles, so touching the last word
		// completes the board.
		foreach (string word in Array.Find(scene.categoryInfos, info => info.name == categoryName).levelInfos[level - 1].words)
		{
			scene.Touch(TilesOf(word));
		}
	}

	private int Count(string line)
	{
		// Split gives one more piece than there are matches: two "ad: loaded" lines split the
		// output into 3 pieces.
		return output.ToString().Split(line).Length - 1;
	}

	[Fact]
	public void StartShowsTheCategoryListAndRequestsAnAd()
	{
		List<Transform> items = scene.Get<Transform>("categoryListContainer").children;
		Assert.Equal(2, items.Count);
		Assert.Equal("歌詞", items[1].children[0].gameObject.GetComponent<Text>().text);
		Assert.Equal("猜猜歌詞", items[1].children[1].gameObject.GetComponent<Text>().text);
		Assert.Same(scene.categoryInfos[1].icon, items[1].children[2].gameObject.GetComponent<Image>().sprite);
		Assert.True(Active(ScreenUIManager.CategoryListScreenId));
		Assert.False(Active(ScreenUIManager.BoardScreenId));
		Assert.False(Active("LetterBoard"));
		Assert.Equal("HINT! (3)", Text("hintButtonText"));
		Assert.Equal(string.Empty, Text("selectedWordText"));
		// One load line is expected after the first frame.
		Assert.Equal(1, Count("ad: loaded"));
	}

	[Fact]
	public void TappingACategoryStartsItsLevelAndSlidesTheBoardIn()
	{
		scene.Tap("歌詞");
		Assert.Equal("歌詞", Text("topBarCategoryText"));
		Assert.Equal("1: 明明就\n(周杰倫)", Text("topBarLevelText"));
		Assert.Same(scene.categoryInfos[1].icon, scene.Get<Image>("topBarIconImage").sprite);
		// 2 + 2 letters give 4 tiles.
		Assert.Equal(4, scene.letterBoard.transform.children.Count);

		// 60 frames; the slide is expected to end within them, with the screen and the board both
		// at x 0.
		Loop.Run(1f);
		Assert.Equal(0f, scene.Get<RectTransform>(ScreenUIManager.BoardScreenId).anchoredPosition.x);
		Assert.Equal(0f, scene.letterBoard.transform.position.x);
		Assert.False(Active(ScreenUIManager.CategoryListScreenId));
	}

	[Fact]
	public void TouchingLettersShowsTheSelectedWordUpperCased()
	{
		scene.Tap("歌名");
		foreach (int position in TilesOf("love"))
		{
			scene.letterBoard.OnTileTouched(position);
		}
		Assert.Equal("LOVE", Text("selectedWordText"));

		scene.letterBoard.OnPointerReleased();
		Assert.Equal(string.Empty, Text("selectedWordText"));
		// Of the 6 tiles, the 4 of "love" are now hidden.
		Assert.Equal(2, scene.letterBoard.transform.children.FindAll(tile => tile.gameObject.activeSelf).Count);
	}

	[Fact]
	public void ATouchThatSpellsNoWordOfTheLevelHidesNothing()
	{
		scene.Tap("歌名");
		int[] star = TilesOf("星光");
		int[] love = TilesOf("love");
		scene.letterBoard.OnTileTouched(star[0]);
		// A second touch of the same tile is ignored, so the selection stays one letter.
		scene.letterBoard.OnTileTouched(star[0]);
		Assert.Equal("星", Text("selectedWordText"));

		// These two letters spell no word, so the release hides nothing and shows no banner.
		scene.Touch(star[0], love[0]);
		Assert.Equal(6, scene.letterBoard.transform.children.FindAll(tile => tile.gameObject.activeSelf).Count);
		Assert.False(Active("transitionLevelScreen"));
	}

	[Fact]
	public void FindingEveryWordShowsTheBannerAndStartsTheNextLevelUntilTheLast()
	{
		scene.Tap("歌詞");
		// Waits for the slide-in to finish before the level ends.
		Loop.Run(1f);
		CompleteLevel("歌詞", 1);
		Assert.True(Active("transitionLevelScreen"));
		Assert.Equal("歌詞", Text("completedCategoryText"));
		Assert.Equal("第 1 關", Text("completedLevelText"));
		Assert.Same(scene.categoryInfos[1].icon, scene.Get<Image>("completedIconImage").sprite);
		// The entry's second child is its description, now showing progress as completed / total.
		Assert.Equal("1 / 2", scene.Get<Transform>("categoryListContainer").children[1].children[1].gameObject.GetComponent<Text>().text);

		// 2.5 s is 150 frames, which the assertions expect to be enough for the banner to pass and
		// the next level to start.
		Loop.Run(2.5f);
		Assert.Equal("2: 算什麼男人\n(周杰倫)", Text("topBarLevelText"));
		Assert.Equal(1080f, scene.Get<RectTransform>("transitionLevelScreen").anchoredPosition.x);
		Assert.True(Active(ScreenUIManager.BoardScreenId));

		CompleteLevel("歌詞", 2);
		Loop.Run(2.5f);
		Assert.False(Active(ScreenUIManager.BoardScreenId));
		Assert.True(Active(ScreenUIManager.CategoryListScreenId));
		Assert.Equal(0f, scene.Get<RectTransform>(ScreenUIManager.CategoryListScreenId).anchoredPosition.x);

		// A completed category's entry ignores taps.
		scene.Tap("歌詞");
		Loop.Run(1f);
		Assert.False(Active(ScreenUIManager.BoardScreenId));
	}

	[Fact]
	public void AnAdIsShownASecondAfterAnEvenLevelAndRequestedOnceUsedUp()
	{
		scene.Tap("歌名");
		CompleteLevel("歌名", 1);
		Loop.Run(2.5f);
		CompleteLevel("歌名", 2);
		// 0.9 s is 54 frames and 1.1 s is 66, so the ad is expected about 60 frames after the
		// second level ends.
		Loop.Run(0.9f);
		Assert.Equal(0, Count("ad: shown"));
		Loop.Run(0.2f);
		Assert.Equal(1, Count("ad: shown"));

		Loop.Run(1.5f);
		CompleteLevel("歌名", 3);
		// The shown ad was used up, so a second load line is expected; level 3 is odd, so no
		// second show follows.
		Assert.Equal(2, Count("ad: loaded"));
		Loop.Run(2f);
		Assert.Equal(1, Count("ad: shown"));
	}

	[Fact]
	public void TheBackButtonSlidesTheListBackIn()
	{
		scene.Tap("歌名");
		Loop.Run(1f);
		scene.screenUIManager.OnGameScreenBackButtonClicked();
		Assert.True(Active(ScreenUIManager.CategoryListScreenId));
		Assert.False(scene.screenUIManager.Transition(ScreenUIManager.CategoryListScreenId, ScreenUIManager.BoardScreenId, false));

		Loop.Run(1f);
		Assert.False(Active(ScreenUIManager.BoardScreenId));
		Assert.False(Active("LetterBoard"));
		Assert.Equal(0f, scene.Get<RectTransform>(ScreenUIManager.CategoryListScreenId).anchoredPosition.x);
		// The board screen ends one rect width, 1080, to the right.
		Assert.Equal(1080f, scene.Get<RectTransform>(ScreenUIManager.BoardScreenId).anchoredPosition.x);

		// An unknown id is reported through Debug.LogError, which prints "error: " before the
		// message.
		Assert.False(scene.screenUIManager.Transition(ScreenUIManager.BoardScreenId, "settings", true));
		Assert.Equal(1, Count("error: One of the screen ids doesnt exist"));
	}

	[Fact]
	public void LevelTitlesFallBackPastTheTableAndOtherCategoriesKeepTheirs()
	{
		ScreenUIManager ui = scene.screenUIManager;
		// The expected level text takes a different form past 40 for the first category and past
		// 60 for the second.
		ui.UpdateGameUI("歌名", 40, null);
		Assert.Equal("40: 徐若瑄", Text("topBarLevelText"));
		ui.UpdateGameUI("歌名", 41, null);
		Assert.Equal("第 41 關", Text("topBarLevelText"));
		ui.UpdateGameUI("歌詞", 60, null);
		Assert.Equal("60: 莫斯科沒有眼淚\n(Twins)", Text("topBarLevelText"));
		ui.UpdateGameUI("歌詞", 61, null);
		Assert.Equal("第 61 關", Text("topBarLevelText"));

		// An unknown category changes the category text but leaves the level text as it was.
		ui.UpdateGameUI("電影", 1, null);
		Assert.Equal("電影", Text("topBarCategoryText"));
		Assert.Equal("第 61 關", Text("topBarLevelText"));
	}
}
