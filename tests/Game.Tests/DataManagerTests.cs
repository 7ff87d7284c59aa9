/*
 * Checks the static Data class through the StandInTest base: the story lines chosen by the UI
 * culture, the stage list of a genuine build against the demo's, the English switch both ways, and
 * progress saved as JSON in SaveFile and read back. Tests set Application.genuine or the culture
 * before reading Data, because the lists and the demo flag follow those settings.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class DataManagerTests : StandInTest {
	// The story list follows the system language; index 0 is filler and one line a stage up to 27.
	[Theory]
	[InlineData("ko-KR", "오늘 밤 이곳에서 탈출한다")]
	[InlineData("ja-JP", "今夜、ここから脱出する。")]
	[InlineData("en-US", "I'm gonna escape from this madness tonight.")]
	public void StoryLinesFollowTheSystemLanguage(string culture, string firstLine) {
		CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo(culture);
		Assert.Equal(28, Data.stageNameList.Count);
		Assert.Equal(firstLine, Data.stageNameList[1]);
	}

	[Fact]
	public void GenuineBuildListsAllStagesAndTheDemoTen() {
		Application.genuine = true;
		Assert.False(Data.demoIs);
		// 29 entries: index 0, then Stage_1 at 1 through Stage_End at 28.
		Assert.Equal(29, Data.stageList.Count);
		Assert.Equal("Stage_1", Data.stageList[1]);
		Assert.Equal("Stage_End", Data.stageList[28]);

		// After StandIn.Reset the build counts as the demo again, and its list has 11 entries,
		// with Stage_32 at index 10.
		StandIn.Reset();
		Assert.True(Data.demoIs);
		Assert.Equal(11, Data.stageList.Count);
		Assert.Equal("Stage_32", Data.stageList[10]);
	}

	[Fact]
	public void ChangeEnglishSwapsInALineForEveryStage() {
		Data.englishIs = true;
		Data.changeEnglish();
		Assert.Equal(28, Data.stageNameList.Count);
		Assert.Equal("I saw them eating other people.", Data.stageNameList[3]);
		// Stage 27 has the last story line; its scene Stage_37 must show the English line in the
		// Comment text too.
		Data.nowStage = 27;
		Load("Stage_37");
		Assert.Equal("I will survive.", Find<UnityEngine.UI.Text>("Comment").text);
		Data.englishIs = false;
		Data.changeEnglish();
		Assert.Equal("누군가 나를 여기로 끌고 왔다", Data.stageNameList[6]);
	}

	// Progress is written as JSON and read back; the demo never writes.
	[Fact]
	public void SaveThenLoadGivesBackTheProgress() {
		Application.genuine = true;
		Data.clearStage = 7; Data.nowStage = 6; Data.beforeStage = 5; Data.lightMax = 1; Data.lightControl = 1;
		Data.Save();
		Assert.Contains("\"clearStage\":7", File.ReadAllText(SaveFile));
		// Zeroing every field before Load means the asserted values can only come from the file.
		Data.clearStage = Data.nowStage = Data.beforeStage = Data.lightMax = Data.lightControl = 0;
		Data.Load();
		Assert.Equal(new[] { 7, 6, 5, 1, 1 }, new[] { Data.clearStage, Data.nowStage, Data.beforeStage, Data.lightMax, Data.lightControl });
	}

	[Fact]
	public void UnreadableOrMissingFileGivesTheStartingValues() {
		Data.clearStage = Data.nowStage = 9;
		// Nothing has been saved yet in this test, so Load falls back to stage 1; the second Load
		// meets broken JSON and must fall back the same way.
		Data.Load();
		Assert.Equal(1, Data.clearStage);
		Assert.Equal(1, Data.nowStage);
		File.WriteAllText(SaveFile, "{ not json");
		Data.clearStage = Data.beforeStage = 9;
		Data.Load();
		Assert.Equal(1, Data.clearStage);
		Assert.Equal(1, Data.beforeStage);
	}

	[Fact]
	public void DemoWritesNoFile() {
		// Application.genuine is left unset, so this runs as the demo.
		Data.Save();
		Assert.False(File.Exists(SaveFile));
	}
}
