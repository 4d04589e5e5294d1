/*
 * Runs the race scene from its start button to the return to Main, with Random seeded so that the
 * runners and the cheering bubble play out the same way each time. A second case checks the start
 * button alone against an object named Main.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RaceTests : SceneTest
{
	[Fact]
	public void RaceRunsSevenRunnersTheWinnerSpeaksAndMainLoads()
	{
		// Seed 2 replaces SceneTest's seed 1 before the scene is built.
		UnityEngine.Random.InitState(2);
		UI_StartButton button = Scenes.Race();
		GameObject[] runners = Enumerable.Range(1, 7).Select(i => GameObject.Find("Runner" + i)).ToArray();
		Text text = GameObject.Find("Canvas/SerifWindow_Character/Text").GetComponent<Text>();
		UI_TargetTracking bubble = text.GetComponent<UI_TargetTracking>();
		Frames.Step(1 / 60f);
		Assert.False(Common.inputFlag);
		// Input stays blocked until the start button is clicked.
		button.click();
		Assert.True(Common.inputFlag);
		// The cheering lines at 5, 15 and 25 s; with this seed Runner7 has one.
		List<string> cheering = new List<string>();
		// Waits of 6, 10 and 10 s sample the bubble's target at 6, 16 and 26 s, each just after a
		// cheering line.
		foreach (float wait in new[] { 6, 10, 10 }) {
			Frames.Run(wait);
			cheering.Add(bubble.target.name);
		}
		Assert.Contains("Runner7", cheering);
		Frames.Run(15);
		// At 41 s exactly one runner has passed z -28.5 and stopped at (1, 0, -29), while the
		// others stand at -28.
		GameObject winner = runners.Single(runner => runner.transform.position.z < -28.5f);
		Near(new Vector3(1, 0, -29), winner.transform.position);
		Assert.All(runners.Where(runner => runner != winner), runner => Assert.Equal(-28, runner.transform.position.z, 3));
		Assert.Same(winner, bubble.target);
		Assert.NotEqual("", text.text);
		// Cat2 names the winner's number at 45 s.
		Frames.Run(5);
		// Substring(6) drops 'Runner' from the name, leaving its number.
		Assert.StartsWith(winner.name.Substring(6) + "枠", text.text);
		Assert.NotEqual("Main", SceneManager.GetActiveScene().name);
		Frames.Run(15);
		// Main is expected by 61 s but not at 46 s.
		Assert.Equal("Main", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void StartButtonRunsTheActionOfMainAndHides()
	{
		Action_Switch main = new GameObject("Main").AddComponent<Action_Switch>();
		UI_StartButton button = new GameObject("Button").AddComponent<UI_StartButton>();
		// The click turns on the action of the object named Main and hides the button.
		button.click();
		Assert.True(main.actionStart);
		Assert.False(button.gameObject.activeSelf);
	}
}
