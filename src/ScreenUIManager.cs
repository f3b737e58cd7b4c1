/*
 * Drives the game's UI screens: it builds the category list, fills the top bar and the completion
 * panel, slides screens in and out, and shows interstitial ads between levels. Awake hooks the
 * board's word-change event, then Initialize creates one list item per category and shows either
 * the board or the list. Clicking an unfinished category asks GameManager to start a level and
 * slides from the list to the board. Completing a board slides a completion panel over the board,
 * then after a delay either starts the next level or falls back to the list. Screen-to-screen
 * slides go through Transition, which shares the transitioning flag with OnTweenOutFinished to
 * refuse a new slide while one is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using GoogleMobileAds.Api;

/// <summary>
/// Lives on a scene object whose serialized fields are wired in the inspector; the screens list
/// needs entries whose ids match BoardScreenId and CategoryListScreenId.
/// </summary>
public class ScreenUIManager : MonoBehaviour
{
	/// <summary>
	/// Ids that GetScreen looks up in the screens list; they must equal the id strings set on the
	/// serialized Screen entries exactly.
	/// </summary>
	public const string BoardScreenId = "board";
	public const string CategoryListScreenId = "category_list";

	/// <summary>
	/// Raises OnSelectedWordChanged, which Awake hooks so selectedWordText tracks the board's
	/// current selection.
	/// </summary>
	[SerializeField] private LetterBoard letterBoard;

	[SerializeField] private RectTransform categoryListContainer;
	/// <summary>
	/// Cloned once per category by Initialize and parented under categoryListContainer.
	/// </summary>
	[SerializeField] private CategoryListItem categoryListItemPrefab;

	/// <summary>
	/// Top bar fields, filled by UpdateGameUI whenever a level is shown.
	/// </summary>
	[SerializeField] private Text topBarCategoryText;
	[SerializeField] private Text topBarLevelText;
	[SerializeField] private Image topBarIconImage;

	[SerializeField] private Text selectedWordText;
	[SerializeField] private Text hintButtonText;

	/// <summary>
	/// Completion panel that BoardCompleted slides in from its right edge and CloseNextLevelScreen
	/// slides back out.
	/// </summary>
	[SerializeField] private RectTransform transitionLevelScreen;
	[SerializeField] private Text completedCategoryText;
	[SerializeField] private Text completedLevelText;
	[SerializeField] private Image completedIconImage;

	[SerializeField] private Text plueOneHintText;

	/// <summary>
	/// Passed as the duration argument of every Transition tween, for UI rects and world objects
	/// alike, so all parts of a slide finish together.
	/// </summary>
	[SerializeField] private int screenTransitionSpeed;
	/// <summary>
	/// Screens searched by id; each pairs a UI RectTransform with scene objects that slide and
	/// toggle along with it.
	/// </summary>
	[SerializeField] private List<Screen> screens;


	/// <summary>
	/// Set by Transition and cleared by OnTweenOutFinished; while it is true, Transition returns
	/// false without moving anything.
	/// </summary>
	private bool transitioning;
	/// <summary>
	/// Maps a category name to its list item; filled by Initialize and read by
	/// UpdateDescriptionText.
	/// </summary>
	private Dictionary<string, CategoryListItem> categoryListItems;

	/// <summary>
	/// Current ad object; RequestInterstitial replaces it with a new instance each time it runs.
	/// </summary>
	private InterstitialAd interstitial; 

	/// <summary>
	/// Subscribes before any level can start, so the selected word shows as soon as the board
	/// changes it; the text starts out empty.
	/// </summary>
	private void Awake()
	{
		letterBoard.OnSelectedWordChanged += OnSelectedWordChanged;
		selectedWordText.text = string.Empty;
	}

	/// <summary>
	/// Builds one list item per category in array order, then shows exactly one of the two screens.
	/// With startOnBoardScreen true, the board screen and its world objects are active and the list
	/// is hidden; false does the reverse. Dictionary.Add throws if two categories share a name, and
	/// both screen ids must exist in screens or SetScreenVisibility receives null.
	/// </summary>
	public void Initialize(CategoryInfo[] categoryInfos, bool startOnBoardScreen)
	{
		categoryListItems = new Dictionary<string, CategoryListItem>();
		for (int i = 0; i < categoryInfos.Length; i++) 
		{
			var item = Instantiate(categoryListItemPrefab);
			item.Initialize(categoryInfos[i].name, categoryInfos[i].description, categoryInfos[i].icon, OnCategoryItemClicked);
			// Passing false keeps the prefab's local layout values relative to the container
			// instead of preserving its world position.
			item.transform.SetParent(categoryListContainer, false);
			categoryListItems.Add(categoryInfos[i].name, item);
		}

		SetScreenVisibility(GetScreen(BoardScreenId), startOnBoardScreen);
		SetScreenVisibility(GetScreen(CategoryListScreenId), !startOnBoardScreen);

		// Starts loading the first ad so that one may be ready by the time a board is completed.
		RequestInterstitial();
	}

	/// <summary>
	/// Builds a fresh InterstitialAd for the fixed unit id and starts an asynchronous load with a
	/// default request; IsLoaded stays false until that load finishes.
	/// </summary>
	private void RequestInterstitial()
    { 
        string adUnitId = "ca-app-pub-0000000000000000/0000000000"; 
 
        interstitial = new InterstitialAd(adUnitId); 
 
        AdRequest request = new AdRequest.Builder().Build(); 
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// Coroutine that waits the given number of scaled-time seconds before showing the current ad;
    /// BoardCompleted starts it with one second, so the ad appears while the completion panel is on
    /// screen.
    /// </summary>
    IEnumerator ExecuteAfterTime(float time)
    {
        yield return new WaitForSeconds(time);

        // Code to execute after the delay
        interstitial.Show();
    }

	/// <summary>
	/// Runs when a level is finished. It refreshes the category's progress text, fills in the
	/// completion panel and slides it in, and decides about an ad. The panel is placed one width to
	/// the right, activated, then tweened to x 0; for example, a 1080-wide panel moves from 1080 to
	/// 0. When that tween ends, CloseNextLevelScreen takes over.
	/// </summary>
	public void BoardCompleted(string category, int levelNumber, Sprite icon, int numberOfLevels, int totalCompletedLevels)
	{
		// Update the description text in the list
		UpdateDescriptionText(category, numberOfLevels, totalCompletedLevels);

		completedCategoryText.text = category;
		completedLevelText.text = string.Format("第 {0} 關", levelNumber);
		completedIconImage.sprite = icon;
		// The start position is set before activation so the panel becomes visible already off to
		// the right, not at its last resting x.
		transitionLevelScreen.anchoredPosition = new Vector2(transitionLevelScreen.rect.width, transitionLevelScreen.anchoredPosition.y);
		transitionLevelScreen.gameObject.SetActive(true);

		var tween = Tween.PositionX(transitionLevelScreen, Tween.TweenStyle.EaseOut, transitionLevelScreen.rect.width, 0, 500f);
		tween.SetUseRectTransform(true);
		tween.SetFinishCallback((obj, objs) => 
		{
			StartCoroutine(CloseNextLevelScreen(category));
		});

		// A loaded ad is shown only on even level numbers, so level 4 triggers it after a
		// one-second wait while level 3 does not. When no ad is loaded, a new one is requested
		// instead, whatever the level number.
		if(interstitial.IsLoaded())
		{
			if(levelNumber % 2 == 0)
			{
				StartCoroutine(ExecuteAfterTime(1));
			}
			
		}
		else
		{
			RequestInterstitial();
		}

	}

	/// <summary>
	/// Forwards the progress counts to the category's list item; the dictionary indexer throws
	/// KeyNotFoundException for a name that Initialize never added.
	/// </summary>
	public void UpdateDescriptionText(string category, int numberOfLevels, int totalCompletedLevels)
	{
		categoryListItems[category].UpdateDescriptionText(numberOfLevels, totalCompletedLevels);
	}

	/// <summary>
	/// Sets the top bar category text and icon, then picks a level label. Two categories are
	/// matched by exact string, and each has a fixed table of per-level labels in the form number,
	/// colon, title. Levels outside a table fall to the generic 第 N 關 label; for example, level 41
	/// of the first category gets it. For any other category the level text is left as it was.
	/// </summary>
	public void UpdateGameUI(string category, int levelNumber, Sprite icon) 
	{
		topBarCategoryText.text = category;
		topBarIconImage.sprite = icon;

		if(category == "歌名")
		{
			switch(levelNumber)
			{
				case 1:
					topBarLevelText.text = string.Format("{0}: 周杰倫", levelNumber);
					break;
				case 2:
					topBarLevelText.text = string.Format("{0}: GEM鄧紫棋", levelNumber);
					break;
				case 3:
					topBarLevelText.text = string.Format("{0}: 林俊傑", levelNumber);
					break;
				case 4:
					topBarLevelText.text = string.Format("{0}: 王力宏", levelNumber);
					break;
				case 5:
					topBarLevelText.text = string.Format("{0}: 范瑋琪", levelNumber);
					break;
				case 6:
					topBarLevelText.text = string.Format("{0}: 田馥甄", levelNumber);
					break;
				case 7:
					topBarLevelText.text = string.Format("{0}: A-Lin", levelNumber);
					break;
				case 8:
					topBarLevelText.text = string.Format("{0}: 丁噹Della", levelNumber);
					break;
				case 9:
					topBarLevelText.text = string.Format("{0}: 五月天", levelNumber);
					break;
				case 10:
					topBarLevelText.text = string.Format("{0}: 張惠妹", levelNumber);
					break;
				case 11:
					topBarLevelText.text = string.Format("{0}: Eric周興哲", levelNumber);
					break;
				case 12:
					topBarLevelText.text = string.Format("{0}: 劉德華", levelNumber);
					break;
				case 13:
					topBarLevelText.text = string.Format("{0}: 郭富城", levelNumber);
					break;
				case 14:
					topBarLevelText.text = string.Format("{0}: 陳勢安", levelNumber);
					break;
				case 15:
					topBarLevelText.text = string.Format("{0}: 兄弟本色", levelNumber);
					break;
				case 16:
					topBarLevelText.text = string.Format("{0}: 謝和弦R-chord", levelNumber);
					break;
				case 17:
					topBarLevelText.text = string.Format("{0}: S.H.E", levelNumber);
					break;
				case 18:
					topBarLevelText.text = string.Format("{0}: 楊丞琳", levelNumber);
					break;
				case 19:
					topBarLevelText.text = string.Format("{0}: 蔡依林", levelNumber);
					break;
				case 20:
					topBarLevelText.text = string.Format("{0}: 孫燕姿", levelNumber);
					break;
				case 21:
					topBarLevelText.text = string.Format("{0}: 吳克群", levelNumber);
					break;
				case 22:
					topBarLevelText.text = string.Format("{0}: 郭靜", levelNumber);
					break;
				case 23:
					topBarLevelText.text = string.Format("{0}: 徐佳瑩", levelNumber);
					break;
				case 24:
					topBarLevelText.text = string.Format("{0}: 李玟", levelNumber);
					break;
				case 25:
					topBarLevelText.text = string.Format("{0}: 光良", levelNumber);
					break;
				case 26:
					topBarLevelText.text = string.Format("{0}: 郭采潔", levelNumber);
					break;
				case 27:
					topBarLevelText.text = string.Format("{0}: BY2", levelNumber);
					break;
				case 28:
					topBarLevelText.text = string.Format("{0}: 動力火車", levelNumber);
					break;
				case 29:
					topBarLevelText.text = string.Format("{0}: 黃小琥", levelNumber);
					break;
				case 30:
					topBarLevelText.text = string.Format("{0}: Twins", levelNumber);
					break;
				case 31:
					topBarLevelText.text = string.Format("{0}: F.I.R", levelNumber);
					break;
				case 32:
					topBarLevelText.text = string.Format("{0}: 張智成", levelNumber);
					break;
				case 33:
					topBarLevelText.text = string.Format("{0}: 莫文蔚", levelNumber);
					break;
				case 34:
					topBarLevelText.text = string.Format("{0}: 張韶涵", levelNumber);
					break;
				case 35:
					topBarLevelText.text = string.Format("{0}: 那英", levelNumber);
					break;
				case 36:
					topBarLevelText.text = string.Format("{0}: 陶喆", levelNumber);
					break;
				case 37:
					topBarLevelText.text = string.Format("{0}: 盧廣仲", levelNumber);
					break;
				case 38:
					topBarLevelText.text = string.Format("{0}: 梁靜茹", levelNumber);
					break;
				case 39:
					topBarLevelText.text = string.Format("{0}: 王心凌", levelNumber);
					break;
				case 40:
					topBarLevelText.text = string.Format("{0}: 徐若瑄", levelNumber);
					break;
				default:
					topBarLevelText.text = string.Format("第 {0} 關", levelNumber);
					break;
			}
		}
		else if(category == "歌詞")
		{
			// Each label in this table uses \n to put its second part on a new line, so the top
			// bar shows two lines for this category.
			switch(levelNumber)
			{
				case 1:
					topBarLevelText.text = string.Format("{0}: 明明就\n(周杰倫)", levelNumber);
					break;
				case 2:
					topBarLevelText.text = string.Format("{0}: 算什麼男人\n(周杰倫)", levelNumber);
					break;
				case 3:
					topBarLevelText.text = string.Format("{0}: 多遠都要在一起\n(GEM鄧紫棋)", levelNumber);
					break;
				case 4:
					topBarLevelText.text = string.Format("{0}: 一路逆風\n(GEM鄧紫棋)", levelNumber);
					break;
				case 5:
					topBarLevelText.text = string.Format("{0}: 不為誰而作的歌\n(林俊傑)", levelNumber);
					break;
				case 6:
					topBarLevelText.text = string.Format("{0}: 她說\n(林俊傑)", levelNumber);
					break;
				case 7:
					topBarLevelText.text = string.Format("{0}: 你的愛\n(王力宏)", levelNumber);
					break;
				case 8:
					topBarLevelText.text = string.Format("{0}: 你不知道的事\n(王力宏)", levelNumber);
					break;
				case 9:
					topBarLevelText.text = string.Format("{0}: 小幸運\n(田馥甄)", levelNumber);
					break;
				case 10:
					topBarLevelText.text = string.Format("{0}: 寂寞寂寞就好\n(田馥甄)", levelNumber);
					break;
				case 11:
					topBarLevelText.text = string.Format("{0}: 最重要的決定\n(范瑋琪)", levelNumber);
					break;
				case 12:
					topBarLevelText.text = string.Format("{0}: 到不了\n(范瑋琪)", levelNumber);
					break;
				case 13:
					topBarLevelText.text = string.Format("{0}: 給我一個理由忘記\n(A-Lin)", levelNumber);
					break;
				case 14:
					topBarLevelText.text = string.Format("{0}: 分手需要練習的\n(A-Lin)", levelNumber);
					break;
				case 15:
					topBarLevelText.text = string.Format("{0}: 我愛他\n(丁噹Della)", levelNumber);
					break;
				case 16:
					topBarLevelText.text = string.Format("{0}: 你為什麼說謊\n(丁噹Della)", levelNumber);
					break;
				case 17:
					topBarLevelText.text = string.Format("{0}: 後來的我們\n(五月天)", levelNumber);
					break;
				case 18:
					topBarLevelText.text = string.Format("{0}: 突然好想你\n(五月天)", levelNumber);
					break;
				case 19:
					topBarLevelText.text = string.Format("{0}: 如果你也聽說\n(張惠妹)", levelNumber);
					break;
				case 20:
					topBarLevelText.text = string.Format("{0}: 我要快樂\n(張惠妹)", levelNumber);
					break;
				case 21:
					topBarLevelText.text = string.Format("{0}: 你好不好\n(Eric周興哲)", levelNumber);
					break;
				case 22:
					topBarLevelText.text = string.Format("{0}: 以後別做朋友\n(Eric周興哲)", levelNumber);
					break;
				case 23:
					topBarLevelText.text = string.Format("{0}: 忘情水\n(劉德華)", levelNumber);
					break;
				case 24:
					topBarLevelText.text = string.Format("{0}: 男人哭吧不是罪\n(劉德華)", levelNumber);
					break;
				case 25:
					topBarLevelText.text = string.Format("{0}: 對你愛不完\n(郭富城)", levelNumber);
					break;
				case 26:
					topBarLevelText.text = string.Format("{0}: 永遠愛不完\n(郭富城)", levelNumber);
					break;
				case 27:
					topBarLevelText.text = string.Format("{0}: 天后\n(陳勢安)", levelNumber);
					break;
				case 28:
					topBarLevelText.text = string.Format("{0}: 好愛好散\n(陳勢安)", levelNumber);
					break;
				case 29:
					topBarLevelText.text = string.Format("{0}: FLY OUT\n(兄弟本色)", levelNumber);
					break;
				case 30:
					topBarLevelText.text = string.Format("{0}: 迷途羔羊\n(兄弟本色)", levelNumber);
					break;
				case 31:
					topBarLevelText.text = string.Format("{0}: 愛不需要裝乖\n(謝和弦R-chord)", levelNumber);
					break;
				case 32:
					topBarLevelText.text = string.Format("{0}: 牽心萬苦\n(謝和弦R-chord)", levelNumber);
					break;
				case 33:
					topBarLevelText.text = string.Format("{0}: 花又開好了\n(S.H.E)", levelNumber);
					break;
				case 34:
					topBarLevelText.text = string.Format("{0}: 中國話\n(S.H.E)", levelNumber);
					break;
				case 35:
					topBarLevelText.text = string.Format("{0}: 我們都傻\n(楊丞琳)", levelNumber);
					break;
				case 36:
					topBarLevelText.text = string.Format("{0}: 年輪說\n(楊丞琳)", levelNumber);
					break;
				case 37:
					topBarLevelText.text = string.Format("{0}: 倒帶\n(蔡依林)", levelNumber);
					break;
				case 38:
					topBarLevelText.text = string.Format("{0}: 假裝\n(蔡依林)", levelNumber);
					break;
				case 39:
					topBarLevelText.text = string.Format("{0}: 我懷念的\n(孫燕姿)", levelNumber);
					break;
				case 40:
					topBarLevelText.text = string.Format("{0}: 當冬夜漸暖\n(孫燕姿)", levelNumber);
					break;
				case 41:
					topBarLevelText.text = string.Format("{0}: 沒關係\n(吳克群)", levelNumber);
					break;
				case 42:
					topBarLevelText.text = string.Format("{0}: 為你寫詩\n(吳克群)", levelNumber);
					break;
				case 43:
					topBarLevelText.text = string.Format("{0}: 心牆\n(郭靜)", levelNumber);
					break;
				case 44:
					topBarLevelText.text = string.Format("{0}: 該忘的日子\n(郭靜)", levelNumber);
					break;
				case 45:
					topBarLevelText.text = string.Format("{0}: 失落沙洲\n(徐佳瑩)", levelNumber);
					break;
				case 46:
					topBarLevelText.text = string.Format("{0}: 尋人啟事\n(徐佳瑩)", levelNumber);
					break;
				case 47:
					topBarLevelText.text = string.Format("{0}: 月光愛人\n(李玟)", levelNumber);
					break;
				case 48:
					topBarLevelText.text = string.Format("{0}: 我依然是你的情人\n(李玟)", levelNumber);
					break;
				case 49:
					topBarLevelText.text = string.Format("{0}: 童話\n(光良)", levelNumber);
					break;
				case 50:
					topBarLevelText.text = string.Format("{0}: 約定\n(光良)", levelNumber);
					break;
				case 51:
					topBarLevelText.text = string.Format("{0}: 該忘了\n(郭采潔)", levelNumber);
					break;
				case 52:
					topBarLevelText.text = string.Format("{0}: 誠實地想你\n(郭采潔)", levelNumber);
					break;
				case 53:
					topBarLevelText.text = string.Format("{0}: 你並不懂我\n(BY2)", levelNumber);
					break;
				case 54:
					topBarLevelText.text = string.Format("{0}: 不夠成熟\n(BY2)", levelNumber);
					break;
				case 55:
					topBarLevelText.text = string.Format("{0}: 莫忘初衷\n(動力火車)", levelNumber);
					break;
				case 56:
					topBarLevelText.text = string.Format("{0}: 衝動\n(動力火車)", levelNumber);
					break;
				case 57:
					topBarLevelText.text = string.Format("{0}: 沒那麽簡單\n(黃小琥)", levelNumber);
					break;
				case 58:
					topBarLevelText.text = string.Format("{0}: 重來\n(黃小琥)", levelNumber);
					break;
				case 59:
					topBarLevelText.text = string.Format("{0}: 我很想愛他\n(Twins)", levelNumber);
					break;
				case 60:
					topBarLevelText.text = string.Format("{0}: 莫斯科沒有眼淚\n(Twins)", levelNumber);
					break;	
				default:
					topBarLevelText.text = string.Format("第 {0} 關", levelNumber);
					break;
			}
		}
		
	}

	/// <summary>
	/// Shows the remaining hint count inside the button label; for example, 3 gives HINT! (3).
	/// </summary>
	public void UpdateHintText(int hints)
	{
		hintButtonText.text = string.Format("HINT! ({0})", hints);
	}

	/// <summary>
	/// Going back from the board slides the list in from the left, the opposite direction to
	/// OnCategoryItemClicked.
	/// </summary>
	public void OnGameScreenBackButtonClicked()
	{
		Transition(BoardScreenId, CategoryListScreenId, true);
	}

	/// <summary>
	/// Slides toScreen in and fromScreen out horizontally and returns whether a slide was started.
	/// directionComp flips the offsets. With fromLeft true and a 1080-wide screen, toScreen moves
	/// from -1080 to 0 while fromScreen moves from 0 to 1080; with fromLeft false the signs
	/// reverse. World objects use Utilities.WorldWidth in the same way.
	/// </summary>
	public bool Transition(string fromScreenId, string toScreenId, bool fromLeft)
	{
		if (transitioning)
		{
			return false;
		}
		transitioning = true;

		Screen fromScreen = GetScreen(fromScreenId);
		Screen toScreen = GetScreen(toScreenId);

		// GetScreen returns null for an id that is not in the list; no tween is created in that
		// case.
		if (fromScreen == null || toScreen == null)
		{
			Debug.LogError("One of the screen ids doesnt exist");
			return false;
		}

		float directionComp = fromLeft ? -1.0f : 1.0f;
		float fromStart = 0.0f;
		float fromEnd = -fromScreen.screenRect.rect.width * directionComp;

		float toStart = toScreen.screenRect.rect.width * directionComp;
		float toEnd = 0.0f;

		var toTween = Tween.PositionX(toScreen.screenRect, Tween.TweenStyle.EaseOut, toStart, toEnd, screenTransitionSpeed);
		var fromTween = Tween.PositionX(fromScreen.screenRect, Tween.TweenStyle.EaseOut, fromStart, fromEnd, screenTransitionSpeed);

		toTween.SetUseRectTransform(true);
		fromTween.SetUseRectTransform(true);
		// Only the outgoing tweens report back: OnTweenOutFinished hides the finished object and
		// clears the flag, while the incoming screen stays active.
		fromTween.SetFinishCallback(OnTweenOutFinished);

		// The incoming screen is put at its start offset before activation, so it becomes visible
		// already to the side.
		toScreen.screenRect.anchoredPosition = new Vector2(toStart, toScreen.screenRect.anchoredPosition.y);
		toScreen.screenRect.gameObject.SetActive(true);
		
		float worldDir = fromLeft ? -Utilities.WorldWidth : Utilities.WorldWidth;
		// Incoming world objects are moved to the side offset and activated here. Outgoing ones
		// are only tweened out, and their finish callbacks deactivate them.
		for (int i = 0; i < toScreen.worldObjects.Count; i++)
		{
			Tween.PositionX(toScreen.worldObjects[i].transform, Tween.TweenStyle.EaseOut, worldDir, 0f, screenTransitionSpeed);
			toScreen.worldObjects[i].transform.position = new Vector3(worldDir, toScreen.worldObjects[i].transform.position.y, toScreen.worldObjects[i].transform.position.z);
			toScreen.worldObjects[i].SetActive(true);
		}

		for (int i = 0; i < fromScreen.worldObjects.Count; i++)
		{
			// Each outgoing world object gets its own finish callback, so OnTweenOutFinished runs
			// once per object plus once for the screen rect; whichever finishes first clears
			// transitioning.
			var tween = Tween.PositionX(fromScreen.worldObjects[i].transform, Tween.TweenStyle.EaseOut, 0, -worldDir, screenTransitionSpeed);
			tween.SetFinishCallback(OnTweenOutFinished);
		}

		return true;
	}

	/// <summary>
	/// Finish callback for outgoing tweens; it deactivates the object passed in, so the hidden
	/// screen stops rendering.
	/// </summary>
	private void OnTweenOutFinished(GameObject obj, object[] bundleObjects)
	{
		transitioning = false;
		obj.SetActive(false);
	}
	
	/// <summary>
	/// Linear search that returns the first screen whose id matches, or null when none does.
	/// </summary>
	private Screen GetScreen(string screenId)
	{
		for (int i = 0; i < screens.Count; i++)
		{
			if (screenId == screens[i].id)
			{
				return screens[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Turns a screen's UI root and all of its world objects on or off together, with no tweening;
	/// Initialize uses it to set the starting state.
	/// </summary>
	private void SetScreenVisibility(Screen screen, bool visible)
	{
		screen.screenRect.gameObject.SetActive(visible);
		
		for (int i = 0; i < screen.worldObjects.Count; i++)
		{
			screen.worldObjects[i].SetActive(visible);
		}
	}

	/// <summary>
	/// Click handler for list items. Completed categories are ignored, and the board slides in from
	/// the right only if GameManager reports that a level started.
	/// </summary>
	private void OnCategoryItemClicked(string categoryName, bool completed)
	{
		if(completed) {
			return;
		}

		// Test if the current game level can be started
		if (SingletonComponent<GameManager>.Instance.StartLevel(categoryName)) 
		{
			// Transition to the board screen
			Transition(CategoryListScreenId, BoardScreenId, false);
		}
	}

	/// <summary>
	/// Mirrors the board's current selection in upper case; the parameterless ToUpper uses the
	/// current culture's casing rules.
	/// </summary>
	private void OnSelectedWordChanged(string selectedWord)
	{
		selectedWordText.text = selectedWord.ToUpper();
	}

	/// <summary>
	/// Runs after the completion panel has slid in. It waits one second, asks GameManager for the
	/// next level of the same category, and slides back to the list if none could start. Either
	/// way, the panel then slides with EaseIn from x 0 to its own width, off to the right.
	/// </summary>
	private IEnumerator CloseNextLevelScreen(string categoryName)
	{
		yield return new WaitForSeconds(1f);
		bool nextRoundStarted = SingletonComponent<GameManager>.Instance.StartLevel(categoryName);
		if (!nextRoundStarted) 
		{
			Transition(BoardScreenId, CategoryListScreenId, true);
		}
		Tween.PositionX(transitionLevelScreen, Tween.TweenStyle.EaseIn, 0, transitionLevelScreen.rect.width, 500f).SetUseRectTransform(true);
	}

	/// <summary>
	/// Serializable so the screens list can be edited in the inspector; id defaults to empty and
	/// must be set to match one of the screen id constants.
	/// </summary>
	[Serializable]
	private class Screen
	{
		public RectTransform screenRect;
		public List<GameObject> worldObjects;
		public string id = string.Empty;
	}
}
