// The host: plays the engine's part for the game's scripts. It builds each level's scene with the
// objects the scripts look up, runs frames of 1/60 s and acts on the player's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
	public const float FrameTime = 1f / 60f;
	public const string AdId = "test-banner";
	/// <summary>
	/// Set by Start; it must be set before any level loads, since Build writes to it first.
	/// </summary>
	static TextWriter output;
	/// <summary>
	/// Set by Build during a frame's level load and read by Step, so a new level's objects start in
	/// a frame of their own before a command returns.
	/// </summary>
	static bool loaded;

	static Host()
	{
		// A static constructor runs once, so repeated Starts subscribe Build only once; Engine
		// raises the event after removing the old level's objects.
		Engine.LevelLoaded += Build;
	}

	// Loads the title screen; objects kept with DontDestroyOnLoad stay, as in one run of the game.
	public static void Start(TextWriter writer)
	{
		output = writer;
		// Puts back shared statics that an earlier run may have changed, such as a pause that set
		// the time scale to 0; PlayerPrefs are not reset.
		Time.timeScale = 1f;
		Application.quitted = false;
		Input.acceleration = new Vector3();
		Input.horizontal = 0f;
		Screen.width = 1080;
		Screen.height = 1920;
		// LoadLevel only records the name; the Step then runs the frame that clears the scene and
		// calls Build.
		Application.LoadLevel("Main");
		Step();
	}

	// Runs one frame, and one more after a frame in which a level loaded.
	static void Step()
	{
		// Example: a frame that loads Main sets loaded, so a second frame runs in which Main's
		// behaviours start; any further load keeps the loop going.
		do
		{
			loaded = false;
			Engine.Frame(FrameTime);
		}
		while (loaded);
	}

	public static GameObject Find(string name)
	{
		// Searches all registered objects, inactive ones too, unlike GameObject.Find; the first
		// one made with the name wins, and a missing name throws ArgumentException, which Do
		// prints.
		GameObject found = Engine.Objects.FirstOrDefault(o => o.name == name);
		if (found == null)
			throw new ArgumentException("no object " + name);
		return found;
	}

	// Acts on one command, then runs a frame; true once the game has quit.
	public static bool Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return false;
		try
		{
			switch (w[0])
			{
			case "tap":
				Input.mouseDown = true;
				// Fewer than two coordinates tap the centre, (540, 960) on the default screen;
				// Engine clears mouseDown at the end of the frame, so a tap lasts one frame.
				Input.mousePosition = w.Length > 2 ? new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0f) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
				break;
			case "key":
				// A bad or missing key name throws, and the error is printed below.
				Input.keyDown = Enum.Parse<KeyCode>(w[1]);
				break;
			case "tilt":
				Input.acceleration = new Vector3(float.Parse(w[1]), 0f, 0f);
				break;
			case "send":
				Find(w[1]).SendMessage(w[2], w.Length > 3 ? Find(w[3]) : null);
				break;
			case "hit":
				// Needs a ball clone in the scene; without one the command only prints the error.
				Find("Ball(Clone)").SendMessage("OnTriggerEnter", Find(w[1]).collider);
				break;
			case "wait":
				// Rounds seconds to frames, e.g. 0.9 s is 54 frames and 0 is none; with the frame
				// that ends each command, wait 1 runs 61 frames. It stops once the game quits.
				for (int i = (int)Math.Round(float.Parse(w[1]) / FrameTime); i > 0 && !Application.quitted; i--)
					Step();
				break;
			case "show":
				Show(Find(w[1]));
				break;
			case "prefs":
				output.WriteLine("SaveChapter " + PlayerPrefs.GetInt("SaveChapter") + " SaveStage " + PlayerPrefs.GetInt("SaveStage"));
				break;
			default:
				output.WriteLine("unknown command " + w[0]);
				break;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
		{
			output.WriteLine(e.Message);
		}
		// Every command, failed or unknown ones too, ends with a frame unless the game has quit.
		if (!Application.quitted)
			Step();
		if (Application.quitted)
			output.WriteLine("quit");
		return Application.quitted;
	}

	static void Show(GameObject o)
	{
		string text = o.name + " active " + o.activeSelf + " position " + o.transform.position + " rotation " + o.transform.localRotation;
		if (o.rigidbody != null)
			text += " velocity " + o.rigidbody.velocity;
		if (o.renderer != null)
			text += " renderer " + o.renderer.enabled;
		if (o.collider != null)
			text += " collider " + o.collider.enabled;
		output.WriteLine(text);
		for (int i = 0; i < o.transform.childCount; i++)
		{
			GameObject child = o.transform.GetChild(i).gameObject;
			output.WriteLine("  " + child.name + " active " + child.activeSelf);
		}
	}

	static void Build(string level)
	{
		output.WriteLine("level " + level);
		// Other level names still print and set loaded, but they build an empty scene.
		loaded = true;
		if (level == "Main")
			BuildMain();
		else if (level == "Stage_Select")
			BuildSelect();
		else if (level.StartsWith("stage_"))
			BuildStage(level == "stage_0-1");
	}

	static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, 0f);
		return o;
	}

	static GameObject Hidden(string name)
	{
		GameObject o = Make(name);
		// Scripts clone these hidden objects, and Instantiate activates each clone.
		o.SetActive(false);
		return o;
	}

	static GameObject Trigger(string name, string tag, Transform parent, float x, float y)
	{
		GameObject o = Make(name, parent, x, y);
		o.tag = tag;
		o.AddComponent<Collider>();
		return o;
	}

	static void BuildMain()
	{
		Main main = Make("Main").AddComponent<Main>();
		main.UI_Camera = Make("UI Camera");
		Make("Admob").AddComponent<AdmobScript>().AdmobID = AdId;
	}

	static void BuildSelect()
	{
		SelectStage select = Make("SelectStage").AddComponent<SelectStage>();
		select.Chapters = new[] { Make("Chapter1"), Make("Chapter2") };
		Make("Back", select.Chapters[0].transform);
		Make("Back", select.Chapters[1].transform).SetActive(false);
		select.StageVal = new[] { 3, 2 };
		select.Stages = Make("Stages");
		GameObject dummies = Make("SelStageDummy", select.Stages.transform);
		for (int i = 1; i <= 30; i++)
			Make("Dummy" + i, dummies.transform);
		select.StageBtn = Make("StageBtn");
		Make("Label", select.StageBtn.transform).AddComponent<UILabel>();
		Make("Lock", select.StageBtn.transform);
		select.UICamera = Make("UI Camera").AddComponent<Camera>();
	}

	static void BuildStage(bool tutorialStage)
	{
		GameObject cameraObj = Make("Main Camera");
		cameraObj.tag = "MainCamera";
		cameraObj.transform.localPosition = new Vector3(0f, 0f, -10f);
		Camera camera = cameraObj.AddComponent<Camera>();
		Tutorial tutorial = tutorialStage ? Make("Tutorial").AddComponent<Tutorial>() : null;

		GameManager manager = Make("GameManager").AddComponent<GameManager>();
		manager.UI_Clear = Hidden("UI_Clear");
		manager.UI_AllClear = Hidden("UI_AllClear");
		manager.UI_Die = Hidden("UI_Die");
		manager.UI_Pause = Hidden("UI_Pause");
		manager.sn_clear = Hidden("sn_clear");
		manager.sn_die = Hidden("sn_die");
		// One entry per chapter, like StageVal, with EndChapter equal to their count.
		manager.EndStage = new[] { 3, 2 };
		manager.EndChapter = 2;
		manager.Ball = Hidden("Ball");
		Ball ball = manager.Ball.AddComponent<Ball>();
		manager.Ball.AddComponent<Rigidbody>();
		manager.Ball.AddComponent<Collider>();
		ball.DieFx = Hidden("DieFx");
		ball.GoalFx = Hidden("GoalFx");
		ball.sn_star = Hidden("sn_star");
		ball.MoveSpeed = 3f;

		// Only the tutorial stage gets a Level parent and a Tutorial; elsewhere stage objects are
		// roots, and level.gameObject below is reached only when level is set.
		Transform level = tutorialStage ? Make("Level").transform : null;
		Make("StartPoint", level, 0f, -3f);
		Make("Lock", Trigger("Goal", "Goal", level, 0f, 4f).transform);
		Trigger("Star1", "Star", level, -2f, 1f);
		Trigger("Star2", "Star", level, 2f, 1f);
		Trigger("Wall", "Wall", level, 4f, 0f);
		Transform potal = Make("Potal", level).transform;
		Trigger("1", "Potal", potal, -3f, -1f);
		Trigger("2", "Potal", potal, 3f, 2f);

		ObjMoveLoop moveLoop = Make("MoveLoop", level, -4f, -2f).AddComponent<ObjMoveLoop>();
		moveLoop.StartObj = moveLoop.gameObject;
		moveLoop.TargetObj = Make("MoveLoopTarget", level, -4f, 2f);
		moveLoop.speed = 2f;
		moveLoop.delay = 1f;
		ObjPingpong pingpong = Make("Pingpong", level, 4f, -2f).AddComponent<ObjPingpong>();
		pingpong.StartObj = pingpong.gameObject;
		pingpong.TargetObj = Make("PingpongTarget", level, 4f, 2f);
		pingpong.speed = 2f;
		GameObject blink = Make("OnOff", level, 0f, 2f);
		blink.AddComponent<Renderer>();
		blink.AddComponent<Collider>();
		ObjOnOff onOff = blink.AddComponent<ObjOnOff>();
		onOff.OnTime = 1f;
		onOff.OffTime = 2f;
		onOff.StartOn = true;
		Make("Spin", level, 1f, -1f).AddComponent<ObjSpin>().RotationSpeed = 90f;
		SpinScript spinner = Make("SpinPivot", level, 0f, -1f).AddComponent<SpinScript>();
		spinner.Child = Make("SpinChild", spinner.transform, 0f, 2f);
		spinner.RotationSpeed = 180f;
		spinner.camera = camera;

		if (tutorial != null)
		{
			tutorial.Level = level.gameObject;
			tutorial.GameManager = manager.gameObject;
			tutorial.Tuto = Make("Tuto");
			tutorial.TutoLabel = Make("TutoLabel", tutorial.Tuto.transform);
		}
	}
}
