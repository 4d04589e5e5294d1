/*
 * Checks Common's on, off and action calls, TimerFunc's slots and the small per-object scripts for
 * rotation, UV scrolling, light flicker, sprite cells and a dungeon address. Each case builds its
 * objects in the empty scene that SceneTest's constructor resets. It then drives time with
 * Frames.Run or Frames.Step and reads the results back from transforms, materials and lights.
 * Frames.Load takes a delegate that sets the component's fields, and the cases use it wherever a
 * field must differ from its default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CoreTests : SceneTest
{
	[Fact]
	public void CommonReachesTheCallsThatAScriptRegistered()
	{
		// objOFF and objON set actionStart, while objAction flips it, so after objON it goes from
		// true to false.
		GameObject rotor = new GameObject("Rotor");
		Action_Rotation rotation = rotor.AddComponent<Action_Rotation>();
		Common.objOFF(rotor);
		Assert.False(rotation.actionStart);
		Common.objON(rotor);
		Assert.True(rotation.actionStart);
		Common.objAction(rotor);
		Assert.False(rotation.actionStart);
		// Left alone without Action_Base.
		Common.objAction(new GameObject("Plain"));
	}

	[Fact]
	public void TimerRunsEachCallAfterItsSecondsAndReusesSlotZero()
	{
		// setLength(2) gives two slots, which 'a' and 'b' fill. The third call therefore returns 0
		// and replaces 'a' with 'c', due at 0.2 s, so 'a' never runs. After 0.3 s only 'c' has run
		// and slot 0 has counted 0.3 s. After 1.3 s 'b', due at 1 s, has run too.
		TimerFunc timer = new GameObject("Timer").AddComponent<TimerFunc>();
		List<string> calls = new List<string>();
		timer.setLength(2);
		timer.setFunc(new ActionCallable(() => calls.Add("a")), 0.5f);
		timer.setFunc(new ActionCallable(() => calls.Add("b")), 1);
		Assert.Equal(0, timer.setFunc(new ActionCallable(() => calls.Add("c")), 0.2f));
		Frames.Run(0.3f);
		Assert.Equal(new[] { "c" }, calls);
		Assert.Equal(0.3f, timer.getTimeElapsed(0), 3);
		Frames.Run(1);
		Assert.Equal(new[] { "c", "b" }, calls);
	}

	[Fact]
	public void StoppedTimersNeverRun()
	{
		TimerFunc timer = new GameObject("Timer").AddComponent<TimerFunc>();
		List<string> calls = new List<string>();
		// Without setLength the timer holds one slot, so 'one slot' replaces 'replaced'. After
		// setLength(3), stopFunc cancels one call by the id that setFunc returned, and stopAllFunc
		// cancels every pending one, so only 'one slot' and 'kept' are ever called.
		timer.setFunc(new ActionCallable(() => calls.Add("replaced")), 0.1f);
		timer.setFunc(new ActionCallable(() => calls.Add("one slot")), 0.1f);
		Frames.Run(0.2f);
		timer.setLength(3);
		int id = timer.setFunc(new ActionCallable(() => calls.Add("stopped")), 0.1f);
		timer.setFunc(new ActionCallable(() => calls.Add("kept")), 0.1f);
		timer.stopFunc(id);
		Frames.Run(0.2f);
		timer.setFunc(new ActionCallable(() => calls.Add("all stopped")), 0.1f);
		timer.stopAllFunc();
		Frames.Run(0.2f);
		Assert.Equal(new[] { "one slot", "kept" }, calls);
	}

	[Fact]
	public void RotationWaitsForOnAndTurnsEveryStepUntilOff()
	{
		GameObject rotor = new GameObject("Rotor");
		// With actionStart false in the setup, nothing turns for 0.5 s until on() is called. Nine
		// turns of 3 degrees in 0.3 s give 27, and after off() the angle holds.
		Action_Rotation rotation = Frames.Load<Action_Rotation>(rotor, r => { r.actionStart = false; r.dirSpeed = new Vector3(0, 3, 0); });
		Frames.Run(0.5f);
		Assert.Equal(0, rotor.transform.eulerAngles.y);
		rotation.on();
		// One turn each 0.03 s, which is every second frame.
		Frames.Run(0.3f);
		Assert.Equal(27, rotor.transform.eulerAngles.y, 2);
		rotation.off();
		Frames.Run(0.3f);
		Assert.Equal(27, rotor.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void RotationWithATimeStopsAfterThirtyTurnsASecond()
	{
		GameObject rotor = new GameObject("Rotor");
		// With time set to 2, turning lasts 2 s only: 30 turns a second for 2 s is 60 turns of 2
		// degrees, 120 in all, and the remaining 3 s add nothing.
		Frames.Load<Action_Rotation>(rotor, r => { r.dirSpeed = new Vector3(0, 2, 0); r.time = 2; });
		Frames.Run(5);
		Assert.Equal(120, rotor.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void UvScrollMovesTheOffsetAndWrapsAboveOne()
	{
		GameObject water = new GameObject("Water", typeof(MeshRenderer));
		// A speed.x of 300 moves the offset by 0.3 each step.
		Frames.Load<Action_UvScroll>(water, s => s.speed = new Vector2(300, 0));
		Material material = water.GetComponent<Renderer>().material;
		// 0.3, 0.6, 0.9, then 1.2 wraps.
		Frames.Run(0.15f);
		Assert.Equal(0.2f, material.GetTextureOffset("_MainTex").x, 4);
		// objOFF freezes the offset at 0.2 and objAction starts the scroll again, so one more step
		// gives 0.2 + 0.3 = 0.5.
		Common.objOFF(water);
		Frames.Run(0.5f);
		Assert.Equal(0.2f, material.GetTextureOffset("_MainTex").x, 4);
		Common.objAction(water);
		Frames.Run(0.05f);
		Assert.Equal(0.5f, material.GetTextureOffset("_MainTex").x, 4);
	}

	[Fact]
	public void LightFlickersBetweenMinAndMaxOfItsStartValues()
	{
		GameObject lamp = new GameObject("Lamp", typeof(MeshRenderer));
		Light light = Scenes.Child(lamp, "Light", typeof(Light)).GetComponent<Light>();
		Material material = lamp.GetComponent<Renderer>().material;
		material.SetColor("_EmissionColor", new Color(1, 0.5f, 0));
		// min and max are percentages of the light's starting range and intensity, which the
		// asserts take as 10 and 1. With addEmissionBoost 1, the emission's red channel follows
		// the intensity, capped at 1.
		Action_LightFlash flash = Frames.Load<Action_LightFlash>(lamp, f => { f.min = 50; f.max = 100; f.add = 10; f.addEmissionBoost = 1; });
		HashSet<float> ranges = new HashSet<float>();
		for (int i = 0; i < 120; i++) {
			Frames.Step(1 / 60f);
			ranges.Add(light.range);
			// 50 to 100 percent of 10, give or take one step of 10 percent.
			Assert.InRange(light.range, 4, 11);
			Assert.Equal(light.range / 10, light.intensity, 4);
			Assert.Equal(Math.Min(1, light.range / 10), material.GetColor("_EmissionColor").r, 4);
		}
		// Over 120 frames the range must wander more than 3 units, so a constant value fails.
		Assert.True(ranges.Max() - ranges.Min() > 3);
		// action() toggles the flicker: the first call freezes the range for 0.5 s and the second
		// starts it again.
		flash.action();
		float stopped = light.range;
		Frames.Run(0.5f);
		Assert.Equal(stopped, light.range);
		flash.action();
		Frames.Run(0.5f);
		Assert.NotEqual(stopped, light.range);
	}

	[Fact]
	public void UvSettingShowsItsCellCountingRowsFromTheTop()
	{
		GameObject sprite = new GameObject("Sprite", typeof(MeshRenderer));
		Material[] materials = { new Material(), new Material() };
		// A 4 by 4 sheet gives cells a quarter wide and a quarter tall. Rows count from the top,
		// so row y sits at offset 1 - (y + 1) / 4: row 0 at 0.75 and row 3 at 0. Column 1 is at x
		// 0.25.
		UvSetting uv = Frames.Load<UvSetting>(sprite, u => { u.lengthX = 4; u.lengthY = 4; u.offsetX = 1; u.materials = materials; });
		Material material = sprite.GetComponent<Renderer>().material;
		Assert.Equal(new Vector2(0.25f, 0.25f), material.GetTextureScale("_MainTex"));
		Assert.Equal(new Vector2(0.25f, 0.75f), material.GetTextureOffset("_MainTex"));
		uv.setTextureOffsetY(3);
		Assert.Equal(new Vector2(0.25f, 0), material.GetTextureOffset("_MainTex"));
		// Eight columns halve the cell width and move column 1 to 0.125.
		uv.setTextureOffsetLengthX(8);
		Assert.Equal(new Vector2(0.125f, 0), material.GetTextureOffset("_MainTex"));
		// Indexes 2 and -1 fall outside the two materials and leave the renderer's material alone.
		// Index 1 swaps in materials[1] and carries the current offset across.
		uv.setMaterial(2);
		uv.setMaterial(-1);
		Assert.Same(material, sprite.GetComponent<Renderer>().material);
		uv.setMaterial(1);
		Assert.Same(materials[1], sprite.GetComponent<Renderer>().material);
		Assert.Equal(new Vector2(0.125f, 0), materials[1].GetTextureOffset("_MainTex"));
		// Mirroring is a negative x scale, which checkReverseImage reports.
		uv.setReverseImage(true);
		Assert.Equal(-1, sprite.transform.localScale.x);
		Assert.True(uv.checkReverseImage());
		uv.setReverseImage(false);
		Assert.False(uv.checkReverseImage());
	}

	[Fact]
	public void DungeonPartsAddressIsXThenZ()
	{
		DungeonParts parts = new GameObject("Parts").AddComponent<DungeonParts>();
		// The address joins x and z with an underscore.
		parts.setAddress(3, 12);
		Assert.Equal("3_12", parts._address);
	}
}
