// One test a job, each run through the host as a user would, on typed commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Receives all console output from the constructor on; Lines() reads it back so tests can
	/// check logged events such as sounds and scene loads.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts with an empty log and a
	/// freshly started host.
	/// </summary>
	public GameTests()
	{
		Console.SetOut(output);
		Host.Start();
	}

	static void Run(params string[] commands)
	{
		foreach (var command in commands) Host.Command(command);
	}

	/// <summary>
	/// Splits the log so far into lines and drops blank ones, so Last() is the newest message.
	/// </summary>
	string[] Lines() => output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);

	static Color ColorOf(string path) => Host.Find(path).GetComponent<Image>().color;

	static int Selected() => Host.Find("Canvas/ListControl").GetComponent<ListControl>().currentSelect;

	/// <summary>
	/// Checks all 26 letter buttons; for example, 4 means button 4 is white and buttons 1 to 3 and
	/// 5 to 26 are blue.
	/// </summary>
	static void AssertOnlyLetterWhite(int letter)
	{
		for (int i = 1; i <= 26; i++) Assert.Equal(i == letter ? Color.white : Color.blue, ColorOf("Canvas/charGroup/" + i));
	}

	// Chooses stage N on the select screen, as a user does.
	static void Stage(int n) => Run("wait 3", "click Canvas/charGroup/" + n, "wait 1", "click Canvas/ListControl/" + n, "wait 2");

	// Plays stage N with its right letter, up to the end menu.
	static void Win(int right) => Run("drop dragGroupPanel/D" + right + " dropZone", "wait 4");

	[Fact]
	public void SplashLogsStartThenLoadsSelectScreen()
	{
		// The splash has logged its Start screen by 1.9 s but has not yet loaded the select scene;
		// by 2.9 s it has.
		Run("wait 1.9");
		Assert.Contains("analytics screen: Start", Lines());
		Assert.DoesNotContain("load scene selectStageScene", Lines());
		Run("wait 1");
		Assert.Equal("load scene selectStageScene", Lines().Last());
	}

	[Fact]
	public void CarouselBuildsCardsAndDragSnapsToANearCard()
	{
		Run("wait 3");
		for (int i = 1; i <= 26; i++)
			Assert.Equal("SelectStage/Image/map" + i, Host.Find("Canvas/ListControl/" + i + "/Image").GetComponent<Image>().sprite.name);
		AssertOnlyLetterWhite(1);
		// Dragging 300 left selects index 3, whose card is named 4 and is centred at x 0, with
		// letter 4 lit; indexes count from 0, while names and letters count from 1.
		Run("drag Canvas/ListControl -300", "wait 1");
		Assert.Equal(3, Selected());
		Assert.Equal(0, Host.Find("Canvas/ListControl/4").transform.position.x, 1);
		AssertOnlyLetterWhite(4);
		// past the first card it wraps round to the last ones and settles there
		Run("drag Canvas/ListControl 600", "wait 3");
		Assert.Equal(23, Selected());
		Run("wait 1");
		Assert.Equal(23, Selected());
	}

	[Fact]
	public void TappingALetterCentresItsCard()
	{
		Run("wait 3", "click Canvas/charGroup/5");
		AssertOnlyLetterWhite(5);
		Run("wait 1");
		Assert.Equal(4, Selected());
		AssertOnlyLetterWhite(5);
	}

	[Fact]
	public void OnlyTheCentredCardChoosesItsStage()
	{
		// Card 3 is not centred while letter 5 is chosen, so clicking it logs no touch and the
		// select screen stays.
		Run("wait 3", "click Canvas/charGroup/5", "wait 1", "click Canvas/ListControl/3", "wait 0.1");
		Assert.DoesNotContain("touch", Lines());
		Assert.NotNull(Host.Find("Canvas"));
		Run("click Canvas/ListControl/5", "wait 0.1");
		// The centred card logs touch, loads the game scene and stores stage 5 counted from 1,
		// though the selected index was 4.
		Assert.Equal(new[] { "touch", "load scene GameScene" }, Lines().TakeLast(2));
		Assert.Equal(5, PlayerPrefs.GetInt("stage"));
	}

	[Fact]
	public void MascotTapSetsTap()
	{
		Run("wait 3", "click Canvas/mascot");
		Assert.True(Host.Find("Canvas/mascot").GetComponent<Animator>().bools["Tap"]);
	}

	[Fact]
	public void StageSetUpBuildsLettersQuizIconAndTutorial()
	{
		Stage(3);
		var letters = Enumerable.Range(0, 4).Select(n => Host.Find("dragGroupPanel/D" + n)).ToArray();
		// Stage 3's letter D0 is its own char3 and the other three are different letters; all four
		// have different colours, start on their marks and play popupHalf.
		Assert.Equal(new[] { "char3", "char19", "char16", "char24" }.Select(c => "Game/Char/" + c), letters.Select(l => l.GetComponent<Image>().sprite.name));
		Assert.Equal(4, letters.Select(l => l.GetComponent<Image>().color).Distinct().Count());
		for (int n = 0; n < 4; n++)
		{
			Assert.Equal(Host.Find("startPosition" + n).transform.position, letters[n].transform.position);
			Assert.Equal("popupHalf", letters[n].GetComponent<Animator>().state);
		}
		Assert.Equal("Game/Char/char3", Host.Find("dropImage").GetComponent<Image>().sprite.name);
		Assert.Null(Host.Find("ansImage"));
		Assert.Null(Host.Find("tutorialPanel"));

		// Restarting the host gives a fresh run, where stage 1 shows a tutorial that stage 3
		// lacks.
		Host.Start();
		Stage(1);
		Assert.NotNull(Host.Find("tutorialPanel"));
	}

	[Fact]
	public void WrongOrOutsideDropSendsTheLetterBackAndStopsItsSound()
	{
		Stage(3);
		Run("drop dragGroupPanel/D1 dropZone");
		// A drop on the zone runs its dragEnd(true) and then the item's dragEnd(false), so a wrong
		// letter logs wrong and then out; a drop elsewhere logs only out.
		Assert.Equal(new[] { "play Sound/19Start", "stop sound", "wrong", "out", "stop sound" }, Lines().TakeLast(5));
		Run("drop dragGroupPanel/D2");
		Assert.Equal(new[] { "play Sound/16Start", "out", "stop sound" }, Lines().TakeLast(3));
		for (int n = 1; n <= 2; n++)
			Assert.Equal(Host.Find("startPosition" + n).transform.position, Host.Find("dragGroupPanel/D" + n).transform.position);
		Assert.Null(Host.Find("dropZone"));
		var before = Lines().Length;
		Run("wait 3");
		// No more lines are logged after 3 s, so a failed drop leaves no delayed sound.
		Assert.Equal(before, Lines().Length);
	}

	[Fact]
	public void RightLetterPlaysTheRewardThenTheMenu()
	{
		Stage(3);
		Win(0);
		// After right, the reward plays stage 3's sounds in this order: its letter, its song, two
		// vocabulary sounds and an extra song.
		var sounds = Lines().SkipWhile(l => l != "right").Where(l => l.StartsWith("play "));
		Assert.Equal(new[] { "Char", "Song", "Vocab1", "Vocab2", "ExtraSong" }.Select(s => "play Sound/3" + s), sounds);
		Assert.Equal(new[] { 0f, 150f }, new[] { Host.Find("dragGroupPanel/D0").transform.position.x, Host.Find("dragGroupPanel/D0").transform.position.y });
		Assert.Null(Host.Find("dragGroupPanel/D1"));
		Assert.Null(Host.Find("dropImage"));
		foreach (var path in new[] { "ansImage/Image", "Vocabulary1/Image", "Vocabulary2/Image", "uiPanelObj/home" })
			Assert.NotNull(Host.Find(path));
		Assert.Equal("Game/Vocabulary/3Vocabulary2", Host.Find("Vocabulary2/Image").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void EndMenuButtonsAndAutoNext()
	{
		Stage(1);
		Win(1);
		// Stage 1 has no back button and stage 26, below, has no next; next and back store the
		// neighbouring stage and switch to it.
		Assert.Null(Host.Find("uiPanelObj/back"));
		Run("click uiPanelObj/next", "wait 0.1");
		Assert.Equal(2, PlayerPrefs.GetInt("stage"));
		Assert.Equal("load scene GameScene", Lines().Last());

		Host.Start();
		Stage(26);
		Win(2);
		Assert.Null(Host.Find("uiPanelObj/next"));
		Run("click uiPanelObj/back", "wait 2");
		Assert.Equal(25, PlayerPrefs.GetInt("stage"));
		Assert.Equal("Game/Char/char25", Host.Find("dropImage").GetComponent<Image>().sprite.name);

		Win(1);
		// Left alone for 10 s, the end menu moves on by itself: from stage 25 to stage 26, and
		// from stage 26 back to the select screen.
		Run("wait 10");
		Assert.Equal(26, PlayerPrefs.GetInt("stage"));
		Assert.Equal("load scene GameScene", Lines().Last());
		Run("wait 2");
		Win(2);
		Run("wait 10");
		Assert.Equal("load scene selectStageScene", Lines().Last());

		Stage(4);
		Win(0);
		Run("click uiPanelObj/home", "wait 0.1");
		Assert.Equal("load scene selectStageScene", Lines().Last());
	}
}
