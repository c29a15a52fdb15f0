// The scenes of the game, built in code in place of Unity's scene files: the real scripts and the
// stand-ins, their fields wired as the inspector did. Art and sound are named placeholders.
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene's objects in code and wires their public fields; Host.Load calls Build after
/// destroying the previous scene's objects, and the behaviours added here get Start on the next
/// Frame.
/// </summary>
static class Scenes {
	/// <summary>
	/// Music, skybox materials and icons are built in this order, one per face, and
	/// saturationValues lists its four values in the same order.
	/// </summary>
	static readonly string[] Faces = { "happy", "sad", "angry", "paranoid" };

	public static void Build (string scene) {
		switch (scene) {
		case "Menu":
			Menu();
			break;
		case "Level1":
			Level1();
			break;
		case "Level2":
			Level2();
			break;
		default:
			// An unknown name builds nothing, leaving an empty scene under that name.
			Debug.Log("Level '" + scene + "' couldn't be loaded");
			break;
		}
	}

	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		// Coordinates are local, so under a parent they are offsets: Testa at (0, 0.8, 0) under
		// Player at (0, 1, 0) sits at world height 1.8.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// An object with the script T and a collider, the trigger the Player walks into.
	static T Trigger<T> (string name) where T : Component, new() {
		GameObject go = Obj(name);
		// The collider is what Host.Trigger checks before it sends trigger messages to the script.
		go.AddComponent<Collider>();
		return go.AddComponent<T>();
	}

	static Animation Anim (GameObject go, string clipName) {
		Animation anim = go.AddComponent<Animation>();
		anim.clip = new AnimationClip { name = clipName };
		// The clip is also registered as a state of the same name, so both Play() and
		// anim[clipName] find it.
		anim.AddClip(anim.clip, clipName);
		return anim;
	}

	static void Menu () {
		GameObject main = Obj("Main Menu");
		GameObject credits = Obj("Credits");
		foreach (string button in new[] { "play", "setting", "credits" }) {
			// Every button's GUIManager gets both panels, whichever panel holds the button.
			Button(button, main, main, credits);
		}
		Button("back", credits, main, credits);
		// Turned off after its back button is made, so that button is not found by GameObject.Find
		// and its behaviours get no messages until Credits is active again.
		credits.SetActive(false);
		popup title = Obj("Title", main).AddComponent<popup>();
		title.autoStart = true;
		title.timeStart = 0.5f;
		title.startPosition = new Vector3(0, -3, 0);
		title.destination = new Vector3(0, 2, 0);
		title.minScale = Vector3.zero;
		title.maxScale = new Vector3(1, 1, 1);
	}

	static void Button (string name, GameObject parent, GameObject main, GameObject credits) {
		GameObject button = Obj(name, parent);
		button.AddComponent<Collider>();
		GUIManager gui = button.AddComponent<GUIManager>();
		gui.mainmenu = main;
		gui.credits = credits;
	}

	// What both levels hold; the level's manager is returned with its shared fields wired.
	static T Level<T> (string nextLevel) where T : LevelManager, new() {
		// Shared by both levels: the Player with its movement scripts, its head Testa with camera
		// and image effects, Hands, the manager, the mirror and the exit.
		Obj("Plane");
		GameObject player = Obj("Player", null, 0, 1, 0);
		CharacterController controller = player.AddComponent<CharacterController>();
		CharacterMotor motor = player.AddComponent<CharacterMotor>();
		MouseLook lookX = player.AddComponent<MouseLook>();
		MirrorTrigger mirror = player.AddComponent<MirrorTrigger>();
		FallingCheck falling = player.AddComponent<FallingCheck>();
		GameObject head = Obj("Testa", player, 0, 0.8f, 0);
		Camera camera = head.AddComponent<Camera>();
		MouseLook lookY = head.AddComponent<MouseLook>();
		Skybox sky = head.AddComponent<Skybox>();
		ColorCorrectionCurves colour = head.AddComponent<ColorCorrectionCurves>();
		MotionBlur blur = head.AddComponent<MotionBlur>();
		// Motion blur starts off; manager.motionBlur holds this same component.
		blur.enabled = false;
		Obj("Hands", player, 0, 0.3f, 0.6f);

		T manager = Obj(typeof(T).Name).AddComponent<T>();
		// Two separate AudioSources on the manager's object, one for the music clips and one for
		// the sounds.
		manager.audiosource = manager.gameObject.AddComponent<AudioSource>();
		manager.music = Faces.Select(face => new AudioClip { name = "music " + face, length = 60 }).ToArray();
		manager.soundSource = manager.gameObject.AddComponent<AudioSource>();
		manager.sounds = new[] { new AudioClip { name = "step", length = 0.5f }, new AudioClip { name = "fall", length = 1 },
			new AudioClip { name = "pick-up", length = 0.5f }, new AudioClip { name = "open", length = 2 } };
		manager.skyboxList = Faces.Select(face => new Material { name = "sky " + face }).ToArray();
		// The sky starts with the first face's material, "sky happy".
		sky.material = manager.skyboxList[0];
		manager.skybox = new[] { sky };
		manager.colorCorrection = new[] { colour };
		manager.saturationValues = new[] { 1f, 0.3f, 1.5f, 0.6f };
		manager.icons = Faces.Select(face => new Texture { name = "icon " + face }).ToArray();
		manager.Skin = new GUISkin { name = "Skin", customStyles = new[] { "AngryTimer", "Icons", "MirrorKeyTop", "MirrorKeyBottom" }
			.Select(style => new GUIStyle { name = style }).ToArray() };
		manager.AngryTimer = 10;
		manager.rainCreator = Obj("Rain").AddComponent<RainCreator>();
		// Rain starts off; enabling it later runs RainCreator's OnEnable through the enabled
		// setter.
		manager.rainCreator.enabled = false;
		manager.motionBlur = blur;
		manager.Player = player;

		// Mirror at x 5, with MirrorPos one unit up and one back from it, a MirrorCamera child and
		// a Trigger child with a collider.
		GameObject mirrorObj = Obj("Mirror", null, 5, 0, 0);
		InitMirror init = mirrorObj.AddComponent<InitMirror>();
		init.mirrorTrigger = mirror;
		init.playerPos = Obj("MirrorPos", mirrorObj, 0, 1, -1);
		GameObject hidden = Obj("MirrorCamera", mirrorObj);
		init.hiddenCamera = hidden.AddComponent<Camera>();
		// The hidden camera's object starts inactive.
		hidden.SetActive(false);
		init.y_rotation = 180;
		Obj("Trigger", mirrorObj).AddComponent<Collider>();
		// The Player's MirrorTrigger gets both cameras, the controller, both MouseLooks and the
		// motor.
		mirror.characterCamera = camera;
		mirror.mirrorCamera = init.hiddenCamera;
		mirror.controller = controller;
		mirror.mouseLookX = lookX;
		mirror.mouseLookY = lookY;
		mirror.motor = motor;
		mirror.mirrorIn = new Texture { name = "MirrorIn" };
		mirror.mirrorOut = new Texture { name = "MirrorOut" };
		mirror.skin = manager.Skin;
		mirror.levelManager = manager;
		falling.levelManager = manager;

		ExitTrigger exit = Trigger<ExitTrigger>("Exit");
		// nextLevel is Level2 for Level1 and Menu for Level2.
		exit.nextLevel = nextLevel;
		exit.levelManager = manager;
		return manager;
	}

	// The face, body and legs cubes, and the Player's motor, that each level's manager holds.
	static void Cubes (LevelManager manager, out rotateCube face, out rotateCube body, out rotateCube legs, out CharacterMotor motor) {
		// Built in the order face, body, legs, which decides which out parameter gets which cube;
		// each has angle 90 and speed 1.
		rotateCube[] cubes = new[] { "face", "body", "legs" }.Select(name => Trigger<rotateCube>(name)).ToArray();
		foreach (rotateCube cube in cubes) {
			cube.angle = 90;
			cube.speed = 1;
		}
		face = cubes[0];
		body = cubes[1];
		legs = cubes[2];
		// The CharacterMotor that Level added to the Player.
		motor = manager.Player.GetComponent<CharacterMotor>();
	}

	static void Level1 () {
		Level1Manager manager = Level<Level1Manager>("Level2");
		Cubes(manager, out manager.face, out manager.body, out manager.legs, out manager.PlayerMotor);

		GameObject prefabs = Obj("Prefabs");
		GameObject big = Fire("FireBig", prefabs);
		// Index 0 is the small fire; indexes 1 to 3 are the same big fire object, not three
		// copies.
		manager.fire = new[] { Fire("FireSmall", prefabs), big, big, big };
		// Prefabs is inactive, so the fire objects under it are not found by GameObject.Find and
		// get no messages.
		prefabs.SetActive(false);

		GetObj bucket = Trigger<GetObj>("Secchio");
		bucket.transform.localPosition = new Vector3(2, 0, 2);
		// FindChild looks only at direct children; Hands was made under Player in Level.
		bucket.hands = manager.Player.transform.FindChild("Hands").gameObject;
		bucket.levelManager = manager;
		// The water starts at local y -0.3, equal to waterMin; waterMax is 0.
		GameObject water = Obj("Water", bucket.gameObject, 0, -0.3f, 0);
		water.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "water" };
		water.AddComponent<MaterialRenderQueue>().renderQueueValue = 3000;
		GameObject sensor = Obj("Sensor", bucket.gameObject);
		bucket.sensor = sensor.AddComponent<SecchioSensor>();
		sensor.AddComponent<Collider>();
		manager.water = water;
		manager.waterMin = -0.3f;
		manager.waterMax = 0;

		WaterTrigger rain = Trigger<WaterTrigger>("RainZone");
		rain.levelManager = manager;
		// The rain zone's collider starts off, so "enter RainZone" reports no trigger until it is
		// turned on.
		manager.rainCollider = rain.collider;
		manager.rainCollider.enabled = false;
		Trigger<FireTrigger>("FireZone").levelManager = manager;
		manager.DoorAnimation = Anim(Obj("DoorFrame"), "Open");
		// The door gets only a collider; its animation sits on DoorFrame.
		manager.door = Obj("Door");
		manager.door.AddComponent<Collider>();
		Trigger<PictureTrigger>("Picture").levelManager = manager;
		Trigger<SoundTrigger>("SoundZone").levelMgr = manager;
		Obj("Instruction").AddComponent<HideInstruction>().duration = 4;
	}

	static GameObject Fire (string name, GameObject parent) {
		GameObject fire = Obj(name, parent);
		Obj("Flames", fire).AddComponent<ParticleEmitter>();
		return fire;
	}

	static void Level2 () {
		Level2Manager manager = Level<Level2Manager>("Menu");
		Cubes(manager, out manager.face, out manager.body, out manager.legs, out manager.PlayerMotor);

		GameObject walls = Obj("InvisibleStage");
		Obj("Wall1", walls).AddComponent<MeshRenderer>();
		Obj("Wall2", walls).AddComponent<MeshRenderer>();
		GameObject doors = Obj("DoorsStage");
		// Both doors carry a clip named Loop.
		manager.AnimatedDoors = new[] { Door("Door1", doors), Door("Door2", doors) };
		Obj("HolePlane").AddComponent<MeshRenderer>();
		Obj("Tappo").AddComponent<Collider>();

		ExitDoor exitDoor = Trigger<ExitDoor>("ExitDoor");
		// The exit door's animation sits on the same object as its trigger.
		exitDoor.anim = Anim(exitDoor.gameObject, "C4D Animation Take");
		exitDoor.levelMgr = manager;
		Obj("ObstacleCollider", exitDoor.gameObject).AddComponent<Collider>();

		for (int i = 1; i <= 3; i++) {
			GameObject platform = Obj("Platform" + i);
			platform.AddComponent<Platform>();
			// Hidden until its first interval has passed.
			platform.AddComponent<MeshRenderer>().enabled = false;
		}
	}

	static Animation Door (string name, GameObject parent) {
		GameObject door = Obj(name, parent);
		door.AddComponent<Collider>();
		return Anim(door, "Loop");
	}
}
