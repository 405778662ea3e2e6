// Stand-in for Unity's player: builds the scene around one of the project's scripts and runs its frames
// as Unity would. dotnet run --project Tanks.csproj -- SCRIPT [field=value ...] < frames
// Each input line is one frame: comma-separated KeyCode names held, or labels of GUI buttons clicked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tanks.Tests")]

public static class Player
{
	static readonly Type[] wired = { typeof(GameObject), typeof(TextMesh), typeof(Screen3) };
	static readonly Type[] printed = { typeof(bool), typeof(int), typeof(float), typeof(string) };

	public static int Main(string[] args)
	{
		Type type = args.Length > 0 ? typeof(Player).Assembly.GetType(args[0]) : null;
		if (type == null || !type.IsSubclassOf(typeof(MonoBehaviour)))
		{
			Console.Error.WriteLine("usage: dotnet run --project Tanks.csproj -- SCRIPT [field=value ...] < frames");
			return 2;
		}
		Run(args[0], args.Skip(1).ToArray(), ReadLines());
		Print();
		return 0;
	}

	static IEnumerable<string> ReadLines()
	{
		string line;
		while ((line = Console.ReadLine()) != null) yield return line;
	}

	// Builds the scene and runs a frame a line, then one more with nothing held, so that a click on the
	// last line takes effect.
	public static MonoBehaviour Run(string script, string[] fields, IEnumerable<string> lines)
	{
		MonoBehaviour behaviour = Load(script, fields);
		foreach (string line in lines) Frame(line.Split(','));
		Frame();
		return behaviour;
	}

	// The scene: "TankKitManager" with TK_Manager, then the script with its fields set, and an object for
	// each empty GameObject, TextMesh or Screen3 field, as the inspector's wiring would give it.
	public static MonoBehaviour Load(string script, params string[] fields)
	{
		GameObject.scene.Clear();
		PlayerPrefs.Load();
		Time.time = 0;
		new GameObject("TankKitManager").AddComponent<TK_Manager>();
		Type type = typeof(Player).Assembly.GetType(script);
		MonoBehaviour behaviour = (MonoBehaviour)new GameObject(script).AddComponent(type);
		foreach (string field in fields)
		{
			string[] kv = field.Split('=', 2);
			FieldInfo f = type.GetField(kv[0]);
			f.SetValue(behaviour, Convert.ChangeType(kv[1], f.FieldType, CultureInfo.InvariantCulture));
		}
		foreach (FieldInfo f in type.GetFields())
		{
			if (!wired.Contains(f.FieldType) || f.GetValue(behaviour) != null) continue;
			GameObject go = new GameObject(f.Name);
			f.SetValue(behaviour, f.FieldType == typeof(GameObject) ? go : go.AddComponent(f.FieldType));
		}
		return behaviour;
	}

	// One frame: Start of each component that has not started, then Update of all, then OnGUI of all.
	public static void Frame(params string[] items)
	{
		Input.held.Clear();
		GUI.clicked.Clear();
		foreach (string item in items.Select(i => i.Trim()).Where(i => i != ""))
		{
			if (Enum.IsDefined(typeof(KeyCode), item)) Input.held.Add(Enum.Parse<KeyCode>(item));
			else GUI.clicked.Add(item);
		}
		for (bool starting = true; starting; )
		{
			starting = false;
			foreach (MonoBehaviour b in Live().Where(b => !b.started))
			{
				b.started = true;
				b.SendMessage("Start");
				starting = true;
			}
		}
		foreach (MonoBehaviour b in Live()) if (b) b.SendMessage("Update");
		foreach (MonoBehaviour b in Live()) if (b) b.SendMessage("OnGUI");
		Time.time += Time.deltaTime;
	}

	static List<MonoBehaviour> Live()
	{
		return GameObject.scene.Where(go => go.activeSelf).SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
	}

	static void Print()
	{
		foreach (GameObject go in GameObject.scene)
		{
			Console.WriteLine("{0} tag={1} active={2} position={3} rotation={4}", go.name, go.tag, go.activeSelf, go.transform.position, go.transform.rotation.eulerAngles);
			foreach (Component c in go.components)
			{
				var fields = c.GetType().GetFields().Where(f => printed.Contains(f.FieldType)).Select(f => f.Name + "=" + Format(f.GetValue(c)));
				Console.WriteLine("\t{0}: {1}", c.GetType().Name, string.Join(" ", fields));
			}
		}
	}

	static string Format(object value)
	{
		if (value is string) return "\"" + value + "\"";
		if (value is float) return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
