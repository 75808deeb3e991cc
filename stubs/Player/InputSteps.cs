// Stands in for the person at the phone: the host's input, a list of steps as taps and typing would
// come, one step a line (from --input FILE and --step "STEP", in the order given; "#" starts a comment):
//   wait N            let N seconds of frames pass (the host's clock, whatever Time.timeScale is)
//   scene NAME        wait until the scene NAME is loaded (and has run a frame)
//   object PATH       wait until the object PATH (name or "A/B/C") is active
//   click PATH        wait until the object PATH (name or "A/B/C") is active, then click it: what the
//                     UI camera sends a clicked button (EngineHost.Click)
//   tap PATH          wait until the object PATH is active and in front of the world camera
//                     (Camera.main), then touch the screen where its position shows and let go there a
//                     frame later (EngineHost.MouseDown, MouseUp): a tap on a thing of the 3D world,
//                     such as a stage node, which the game picks with a ray from that screen point
//   type PATH TEXT    wait until the object PATH is active, then put TEXT (may be empty) into its UIInput
//   stick X Y         hold the on-screen joystick "stick" at X, Y (-1 to 1; "stick 0 0" lets it go), as
//                     the thumb would; it stays there through the next steps
//   press NAME N      hold the on-screen button NAME ("A": attack) for N seconds, then let it go
//   quit              end the run
// A PATH may end in "#N": the Nth active object of that path among the first one's siblings (1 the
// first, as without it), such as a list's rows, which all carry their template's name
// ("click Grid/PF_Inven_Item#2").
// Each step is printed when it is done.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class InputSteps
{
	static readonly Queue<string> s_Steps = new Queue<string>();
	static double s_WaitEnd = -1;
	// The scene the last frame ran in and how many frames it has run: a scene is on the screen once
	// it has run one.
	static string s_Scene;
	static int s_SceneFrames;
	// The screen point of a tap whose finger is down (released by the step's next try).
	static Vector3? s_TapPoint;

	public static bool QuitStep { get; private set; }

	public static int Pending
	{
		get { return s_Steps.Count; }
	}

	public static string Next
	{
		get { return s_Steps.Count > 0 ? s_Steps.Peek() : null; }
	}

	public static void AddFile(string file)
	{
		foreach (string line in File.ReadAllLines(file))
			Add(line);
	}

	public static void Add(string line)
	{
		string step = line.Trim();
		if (step.Length > 0 && step[0] != '#')
			s_Steps.Enqueue(step);
	}

	// Runs the steps that can run now (`played`: seconds of frames run); stops at the first one that has
	// to wait, and after a tap, typing or thumb move (one a frame, as a hand gives them).
	public static void Run(double played)
	{
		if (Application.loadedLevelName != s_Scene)
		{
			s_Scene = Application.loadedLevelName;
			s_SceneFrames = 0;
		}
		else
			s_SceneFrames++;
		while (s_Steps.Count > 0 && !QuitStep && Try(s_Steps.Peek(), played))
		{
			string step = s_Steps.Dequeue();
			Console.WriteLine("[Player] step " + step);
			s_WaitEnd = -1;
			if (step.StartsWith("click ") || step.StartsWith("tap ") || step.StartsWith("type ") || step.StartsWith("stick "))
				break;
		}
	}

	static bool Try(string step, double played)
	{
		int space = step.IndexOf(' ');
		string verb = space < 0 ? step : step.Substring(0, space);
		string rest = space < 0 ? string.Empty : step.Substring(space + 1).Trim();
		switch (verb)
		{
		case "wait":
			if (s_WaitEnd < 0)
				s_WaitEnd = played + double.Parse(rest, CultureInfo.InvariantCulture);
			return played >= s_WaitEnd;
		case "scene":
			return Application.loadedLevelName == rest && s_SceneFrames > 0;
		case "object":
			return Find(rest) != null;
		case "click":
			return EngineHost.Click(Find(rest));
		case "tap":
			return Tap(rest);
		case "type":
			return Type(rest);
		case "stick":
			return Stick(rest);
		case "press":
			return Press(rest, played);
		case "quit":
			QuitStep = true;
			return true;
		default:
			throw new FormatException("unknown input step: " + step);
		}
	}

	// "PATH" or "PATH#N" (see the top): the object, or null while there is none.
	static GameObject Find(string path)
	{
		int hash = path.LastIndexOf('#');
		int nth;
		if (hash < 0 || !int.TryParse(path.Substring(hash + 1), out nth))
			return EngineHost.Find(path);
		GameObject first = EngineHost.Find(path.Substring(0, hash));
		if (first == null || first.transform.parent == null)
			return nth == 1 ? first : null;
		Transform parent = first.transform.parent;
		for (int i = 0; i < parent.childCount; i++)
		{
			GameObject go = parent.GetChild(i).gameObject;
			if (go.name == first.name && go.activeInHierarchy && --nth == 0)
				return go;
		}
		return null;
	}

	// "X Y": waits until the joystick is there (its scene's control pad shown); letting it go ("0 0")
	// only needs the joystick to exist.
	static bool Stick(string rest)
	{
		string[] axes = rest.Split(' ');
		float x = float.Parse(axes[0], CultureInfo.InvariantCulture);
		float y = float.Parse(axes[1], CultureInfo.InvariantCulture);
		VCAnalogJoystickBase joystick = VCAnalogJoystickBase.GetInstance("stick");
		if (joystick == null || (!joystick.gameObject.activeInHierarchy && (x != 0f || y != 0f)))
			return false;
		joystick.AxisX = x;
		joystick.AxisY = y;
		return true;
	}

	// "NAME N": the button counts its hold time up while held, as the library does, and is back to 0
	// when the step is done.
	static bool Press(string rest, double played)
	{
		string[] parts = rest.Split(' ');
		VCButtonBase button = VCButtonBase.GetInstance(parts[0]);
		if (button == null || !button.gameObject.activeInHierarchy)
			return false;
		if (s_WaitEnd < 0)
			s_WaitEnd = played + double.Parse(parts[1], CultureInfo.InvariantCulture);
		if (played >= s_WaitEnd)
		{
			button.HoldTime = 0f;
			return true;
		}
		button.HoldTime += Time.deltaTime;
		return false;
	}

	// "PATH": the first try puts the finger down on the object's screen point, the next (a frame later)
	// lifts it there and ends the step.
	static bool Tap(string path)
	{
		if (s_TapPoint.HasValue)
		{
			EngineHost.MouseUp(s_TapPoint.Value);
			s_TapPoint = null;
			return true;
		}
		GameObject go = Find(path);
		Camera camera = Camera.main;
		if (go == null || camera == null)
			return false;
		Vector3 point = camera.WorldToScreenPoint(go.transform.position);
		if (point.z <= 0f || point.x < 0f || point.y < 0f || point.x > Screen.width || point.y > Screen.height)
			return false;
		s_TapPoint = point;
		EngineHost.MouseDown(point);
		return false;
	}

	// "PATH TEXT": the path is the longest leading part that names an active object with a UIInput.
	static bool Type(string rest)
	{
		for (int end = rest.Length; end > 0; end = rest.LastIndexOf(' ', end - 1))
		{
			GameObject go = Find(rest.Substring(0, end));
			UIInput input = go == null ? null : go.GetComponent<UIInput>();
			if (input != null)
			{
				input.value = end < rest.Length ? rest.Substring(end + 1) : string.Empty;
				return true;
			}
		}
		return false;
	}
}
