// Builds in code the scene that the game's scripts expect, in place of Unity's scene file (the art is
// blank): the camera, the UI manager, the controllers with every field set, the prefabs under an
// inactive object, and the views where the scripts move the camera: the game at (0,0), the menu's
// pages at y 1100 (x -700, 0, 700, 1400) and the tutorial's at y 2200 (x 0, 700).
using UnityEngine;

public class Scene
{
	public readonly GameController game;
	public readonly BoardController board;
	public readonly ScrollCamera scroll;

	public Scene()
	{
		// Resets the engine's lists, input and time scale, so a second Scene leaves none of the
		// first one's objects running or findable.
		Engine.Clear();
		GameObject camera = Node("Main Camera", null, 0, 0);
		// Camera.main finds a camera by this tag; the start's screen mapping and the UI manager's
		// raycasts depend on it.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		game = Add<GameController>("GameController", null, 0, 0);
		GameObject prefabs = Node("Prefabs", null, 0, 0);
		// Inactive, so its children are skipped by Find, FindObjectsOfType and the frame loop;
		// Instantiate copies the element with its own active flag (true) and no parent, so a copy
		// runs.
		prefabs.SetActive(false);

		Element element = Add<Element>("Element", prefabs, 0, 0);
		element.gameObject.tag = "Element";
		element.sprite = element.gameObject.AddComponent<tk2dSprite>();
		// The box the UI manager's raycast hits when an element is pressed.
		element.gameObject.AddComponent<BoxCollider>().size = new Vector3(120, 120, 0);
		element.uiItem = element.gameObject.AddComponent<tk2dUIItem>();
		element.textMesh = Add<tk2dTextMesh>("Text", element.gameObject, 0, 0);
		element.effect = Effect(element.gameObject, 0, 0);
		element.line = Line(element.gameObject);
		element.colors = new Color[] { new Color(0.4f, 0.7f, 1), new Color(0.5f, 0.9f, 0.5f), new Color(1, 0.8f, 0.3f), new Color(1, 0.5f, 0.3f), new Color(0.9f, 0.3f, 0.5f), new Color(0.6f, 0.4f, 0.9f) };
		board = Add<BoardController>("BoardController", null, 0, 0);
		board.prefabElement = element.gameObject;
		board.gameController = game;

		ElementBest elementBest = Add<ElementBest>("ElementBest", prefabs, 0, 0);
		elementBest.elementPrefab = element;
		elementBest.sprite = elementBest.gameObject.AddComponent<tk2dSprite>();
		elementBest.textMesh = Add<tk2dTextMesh>("Text", elementBest.gameObject, 0, 0);
		BoardBest boardBest = Add<BoardBest>("BoardBest", null, 0, 0);
		boardBest.prefabElement = elementBest.gameObject;
		boardBest.offSetOriginBoard = new Vector3(700, 1100, 0);

		// A child of the camera, so it moves with it: at world (0,0,0) its local offset is
		// (0,0,10).
		WhiteEffect whiteEffect = Add<WhiteEffect>("WhiteEffect", camera, 0, 0);
		whiteEffect.sprite = whiteEffect.gameObject.AddComponent<tk2dSlicedSprite>();
		whiteEffect.gameController = game;
		CGoogleAnalytics ga = Add<CGoogleAnalytics>("CGoogleAnalytics", null, 0, 0);
		ga.profileId = "YOUR_TRACKING_ID";
		ga.appname = "number chain";
		Add<AdMobController>("AdMobController", null, 0, 0);
		Add<SocialPlatform>("SocialPlatform", null, 0, 0);

		// Ingame is active from the start: btnPause at y 420 maps to screen y 420+480 = 900 of
		// 960, so it is on screen.
		GameObject ingame = Node("Ingame", null, 0, 0);
		Text("scoreLabel", ingame, -100, 330, "score");
		GameObject menu = Node("Menu", null, 0, 1100);
		// Menu and Tutorial start inactive: until activated, their texts are left out of the view
		// and their buttons can be neither found by name nor hit by a raycast.
		menu.SetActive(false);
		// Positions are world ones: with the camera on the page at (-700,1100), this label shows
		// at screen (-800+700+320, 1250-1100+480) = (220, 630).
		Text("overScoreLabel", menu, -800, 1250, "score");
		Text("overBestLabel", menu, -800, 1150, "best");
		Text("bestLabel", menu, 600, 1420, "best");
		GameObject tut = Node("Tutorial", null, 0, 2200);
		tut.SetActive(false);

		game.boardController = board;
		game.whiteEffect = whiteEffect;
		game.ingameBar = new GameObject[] { ingame };
		game.menuBar = new GameObject[] { menu };
		game.tutBar = new GameObject[] { tut };
		// A null text leaves shownText empty, so the view skips this mesh until a score is
		// committed to it.
		game.textScore = Text("textScore", ingame, 0, 330, null);
		game.btnPause = Button("btnPause", ingame, 0, 420);
		game.overScore = Text("overScore", menu, -700, 1250, null);
		game.overBest = Text("overBest", menu, -700, 1150, null);
		game.btnShareFB = Button("btnShareFB", menu, -700, 950);
		game.btnResume = Button("btnResume", menu, 0, 1350);
		game.btnNewGame = Button("btnNewGame", menu, 0, 1200);
		game.btnTutorial = Button("btnTutorial", menu, 0, 1050);
		game.btnGC = Button("btnGC", menu, 0, 900);
		game.bestBestScore = Text("bestBestScore", menu, 700, 1420, null);
		game.btnMore = Button("btnMore", menu, 1400, 1250);
		game.btnRate = Button("btnRate", menu, 1400, 1100);
		game.btnLikeUs = Button("btnLikeUs", menu, 1400, 950);
		game.btnEndTutorial = Button("btnEndTutorial", tut, 700, 2200);
		game.boardBest = boardBest;
		game.fbController = Add<FBController>("FBController", null, 0, 0);
		game.ga = ga;
		game.buttonSound = new AudioClip("button");
		game.dotSounds = new AudioClip[] { new AudioClip("dot1"), new AudioClip("dot2"), new AudioClip("dot3"), new AudioClip("dot4"), new AudioClip("dot5") };
		game.overSound = new AudioClip("over");

		ElementTutorial tutorial = Add<ElementTutorial>("ElementTutorial", tut, 0, 2200);
		tutorial.gameController = game;
		// Only the first dot gets a box and a UI item, so only it can be pressed.
		tutorial.sprite1 = Text("dot1", tut, -70, 2200, "1").gameObject.AddComponent<tk2dSprite>();
		tutorial.sprite1.gameObject.AddComponent<BoxCollider>().size = new Vector3(120, 120, 0);
		tutorial.dot1UIItem = tutorial.sprite1.gameObject.AddComponent<tk2dUIItem>();
		tutorial.sprite2 = Text("dot2", tut, 70, 2200, "2").gameObject.AddComponent<tk2dSprite>();
		tutorial.effect1 = Effect(tutorial.sprite1.gameObject, -70, 2200);
		tutorial.effect2 = Effect(tutorial.sprite2.gameObject, 70, 2200);
		// At the tutorial's origin (0,2200) and inactive, so its dash shows only once the line is
		// activated.
		tutorial.line = Line(tut);
		// Drawn as a dash between the dots while the line is shown.
		GameController.UpdateTextMesh(tutorial.line.gameObject.AddComponent<tk2dTextMesh>(), "-");

		game.scroll = scroll = Scroll("scroll", GameController.State.Menu, menu, 4);
		game.scrollTut = Scroll("scrollTut", GameController.State.Tutorial, tut, 2);
		// Updated after the scrollers, so that they see a release before a button's fade changes the state.
		Add<tk2dUIManager>("UIManager", null, 0, 0);
	}

	/// <summary>
	/// One empty icon node per page under the bar, at x 0 and the bar's height; page 1 goes to
	/// iconPage[0].
	/// </summary>
	private ScrollCamera Scroll(string name, GameController.State state, GameObject bar, int pages)
	{
		ScrollCamera scroll = Add<ScrollCamera>(name, null, 0, 0);
		scroll.gameController = game;
		scroll.state = state;
		scroll.maxPage = pages;
		scroll.swipeSound = new AudioClip("swipe");
		scroll.iconPage = new GameObject[pages];
		for (int page = 1; page <= pages; page++)
		{
			scroll.iconPage[page - 1] = Node(name + "Icon" + page, bar, 0, bar.transform.position.y);
		}
		return scroll;
	}

	/// <summary>
	/// The parent is set before the position, so x and y are world coordinates and the local offset
	/// is derived from the parent's.
	/// </summary>
	private static GameObject Node(string name, GameObject parent, float x, float y)
	{
		GameObject node = new GameObject(name);
		node.transform.parent = parent?.transform;
		node.transform.position = new Vector3(x, y, 0);
		return node;
	}

	/// <summary>
	/// On an active node, AddComponent sends Awake at once, before the caller sets any field; Start
	/// waits for the first Engine.Frame, when all fields are set. Components under Prefabs, Menu
	/// and Tutorial are not awoken here.
	/// </summary>
	private static T Add<T>(string name, GameObject parent, float x, float y) where T : Component, new()
	{
		return Node(name, parent, x, y).AddComponent<T>();
	}

	private static tk2dTextMesh Text(string name, GameObject parent, float x, float y, string text)
	{
		tk2dTextMesh mesh = Add<tk2dTextMesh>(name, parent, x, y);
		if (text != null)
		{
			GameController.UpdateTextMesh(mesh, text);
		}
		return mesh;
	}

	// A button is labelled with its name, the name that the start's click command takes.
	private static tk2dUIItem Button(string name, GameObject parent, float x, float y)
	{
		GameObject button = Text(name, parent, x, y, name).gameObject;
		// The box is centred on the label, the point the click command presses.
		button.AddComponent<BoxCollider>().size = new Vector3(300, 100, 0);
		return button.AddComponent<tk2dUIItem>();
	}

	private static EffectCircle Effect(GameObject parent, float x, float y)
	{
		EffectCircle effect = Add<EffectCircle>("EffectCircle", parent, x, y);
		effect.sprite = effect.gameObject.AddComponent<tk2dSprite>();
		return effect;
	}

	private static LineRenderer Line(GameObject parent)
	{
		LineRenderer line = Add<LineRenderer>("Line", parent, parent.transform.position.x, parent.transform.position.y);
		line.gameObject.SetActive(false);
		return line;
	}
}
