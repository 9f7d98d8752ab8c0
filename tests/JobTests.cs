/*
 * Each test starts the scene afresh with Start, types commands with Do, then checks scene objects,
 * GameManager fields and saved progress. The asserts place cell (4, 1) at world (2, 3.5) and cell
 * (3, 2) at (1, 2.5), stored in Level.grid as [row, column]. A level opens only with all before it
 * cleared, so OpenLevel gets the level number minus one, and currentLevel counts from zero.
 */
using System.Linq;
using GARTADOR.Models;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>
/// One test a job of ../shared/jobs.md, typed into the example's scene, then the rules they rest on.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Read on each use, not cached, because every Start clears GameManager.instance and a kept
	/// reference would belong to the previous scene.
	/// </summary>
	static GameManager gm { get { return GameManager.instance; } }
	static Light LastLight { get { return gm.logic.lightManager.lights.Last (); } }

	static void OpenLevel (int number, int cleared)
	{
		Start (cleared);
		Do ("press levels", "press level" + number, "wait 1");
	}

	static void SolveLevel1 ()
	{
		Start ();
		// Two skips pass both tutorial sprites, and one mirror in cell (4, 1) completes level 1;
		// three seconds is more than the roughly 2.2 the completion test needs for the end screen.
		Do ("press start", "wait 1", "press skip", "press skip", Place (0, 4, 1), "press play", "wait 3");
	}

	[Fact]
	public void Launch ()
	{
		Start (cleared: 1);
		float red = At ("light_red").x;
		string ring = View ("ring_curve1");
		Do ("wait 1.5");
		Assert.True (Shown ("HomeScreen"));
		Assert.Equal (500, Get<RectTransform> ("HomeScreen").rect.width);
		Assert.Equal (1000, Get<RectTransform> ("HomeScreen").rect.height);
		// After 1.5 seconds light_red has moved right by 7 to 8 units; after 1.5 more it is back
		// within 1 unit of its start.
		Assert.InRange (At ("light_red").x, red + 7, red + 8.01f);
		// With one level cleared, the first trail and second level icon are fully shown, the
		// second trail hidden and the third icon faded to 0.3.
		Assert.Equal (1, gm.trans [0].color.a);
		Assert.Equal (1, gm.levelicons [1].color.a);
		Assert.Equal (0, gm.trans [1].color.a);
		Assert.Equal (0.3f, gm.levelicons [2].color.a);
		Assert.Contains ("line 60 pts", View ("ring_curve1"));
		// Both snapshots are cut at the index of "line" in the first, so this checks that the
		// ring's points changed while it kept 60.
		Assert.NotEqual (ring.Substring (ring.IndexOf ("line")), View ("ring_curve1").Substring (ring.IndexOf ("line")));
		Assert.NotEqual (0, GameObject.Find ("ring_curve1").transform.eulerAngles.z);
		Assert.NotEqual (0, GameObject.Find ("spinner").transform.eulerAngles.z);
		Do ("wait 1.5");
		Assert.InRange (At ("light_red").x, red, red + 1);
	}

	[Fact]
	public void StartFromHome ()
	{
		Start ();
		Assert.Contains ("[sound] click", Do ("press start"));
		Assert.True (Shown ("PlayScreen"));
		Assert.False (Shown ("HomeScreen"));
		// Right after the press level1 is still sliding in, between x 1 and 6; a second later it
		// sits at 0, to three decimal places.
		Assert.InRange (At ("level1").x, 1, 6);
		Assert.False (Shown ("tutorial"));
		Do ("wait 1");
		Assert.Equal (0, At ("level1").x, 3);
		Assert.Equal (-500, gm.lvlslctscreen.localPosition.x);
		Assert.Equal ("tutorial1", Get<Image> ("tutorial_sprite").sprite.name);
		Assert.False (Shown ("ring_curve1"));
	}

	[Fact]
	public void TutorialSkipsToTheNextSpriteAndClosesAfterTheLast ()
	{
		Start ();
		Do ("press start", "wait 1", "press skip");
		Assert.Equal ("tutorial2", Get<Image> ("tutorial_sprite").sprite.name);
		Do ("press skip");
		Assert.True (Shown ("tutorial"));
		Do ("wait 1");
		Assert.False (Shown ("tutorial"));
	}

	[Fact]
	public void LevelSelectOpensFromHomeAndFromPlay ()
	{
		Start ();
		Do ("press levels", "wait 1");
		Assert.True (Shown ("LevelSelectScreen"));
		Assert.False (Shown ("HomeScreen"));

		Start ();
		Do ("press start", "wait 1", "press levels", "wait 1");
		Assert.True (Shown ("LevelSelectScreen"));
		Assert.Equal (0, gm.lvlslctscreen.localPosition.x);
		Assert.False (Shown ("PlayScreen"));
		Assert.Equal (1, Get<Image> ("trail1").color.a);
		Assert.True (Get<Image> ("level2").color.a < 1);
		Do ("wait 1");
		Assert.Equal (1, Get<Image> ("level2").color.a);
	}

	[Fact]
	public void ALevelOpensOnlyWhenTheLevelsBeforeItAreCleared ()
	{
		Start (cleared: 1);
		// With only level 1 cleared, pressing level3 opens nothing, while level2 opens and sets
		// currentLevel to 1.
		Do ("press levels", "press level3", "wait 1");
		Assert.False (Shown ("PlayScreen"));
		Do ("press level2", "wait 1");
		Assert.True (Shown ("level2"));
		Assert.Equal (1, gm.currentLevel);
	}

	[Fact]
	public void SettingsFansTheButtonsOutAndBack ()
	{
		Start ();
		Vector3 settings = At ("settings");
		Do ("press settings", "wait 1");
		// Fanned out, facebook sits 80 below settings, sfx 80 right and 40 up, music 80 left, and
		// the settings icon dims to 0.4.
		Assert.Equal (settings.y - 80, At ("facebook").y, 3);
		Assert.Equal (settings.x + 80, At ("sfx").x, 3);
		Assert.Equal (settings.y + 40, At ("sfx").y, 3);
		Assert.Equal (settings.x - 80, At ("music").x, 3);
		Assert.Equal (0.4f, Get<Image> ("settings").color.a, 3);
		Do ("press settings", "wait 1");
		Assert.False (Shown ("facebook") || Shown ("sfx") || Shown ("music"));
		Assert.Equal (1, Get<Image> ("settings").color.a, 3);
	}

	[Fact]
	public void MusicAndSoundTogglesFlipTheSpriteAndMute ()
	{
		Start ();
		Do ("press settings", "wait 1", "press music");
		Assert.Equal ("music_off", Get<Image> ("music").sprite.name);
		Assert.True (Get<AudioSource> ("Music").mute);
		Do ("press music");
		Assert.Equal ("music", Get<Image> ("music").sprite.name);
		Assert.False (Get<AudioSource> ("Music").mute);
		Do ("press sfx");
		Assert.Equal ("sfx_off", Get<Image> ("sfx").sprite.name);
		Assert.DoesNotContain ("[sound]", Do ("press start"));
	}

	[Fact]
	public void TrayIconHandsOutTheLatestPieceAndDimsWhenEmpty ()
	{
		Start ();
		Do ("press start", "wait 1");
		// Level 1 starts with 2 pieces; the first handed out is mirror2, and the icon dims to 0.5
		// only when the count reaches 0.
		Assert.Equal ("2", Get<TextMesh> ("score").text);
		Do (Place (0, 4, 1));
		Assert.True (Shown ("mirror2"));
		Assert.False (Shown ("mirror1"));
		Assert.Equal ("1", Get<TextMesh> ("score").text);
		Assert.Equal (1, Get<SpriteRenderer> ("icon_Mirror").color.a);
		Do (Place (0, 2, 3));
		Assert.Equal ("0", Get<TextMesh> ("score").text);
		Assert.Equal (0.5f, Get<SpriteRenderer> ("icon_Mirror").color.a);
	}

	[Fact]
	public void PieceSnapsIntoAnEmptyCellAndGoesBackToTheTrayOtherwise ()
	{
		Start ();
		// 430 870 is 20 pixels off the centre of cell (4, 1), at 450 850, yet the piece snaps to
		// that cell's centre.
		Do ("press start", "wait 1", "drag " + Icon (0) + " 430 870");
		var piece = Get<BaseDraggable> ("mirror2");
		Assert.Equal (new Vector2 (2, 3.5f), (Vector2)At ("mirror2"));
		Assert.True (piece.isInsideGrid);
		Assert.Equal (1, gm.logic.Level.grid [1, 4]);

		// Neither drop leaves a piece: mirror1 never appears and the count stays 1.
		Do (Place (0, 0, 1), "drag " + Icon (0) + " 250 150");
		Assert.False (Shown ("mirror1"));
		Assert.Equal ("1", Get<TextMesh> ("score").text);

		Do ("drag " + Cell (4, 1) + " " + Cell (3, 2));
		Assert.Equal (new Vector2 (1, 2.5f), (Vector2)At ("mirror2"));
		Assert.Equal (0, gm.logic.Level.grid [1, 4]);
		Assert.Equal (1, gm.logic.Level.grid [2, 3]);

		// Dropped on cell (4, 5) the piece leaves the scene and the grid and returns to the tray,
		// raising the count to 2.
		Do ("drag " + Cell (3, 2) + " " + Cell (4, 5));
		Assert.False (Shown ("mirror2"));
		Assert.False (piece.isInsideGrid);
		Assert.Equal ("2", Get<TextMesh> ("score").text);
	}

	[Fact]
	public void PlayLocksPiecesAndDrawsTheBeamTravelling ()
	{
		Start ();
		Do ("press start", "wait 1", Place (0, 4, 1), "press play", "wait 0.5");
		Assert.True (Shown ("stop"));
		var lights = gm.logic.lightManager.lights;
		// The view draws the beam from (-2, 3.5) to x 1.86 and then down; of three lights the
		// second points down and the third completes.
		Assert.Equal (3, lights.Count);
		Assert.Equal (-1, lights [1].direction.y, 3);
		Assert.True (lights [2].isComplation);
		Assert.Matches (@"line 2 pts \(-2, 3\.5\)->\(1\.86, 3\.5\)", Host.View ());
		Assert.Matches (@"line 2 pts \(1\.86, 3\.5\)->\(1\.86, 2\.\d+\)", Host.View ());
		Do ("drag " + Cell (4, 1) + " " + Cell (2, 3));
		Assert.Equal (2, At ("mirror2").x);
		Assert.True (Get<GameIcon> ("icon_Mirror").disableInput);
	}

	[Fact]
	public void StopClearsTheLightAndUnlocksPieces ()
	{
		Start ();
		Do ("press start", "wait 1", Place (0, 4, 1), "press play", "wait 0.3", "press stop");
		// After stop no line is drawn and the piece moves again, to cell (2, 3) at x 0; two
		// seconds later the play screen is still up.
		Assert.DoesNotContain (" line ", Host.View ());
		Assert.False (Shown ("stop"));
		Do ("drag " + Cell (4, 1) + " " + Cell (2, 3), "wait 2");
		Assert.Equal (0, At ("mirror2").x);
		Assert.True (Shown ("PlayScreen"));
	}

	[Fact]
	public void StopIsIgnoredOnceTheLevelIsComplete ()
	{
		SolveLevel1 ();
		// Called straight after solving: the stop button stays active, all three lights remain and
		// the placed piece stays locked.
		gm.logic.StopPlaying ();
		Assert.True (gm.stopPlayingBtn.activeSelf);
		Assert.Equal (3, gm.logic.lightManager.lights.Count);
		Assert.True (gm.logic.Level.items [1].inputInactive);
	}

	[Fact]
	public void CompletionFillsTheDestinationThenShowsTheEndScreenAndSaves ()
	{
		Start ();
		Do ("press start", "wait 1", Place (0, 4, 1), "press play", "wait 1.2");
		// At 1.2 seconds the destination's fill is part way in; within the next second the finish
		// sound plays.
		Assert.InRange (Get<SpriteRenderer> ("fill").color.a, 0.2f, 0.8f);
		Assert.Contains ("[sound] finish", Do ("wait 1"));
		Assert.True (Shown ("EndScreen"));
		Assert.False (Shown ("PlayScreen"));
		Assert.Equal ("level_no1", Get<Image> ("levelno").sprite.name);
		Assert.Equal ("stars2", Get<Image> ("stars").sprite.name);
		Assert.Equal (1, PlayerPrefs.GetInt ("clearedlevels"));
		Do ("wait 1");
		Assert.False (Shown ("level1"));
	}

	[Fact]
	public void StarsCountThePiecesLeftInTheTray ()
	{
		Start ();
		Do ("press start", "wait 1", Place (0, 4, 1), Place (0, 2, 3), "press play", "wait 3");
		// Both level 1 pieces placed leaves none, giving stars1, one below the stars2 earned with
		// one piece left.
		Assert.Equal ("stars1", Get<Image> ("stars").sprite.name);

		OpenLevel (2, cleared: 1);
		Do (Place (0, 0, 4), Place (1, 4, 4), "press play", "wait 3");
		Assert.Equal ("stars3", Get<Image> ("stars").sprite.name);
	}

	[Fact]
	public void ProgressNeverGoesDownAndSurvivesARestart ()
	{
		string prefs = Start (cleared: 2);
		Do ("press start", "wait 1", Place (0, 4, 1), "press play", "wait 3");
		Assert.True (Shown ("EndScreen"));
		Assert.Equal (2, PlayerPrefs.GetInt ("clearedlevels"));

		// Same prefs path, so the restart reads the saved count of 2 and shows the second trail
		// and third icon in full, unlike Launch with one cleared.
		Start (prefs: prefs);
		Assert.Equal (1, gm.trans [1].color.a);
		Assert.Equal (1, gm.levelicons [2].color.a);
	}

	[Fact]
	public void ReplayRestartsFromTheLayoutAndNextStartsTheFollowingLevel ()
	{
		SolveLevel1 ();
		Do ("press replay", "wait 1");
		Assert.True (Shown ("level1"));
		Assert.False (Shown ("mirror2"));
		Assert.Equal ("2", Get<TextMesh> ("score").text);
		// Replay takes every item out of the grid and unlocks it, with the tray count back at 2.
		Assert.DoesNotContain (gm.logic.Level.items, i => i.isInsideGrid || i.inputInactive);

		Do (Place (0, 4, 1), "press play", "wait 3", "press next", "wait 1");
		Assert.True (Shown ("level2"));
		Assert.False (Shown ("level1"));
		Assert.True (Shown ("icon_BumpMirror"));
		// The count saved by solving level 1 shows the first trail and second icon in full.
		Assert.Equal (1, gm.trans [0].color.a);
		Assert.Equal (1, gm.levelicons [1].color.a);
		Assert.False (Shown ("tutorial"));

		// After the last level, next starts the first again.
		OpenLevel (3, cleared: 2);
		Do (Place (0, 1, 3), Place (1, 2, 3), "press play", "wait 3", "press next", "wait 1");
		Assert.True (Shown ("level1"));
		Assert.Equal (0, gm.currentLevel);
	}

	[Fact]
	public void BlocksStopTheBeam ()
	{
		OpenLevel (2, cleared: 1);
		Do ("press play", "wait 3");
		// Level 2 with no pieces placed: the last light has zero direction, starts at y 2.05 and
		// does not complete.
		Assert.Equal (Vector2.zero, LastLight.direction);
		Assert.Equal (2.05f, LastLight.from.y, 3);
		Assert.False (LastLight.isComplation);
		Assert.True (Shown ("PlayScreen"));
	}

	[Fact]
	public void OnlyLightOfTheWantedColourAndFormCompletes ()
	{
		// The prism alone: a white wave, drawn as three coloured waves, of the wrong colour.
		OpenLevel (3, cleared: 2);
		Do (Place (0, 1, 3), "press play", "wait 3");
		Assert.Equal (LightMoveType.Wave, LastLight.moveType);
		Assert.Contains ("#58B573", Host.View ());
		Assert.Contains ("#69CAFE", Host.View ());
		Assert.Contains ("#E74D48", Host.View ());
		Assert.True (Shown ("PlayScreen"));

		// The lens after the prism turns the wave back into photons: red, of the wrong form.
		OpenLevel (3, cleared: 2);
		Do (Place (0, 1, 3), Place (2, 2, 3), Place (1, 3, 3), "press play", "wait 3");
		Assert.Equal (LightMoveType.Photon, LastLight.moveType);
		Assert.Matches (@"line 2 pts .* #FF0000", Host.View ());
		Assert.True (Shown ("PlayScreen"));

		// Prism and filter: a red wave, accepted.
		OpenLevel (3, cleared: 2);
		Do (Place (0, 1, 3), Place (1, 2, 3), "press play", "wait 3");
		// \d\d+ needs at least 10 points, a wave's curve, where a photon's segment has 2.
		Assert.Matches (@"line \d\d+ pts .* #FF0000", Host.View ());
		Assert.True (Shown ("EndScreen"));
	}
}
