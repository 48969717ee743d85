/*
 * Load clears the Engine and builds the camera, an inactive Prefabs holder, every manager, the
 * grid and shape templates, and finally the UI panels, whose objects are then written into
 * UIManagerScript's fields. Make and Panel create each object inactive, run a setup that fills the
 * script's fields, and only then activate it, so Awake and OnEnable already see those fields.
 * Templates are kept under Prefabs. Drag drives a pointer gesture through Engine, and Program
 * calls it for its drag command.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part: builds the game's scene in code, with blank placeholder art. Objects are made in
/// an order that lets every Awake another script needs run first, with fields set before activation.
/// </summary>
public static class Scene
{
	/// <summary>Child offsets of the hex pieces: half a column step and one row step.</summary>
	const float H = 0.335f, R = 0.341f;

	/// <summary>
	/// One 0.6 x 0.6 sprite is shared by every cell, block and digit; the size is all a placeholder
	/// sprite carries.
	/// </summary>
	static readonly Sprite blank = new Sprite ("blank", new Vector2 (0.6f, 0.6f));
	/// <summary>
	/// Prefabs is deactivated, so templates under it are active themselves but inactive in the
	/// hierarchy and never Awake. Engine.Clone copies a template's own activeSelf and not its
	/// parent, so clones come out active.
	/// </summary>
	static Transform prefabs;

	public static void Load ()
	{
		// Reset destroys the objects of any earlier scene, so Load can be called again.
		Engine.Reset ();
		GameObject camera = new GameObject ("Main Camera");
		camera.tag = "MainCamera";
		// An orthographic size of 6.4 is half the view height, so the camera shows 12.8 world
		// units top to bottom.
		camera.AddComponent<Camera> ().orthographicSize = 6.4f;
		camera.transform.position = new Vector3 (0, 0, -10);
		prefabs = new GameObject ("Prefabs").transform;
		prefabs.gameObject.SetActive (false);

		Make<AudioManager> ("AudioManager", a => {
			a.gameObject.AddComponent<AudioSource> ();
			a.gameObject.AddComponent<AudioSource> ();
			// The clips are built in the order of this list, one AudioClip per name.
			a.clips = new[] { ConstanceAndTags.AUDIO_CLICK, ConstanceAndTags.AUDIO_GAME_OVER, ConstanceAndTags.AUDIO_NO_MORE_MOVES, ConstanceAndTags.AUDIO_OBJECT_PLACE,
				ConstanceAndTags.AUDIO_PAUSE, ConstanceAndTags.AUDIO_LINE_CLEARE, ConstanceAndTags.AUDIO_MULTIPLE_ROW_CLEAR
			}.Select (n => new AudioClip (n)).ToArray ();
			a.inGameLoop = new AudioClip ("inGameLoop");
			a.menuLoop = new AudioClip ("menuLoop");
		});
		Make<PoolManager> ("PoolManager");
		Make<DateTimeMaster> ("DateTimeMaster");
		Make<ScoreManagerScript> ("ScoreManager", s => {
			s.scoreText = Text ("ScoreText");
			s.coinText = Text ("CoinText");
			s.timerText = Text ("TimerText");
			s.killEnemyText = Text ("KillEnemyText");
			s.highScoreText = Text ("HighScoreText");
		});
		Make<AchivementManagerScript> ("AchivementManager", a => a.myAchivements = new[] {
			new Achivements { achivementId = "achivement_50", unlockPoints = 50 },
			new Achivements { achivementId = "achivement_200", unlockPoints = 200 },
			new Achivements { achivementId = "achivement_1000", unlockPoints = 1000 }
		});
		Make<LeaderBoardManager> ("LeaderBoardManager");
		Make<GoogleAdsManager> ("GoogleAdsManager", g => g.isShowTimerBanner = true);
		Make<ChartboostAdsManager> ("ChartboostAdsManager");
		Make<InAppPurchaseManager> ("InAppPurchaseManager");
		Make<FacebookManager> ("FacebookManager");
		Make<GoogleAnalyticsV4> ("GoogleAnalytics");
		// Star1Particle gets its SpriteRenderer through Make's types argument and sits under
		// Prefabs, so it stays a dormant template.
		Make<ParticleManager> ("ParticleManager", p => p.star1Particle = Make<ParticleScripts> ("Star1Particle", null, prefabs, typeof(SpriteRenderer)).gameObject);
		// There are 201 digit templates, for the numbers 0 to 200, so the index into digits equals
		// the number. Each has a child named after its number that holds the sprite.
		Make<DigitSpawnerScript> ("DigitSpawner", d => d.digits = Enumerable.Range (0, 201).Select (n => {
			GameObject digit = Make<DigitScript> ("Digit" + n, null, prefabs).gameObject;
			Child (digit.transform, n.ToString (), Vector3.zero).AddComponent<SpriteRenderer> ().sprite = blank;
			return digit;
		}).ToArray ());
		Make<SceneManagerScript> ("SceneManager", s => {
			s.squareThemes = Themes ("square");
			s.hexThemes = Themes ("hex");
			s.themeIndexText = Text ("ThemeIndexText");
		});
		// UIManager's panel fields are filled in at the end of Load, after it has been activated,
		// so they are still unset while its Awake and OnEnable run.
		UIManagerScript ui = Make<UIManagerScript> ("UIManager");

		Make<GridManagerScript> ("GridManager", g => {
			// The cell templates carry the TAG_BOX tag and colliders of 0.6 x 0.6 (square) and 0.5
			// x 0.3 (hex).
			g.cellPrefabe = Cell ("Cell", new Vector2 (0.6f, 0.6f));
			g.hexCellPrefabe = Cell ("HexCell", new Vector2 (0.5f, 0.3f));
			g.heighLightColor = new Color (1, 1, 0.5f);
		});
		Make<ShapeManagerScript> ("ShapeManager", s => {
			// Three tray positions sit at x = -2.2, 0 and 2.2 on the line y = -4.2, in the order
			// of the drag slots; the instantiate position is at x = 6 on the same line.
			s.shapePositions = new[] { -2.2f, 0, 2.2f }.Select (x => Child (s.transform, "ShapePosition", new Vector3 (x, -4.2f)).transform).ToArray ();
			s.instantiatePosition = Child (s.transform, "InstantiatePosition", new Vector3 (6, -4.2f)).transform;
			// Offsets are (row, column) steps. For "L", (0,0), (0,1), (1,0) places blocks at
			// (0,0), (0.64,0) and (0,0.64).
			GameObject[] square = {
				Square ("Single+(00)", 0, 0),
				Square ("Two+(00,01)", 0, 0, 0, 1),
				Square ("TwoUp+(00,10)", 0, 0, 1, 0),
				Square ("Three+(00,01,02)", 0, 0, 0, 1, 0, 2),
				Square ("ThreeUp+(00,10,20)", 0, 0, 1, 0, 2, 0),
				Square ("Square+(00,01,10,11)", 0, 0, 0, 1, 1, 0, 1, 1),
				Square ("BigSquare+(00,01,02,10,11,12,20,21,22)", 0, 0, 0, 1, 0, 2, 1, 0, 1, 1, 1, 2, 2, 0, 2, 1, 2, 2),
				Square ("L+(00,01,10)", 0, 0, 0, 1, 1, 0)
			};
			// In world units, 2H = 0.67 is one step along a row, and (±H, R) steps to the
			// neighbour in the next row up, half a column to the side.
			GameObject[] hex = {
				Hex ("HexSingle+(00)", CheckIn.BACKWORD, 0, 0),
				Hex ("HexTwo+(00,10)", CheckIn.BACKWORD, 0, 0, 2 * H, 0),
				Hex ("HexThree+(00,10,20)", CheckIn.BACKWORD, 0, 0, 2 * H, 0, 4 * H, 0),
				Hex ("HexTwoLeft+(00,01)", CheckIn.BACKWORD, 0, 0, -H, R),
				Hex ("HexThreeLeft+(00,01,01)", CheckIn.BACKWORD, 0, 0, -H, R, -2 * H, 2 * R),
				Hex ("HexTriangleUp+(00,01,11)", CheckIn.BACKWORD, 0, 0, -H, R, H, R),
				Hex ("HexTriangleDown+(00,10,11)", CheckIn.BACKWORD, 0, 0, 2 * H, 0, H, R),
				Hex ("HexTwoRight+(00,01)", CheckIn.FORWORD, 0, 0, H, R),
				Hex ("HexThreeRight+(00,01,01)", CheckIn.FORWORD, 0, 0, H, R, 2 * H, 2 * R)
			};
			// The eight square pieces come first, so HexShapeStartIndex is 8. Each template's tag
			// is its index as a string, so the first hex piece is tagged "8".
			s.shapes = square.Concat (hex).ToArray ();
			for (int i = 0; i < s.shapes.Length; i++)
				s.shapes [i].tag = i.ToString ();
			s.HexShapeStartIndex = square.Length;
		});

		// The background renderer is shared by the start-up panel and both pause-style panels.
		SpriteRenderer background = new GameObject ("Background").AddComponent<SpriteRenderer> ();
		Sprite[] soundSprites = { new Sprite ("soundOn", Vector2One), new Sprite ("soundOff", Vector2One) };
		ui.startUpPanel = Panel<StartUpPanelScript> ("StartUpPanel", true, p => {
			p.background = background;
			p.startpanel = p.gameObject.AddComponent<Image> ();
			p.lightbuttonSprite = new[] { new Sprite ("darkButton", Vector2One), new Sprite ("lightButton", Vector2One) };
			p.lightButton = Image (p.transform, "LightButton");
			p.soundButtonSprites = soundSprites;
			p.soundButton = Image (p.transform, "SoundButton");
		});
		// The game-play panel is not stored on UIManager; Program finds it by name.
		Panel<GamePlayPanelScript> ("GamePlayPanel", true);
		ui.gameOverPanel = Panel<GameOverPanelScript> ("GameOverPanel");
		ui.noMoreMovesPanel = Panel<NoMoreMovesPanelScript> ("NoMoreMovesPanel", false, p => {
			p.scoreText = Text ("NoMoreMovesScoreText");
			p.bestScoreText = Text ("NoMoreMovesBestText");
		});
		// One setup serves both the pause and the setting panel, so both get a PausePanelScript
		// and each gets its own SoundButton child.
		Action<PausePanelScript> pause = p => {
			p.background = background;
			// This runs when Panel is called, so ui.startUpPanel must already have been built
			// above; otherwise this line would throw.
			p.startUpImage = ui.startUpPanel.GetComponent<Image> ();
			p.soundButtonSprites = soundSprites;
			p.soundButton = Image (p.transform, "SoundButton");
		};
		ui.pausePanel = Panel ("PausePanel", false, pause);
		// The pause panel's anchored position is moved to y = 2000 after it is built.
		ui.pausePanel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 2000);
		ui.themeChangerPanel = Panel<ThemePanelScript> ("ThemePanel", false, p => {
			p.themePanel = p.gameObject.AddComponent<Image> ();
			p.defaultColor = Color.white;
			p.selectedColor = new Color (0, 1, 0);
			// The three theme images Theme0 to Theme2 match the three themes per kind that Themes
			// builds.
			p.backSprites = Enumerable.Range (0, 3).Select (i => Image (p.transform, "Theme" + i)).ToArray ();
		});
		ui.watchVideoAlertPanel = Panel<WatchVideoAlertScript> ("WatchVideoAlertPanel");
		ui.settingPanel = Panel ("SettingPanel", false, pause);
		// fbLeaderboard and backImage are bare, inactive RectTransform objects with no script.
		ui.fbLeaderboard = new GameObject ("FBLeaderboardPanel", typeof(RectTransform));
		ui.fbLeaderboard.SetActive (false);
		ui.backImage = new GameObject ("BackImage", typeof(RectTransform));
		ui.backImage.SetActive (false);
	}

	/// <summary>
	/// Presses on the tray piece in a slot, moves the pointer so that its block "0" lands over the
	/// cell (the piece is drawn 250 px above the pointer), holds and releases.
	/// </summary>
	public static bool Drag (int slot, int row, int col)
	{
		// Program has already kept slot within 0 to 2; an empty tray slot holds null.
		GameObject piece = ShapeManagerScript.Instance.currentShapes [slot];
		GridManagerScript grid = GridManagerScript.Instance;
		// A null grid entry is a position off the board, so dragging there gives false like any
		// out-of-range row or column.
		if (piece == null || grid.grid == null || row >= grid.GridHeight || col >= grid.GridWidth || grid.grid [row, col] == null)
			return false;
		// Press only takes hold if the piece has an enabled Collider2D. If it does not, the moves
		// and release below have nothing to act on, but Drag still returns true.
		Engine.Press (piece);
		Vector3 pointer = Camera.main.WorldToScreenPoint (grid.grid [row, col].transform.position);
		// Screen y grows upward, so subtracting puts the pointer 250 px below the cell.
		pointer.y -= 250;
		Engine.MovePointer (pointer);
		// 0.3 s is 18 frames, each sending OnMouseDrag to the held piece before the release.
		Engine.Run (0.3f);
		Engine.Release ();
		// Release only takes effect in the next frame, which this call runs to deliver OnMouseUp.
		Engine.RunFrame ();
		return true;
	}

	static Vector2 Vector2One {
		get { return new Vector2 (1, 1); }
	}

	/// <summary>
	/// AddComponent on an inactive object does not Awake the script. SetActive(true) then triggers
	/// Awake and OnEnable with the fields already set, unless parent is the inactive Prefabs
	/// holder, in which case the script stays dormant. Extra component types are added when the
	/// object is constructed.
	/// </summary>
	static T Make<T> (string name, Action<T> setup = null, Transform parent = null, params Type[] types) where T : MonoBehaviour
	{
		GameObject o = new GameObject (name, types);
		o.SetActive (false);
		if (parent != null)
			o.transform.SetParent (parent);
		T script = o.AddComponent<T> ();
		if (setup != null)
			setup (script);
		o.SetActive (true);
		return script;
	}

	/// <summary>
	/// Like Make, but the object gets a RectTransform and ends with the given visibility. A hidden
	/// panel does not Awake until it is first shown.
	/// </summary>
	static GameObject Panel<T> (string name, bool visible = false, Action<T> setup = null) where T : MonoBehaviour
	{
		GameObject panel = new GameObject (name, typeof(RectTransform));
		panel.SetActive (false);
		T script = panel.AddComponent<T> ();
		if (setup != null)
			setup (script);
		panel.SetActive (visible);
		return panel;
	}

	static GameObject Child (Transform parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject (name);
		child.transform.SetParent (parent);
		child.transform.localPosition = localPosition;
		return child;
	}

	/// <summary>
	/// Text objects are created as roots, not under any panel.
	/// </summary>
	static Text Text (string name)
	{
		return new GameObject (name).AddComponent<Text> ();
	}

	static Image Image (Transform parent, string name)
	{
		return Child (parent, name, Vector3.zero).AddComponent<Image> ();
	}

	static Theme[] Themes (string kind)
	{
		// Each kind gets three themes of five sprites, named for example "square1-0" to
		// "square1-4".
		return Enumerable.Range (1, 3).Select (t => new Theme {
			themeSprites = Enumerable.Range (0, 5).Select (i => new Sprite (kind + t + "-" + i, new Vector2 (0.6f, 0.6f))).ToArray ()
		}).ToArray ();
	}

	static GameObject Cell (string name, Vector2 box)
	{
		GameObject cell = Child (prefabs, name, Vector3.zero);
		cell.tag = ConstanceAndTags.TAG_BOX;
		cell.AddComponent<SpriteRenderer> ().sprite = blank;
		cell.AddComponent<BoxCollider2D> ().size = box;
		cell.AddComponent<CellScript> ();
		return cell;
	}

	/// <summary>Offsets are (row, column) pairs; a block sits 0.64 per column right and per row up.</summary>
	static GameObject Square (string name, params int[] offsets)
	{
		// Each step is 0.64 world units. Piece then reads each pair as (row, column), so "TwoUp"
		// (0,0,1,0) places its second block at (0, 0.64).
		float[] places = offsets.Select (o => o * 0.64f).ToArray ();
		GameObject piece = Piece (name, places, true);
		piece.AddComponent<InputShapScript> ();
		return piece;
	}

	/// <summary>Places are (x, y) pairs of each block in world units.</summary>
	static GameObject Hex (string name, CheckIn checkIn, params float[] places)
	{
		GameObject piece = Piece (name, places, false);
		// Hex pieces get HexaInputShapeScript with their CheckIn value; square pieces get
		// InputShapScript.
		piece.AddComponent<HexaInputShapeScript> ().checInto = checkIn;
		return piece;
	}

	static GameObject Piece (string name, float[] places, bool rowFirst)
	{
		GameObject piece = Child (prefabs, name, Vector3.zero);
		// The piece's own collider keeps the default size, and it is what Engine.Press looks for
		// before it takes hold.
		piece.AddComponent<BoxCollider2D> ();
		for (int i = 0; i < places.Length / 2; i++) {
			// With rowFirst the pair is read as (y, x); otherwise as (x, y).
			float x = places [2 * i + (rowFirst ? 1 : 0)], y = places [2 * i + (rowFirst ? 0 : 1)];
			// Blocks are named "0", "1" and so on; Drag aims block "0" at the target cell.
			GameObject block = Child (piece.transform, i.ToString (), new Vector3 (x, y));
			block.AddComponent<SpriteRenderer> ().sprite = blank;
			block.AddComponent<ShapeScript> ();
			// A 0.1 x 0.1 block collider overlaps a 0.6 x 0.6 cell collider only when the block's
			// centre is less than 0.35 from the cell's centre on each axis; for a 0.5 x 0.3 hex
			// cell the limits are 0.3 across and 0.2 up or down.
			block.AddComponent<BoxCollider2D> ().size = new Vector2 (0.1f, 0.1f);
		}
		return piece;
	}
}
