// The start: builds the race or the dungeon in code, as the engine would load it, plays it at 60
// frames a second on the stand-in's frame loop, and prints what happens.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : string.Empty;
		if (scene == "race") Race();
		else if (scene == "dungeon") Dungeon();
		else {
			Console.WriteLine("Run one of:\n  dotnet run --project example -- race\n  dotnet run --project example -- dungeon");
			return 1;
		}
		return 0;
	}

	// Presses the start button after a frame, prints each line once it is typed in full, then
	// where the runners ended.
	static void Race()
	{
		UI_StartButton button = Scenes.Race();
		GameObject[] runners = Enumerable.Range(1, 7).Select(i => GameObject.Find("Runner" + i)).ToArray();
		Text text = GameObject.Find("Canvas/SerifWindow_Character/Text").GetComponent<Text>();
		Frames.Step(1 / 60f);
		Console.WriteLine("input before the start: " + (Common.inputFlag ? "open" : "blocked"));
		button.click();
		Console.WriteLine("input after the start: " + (Common.inputFlag ? "open" : "blocked"));
		string shown = string.Empty;
		bool printed = false;
		for (int frame = 0; frame < 61 * 60; frame++) {
			Frames.Step(1 / 60f);
			if (text.text != shown) {
				shown = text.text;
				printed = false;
			} else if (shown != string.Empty && !printed) {
				printed = true;
				Console.WriteLine("{0,5:F1} s  {1}: {2}", Time.time, text.GetComponent<UI_TargetTracking>().target.name, shown.Replace("\n", " "));
			}
		}
		foreach (GameObject runner in runners) Console.WriteLine(runner.name + " ended at " + runner.transform.position);
		Console.WriteLine("winner: " + runners.First(runner => runner.transform.position.z < -28.5f).name);
		Console.WriteLine("active scene: " + SceneManager.GetActiveScene().name);
	}

	// Walks through the camera zone into the room, works the lever, jumps and quits.
	static void Dungeon()
	{
		GameObject player = Scenes.Dungeon();
		Camera camera = Camera.main;
		GameObject[] rooms = GameObject.FindGameObjectsWithTag("Room");
		Transform lever = rooms[0].transform.FindChild("Lever");
		void Play(string what, string key, float seconds)
		{
			if (key != null) Input.SetKey(key, true);
			Frames.Run(seconds);
			if (key != null) Input.SetKey(key, false);
			Console.WriteLine("{0}: player at {1}, field of view {2}, camera {3}, rooms active: {4}, lever {5}, quit asked: {6}",
				what, player.transform.position, camera.fieldOfView, camera.transform.parent == player.transform ? "riding with the player" : "fixed",
				string.Join(" ", rooms.Where(room => room.activeSelf).Select(room => room.name)),
				lever.FindChild("On").gameObject.activeSelf ? "On" : "Off", Application.quitAsked);
		}
		Play("start", null, 1 / 60f);
		Input.SetAxis("Vertical", 1);
		Play("walk into the camera zone", null, 1.5f);
		Play("walk on into the room", null, 3.5f);
		Input.SetAxis("Vertical", 0);
		Play("stop in front of the lever", null, 1);
		Play("press k", "k", 0.1f);
		Play("press m, mid-jump", "m", 0.2f);
		Play("land", null, 1.5f);
		Play("press Escape", "escape", 1 / 60f);
	}
}
