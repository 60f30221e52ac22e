// The start: does the engine's part. It builds the scene from the game's classes, runs the frames
// and reads typed commands, one a line: key NAME, wait SECONDS, call Type.Method [ARG...].
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	/// <summary>
	/// One instance per behaviour class, keyed by type; Make hands it to every field of that type,
	/// so the managers share it.
	/// </summary>
	public Dictionary<Type, MonoBehaviour> scene = new Dictionary<Type, MonoBehaviour>();
	/// <summary>
	/// Array lengths keyed as Type.field; Fill makes any array not listed here empty.
	/// </summary>
	private Dictionary<string, int> sizes = new Dictionary<string, int>
	{
		["BlacksmithManager.cameras"] = 2,
		["BackgroundManager.spritesBackground"] = S.timepressure.Length,
		["BumManager.greyscaleRenderer"] = 2,
		["BumManager.onRenderer"] = 2,
		["BumManager.offRenderer"] = 2,
		["DailybonusManager.oneBonusFiles"] = 7,
		["DailybonusManager.tekstsHero"] = 7,
		["GameOverManager.greyscaleImage"] = 2,
		["MoveBox.lista"] = 6,
		["BlacksmithCostumes.costumesString"] = 2
	};
	private Dictionary<string, string> shown = new Dictionary<string, string>();
	private List<MonoBehaviour> behaviours;
	private TextWriter output;

	public static void Main()
	{
		new Host(Console.Out).Run(Console.In);
	}

	public Host(TextWriter output)
	{
		this.output = output;
		Debug.writer = output;
		// Engine objects register in one static list; clearing it keeps a second Host in the same
		// process from driving the first one's objects.
		UnityEngine.Object.scene.Clear();
		// Box is left out so each slot of MoveBox.lista gets its own piece rather than one shared
		// instance; sorting by name fixes the order in which Send reaches the managers.
		foreach (Type type in typeof(Host).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour)) && t != typeof(Box)).OrderBy(t => t.Name))
		{
			scene[type] = (MonoBehaviour)Activator.CreateInstance(type);
		}
		foreach (KeyValuePair<Type, MonoBehaviour> pair in scene)
		{
			Fill(pair.Value, pair.Key.Name);
		}

		string[] knight = { "torso", "head", "hammer", "gadgetLeft", "gadgetRight" };
		// Costume 1 takes torso, head, hammer and both gadgets from the knight folder, so its head
		// is Costumes/Knight/head and its nose Costumes/Blacksmith/nose; costume 0 has empty
		// gadgets.
		foreach (FieldInfo field in typeof(CostumePath).GetFields())
		{
			field.SetValue(Get<BlacksmithCostumes>().costumesString[0], field.Name.StartsWith("gadget") ? "" : "Costumes/Blacksmith/" + field.Name);
			field.SetValue(Get<BlacksmithCostumes>().costumesString[1], (knight.Contains(field.Name) ? "Costumes/Knight/" : "Costumes/Blacksmith/") + field.Name);
		}
		// Setting the show_adding trigger on that animator now calls StartAddingNumbers at once.
		Get<GameOverManager>().animatorPanelGameOver.events["show_adding"] = Get<GameOverManager>().StartAddingNumbers;

		// Taken after Fill, so it also holds every piece that Make created.
		behaviours = UnityEngine.Object.scene.OfType<MonoBehaviour>().ToList();
		// The silent pass sets the baseline and drops pending triggers, so the first command
		// prints only its own changes.
		Report(false);
		Send("Awake");
		Send("Start");
	}

	public T Get<T>() where T : MonoBehaviour
	{
		return (T)scene[typeof(T)];
	}

	private void Fill(object owner, string ownerName)
	{
		foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			string name = ownerName + "." + field.Name;
			if (field.FieldType.IsArray)
			{
				Array array = Array.CreateInstance(field.FieldType.GetElementType(), sizes.GetValueOrDefault(name));
				for (int i = 0; i < array.Length; i++)
				{
					array.SetValue(Make(field.FieldType.GetElementType(), name + "[" + i + "]"), i);
				}
				field.SetValue(owner, array);
			}
			else if (Make(field.FieldType, name) is object value)
			{
				field.SetValue(owner, value);
			}
		}
	}

	/// <summary>
	/// A manager's field gets the scene's one instance, an engine component or placeholder art an
	/// object of its own, and a piece or a serialized class of the game a new one with its fields filled.
	/// </summary>
	private object Make(Type type, string name)
	{
		if (scene.ContainsKey(type))
		{
			return scene[type];
		}
		if (!type.IsClass || type.Assembly != typeof(Host).Assembly)
		{
			return null;
		}
		object value = Activator.CreateInstance(type);
		if (value is UnityEngine.Object engineObject)
		{
			// The name is the field path, such as MoveBox.lista[2].spriteRendererBest, which
			// Report prints.
			engineObject.name = name;
		}
		// Only classes with no namespace, the game's own, get their fields filled; engine types
		// keep their constructor defaults.
		if (type.Namespace == null)
		{
			Fill(value, name);
		}
		return value;
	}

	private void Send(string message)
	{
		foreach (MonoBehaviour behaviour in behaviours)
		{
			behaviour.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(behaviour, null);
		}
	}

	public void Frame()
	{
		// A coroutine started during this Update has already taken its first step, so
		// RunCoroutines skips it until the next frame.
		Time.time += Time.deltaTime;
		Time.frameCount++;
		Send("Update");
		foreach (MonoBehaviour behaviour in behaviours)
		{
			behaviour.RunCoroutines();
		}
	}

	public void Run(TextReader input)
	{
		string line;
		while (!Application.isQuit && (line = input.ReadLine()) != null)
		{
			Command(line);
		}
	}

	public void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		if (words[0] == "key")
		{
			// The key is down for this one frame only; a name that is not a KeyCode makes
			// Enum.Parse throw.
			Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
			Frame();
			Input.keysDown.Clear();
		}
		else if (words[0] == "wait")
		{
			// The margin lets wait 0.3 end after 18 frames even if their float sum falls just
			// short of 0.3.
			float end = Time.time + float.Parse(words[1], CultureInfo.InvariantCulture) - 0.0001f;
			while (Time.time < end && !Application.isQuit)
			{
				Frame();
			}
		}
		else if (words[0] == "call")
		{
			Call(words[1].Split('.'), words.Skip(2).ToArray());
		}
		else
		{
			output.WriteLine("unknown command: " + line);
		}
		Report(true);
	}

	private void Call(string[] target, string[] args)
	{
		MonoBehaviour behaviour = scene.Values.First(b => b.GetType().Name == target[0]);
		// Picks the first public method of that name with at least as many parameters as there are
		// arguments; the remaining parameters take their default values.
		MethodInfo method = behaviour.GetType().GetMethods().First(m => m.Name == target[1] && m.GetParameters().Length >= args.Length);
		// In call GUIManager.ShowMenu false, the word false is converted to the bool parameter.
		object[] values = method.GetParameters().Select((p, i) => i < args.Length ? Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray();
		// Calling an iterator method runs none of its body, so the returned IEnumerator is started
		// as a coroutine.
		if (method.Invoke(behaviour, values) is IEnumerator routine)
		{
			behaviour.StartCoroutine(routine);
		}
	}

	/// <summary>
	/// Prints what changed since the last report; the first, silent one only takes note.
	/// </summary>
	private void Report(bool print)
	{
		GUIManager guiManager = Get<GUIManager>();
		if (print)
		{
			Show("state", "state: " + guiManager.stateGame + " " + guiManager.stateMenu);
		}
		foreach (UnityEngine.Object o in UnityEngine.Object.scene.ToArray())
		{
			if (o is Text text)
			{
				Show(o.name, o.name + " = " + text.text, print);
			}
			else if (o is Image image)
			{
				Show(o.name + " fill", o.name + " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture), print);
				Show(o.name + " sprite", o.name + " sprite " + (image.sprite ? image.sprite.name : "none"), print);
			}
			else if (o is SpriteRenderer renderer)
			{
				Show(o.name + " sprite", o.name + " sprite " + (renderer.sprite ? renderer.sprite.name : "none"), print);
			}
			else if (o is Animator animator)
			{
				foreach (string trigger in animator.triggers)
				{
					// There is no key, so a repeated trigger prints again; clearing the list shows
					// each firing once.
					Show(null, o.name + " > " + trigger, print);
				}
				animator.triggers.Clear();
			}
		}
		MoveBox moveBox = Get<MoveBox>();
		// Rotated so the anvil's piece comes first: with indexFirstBox 2 the order is lista[2] to
		// lista[5], then lista[0] and lista[1].
		IEnumerable<Box> row = moveBox.lista.Skip(moveBox.indexFirstBox).Concat(moveBox.lista.Take(moveBox.indexFirstBox));
		Show("row", "row: " + string.Join(" ", row.Select(box => box.type + (box.spriteRendererBest.enabled ? "/best" : box.spriteRendererLast.enabled ? "/last" : ""))), print);
	}

	private void Show(string key, string line, bool print = true)
	{
		if (key != null && shown.GetValueOrDefault(key) == line)
		{
			return;
		}
		if (key != null)
		{
			// The key is noted even on the silent pass, which is how that pass sets the baseline.
			shown[key] = line;
		}
		if (print)
		{
			output.WriteLine(line);
		}
	}
}
