/*
 * Drives the speech window that Scenes.Dialogue builds: fading in, typing, fading out, instant
 * showing and hiding, following a target on the canvas, and the scripts that feed it lines. The
 * constructor finds the window's Text and Window children and steps one frame before any case
 * runs. Shown samples the text each frame, so typing can be checked as a sequence of distinct
 * strings. An alpha of 0.6 is the window's fully shown value in every case here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogueTests : SceneTest
{
	readonly SerifWindow _serif;
	readonly Text _text;
	readonly Image _window;

	public DialogueTests()
	{
		_serif = Scenes.Dialogue();
		_text = _serif.transform.FindChild("Text").GetComponent<Text>();
		_window = _serif.transform.FindChild("Window").GetComponent<Image>();
		// This first frame runs before any case, and each case then finds the window at alpha 0.
		Frames.Step(1 / 60f);
	}

	// Each text shown frame by frame for the given time, once.
	List<string> Shown(float seconds)
	{
		// Repeats are dropped, so each step of the typing is listed once even when it lasts
		// several frames, and a text that comes back later is not listed again.
		List<string> shown = new List<string>();
		for (int i = (int)(seconds * 60); i > 0; i--) {
			Frames.Step(1 / 60f);
			if (!shown.Contains(_text.text)) shown.Add(_text.text);
		}
		return shown;
	}

	[Fact]
	public void DialogueFadesInTypesOneCharacterAStepAndFadesOutLater()
	{
		bool done = false;
		Assert.Equal(0, _window.color.a);
		// The window is expected part way through its fade at 0.2 s, and the text grows by one
		// character per step. The callback runs once 'Hello' is complete. The window then stays at
		// 0.6 for more than 4 s and is gone, with the text emptied, a second later.
		_serif.setTextAnimation("Hello", new ActionCallable(() => done = true));
		Frames.Run(0.2f);
		Assert.InRange(_window.color.a, 0.2f, 0.4f);
		Assert.Equal(new[] { "", "H", "He", "Hel", "Hell", "Hello" }, Shown(1));
		Assert.True(done);
		Assert.Equal(0.6f, _window.color.a, 4);
		Frames.Run(4);
		Assert.Equal(0.6f, _window.color.a, 4);
		Frames.Run(1);
		Assert.Equal(0, _window.color.a);
		Assert.Equal("", _text.text);
		// A new line stops the old one.
		_serif.setTextAnimation("Hello world", null);
		// 0.45 s into 'Hello world', the new call starts typing 'Bye' from its first letter, and
		// no part of the old line is seen again.
		Frames.Run(0.45f);
		_serif.setTextAnimation("Bye", null);
		Assert.Equal(new[] { "B", "By", "Bye" }, Shown(1));
	}

	[Fact]
	public void WindowShowsAndHidesAtOnceAndTypingCanBeCutShort()
	{
		// setText shows the full line and the window at once, with no fade. setVisible(false)
		// empties both, and setVisible(true) restores the same text.
		_serif.setText("Hi");
		Assert.Equal(("Hi", 0.6f), (_text.text, _window.color.a));
		_serif.setVisible(false);
		Assert.Equal(("", 0f), (_text.text, _window.color.a));
		_serif.setVisible(true);
		Assert.Equal("Hi", _text.text);
		bool done = false;
		_serif.setTextAnimation("Hello", new ActionCallable(() => done = true));
		// At 0.05 s three characters are typed. endTextAnimation completes the line at once and
		// still runs the callback.
		Frames.Run(0.05f);
		Assert.Equal("Hel", _text.text);
		_serif.endTextAnimation();
		Assert.Equal("Hello", _text.text);
		Assert.True(done);
		// No fade-out follows.
		Frames.Run(6);
		Assert.Equal(("Hello", 0.6f), (_text.text, _window.color.a));
	}

	[Fact]
	public void BubbleFollowsItsTargetOnTheCanvasAndHoldsWhileItIsInactive()
	{
		GameObject cat = new GameObject("Cat");
		// A quarter of the view right of and above the centre, 10 ahead of the camera.
		cat.transform.position = new Vector3(3.849002f, 2.886751f, 10);
		// After one frame the bubble sits at 200, 150 on the canvas for this point.
		_serif.setTarget(cat);
		Frames.Step(1 / 60f);
		RectTransform bubble = _window.transform as RectTransform;
		Assert.Equal(200, bubble.anchoredPosition.x, 2);
		Assert.Equal(150, bubble.anchoredPosition.y, 2);
		// Once the target is inactive, the bubble keeps its place even though the target has moved
		// to the centre.
		cat.SetActive(false);
		cat.transform.position = new Vector3(0, 0, 10);
		Frames.Step(1 / 60f);
		Assert.Equal(200, bubble.anchoredPosition.x, 2);
	}

	[Fact]
	public void SpeakingObjectSaysItsFirstTextOverItsTargetWhileOn()
	{
		GameObject cat = new GameObject("Cat");
		GameObject sign = new GameObject("Sign");
		// Within the first frame, Action_Serif hands its target to the window's UI_TargetTracking.
		// objAction on the sign speaks only while the sign is on, and then says the first of its
		// texts, 'Meow'.
		Frames.Load<Action_Serif>(sign, s => { s.texts = new[] { "Meow", "Purr" }; s.target = cat; s.serifWindow = _serif.gameObject; });
		Frames.Step(1 / 60f);
		Assert.Same(cat, _window.GetComponent<UI_TargetTracking>().target);
		Common.objOFF(sign);
		Common.objAction(sign);
		Frames.Run(1);
		Assert.Equal("", _text.text);
		Common.objON(sign);
		Common.objAction(sign);
		Frames.Run(1);
		Assert.Equal("Meow", _text.text);
	}

	[Fact]
	public void EventScriptMovesSpeaksAndReachesObjectsAfterTheirDelays()
	{
		GameObject box = new GameObject("Box");
		box.transform.position = new Vector3(2, 0, 0);
		Action_Switch lamp = new GameObject("Lamp").AddComponent<Action_Switch>();
		GameObject eventObject = new GameObject("Event");
		Action_Base_Event script = eventObject.AddComponent<Action_Base_Event>();
		bool timed = false;
		// All delays count from the objAction below, which runs this function. The checks at 0.9,
		// 1.9, 2.4 and 3.6 s fall around the lamp's on at 1, off at 2 and toggle at 3, the timer
		// at 1 and the serif at 0.5. The box is expected at 90 about z by 0.9 s.
		script.setActionFunc(new ActionCallable(() => {
			script.setMove("Box", 0.5f, new Vector3(2, 0, 5), 1);
			// From where the box stands now, not from where the move above ends.
			script.setAddMove("Box", 2, new Vector3(1, 0, 0), 0.5f);
			script.setRotate("Box", 0, 90, 0.5f);
			script.setSerif("Canvas/SerifWindow_Character", "Box", 0.5f, "Hi");
			script.setON("Lamp", 1);
			script.setOFF("Lamp", 2);
			script.setAction("Lamp", 3);
			script.setTimerFunction(new ActionCallable(() => timed = true), 1);
		}));
		Common.objAction(eventObject);
		Frames.Run(0.9f);
		Assert.False(lamp.actionStart || timed);
		Assert.Equal(90, box.transform.eulerAngles.z, 2);
		Frames.Run(1);
		Assert.True(lamp.actionStart && timed);
		// By 1.9 s the first move has ended at (2, 0, 5).
		Near(new Vector3(2, 0, 5), script.getObjPosition("Box"));
		Assert.Equal("Hi", _text.text);
		Assert.Same(box, _window.GetComponent<UI_TargetTracking>().target);
		Frames.Run(0.5f);
		Assert.False(lamp.actionStart);
		Frames.Run(1.2f);
		Assert.True(lamp.actionStart);
		// (3, 0, 0) is (2, 0, 0), where the box stood when setAddMove was called, plus (1, 0, 0),
		// not (2, 0, 5) plus it.
		Near(new Vector3(3, 0, 0), box.transform.position);
	}

	[Fact]
	public void EventMarkerSpinsThenFadesOutAndGoes()
	{
		GameObject marker = new GameObject("Marker");
		GameObject effect = Scenes.Child(marker, "Effect");
		ParticleSystem[] particles = { Scenes.Child(effect, "Particle_A", typeof(ParticleSystem)).GetComponent<ParticleSystem>(), Scenes.Child(effect, "Particle_B", typeof(ParticleSystem)).GetComponent<ParticleSystem>() };
		GameObject cube = Scenes.Child(effect, "Cube"), quad = Scenes.Child(effect, "Quad");
		Light light = Scenes.Child(effect, "Light", typeof(Light)).GetComponent<Light>();
		DungeonEvent dungeonEvent = marker.AddComponent<DungeonEvent>();
		// Half a turn about x every 2 s.
		Frames.Run(1);
		// A quarter turn about x carries the forward axis to -y.
		Near(new Vector3(0, -1, 0), cube.transform.rotation * Vector3.forward);
		// endAction stops both particle systems and hides the cube and quad at once. The light is
		// then expected between 3 and 5 at 0.25 s and at 0 by 0.55 s, when the marker is
		// destroyed, which Unity's bool conversion reports as false.
		dungeonEvent.endAction();
		Assert.False(particles[0].isPlaying || particles[1].isPlaying || cube.activeSelf || quad.activeSelf);
		Frames.Run(0.25f);
		Assert.InRange(light.intensity, 3, 5);
		Frames.Run(0.3f);
		Assert.Equal(0, light.intensity);
		Assert.False(marker);
	}
}
