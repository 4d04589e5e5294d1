// The example's scenes, built in code as the engine would load them: objects, hierarchy,
// components and their inspector values.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	// The main camera and a canvas with the serif window, whose children exist before it.
	public static SerifWindow Dialogue()
	{
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
		GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
		(canvas.transform as RectTransform).sizeDelta = new Vector2(800, 600);
		GameObject window = Child(canvas, "SerifWindow_Character", typeof(RectTransform));
		Child(window, "Window", typeof(RectTransform), typeof(Image));
		Child(window, "Text", typeof(RectTransform), typeof(Text));
		return window.AddComponent<SerifWindow>();
	}

	// Two cats by the goal, seven runners side by side at z 0, the race event and its start button.
	public static UI_StartButton Race()
	{
		Dialogue();
		Camera.main.transform.position = new Vector3(1, 3, -45);
		Camera.main.transform.eulerAngles = new Vector3(10, 0, 0);
		new GameObject("Cat").transform.position = new Vector3(-3, 0, -28);
		new GameObject("Cat2").transform.position = new Vector3(4, 0, -28);
		for (int i = 1; i <= 7; i++) new GameObject("Runner" + i).transform.position = new Vector3(i * 1.5f - 6, 0, 0);
		Frames.Load<Action_Event_001>(new GameObject("Main"), race => race.actionStart = false);
		return Child(GameObject.Find("Canvas"), "StartButton", typeof(RectTransform), typeof(UI_StartButton)).GetComponent<UI_StartButton>();
	}

	// A player, the camera behind and above it, a camera zone ahead, then two rooms, the first
	// with a lever. Returns the player.
	public static GameObject Dungeon()
	{
		GameObject player = new GameObject("Player", typeof(Rigidbody), typeof(CapsuleCollider));
		player.tag = "Character";
		player.GetComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
		GameObject billboard = Child(player, "Billboard");
		billboard.tag = "Billboard";
		Frames.Load<UvSetting>(Child(billboard, "Image", typeof(MeshRenderer)), image => { image.lengthX = 4; image.lengthY = 4; });
		Frames.Load<StageCharacter>(player, character => {
			character.animationWaitIds = new int[] { 3 };
			character.animationMoveIds = new int[] { 0, 1, 2, 1 };
		});
		player.AddComponent<Player>();

		GameObject camera = new GameObject("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 3, -5);
		camera.transform.eulerAngles = new Vector3(20, 0, 0);
		Frames.Load<CameraControl>(camera, control => control._player = player);

		GameObject zone = Trigger("CameraZone", 4, new Vector3(4, 3, 2));
		Child(zone, "Camera").transform.localPosition = new Vector3(4, 4, 0);
		Frames.Load<HitCamera>(zone, hit => { hit.trackingMode = true; hit.fieldOfView = 40; });

		GameObject[] rooms = { Trigger("Room1", 10, new Vector3(6, 3, 6)), Trigger("Room2", -10, new Vector3(6, 3, 6)) };
		GameObject lever = Child(rooms[0], "Lever", typeof(BoxCollider));
		lever.transform.position = new Vector3(0, 1, 12);
		Child(lever, "On");
		Child(lever, "Off");
		lever.AddComponent<Action_Switch>();
		foreach (GameObject room in rooms) room.tag = "Room";
		foreach (GameObject room in rooms) room.AddComponent<HitClosedRoomArea>();
		return player;
	}

	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject child = new GameObject(name, components);
		child.transform.parent = parent.transform;
		return child;
	}

	// An object at z on the floor with a trigger box of that size standing on it.
	static GameObject Trigger(string name, float z, Vector3 size)
	{
		GameObject obj = new GameObject(name);
		obj.transform.position = new Vector3(0, 0, z);
		BoxCollider box = obj.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		box.center = new Vector3(0, size.y / 2, 0);
		return obj;
	}
}
