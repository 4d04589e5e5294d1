/*
 * Plays the scene that Scenes.Dungeon builds around the returned player. It covers walking and
 * jumping from the axes and keys, the action key and escape, the sprite's row and column, camera
 * zones, rooms, hit actions and the two-child switch. Input.SetAxis and Input.SetKey hold a value
 * until it is set again, so each case sets input, runs frames and clears what later steps must not
 * see. The cases expect the camera zone at z 4 and a second room at z 10.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DungeonTests : SceneTest
{
	readonly GameObject _player;

	public DungeonTests()
	{
		_player = Scenes.Dungeon();
	}

	[Fact]
	public void PlayerWalksTheWayTheAxesPointAndStopsOnRelease()
	{
		// A second of full forward input is expected to carry the player between 1.7 and 2 units
		// along z, and full left input as far along -x.
		Input.SetAxis("Vertical", 1);
		Frames.Run(1);
		Assert.InRange(_player.transform.position.z, 1.7f, 2);
		Input.SetAxis("Vertical", 0);
		Input.SetAxis("Horizontal", -1);
		Frames.Run(1);
		Assert.InRange(_player.transform.position.x, -2, -1.7f);
		Input.SetAxis("Horizontal", 0);
		// Within 0.5 s of release the player is still, so the next 0.5 s leaves the position
		// unchanged. With Common.inputFlag false the axes are ignored.
		Frames.Run(0.5f);
		Vector3 stopped = _player.transform.position;
		Frames.Run(0.5f);
		Assert.Equal(stopped, _player.transform.position);
		Common.inputFlag = false;
		Input.SetAxis("Vertical", 1);
		Frames.Run(0.5f);
		Assert.Equal(stopped, _player.transform.position);
	}

	[Fact]
	public void PlayerJumpsOncePerPressOfM()
	{
		// Holding m starts one jump, and 2.2 s later the player is back at y 0 even though m is
		// still held. Only a release, one frame with m up, and a new press jump again.
		Input.SetKey("m", true);
		Frames.Run(0.2f);
		Assert.True(_player.transform.position.y > 0.5f);
		Frames.Run(2);
		Assert.Equal(0, _player.transform.position.y);
		Input.SetKey("m", false);
		Frames.Step(1 / 60f);
		Input.SetKey("m", true);
		Frames.Run(0.2f);
		Assert.True(_player.transform.position.y > 0.5f);
	}

	[Fact]
	public void ActionKeyWorksWhatIsAheadWithinTwoUnitsAndEscapeQuits()
	{
		// The player starts facing back, with k held from the first frame and a switch 1 unit behind.
		GameObject lever = new GameObject("Switch", typeof(BoxCollider));
		lever.transform.position = new Vector3(0, 1, -1.5f);
		Action_Switch switchScript = lever.AddComponent<Action_Switch>();
		// Holding k from the first frame works the switch within reach ahead, so actionStart turns
		// true.
		Input.SetKey("k", true);
		Frames.Run(0.5f);
		Assert.True(switchScript.actionStart);
		Input.SetKey("k", false);
		Frames.Step(1 / 60f);
		// Out of reach at 3 units.
		lever.transform.position = new Vector3(0, 1, -3.5f);
		// The fresh press, with the switch out of reach, leaves actionStart as it was.
		Input.SetKey("k", true);
		Frames.Step(1 / 60f);
		Assert.True(switchScript.actionStart);
		Assert.False(Application.quitAsked);
		Input.SetKey("escape", true);
		Frames.Step(1 / 60f);
		Assert.True(Application.quitAsked);
	}

	[Fact]
	public void SpriteRowFollowsTheDirectionAndColumnsStepOnlyWhileMoving()
	{
		// On the 4 by 4 sheet, the texture offset's x names the column and y the row, each in
		// quarters.
		Material sprite = _player.transform.FindChild("Billboard/Image").GetComponent<Renderer>().material;
		StageCharacter character = _player.GetComponent<StageCharacter>();
		HashSet<float> columns = new HashSet<float>();
		void Watch(float seconds)
		{
			columns.Clear();
			for (int i = (int)(seconds * 60); i > 0; i--) {
				Frames.Step(1 / 60f);
				columns.Add(sprite.GetTextureOffset("_MainTex").x);
			}
		}
		// Standing shows the wait column, 3 of 4.
		Frames.Run(0.5f);
		Watch(1);
		Assert.Equal(new HashSet<float> { 0.75f }, columns);
		// While walking, only columns 0, 0.25 and 0.5 appear.
		Input.SetAxis("Horizontal", 1);
		Frames.Run(0.3f);
		Watch(1);
		Assert.Equal(new HashSet<float> { 0, 0.25f, 0.5f }, columns);
		// Facing right is angleImageIds[1], row 2 of 4.
		Assert.Equal(0.25f, sprite.GetTextureOffset("_MainTex").y);
		Assert.Equal(Vector3.right, character.getFrontDirection());
		Input.SetAxis("Horizontal", 0);
		Input.SetAxis("Vertical", 1);
		Frames.Run(0.5f);
		// Facing forward shows the row at offset 0, and getFrontDirection follows the input.
		Assert.Equal(0, sprite.GetTextureOffset("_MainTex").y);
		Assert.Equal(Vector3.forward, character.getFrontDirection());
		// The camera's yaw adds to the direction: forward seen from 90 shows the left row, 1.
		Camera.main.transform.eulerAngles = new Vector3(0, 90, 0);
		Frames.Step(1 / 60f);
		Assert.Equal(0.5f, sprite.GetTextureOffset("_MainTex").y);
	}

	[Fact]
	public void CameraZoneTakesTheCameraWhileThePlayerIsInIt()
	{
		// Walking forward for 1.6 s is expected to bring the player into the camera zone. The
		// camera then leaves the player's hierarchy, moves to (4, 4, 4) and narrows to 40 degrees.
		// Another 1.6 s takes the player out, and the camera goes back under the player at its
		// earlier local position, with a 60 degree view.
		Camera camera = Camera.main;
		Vector3 behind = camera.transform.localPosition;
		Input.SetAxis("Vertical", 1);
		Frames.Run(1.6f);
		Assert.Equal(40, camera.fieldOfView);
		Assert.Null(camera.transform.parent);
		Near(new Vector3(4, 4, 4), camera.transform.position);
		// Tracking keeps the player at the centre of the view.
		Vector3 seen = camera.WorldToViewportPoint(_player.transform.position);
		Assert.Equal(0.5f, seen.x, 3);
		Assert.Equal(0.5f, seen.y, 3);
		Frames.Run(1.6f);
		Assert.Equal(60, camera.fieldOfView);
		Assert.Same(_player.transform, camera.transform.parent);
		Near(behind, camera.transform.localPosition);
	}

	[Fact]
	public void ControlModeTurnsThePlayerWithTheZoneCameraUntilItLeaves()
	{
		// With controlMode on, standing inside the zone turns the player to the yaw of the zone's
		// camera, 90, and leaving turns it back to 0.
		GameObject zone = GameObject.Find("CameraZone");
		zone.GetComponent<HitCamera>().controlMode = true;
		zone.transform.FindChild("Camera").eulerAngles = new Vector3(0, 90, 0);
		_player.transform.position = new Vector3(0, 0, 4);
		Frames.Step(1 / 60f);
		Assert.Equal(90, _player.transform.eulerAngles.y, 2);
		_player.transform.position = Vector3.zero;
		Frames.Step(1 / 60f);
		Assert.Equal(0, _player.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void EnteringARoomHidesTheOtherRoomsAndLeavingShowsThem()
	{
		// At z 10 the player is in the first room found, which stays shown while the other is
		// hidden. At the origin both are shown.
		GameObject[] rooms = GameObject.FindGameObjectsWithTag("Room");
		_player.transform.position = new Vector3(0, 0, 10);
		Frames.Step(1 / 60f);
		Assert.Equal((true, false), (rooms[0].activeSelf, rooms[1].activeSelf));
		_player.transform.position = Vector3.zero;
		Frames.Step(1 / 60f);
		Assert.Equal((true, true), (rooms[0].activeSelf, rooms[1].activeSelf));
	}

	[Fact]
	public void HitActionRunsTheObjectsOwnActionForItsTagsOnly()
	{
		// The plate is a trigger at z 20. Its Action_Rotation starts off and its Action_HitAction
		// reacts to the Character tag only. After one frame its mesh is drawn as a red line strip.
		GameObject plate = new GameObject("Plate", typeof(MeshRenderer), typeof(MeshFilter), typeof(BoxCollider));
		plate.transform.position = new Vector3(0, 0, 20);
		plate.GetComponent<BoxCollider>().isTrigger = true;
		Action_Rotation rotation = Frames.Load<Action_Rotation>(plate, r => r.actionStart = false);
		Frames.Load<Action_HitAction>(plate, h => h.hitTags = new[] { "Character" });
		Frames.Step(1 / 60f);
		Assert.Equal(MeshTopology.LineStrip, plate.GetComponent<MeshFilter>().mesh.GetTopology(0));
		Assert.Equal(new Color(1, 0, 0), plate.GetComponent<Renderer>().material.color);
		// A ball with a Rigidbody but without the tag leaves actionStart false, and the player
		// arriving turns it true.
		new GameObject("Ball", typeof(Rigidbody), typeof(BoxCollider)).transform.position = new Vector3(0, 0, 20);
		Frames.Step(1 / 60f);
		Assert.False(rotation.actionStart);
		_player.transform.position = new Vector3(0, 0, 20);
		Frames.Step(1 / 60f);
		Assert.True(rotation.actionStart);
		// A collision, with the trigger off, does the same.
		plate.GetComponent<BoxCollider>().isTrigger = false;
		_player.transform.position = Vector3.zero;
		Frames.Step(1 / 60f);
		_player.transform.position = new Vector3(0, 0, 20);
		Frames.Step(1 / 60f);
		// Leaving and coming back with a solid collider flips actionStart again, to false.
		Assert.False(rotation.actionStart);
	}

	[Fact]
	public void SwitchShowsItsStateAndRunsTheShownChildsEvent()
	{
		GameObject lever = new GameObject("Switch");
		// The children are named 'on' and 'Off'. Only 'on' has an event, which runs when the
		// switch loads with actionStart true and each time objAction shows it again; showing 'Off'
		// runs nothing.
		GameObject on = Scenes.Child(lever, "on"), off = Scenes.Child(lever, "Off");
		int events = 0;
		on.AddComponent<Action_Base_Event>().setActionFunc(new ActionCallable(() => events++));
		Frames.Load<Action_Switch>(lever, s => s.actionStart = true);
		Assert.Equal((true, false, 1), (on.activeSelf, off.activeSelf, events));
		Common.objAction(lever);
		Assert.Equal((false, true, 1), (on.activeSelf, off.activeSelf, events));
		Common.objAction(lever);
		Assert.Equal((true, false, 2), (on.activeSelf, off.activeSelf, events));
	}
}
