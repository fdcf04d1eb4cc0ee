/*
 * Tests that play the game through Program.Run text commands (down, move, up, click) and check the
 * view text each call returns, the captured console output (sounds, analytics, ads, URLs),
 * PlayerPrefs and the scene's objects. The constructor redirects the console and clears
 * PlayerPrefs, and Dispose restores the console. Launch builds a fresh Scene before its first Run,
 * so Arrange, Value and other helpers that read scene work only after Launch. Board cells are
 * addressed as (col, row), with row 0 at the bottom, and At turns them into pointer coordinates.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in is one global world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game as the start does: example's scene, then commands of the start's program.
public class GameTests : IDisposable
{
	// Only a chain of 5 and 6 at the top left can move; after it no dot has a neighbour worth one more.
	private static readonly string[] lastMove = { "5 6 9 20", "9 12 30 40", "14 16 18 22", "24 26 28 32" };
	/// <summary>
	/// Expected views are built and split with this separator, so it must match the line breaks the
	/// program writes.
	/// </summary>
	private static readonly string nl = Environment.NewLine;
	/// <summary>
	/// Field initializers run before the constructor body, so this holds the real console before
	/// SetOut replaces it.
	/// </summary>
	private readonly TextWriter console = Console.Out;
	/// <summary>
	/// Collects every console write of the test; Sounds and the text assertions search all of it,
	/// including what Launch printed.
	/// </summary>
	private readonly StringWriter output = new StringWriter();
	private Scene scene;

	public GameTests()
	{
		// xUnit builds a new instance per test, so each test gets its own capture and starts with
		// no saved scores or tutorial flag.
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	/// <summary>
	/// Setting "first" skips the tutorial. Without it, the prefs cleared in the constructor make
	/// this a first launch, which opens the tutorial page at camera 0 2200.
	/// </summary>
	private string Launch(bool tutorialDone = true)
	{
		if (tutorialDone)
		{
			PlayerPrefs.SetInt("first", 1);
		}
		scene = new Scene();
		return Program.Run(string.Empty);
	}

	// Sets the board's values, its rows given from the top.
	private void Arrange(params string[] rows)
	{
		for (int row = 0; row < 4; row++)
		{
			// rows[3 - row] maps the top-first list onto row 0 at the bottom; for example, the
			// last string sets row 0. Each string needs four numbers, and exactly four strings are
			// read.
			int[] values = rows[3 - row].Split(' ').Select(int.Parse).ToArray();
			for (int col = 0; col < 4; col++)
			{
				scene.board.boardElements[col, row].valueElement = values[col];
				// Refreshes the element after its value is set directly, outside the game's own
				// flow.
				scene.board.boardElements[col, row].UpdateSprite();
			}
		}
	}

	private int Value(int col, int row)
	{
		return scene.board.boardElements[col, row].valueElement;
	}

	private static string At(string command, int col, int row)
	{
		// Gives the cell's centre, 140 pixels apart. For example, col 2 and row 1 give "move 390
		// 410".
		return command + " " + (110 + 140 * col) + " " + (270 + 140 * row);
	}

	// Presses the first cell, drags through the others and releases.
	private static string Drag(params (int col, int row)[] cells)
	{
		Program.Run(At("down", cells[0].col, cells[0].row));
		foreach ((int col, int row) in cells.Skip(1))
		{
			Program.Run(At("move", col, row));
		}
		// Only the view after release is returned; the down and move views are discarded.
		return Program.Run("up");
	}

	/// <summary>
	/// Swipes at height 500. From the menu page (camera 0 1100), a leftward swipe such as 400 to
	/// 200 moves the camera 700 to the right, and a rightward swipe moves it 700 to the left.
	/// </summary>
	private static string Swipe(int from, int to)
	{
		Program.Run("down " + from + " 500");
		Program.Run("move " + to + " 500");
		return Program.Run("up");
	}

	private static string Camera()
	{
		// The first line of the view is the camera position.
		return Program.Run(string.Empty).Split(nl)[0];
	}

	private string[] Sounds()
	{
		// Sound names come back in the order they were played.
		return Regex.Matches(output.ToString(), "Sound: (\\w+)").Select(m => m.Groups[1].Value).ToArray();
	}

	[Fact]
	public void FirstLaunchOpensTheTutorial_LaterLaunchesANewBoardWithTheSavedScores()
	{
		Assert.StartsWith("camera 0 2200", Launch(tutorialDone: false));
		Assert.Equal(GameController.State.Tutorial, scene.game.state);

		PlayerPrefs.SetInt("lastscore", 12);
		PlayerPrefs.SetInt("best", 30);
		// The second Launch builds a new Scene but keeps the prefs set above, so those scores show
		// while a fresh board starts with eight 1s and eight 2s.
		Assert.StartsWith("camera 0 0" + nl + "btnPause" + nl + "score 0", Launch());
		int[] values = scene.board.boardElements.Cast<Element>().Select(e => e.valueElement).ToArray();
		Assert.Equal(8, values.Count(v => v == 1));
		Assert.Equal(8, values.Count(v => v == 2));
		Assert.Equal("12", scene.game.overScore.shownText);
		Assert.Equal("30", scene.game.overBest.shownText);
		Assert.Equal("30", scene.game.bestBestScore.shownText);
	}

	[Fact]
	public void AChainScoresSumTimesLength_GrowsItsLastDotAndRefillsTheBoard()
	{
		Launch();
		Arrange("1 2 1 2", "2 1 2 1", "1 2 1 2", "1 2 3 5");
		// Chains 1, 2 and 3 along the bottom row: (1+2+3)*3 = 18, with one clip per dot.
		string view = Drag((0, 0), (1, 0), (2, 0));

		Assert.Contains("score 18", view);
		Assert.Equal(new[] { "dot1", "dot2", "dot3" }, Sounds());
		Assert.Equal(4, Value(2, 0));
		// Column 0 held 1, 1, 2, 1 from the bottom; the used bottom dot is removed and the rest
		// fall to 1, 2, 1.
		Assert.Equal(new[] { 1, 2, 1 }, new[] { Value(0, 0), Value(0, 1), Value(0, 2) });
		for (int col = 0; col < 4; col++)
		{
			for (int row = 0; row < 4; row++)
			{
				Element element = scene.board.boardElements[col, row];
				Assert.True(element != null && element.col == col && element.row == row);
				// Every cell is filled, each element knows its own cell, and each has settled at
				// its cell's height.
				Assert.Equal(scene.board.boardCellPos[col, row].y, element.transform.position.y);
			}
		}
		Assert.Equal(GameController.State.Control, scene.game.state);
	}

	[Fact]
	public void GameOverSavesTheNewBestAndItsBoard_ShowsTheGameOverPageAndANewBoard()
	{
		Launch();
		Arrange(lastMove);
		// The chain 5 to 6 scores (5+6)*2 = 22 and leaves no move, which ends the game.
		string view = Drag((0, 3), (1, 3));

		Assert.Contains("over", Sounds());
		Assert.StartsWith("camera -700 1100" + nl + "score 22" + nl + "best 22", view);
		Assert.Equal(GameController.State.Menu, scene.game.state);
		Assert.Equal(22, PlayerPrefs.GetInt("best"));
		Assert.Equal(22, PlayerPrefs.GetInt("lastscore"));
		// The board is saved as best_col_row: the last dot grew from 6 to 7 at (1,3), and (0,2)
		// kept its 9.
		Assert.Equal(7, PlayerPrefs.GetInt("best_1_3"));
		Assert.Equal(9, PlayerPrefs.GetInt("best_0_2"));
		// Game over moves the camera to -700, the page whose icon is index 0.
		Assert.True(scene.scroll.iconPage[0].activeSelf);
		Assert.All(scene.board.boardElements.Cast<Element>(), e => Assert.InRange(e.valueElement, 1, 2));
		Assert.Equal("0", scene.game.textScore.shownText);
	}

	[Fact]
	public void TheBestPageShowsTheSavedBoardAndScore()
	{
		PlayerPrefs.SetInt("best", 50);
		for (int cell = 0; cell < 16; cell++)
		{
			// Cell n goes to col n%4, row n/4, so row 0 holds 1 to 4 and is printed last, because
			// the view lists rows from the top.
			PlayerPrefs.SetInt("best_" + cell % 4 + "_" + cell / 4, cell + 1);
		}
		Launch();
		Program.Run("click btnPause");

		Assert.EndsWith("best 50" + nl + "13 14 15 16" + nl + "9 10 11 12" + nl + "5 6 7 8" + nl + "1 2 3 4", Swipe(400, 200));
	}

	[Fact]
	public void PauseResumeAndNewGame()
	{
		Launch();
		Arrange("1 2 1 2", "2 1 2 1", "1 2 1 2", "1 2 1 2");
		// (1+2)*2 = 6 is the score that resuming must show again.
		Drag((0, 0), (1, 0));
		Element kept = scene.board.boardElements[3, 3];

		Assert.StartsWith("camera 0 1100" + nl + "btnResume", Program.Run("click btnPause"));
		Assert.Equal(GameController.State.Menu, scene.game.state);
		Assert.Contains("score 6", Program.Run("click btnResume"));
		Assert.Equal(GameController.State.Control, scene.game.state);
		Assert.True(kept == scene.board.boardElements[3, 3]);

		Program.Run("click btnPause");
		Assert.StartsWith("camera 0 0" + nl + "btnPause" + nl + "score 0", Program.Run("click btnNewGame"));
		Assert.Equal(GameController.State.Control, scene.game.state);
		// The old board's element now compares equal to null, so the new game replaced it rather
		// than reusing it.
		Assert.True(kept == null);
	}

	[Fact]
	public void ASwipeTurnsOnePageAndItsIcon()
	{
		Launch();
		Program.Run("click btnPause");
		Program.Run("down 400 500");
		// A 51-pixel drag, still pressed, runs one frame so the state can be checked mid-swipe.
		Engine.Pointer(349, 500, true);
		Engine.Frame();
		Assert.Equal(GameController.State.MovingCamera, scene.game.state);

		Assert.StartsWith("camera 700 1100", Program.Run("up"));
		Assert.Equal(GameController.State.Menu, scene.game.state);
		// Camera 700 shows icon 2 of the four page icons.
		Assert.Equal(new[] { false, false, true, false }, scene.scroll.iconPage.Select(icon => icon.activeSelf));
	}

	[Fact]
	public void TheTutorialConnectsItsDots_AndItsEndStartsTheGameFirstThenReturnsToTheMenu()
	{
		Launch(tutorialDone: false);
		Program.Run("down 250 480");
		Program.Run("move 330 480");
		Program.Run("up");
		Program.Run("down 390 300");
		// The view's last line shows the tutorial's two dots; this drag has not joined them.
		Assert.EndsWith("1 2", Program.Run("move 390 480"));
		Program.Run("up");
		Program.Run("down 250 480");
		// This drag joins the two dots, shown as "1 - 2".
		Assert.EndsWith("1 - 2", Program.Run("move 390 480"));
		Program.Run("up");
		Swipe(400, 200);

		// Ending the tutorial on first launch starts a game and sets the flag that skips the
		// tutorial next time.
		Assert.StartsWith("camera 0 0", Program.Run("click btnEndTutorial"));
		Assert.True(PlayerPrefs.HasKey("first"));
		Assert.Equal(GameController.State.Control, scene.game.state);
		Program.Run("click btnPause");
		Assert.StartsWith("camera 0 2200", Program.Run("click btnTutorial"));
		Swipe(400, 200);
		// Reopened from the menu, ending the tutorial returns to the menu page instead.
		Assert.StartsWith("camera 0 1100", Program.Run("click btnEndTutorial"));
		Assert.Equal(GameController.State.Menu, scene.game.state);
	}

	[Fact]
	public void TheSharedPostCarriesTheLastScoreAndItsResultReachesAnalytics()
	{
		PlayerPrefs.SetInt("lastscore", 37);
		Launch();
		Program.Run("click btnPause");
		Swipe(200, 400);
		Program.Run("click btnShareFB");
		// Two clicks still yield exactly one post line, which Assert.Single requires.
		Program.Run("click btnShareFB");

		Assert.Single(Regex.Matches(output.ToString(), "Facebook post: .*My score is 37 "));
		Assert.Contains("event function_called publish_facebook_delegate success", output.ToString());
	}

	[Fact]
	public void TheLeaderboardGetsTheBestScore()
	{
		PlayerPrefs.SetInt("best", 40);
		Launch();
		Program.Run("click btnPause");
		Program.Run("click btnGC");

		Assert.Contains("Authentication successful", output.ToString());
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: Player 40", output.ToString());
	}

	[Fact]
	public void RateMoreGamesAndLikeUsOpenTheirPages()
	{
		Launch();
		Program.Run("click btnPause");
		Swipe(400, 200);
		Swipe(400, 200);
		Program.Run("click btnRate");
		Program.Run("click btnMore");
		Program.Run("click btnLikeUs");

		Assert.Contains("Open URL: market://details?id=com.ixrevex.tinythief", output.ToString());
		Assert.Contains("Open URL: market://search?q=pub:IxreVex", output.ToString());
		Assert.Contains("Open URL: fb://profile/000000000000000", output.ToString());
	}

	[Fact]
	public void TheBannerIsCreatedOnAwakeAndANewOneShownWithEachGameAndPause()
	{
		Launch();
		Assert.Contains("created", output.ToString());
		Program.Run("click btnPause");
		Program.Run("click btnNewGame");

		// Three ad loads, each followed by "shown": the game started by Launch, the pause and the
		// new game.
		Assert.Equal(3, Regex.Matches(output.ToString(), "loads an ad.*" + nl + ".* shown").Count);
	}

	[Fact]
	public void AnalyticsGetsTheSessionViewsAndEvents_AndTheSampleSendsItsFour()
	{
		Launch();
		Program.Run("click btnPause");
		Engine.Quit();
		// TrimEnd removes a trailing '\r' that the regex captures when the line separator is
		// "\r\n".
		string hits = string.Join(nl, Regex.Matches(output.ToString(), "Analytics .*: (.*)").Select(m => m.Groups[1].Value.TrimEnd()));

		Assert.Equal(string.Join(nl, "session start", "event function_called create_newgame", "event button_press go_menu",
			"appview Menu", "event function_called application_quit", "session end"), hits);

		// Clears the capture, so the sample's four hits are matched alone.
		output.GetStringBuilder().Clear();
		new GameObject("Sample").AddComponent<SampleGoogleAnalytics>().ga = scene.game.ga;
		Engine.Frame();
		Assert.Matches("session start" + nl + ".*appview SceneA" + nl + ".*event eventCategory eventLabel eventAction 1234" + nl + ".*session end", output.ToString());
	}

	[Fact]
	public void AChainRefusesDiagonalsAndOtherValues_AndOneDotScoresNothing()
	{
		Launch();
		Arrange("5 5 5 5", "5 5 5 5", "1 2 5 5", "1 3 5 5");
		// From 1 at (0,0): 2 at (1,1) is diagonal, and 3 at (1,0) and 1 at (0,1) are not one more,
		// so the chain keeps one dot and changes nothing.
		Drag((0, 0), (1, 1), (1, 0), (0, 1));

		Assert.Equal("0", scene.game.textScore.shownText);
		Assert.Equal(new[] { 1, 3, 1, 2 }, new[] { Value(0, 0), Value(1, 0), Value(0, 1), Value(1, 1) });
	}

	[Fact]
	public void SwipingBackOntoThePreviousDotUndoesTheLastStep()
	{
		Launch();
		Arrange("5 5 5 5", "5 5 5 5", "2 5 5 5", "1 2 5 5");
		// Returning to (0,0) drops (1,0) from the chain; 1 then 2 up column 0 scores 6, and the
		// grown 3 falls to (0,0).
		Drag((0, 0), (1, 0), (0, 0), (0, 1));

		Assert.Equal("6", scene.game.textScore.shownText);
		Assert.Equal(3, Value(0, 0));
		Assert.Equal(2, Value(1, 0));
	}

	[Fact]
	public void CheckOutMoveFindsAPlusOneNeighbourInEachDirection()
	{
		Launch();
		// Neighbours differ by 3 across and 12 up, so no move exists and CheckOutMove returns
		// true.
		Arrange("46 49 52 55", "34 37 40 43", "22 25 28 31", "10 13 16 19");
		Assert.True(scene.game.CheckOutMove());
		foreach ((int col, int row) in new[] { (0, 1), (2, 1), (1, 0), (1, 2) })
		{
			int before = Value(col, row);
			// Setting one neighbour of 25 to 26 must make CheckOutMove false; the old value is
			// restored so each direction is tested alone.
			scene.board.boardElements[col, row].valueElement = Value(1, 1) + 1;
			Assert.False(scene.game.CheckOutMove());
			scene.board.boardElements[col, row].valueElement = before;
		}
	}

	[Fact]
	public void ANewDotTakesTheRarerOfOneAndTwo()
	{
		Launch();
		Arrange("5 5 5 5", "5 5 5 5", "5 5 5 5", "5 1 1 2");
		// The bottom row holds two 1s and one 2, so the new dot gets 2.
		scene.board.CreateElement(new Vector3(0, 0, 0), 0, 0);
		Assert.Equal(2, Value(0, 0));

		scene.board.boardElements[1, 0].valueElement = 2;
		scene.board.CreateElement(new Vector3(0, 0, 0), 0, 0);
		// Now there is one 1 against three 2s, so the new dot gets 1.
		Assert.Equal(1, Value(0, 0));
	}

	[Fact]
	public void TheBestIsKeptWhenNotBeaten()
	{
		PlayerPrefs.SetInt("best", 100);
		Launch();
		Arrange(lastMove);
		Drag((0, 3), (1, 3));

		Assert.Equal(100, PlayerPrefs.GetInt("best"));
		Assert.Equal(22, PlayerPrefs.GetInt("lastscore"));
		// When the best is not beaten, the board is not saved, though the last score still is.
		Assert.False(PlayerPrefs.HasKey("best_1_3"));
		Assert.Equal("100", scene.game.overBest.shownText);
	}

	[Fact]
	public void ASwipeTurnsNoPageBeyondTheFirstOrLastOrWhenItIsShort()
	{
		Launch();
		Program.Run("click btnPause");
		// A 50-pixel swipe turns no page.
		Swipe(400, 350);
		Assert.Equal("camera 0 1100", Camera());
		Swipe(200, 400);
		Swipe(200, 400);
		Assert.Equal("camera -700 1100", Camera());
		for (int swipe = 0; swipe < 4; swipe++)
		{
			Swipe(400, 200);
		}
		// From -700, only three pages lie to the right, so the fourth swipe turns nothing.
		Assert.Equal("camera 1400 1100", Camera());
		Assert.Equal(4, scene.scroll.curPage);
	}

	[Fact]
	public void AChainLongerThanTwiceTheClipsPlaysAClipAtEveryStep()
	{
		Launch();
		Arrange("20 22 24 26", "9 10 11 12", "8 7 6 5", "1 2 3 4");
		Program.Run(At("down", 0, 0));
		foreach ((int col, int row) in new[] { (1, 0), (2, 0), (3, 0), (3, 1), (2, 1), (1, 1), (0, 1), (0, 2), (1, 2), (2, 2) })
		{
			Program.Run(At("move", col, row));
		}

		// The chain climbs 1 to 11 without release. Clips cycle through five, so dot n plays clip
		// ((n-1) % 5) + 1.
		Assert.Equal(new[] { "dot1", "dot2", "dot3", "dot4", "dot5", "dot1", "dot2", "dot3", "dot4", "dot5", "dot1" }, Sounds());
	}
}
