using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the scene and runs the engine's loop at 60 frames a second, turning typed
/// commands, one a line, into the taps, drags, keys and calls that the engine would deliver. After each
/// command it prints the open panels, the active texts and the gear slider's value.
/// </summary>
public static class Program
{
	const float frame = 1 / 60f;

	public static void Main()
	{
		Load();
		Console.WriteLine(Show());
		for (string line; !Host.quit && (line = Console.ReadLine()) != null;)
		{
			if (line.Trim().Length == 0)
				continue;
			Console.WriteLine("> " + line);
			Run(line);
			Console.WriteLine(Host.quit ? "(the game has quit)" : Show());
		}
	}

	/// <summary>Loads the scene and runs its first frame, as the engine does at start.</summary>
	public static void Load()
	{
		Scene.Build();
		Host.Frame(frame);
	}

	/// <summary>Runs one command, then at least one frame.</summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		string[] args = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		try
		{
			switch (words[0])
			{
				case "slide":
					Slide(args[0], Number(args[1]));
					break;
				case "key":
					Host.keysUp.Add(Enum.Parse<KeyCode>(arg));
					break;
				case "touch":
					float[] n = args.Skip(1).Select(Number).ToArray();
					Host.touches = new List<Touch> { new Touch { phase = Enum.Parse<TouchPhase>(args[0], true), position = new Vector2(n[0], n[1]),
						deltaPosition = n.Length > 3 ? new Vector2(n[2], n[3]) : default } };
					break;
				case "drive":
					carManager.instance.getPlayer().transform.position = new Vector3(Number(args[0]), Number(args[1]), Number(args[2]));
					break;
				case "wait":
					frames = Math.Max(1, (int)Math.Round(Number(arg) / frame));
					break;
				case "look":
					Look(arg);
					break;
				default:
					Call(words[0], arg);
					break;
			}
		}
		catch (Exception e)
		{
			Host.Log(e is TargetInvocationException t ? t.InnerException : e);
		}
		for (int i = 0; i < frames && !Host.quit; i++)
			Host.Frame(frame);
	}

	public static string Show() =>
		"open: " + string.Join(", ", Scene.panels.Where(p => p.activeInHierarchy).Select(p => p.name)) +
		"\ntexts: " + string.Join(" | ", Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Text>())
			.Where(t => t != null).Select(t => t.gameObject.name + " \"" + t.text + "\"")) +
		"\ngear: " + UI_Controller.instance.gareSlider.value;

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>The player drags a slider: its value is set and the handler that the scene ties to it runs.</summary>
	static void Slide(string name, float value)
	{
		(Slider slider, Action handler) = name switch
		{
			"gear" => (UI_Controller.instance.gareSlider, (Action)UI_Controller.instance.gareChangeSlider),
			"sound" => (UI_Manager.instance.sound_slider, UI_Manager.instance.valueChangeSlider_sound),
			"music" => (UI_Manager.instance.music_slider, UI_Manager.instance.valueChangeSlider_music),
			_ => throw new ArgumentException("no slider " + name + ": gear, sound or music")
		};
		slider.value = value;
		handler();
	}

	/// <summary>
	/// Type.method [arguments]: calls that public method on the scene's component of that type. The last
	/// parameters take the last words and the first takes the rest, so a message may have spaces.
	/// Type.field value sets a public field, as another of the game's scripts would.
	/// </summary>
	static void Call(string command, string arg)
	{
		string[] parts = command.Split('.');
		Type type = parts.Length == 2 ? typeof(GameManager).Assembly.GetType(parts[0]) : null;
		MemberInfo member = type?.GetMember(parts[1]).FirstOrDefault() ?? throw new ArgumentException("unknown command " + command);
		object target = Host.objects.OrderBy(o => !o.activeInHierarchy).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
		if (member is FieldInfo field)
		{
			field.SetValue(target, Parse(arg, field.FieldType));
			return;
		}
		var method = (MethodInfo)member;
		ParameterInfo[] parameters = method.GetParameters();
		var values = new object[parameters.Length];
		for (int i = parameters.Length - 1; i >= 0; i--)
		{
			int cut = i == 0 ? -1 : arg.LastIndexOf(' ');
			values[i] = Parse(arg.Substring(cut + 1), parameters[i].ParameterType);
			arg = cut < 0 ? "" : arg.Substring(0, cut);
		}
		object result = method.Invoke(target, values);
		if (method.ReturnType != typeof(void))
			Console.WriteLine(parts[1] + " gave " + result);
	}

	static object Parse(string s, Type type) =>
		type.IsEnum ? Enum.Parse(type, s, true)
		: type == typeof(Color) ? typeof(Color).GetProperty(s).GetValue(null)
		: Convert.ChangeType(s, type, CultureInfo.InvariantCulture);

	/// <summary>NAME or a path such as Car1/CameraRotate: prints its active state, position and rotation.</summary>
	static void Look(string path)
	{
		string[] names = path.Split('/');
		Transform t = Host.objects.First(o => o.name == names[0]).transform;
		foreach (string name in names.Skip(1))
			t = t.FindChild(name);
		Console.WriteLine($"{path}: {(t.gameObject.activeInHierarchy ? "active" : "inactive")}, position {t.position}, rotation {t.eulerAngles}");
	}
}
