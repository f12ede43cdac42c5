/*
 * Drives the menu scene through PlayerTests.Run and checks popups, notices, the score label,
 * mission selection and saved progress by filtering its log. The last two tests load the scene
 * directly through Host and inspect components for language changes and popup input.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	private static List<string> Lines(List<string> log, string start)
	{
		// Matches the text after the first space, so a leading number is ignored for the match but
		// kept in the returned lines.
		return log.FindAll(l => l.Substring(l.IndexOf(' ') + 1).StartsWith(start));
	}

	[Fact]
	public void ConfirmPopupPausesAndItsAnswersDriveTheFlowAndTheTickSetsTheOption()
	{
		List<string> log = PlayerTests.Run("menu", "10 tap QuitButton", "20 tap ButtonCancel", "30 tap ControlsButton", "35 tap Back", "40 tap Play", "58 tap ButtonClose", "62 pref option_show_tutorial False", "66 pref option_show_tutorial True", "75 tap TutorialToggle", "80 tap ButtonClose", "100 hold Return", "101 release Return", "170 tap QuitButton", "180 hold Return");
		Assert.Contains("10: popup: Quit the game? [ButtonCancel 'Cancel'] [ButtonConfirm 'Quit']", log);
		// The quit popup pauses time until it is answered.
		Assert.Contains("10: time: paused", log);
		Assert.Contains("19: screen MissionSelect", log);
		Assert.Contains("20: time: running", log);
		Assert.Contains("55: popup: Use WASD to move. [ButtonClose] tick on", log);
		// The close tapped at 58 resumes nothing; the close answer is logged only at 79.
		Assert.DoesNotContain("58: time: running", log);
		// A pref change while the popup is shown updates its tick.
		Assert.Contains("62: popup: Use WASD to move. [ButtonClose] tick off", log);
		Assert.Contains("75: option ShowTutorial: False", log);
		Assert.Contains("80: time: running", log);
		Assert.Empty(Lines(log, "popup: Mission complete!"));
		// One answer per popup: cancel, then close, then confirm.
		Assert.Equal(new[] { "19: popup answer: cancel", "79: popup answer: close", "180: popup answer: confirm" }, Lines(log, "popup answer"));
		Assert.Contains("180: screen Exit", log);
		Assert.Equal("180: quit", log[log.Count - 1]);
	}

	[Fact]
	public void NoticesShowOneAfterAnotherWithTheImmediateOneFirst()
	{
		List<string> log = PlayerTests.Run("menu", "10 notice 0.3 Wave one", "12 notice 0.3 Wave two", "14 notice 0.3 Wave three", "20 notice! 0.3 Retreat!", "150 notice! 1 Regroup!");
		// GetRange skips the first notice line. Wave one shows first; the immediate Retreat! then
		// goes ahead of the queued Wave two and Wave three, and every notice is followed by its
		// clearing '-'.
		Assert.Equal(new[] { "18: notice: Wave one", "22: notice: -", "41: notice: Retreat!", "54: notice: -", "74: notice: Wave two",
			"86: notice: -", "107: notice: Wave three", "120: notice: -", "159: notice: Regroup!", "193: notice: -" }, Lines(log, "notice: ").GetRange(1, 10));
	}

	[Fact]
	public void ScoreShowsTheIncrementUntilTwoSecondsAfterTheLastChange()
	{
		List<string> log = PlayerTests.Run("menu", "10 score 100 100", "40 score 150 50");
		// The increment shows from 40 until 100: 60 steps, which the status lines of other tests
		// show as two seconds (t=2.0 at 60).
		Assert.Equal(new[] { "1: score: Score: 0 ", "10: score: Score: 100 +100", "40: score: Score: 150 +50", "100: score: Score: 150 " },
			Lines(log, "score: "));
	}

	[Fact]
	public void MissionsSelectByToggleOrCentringAndTheOutroUnlocksTheNext()
	{
		List<string> log = PlayerTests.Run("menu", "10 tap Toggle3", "20 center MISSION_2", "30 tap Toggle1", "40 tap Play", "60 hold Return", "61 release Return", "110 hold Return", "111 release Return", "160 center MISSION_2");
		// The tiles sit 300 apart in x, and only the first is open at the start.
		Assert.Contains("1: tiles: MISSION_1 at x=0; MISSION_2 locked at x=300; MISSION_3 locked at x=600; MISSION_4 locked at x=900; ", log);
		Assert.Equal(new[] { "1: title: THE LANDING", "10: title: THE FLEET", "20: title: THE PASS", "30: title: THE LANDING", "40: title: -",
			"141: title: THE LANDING", "160: title: THE PASS" }, Lines(log, "title: "));
		// Completing the first mission marks it done at 105; the outro then opens the second at
		// 141.
		Assert.Equal(new[] { "1: saved progress: 1 open, 2 locked, 3 locked, 4 locked", "105: saved progress: 1 open done, 2 locked, 3 locked, 4 locked",
			"141: saved progress: 1 open done, 2 open, 3 locked, 4 locked" }, Lines(log, "saved progress: "));
	}

	[Fact]
	public void ACompletionUnlocksOnlyTheMissionAfterIt()
	{
		List<string> log = PlayerTests.Run("menu", "0 pref completed_mission_2 True");
		// Only mission 3 opens: mission 2 is done but still locked.
		Assert.Contains("1: saved progress: 1 open, 2 locked done, 3 open, 4 locked", log);
	}

	[Fact]
	public void LanguageChangesReachShownTextsAndAReloadKeepsTheLanguage()
	{
		Host.Reset();
		Host.Load(MenuScene.Build);
		Host.Step();
		Localization localization = Object.FindObjectOfType<Localization>();
		localization.ChangeLanguage(Localization.currentIndex.locales[1]);
		UILabel title = Host.Find("Title").GetComponent<UILabel>();
		// The title shows the second locale's text, in capitals.
		Assert.Equal("DE LANDING", title.text.Value);
		GameEvents.Invoke(new ScoreChangedEvent(7, 7));
		// A score change after the language switch still fills the label.
		Assert.Equal("Score: 7", Host.Find("ScoreLabel").GetComponent<UILabel>().text.Value);

		string copy = Path.GetTempFileName();
		// A tab-separated sheet: a header row naming the key column and two locales, then one text
		// row for the first mission's name.
		File.WriteAllText(copy, "sheet\tkey\ten-GB\tnl-NL\ntext\tmissionselect_mission01_name\tLanding\tLanding (nieuw)\n");
		Host.SetField(localization, "webDataPath", copy);
		bool finished = false;
		localization.ForceWebReload(() => finished = true);
		// Both the callback and loadingFinished are checked right after the call, so the reload
		// has finished before the call returns.
		Assert.True(finished && Localization.loadingFinished);
		// The reloaded text keeps the language chosen above.
		Assert.Equal("LANDING (NIEUW)", title.text.Value);
		File.Delete(copy);
	}

	[Fact]
	public void LoadingPopupIgnoresKeysAndConfirmCallbackRunsOnConfirm()
	{
		Host.Reset();
		Host.Load(MenuScene.Build);
		Host.Step();
		GameObject dialog = Host.Find("Dialog");
		GameEvents.Invoke(new ShowPopUpEvent(PopUp.Type.Loading, new UnlocalizedStringItem("Loading"), 3));
		Host.SetKey(KeyCode.Return, true);
		for(int i = 0; i < 20; i++) Host.Step();
		Host.SetKey(KeyCode.Return, false);
		// Twenty steps with Return held leave the loading popup open and time stopped.
		Assert.True(dialog.activeSelf);
		Assert.Equal(0f, Time.timeScale);

		int confirmed = 0;
		ShowPopUpEvent confirm = new ShowPopUpEvent(PopUp.Type.Confirm, new UnlocalizedStringItem("Sure?"), 3);
		confirm.confirmCallback += () => confirmed++;
		GameEvents.Invoke(confirm);
		Host.Find("ButtonConfirm").GetComponent<UIButton>().Tap();
		Host.Step();
		GameEvents.Invoke(new ShowPopUpEvent(PopUp.Type.Alert, new UnlocalizedStringItem("Again"), 3));
		for(int i = 0; i < 20; i++) Host.Step();
		// The confirm callback ran once, and the alert after it stays open through twenty steps.
		Assert.Equal(1, confirmed);
		Assert.True(dialog.activeSelf);
	}
}
