// The host's part, in place of a Unity scene: builds the game's objects and sets their serialized
// fields, as Unity's scene loading does. The art is blank placeholder Sprites.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the objects the game's code is wired to, so that Program and the tests can reach and drive
/// them by name.
/// </summary>
public class Scene
{
	public ScreenUIManager screenUIManager;
	public LetterBoard letterBoard;
	public CategoryInfo[] categoryInfos;

	/// <summary>
	/// Keyed by object name: Make overwrites an earlier entry of the same name, and looking up a
	/// name never made throws KeyNotFoundException.
	/// </summary>
	private Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

	public static Scene Build()
	{
		// Loop is static, so the last scene's behaviours and coroutines must be dropped first or
		// they would keep running beside the new ones.
		Loop.Reset();
		var scene = new Scene();
		// Made first, so Camera.main is this camera; with these values Utilities.WorldWidth is 5 *
		// 2 * 0.5625 = 5.625.
		var camera = scene.Make<Camera>("Camera");
		camera.orthographicSize = 5f;
		camera.aspect = 1080f / 1920f;

		// Each level gets one tile per letter of its words: the first level here has 2 + 4 = 6
		// tiles, and the first level of the second category has 4.
		scene.categoryInfos = new[]
		{
			Category("歌名", "猜猜歌名", new[] { "星光", "love" }, new[] { "海風", "月亮" }, new[] { "花園", "雨天", "sun" }),
			Category("歌詞", "猜猜歌詞", new[] { "微笑", "思念" }, new[] { "回家", "時光", "go" })
		};

		// Nothing wakes until Loop.Run, so every field can be set by reflection before Awake and
		// Start read it.
		scene.screenUIManager = scene.Make<ScreenUIManager>("ScreenUIManager");
		scene.letterBoard = scene.Make<LetterBoard>("LetterBoard");
		var gameManager = scene.Make<GameManager>("GameManager");
		Set(gameManager, "screenUIManager", scene.screenUIManager);
		Set(gameManager, "letterBoard", scene.letterBoard);
		Set(gameManager, "categoryInfos", scene.categoryInfos);
		Set(gameManager, "numberOfHints", 3);
		// The tile prefab is never registered in objects; the tests reach its clones only through
		// the board's children.
		Set(scene.letterBoard, "letterTilePrefab", new GameObject("Tile").AddComponent<Text>());

		// Built as a prefab: its children hold the fields, and Instantiate copies them and points
		// the copy's fields at the copied children.
		var item = new GameObject("CategoryListItem").AddComponent<CategoryListItem>();
		Set(item, "nameText", Child<Text>(item, "Name"));
		Set(item, "descriptionText", Child<Text>(item, "Description"));
		Set(item, "iconImage", Child<Image>(item, "Icon"));

		ScreenUIManager ui = scene.screenUIManager;
		Set(ui, "letterBoard", scene.letterBoard);
		Set(ui, "categoryListItemPrefab", item);
		Set(ui, "screenTransitionSpeed", 500);
		// Each field gets an object named after it, so that tests can fetch it by that name.
		foreach (string field in new[] { "categoryListContainer", "transitionLevelScreen" })
		{
			Set(ui, field, scene.Make<RectTransform>(field));
		}
		foreach (string field in new[] { "topBarCategoryText", "topBarLevelText", "selectedWordText", "hintButtonText", "completedCategoryText", "completedLevelText", "plueOneHintText" })
		{
			Set(ui, field, scene.Make<Text>(field));
		}
		foreach (string field in new[] { "topBarIconImage", "completedIconImage" })
		{
			Set(ui, field, scene.Make<Image>(field));
		}
		scene.Get<RectTransform>("transitionLevelScreen").gameObject.SetActive(false);

		// Screen is a private nested type, so the list is made as List<Screen> through
		// MakeGenericType and filled as an IList.
		Type screenType = typeof(ScreenUIManager).GetNestedType("Screen", BindingFlags.NonPublic);
		var screens = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(screenType));
		foreach (string id in new[] { ScreenUIManager.BoardScreenId, ScreenUIManager.CategoryListScreenId })
		{
			object screen = Activator.CreateInstance(screenType);
			Set(screen, "id", id);
			Set(screen, "screenRect", scene.Make<RectTransform>(id));
			// Only the board screen lists a world object, the letter board.
			Set(screen, "worldObjects", new List<GameObject>(id == ScreenUIManager.BoardScreenId ? new[] { scene.letterBoard.gameObject } : new GameObject[0]));
			screens.Add(screen);
		}
		Set(ui, "screens", screens);
		return scene;
	}

	/// <summary>
	/// The component of type T on the scene's object of that name.
	/// </summary>
	public T Get<T>(string name) where T : Component
	{
		// Get<Transform> also finds a RectTransform, because GetComponent returns the first
		// component assignable to T; a missing component gives null.
		return objects[name].GetComponent<T>();
	}

	/// <summary>
	/// The list entry's button, for the category of that name.
	/// </summary>
	public void Tap(string categoryName)
	{
		// Entries are found by position, so entry i of the container must be for categoryInfos[i];
		// an unknown name gives index -1, and the indexer throws ArgumentOutOfRangeException.
		Transform container = Get<RectTransform>("categoryListContainer");
		int index = Array.FindIndex(categoryInfos, info => info.name == categoryName);
		container.children[index].gameObject.GetComponent<CategoryListItem>().OnClick();
	}

	/// <summary>
	/// Touches the tiles at those positions in turn, then lets go.
	/// </summary>
	public void Touch(params int[] positions)
	{
		// LetterBoard ignores repeated and hidden tiles; the release always follows, even with no
		// positions.
		foreach (int position in positions)
		{
			letterBoard.OnTileTouched(position);
		}
		letterBoard.OnPointerReleased();
	}

	/// <summary>
	/// A RectTransform gets a rect 1080 wide, matching the camera's 1080 by 1920 aspect.
	/// </summary>
	private T Make<T>(string name) where T : Component, new()
	{
		var gameObject = new GameObject(name);
		objects[name] = gameObject;
		T component = gameObject.AddComponent<T>();
		if (component is RectTransform rectTransform)
		{
			rectTransform.rect = new Rect { width = 1080f };
		}
		return component;
	}

	/// <summary>
	/// Not registered by name; it is reached only through the parent's children.
	/// </summary>
	private static T Child<T>(Component parent, string name) where T : Component, new()
	{
		var gameObject = new GameObject(name);
		gameObject.transform.SetParent(parent.transform);
		return gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Each string array becomes one level, and the icon is a new Sprite named after the category,
	/// so the Image prints that name.
	/// </summary>
	private static CategoryInfo Category(string name, string description, params string[][] levels)
	{
		var icon = new Sprite { name = name + " icon" };
		return new CategoryInfo { name = name, description = description, icon = icon, levelInfos = Array.ConvertAll(levels, words => new LevelInfo { words = words }) };
	}

	private static void Set(object target, string field, object value)
	{
		// GetField with these flags sees only the target type's own private fields, not private
		// ones declared on a base class; an unknown name gives null, and SetValue then throws.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}
}
