// The scene as the Unity scene would hold it: camera, screens and buttons wired to the handlers,
// the light renderer, rings, tray and three levels. Sprites are blank placeholders with names.
using System;
using GARTADOR;
using GARTADOR.Draggable;
using GARTADOR.LightRenderer;
using GARTADOR.Models;
using GARTADOR.Objects;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// A 500 x 1000 pixel portrait screen, 100 pixels a world unit: the grid's cells are one unit,
	/// column c centred at x = c - 2 and row r at y = 4.5 - r; the tray lies below row 6.
	/// </summary>
	public const int Width = 500, Height = 1000;
	const int DraggablesLayer = 8;

	public static void Build ()
	{
		Screen.SetResolution (Width, Height, false);
		LayerMask.names [DraggablesLayer] = "draggables";
		Node ("Main Camera", null, 0, 0).AddComponent<Camera> ().transform.position = new Vector3 (0, 0, -10);
		Transform canvas = Node ("Canvas", null, Width / 2, Height / 2, typeof(RectTransform)).transform;

		var gm = new GameObject ("GameManager").AddComponent<GameManager> ();
		var logic = new GameObject ("GameLogic").AddComponent<GameLogic> ();
		logic.lightManager = new GameObject ("LightManager").AddComponent<LightManager> ();
		logic.lightManager.vlight = new GameObject ("VectorLight").AddComponent<VectorLight> ();
		gm.logic = logic;
		new GameObject ("InputManager").AddComponent<InputManager> ();

		gm.homeScreen = ScreenRect (canvas, "HomeScreen", true);
		gm.playScreen = ScreenRect (canvas, "PlayScreen", false);
		gm.endScreen = ScreenRect (canvas, "EndScreen", false);
		gm.lvlslctscreen = ScreenRect (canvas, "LevelSelectScreen", false);

		Transform home = gm.homeScreen;
		Btn (home, "start", 0, -100, gm.HomeStartAction);
		Btn (home, "levels", 0, -250, gm.StartoLvlSelectAction);
		gm.settings = Btn (home, "settings", 180, -420, gm.SettingsAction).image.rectTransform;
		gm.settings.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, 80);
		gm.facebookbut = Btn (home, "facebook", 180, -420, null);
		gm.SFXbut = Btn (home, "sfx", 180, -420, gm.ChangeSFXLogo);
		gm.musicbut = Btn (home, "music", 180, -420, gm.ChangeMusicLogo);
		foreach (var b in new[] { gm.facebookbut, gm.SFXbut, gm.musicbut })
			b.gameObject.SetActive (false);
		gm.SFXon = gm.SFXbut.image.sprite;
		gm.SFXoff = Sprite ("sfx_off");
		gm.musicon = gm.musicbut.image.sprite;
		gm.musicoff = Sprite ("music_off");
		gm.lightred = Img (home, "light_red", -60, 300, "light_red");
		gm.lightgreen = Img (home, "light_green", 0, 300, "light_green");
		gm.lightblue = Img (home, "light_blue", 60, 300, "light_blue");

		for (int i = 0; i < 3; i++) {
			int level = i;
			var icon = Btn (gm.lvlslctscreen, "level" + (i + 1), -150 + 150 * i, 200, () => gm.OpenLevel (level)).image;
			icon.color = new Color (1, 1, 1, i == 0 ? 1 : 0.3f);
			gm.levelicons.Add (icon);
			gm.trans.Add (Img (gm.lvlslctscreen, "trail" + (i + 1), -75 + 150 * i, 200, "trail", 0));
			gm.levenosprites.Add (Sprite ("level_no" + (i + 1)));
			gm.starsprites.Add (Sprite ("stars" + (i + 1)));
		}
		gm.levelicons.Add (Img (gm.lvlslctscreen, "level_more", 0, 0, "level_more", 0.3f));

		Btn (gm.playScreen, "play", -150, -430, logic.StartPlaying);
		gm.stopPlayingBtn = Btn (gm.playScreen, "stop", 0, -430, logic.StopPlaying).gameObject;
		gm.stopPlayingBtn.SetActive (false);
		Btn (gm.playScreen, "levels", 150, -430, gm.LvlSelectAction);

		Btn (gm.endScreen, "replay", -100, -200, gm.EndStartAction);
		Btn (gm.endScreen, "next", 100, -200, gm.NextLevelAction);
		gm.levelnoimage = Img (gm.endScreen, "levelno", 0, 200, "level_no1");
		gm.starsimage = Img (gm.endScreen, "stars", 0, 50, "stars1");

		gm.backgroundSource = new GameObject ("Music").AddComponent<AudioSource> ();
		gm.backgroundSource.clip = new AudioClip { name = "theme" };
		gm.audioSource = new GameObject ("Sounds").AddComponent<AudioSource> ();
		gm.buttonclickaudio = new AudioClip { name = "click" };
		gm.finishAudio = new AudioClip { name = "finish" };

		var tutorial = new GameObject ("TutorialScreen").AddComponent<TutorialScreen> ();
		tutorial.background = Img (canvas, "tutorial", 0, 0, "tutorial_panel");
		tutorial.tutorial = Img (tutorial.background.transform, "tutorial_sprite", 0, 100, null);
		tutorial.skipBtn = Btn (tutorial.background.transform, "skip", 0, -300, tutorial.Skip);
		tutorial.background.gameObject.SetActive (false);
		gm.tutorial = tutorial;

		gm.circles = new GameObject ("Circles").AddComponent<CircleManager> ();
		for (int i = 1; i <= 3; i++) {
			var ring = Node ("ring" + i, null, 0, 0.5f).AddComponent<Sexy> ();
			ring.nameOfCurve = "ring_curve" + i;
			ring.segments = 60;
			ring.radius = 0.8f + 0.5f * i;
			ring.color = new Color (i == 1 ? 1 : 0.3f, i == 2 ? 1 : 0.3f, i == 3 ? 1 : 0.3f);
			gm.circles.circles.Add (ring);
		}
		Node ("spinner", null, 0, 3.5f).AddComponent<RotateCycle> ().gameObject.AddComponent<SpriteRenderer> ().sprite = Sprite ("logo");

		gm.levels.Add (Level1 ());
		gm.levels.Add (Level2 ());
		gm.levels.Add (Level3 ());
	}

	/// <summary>
	/// Source at (0,1) shining right, destination at (4,5); one of the two mirrors turns the beam
	/// down at (4,1).
	/// </summary>
	static Level Level1 ()
	{
		Level level = NewLevel ("level1", 0, 1, 0, 4, 5);
		level.tutorials.Add (Sprite ("tutorial1"));
		level.tutorials.Add (Sprite ("tutorial2"));
		Piece<Mirror> (level, "mirror1", -45);
		Piece<Mirror> (level, "mirror2", -45);
		return level;
	}

	/// <summary>
	/// Source at (0,6) shining up, a block at (0,2), destination at (4,0): two of the four pieces
	/// turn the beam right and then up.
	/// </summary>
	static Level Level2 ()
	{
		Level level = NewLevel ("level2", 0, 6, 90, 4, 0);
		level.blocks.Add (Part<Block> (level, "block", 0, 2, 0, 0.9f, 0.9f));
		Piece<BumpMirror> (level, "bump_mirror", 45);
		Piece<PitMirror> (level, "pit_mirror", 45);
		Piece<Mirror> (level, "mirror", 45);
		Piece<ConvexLens> (level, "convex_lens", 0);
		return level;
	}

	/// <summary>
	/// Source at (0,3) shining right, destination at (4,3) wanting a red wave: the prism makes the
	/// wave, the filter the red; the lens would turn the wave back into photons.
	/// </summary>
	static Level Level3 ()
	{
		Level level = NewLevel ("level3", 0, 3, 0, 4, 3);
		level.destination.colorType = LightColorType.Single;
		level.destination.expectedColor = Color.red;
		level.destination.moveType = LightMoveType.Wave;
		Piece<Prisma> (level, "prism", 0);
		Piece<Filter> (level, "filter", 0).filterColor = Color.red;
		Piece<ConcaveLens> (level, "concave_lens", 0);
		return level;
	}

	static Level NewLevel (string name, int sourceCol, int sourceRow, float angle, int destCol, int destRow)
	{
		var go = new GameObject (name);
		go.SetActive (false);
		var level = go.AddComponent<Level> ();
		var source = Part<LightSource> (level, "source", sourceCol, sourceRow, 0, 0, 0);
		source.angle = angle;
		level.sources.Add (source);
		level.destination = Part<LightDestination> (level, "destination", destCol, destRow, 0, 0.9f, 0.9f);
		var fill = Node ("fill", level.destination.transform, 0, 0).AddComponent<SpriteRenderer> ();
		fill.sprite = Sprite ("destination_fill");
		level.destination.fillSprites.Add (fill);
		return level;
	}

	/// <summary>
	/// A level part at a cell, turned by angle; a box collider of w x h on the draggables layer
	/// when w is not 0.
	/// </summary>
	static T Part<T> (Level level, string name, int col, int row, float angle, float w, float h) where T : Component
	{
		var go = Node (name, level.transform, col - 2, 4.5f - row);
		go.transform.eulerAngles = new Vector3 (0, 0, angle);
		go.AddComponent<SpriteRenderer> ().sprite = Sprite (name.TrimEnd ('1', '2'));
		if (w > 0) {
			go.layer = DraggablesLayer;
			go.AddComponent<BoxCollider2D> ().size = new Vector2 (w, h);
		}
		return go.AddComponent<T> ();
	}

	/// <summary>
	/// A piece in the tray: mirrors are thin, the others small squares.
	/// </summary>
	static T Piece<T> (Level level, string name, float angle) where T : BaseDraggable
	{
		bool mirror = name.Contains ("mirror");
		var piece = Part<T> (level, name, 2, 7, angle, mirror ? 0.9f : 0.6f, mirror ? 0.2f : 0.6f);
		piece.horizontalSnap = new float[] { -2, -1, 0, 1, 2 };
		piece.verticalSnap = new float[] { 4.5f, 3.5f, 2.5f, 1.5f, 0.5f, -0.5f, -1.5f };
		level.items.Add (piece);
		return piece;
	}

	static Sprite Sprite (string name)
	{
		return name == null ? null : new Sprite { name = name };
	}

	static GameObject Node (string name, Transform parent, float x, float y, params Type[] components)
	{
		var go = new GameObject (name, components);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, 0);
		return go;
	}

	static RectTransform ScreenRect (Transform canvas, string name, bool active)
	{
		var go = Node (name, canvas, 0, 0, typeof(RectTransform), typeof(ScreenSizeSetter));
		go.SetActive (active);
		return (RectTransform)go.transform;
	}

	static Image Img (Transform parent, string name, float x, float y, string sprite, float alpha = 1)
	{
		var image = Node (name, parent, x, y, typeof(RectTransform)).AddComponent<Image> ();
		image.sprite = Sprite (sprite);
		image.color = new Color (1, 1, 1, alpha);
		return image;
	}

	static Button Btn (Transform parent, string name, float x, float y, UnityAction action)
	{
		var image = Img (parent, name, x, y, name);
		var button = image.gameObject.AddComponent<Button> ();
		button.image = image;
		if (action != null)
			button.onClick.AddListener (action);
		return button;
	}
}
