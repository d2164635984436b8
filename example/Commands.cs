// The host's typed commands, one a line (Program reads them from standard input; tests call Run):
//   Type.Method args...         calls a public method on the live component of that type (an active one first),
//                               or on Type.Instance for a plain class (GameSceneLoader), or a static method;
//                               arguments by the parameter types: int, float, bool, string, Vector3 as x,y,z
//   @Name Type.Method args...   the same on the component of the object named Name (and show @Name Type.member)
//   frames N                    runs N frames
//   mouse X Y                   sets Input.mousePosition (screen pixels)
//   show Type.member            prints a public field, property or argument-less method's value
//   show active NAME            prints whether the object named NAME is active
//   opponent seat ID NAME       seats the versus opponent in the waiting room
//   opponent clock N            runs N frames; every 5th one the opponent sends its clock increment
//   opponent unit NUMBER LINE   the opponent sends a unit, 5 clock ticks ahead
//   opponent check NUMBER FRAME SIDE   the opponent asks whether the unit of that number, spawned at that clock
//                               FRAME, of SIDE (p1 or p2) is alive here ('C'); `kill` tells the game to kill it ('K')
//   opponent surrender | victory
//   sent                        prints the messages the game sent since the last `sent`, and forgets them
// No type of the store's billing (Soomla.Store) is reachable: a typed command neither pays nor gives an item.
// Lines starting with # are comments.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;

public static class Commands
{
	private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

	public static void Run(string line)
	{
		try
		{
			Dispatch(line);
		}
		catch (Exception e)
		{
			Debug.LogException(e, line.Trim());
		}
	}

	static void Dispatch(string line)
	{
		string[] words = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return;
		}
		string objectName = null;
		if (words[0].StartsWith("@"))
		{
			objectName = words[0].Substring(1);
			words = Rest(words, 1);
			if (words.Length == 0)
			{
				Error("nothing to do on @" + objectName);
				return;
			}
		}
		switch (words[0])
		{
		case "frames":
			int count;
			if (words.Length != 2 || !int.TryParse(words[1], out count))
			{
				Error("usage: frames N");
				return;
			}
			Engine.RunFrames(count);
			break;
		case "mouse":
			float x, y;
			if (words.Length != 3 || !TryFloat(words[1], out x) || !TryFloat(words[2], out y))
			{
				Error("usage: mouse X Y");
				return;
			}
			Input.mousePosition = new Vector3(x, y, 0f);
			break;
		case "show":
			if (words.Length == 3 && words[1].StartsWith("@") && objectName == null)
			{
				Show(words[2], words[1].Substring(1));
			}
			else if (words.Length >= 3 && words[1] == "active" && objectName == null)
			{
				ShowActive(string.Join(" ", Rest(words, 2)));
			}
			else if (words.Length == 2)
			{
				Show(words[1], objectName);
			}
			else
			{
				Error("usage: show Type.member | show active NAME");
			}
			break;
		case "opponent":
			Opponent(words);
			break;
		case "sent":
			Sent();
			break;
		case "quit":
			// Program stops reading at this line; nothing to do here.
			break;
		default:
			if (words[0].IndexOf('.') > 0)
			{
				Call(words[0], Rest(words, 1), objectName);
			}
			else
			{
				Error("unknown command " + words[0]);
			}
			break;
		}
	}

	// ---------------------------------------------------------------- Calls and show

	static void Call(string typeDotMethod, string[] args, string objectName)
	{
		Type type;
		string methodName;
		if (!Split(typeDotMethod, out type, out methodName))
		{
			return;
		}
		bool named = false;
		foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
		{
			if (method.Name != methodName)
			{
				continue;
			}
			named = true;
			object[] values;
			if (!Convert(method.GetParameters(), args, out values))
			{
				continue;
			}
			object target = null;
			if (!method.IsStatic && !FindTarget(type, objectName, out target))
			{
				return;
			}
			try
			{
				method.Invoke(target, values);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException, type.Name + "." + methodName);
			}
			return;
		}
		if (named)
		{
			Error(type.Name + "." + methodName + " does not take (" + string.Join(" ", args) + ")");
		}
		else
		{
			Error("no public method " + type.Name + "." + methodName);
		}
	}

	static void Show(string typeDotMember, string objectName)
	{
		Type type;
		string memberName;
		if (!Split(typeDotMember, out type, out memberName))
		{
			return;
		}
		BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
		FieldInfo field = type.GetField(memberName, flags);
		PropertyInfo property = field == null ? type.GetProperty(memberName, flags) : null;
		MethodInfo getter = null;
		if (field == null && property == null)
		{
			getter = type.GetMethod(memberName, flags, null, Type.EmptyTypes, null);
			if (getter == null || getter.ReturnType == typeof(void))
			{
				Error("no public field or property " + type.Name + "." + memberName);
				return;
			}
		}
		bool isStatic = field != null ? field.IsStatic : property != null ? property.GetGetMethod().IsStatic : getter.IsStatic;
		object target = null;
		if (!isStatic && !FindTarget(type, objectName, out target))
		{
			return;
		}
		object value;
		try
		{
			if (field != null)
			{
				value = field.GetValue(target);
			}
			else if (property != null)
			{
				value = property.GetValue(target, null);
			}
			else
			{
				value = getter.Invoke(target, null);
			}
		}
		catch (TargetInvocationException e)
		{
			Debug.LogException(e.InnerException, type.Name + "." + memberName);
			return;
		}
		Console.WriteLine((objectName != null ? "@" + objectName + " " : "") + type.Name + "." + memberName + " = " + Format(value));
	}

	static void ShowActive(string name)
	{
		bool found = false;
		bool active = false;
		foreach (GameObject go in Scenes.SceneObjects())
		{
			if (go.name == name)
			{
				found = true;
				active = active || go.activeInHierarchy;
			}
		}
		if (GameObject.Find(name) != null)
		{
			found = true;
			active = true;
		}
		if (!found)
		{
			Error("no object named " + name);
			return;
		}
		Console.WriteLine("active " + name + " = " + Format(active));
	}

	// The object a member is called on: the live component (an active one first; on the named object if
	// one is named), or Type.Instance / Type.instance for a plain class.
	static bool FindTarget(Type type, string objectName, out object target)
	{
		target = null;
		if (typeof(Component).IsAssignableFrom(type))
		{
			target = FindComponent(type, objectName);
			if (target == null)
			{
				Error("no live " + type.Name + (objectName != null ? " on an object named " + objectName : ""));
				return false;
			}
			return true;
		}
		if (objectName != null)
		{
			Error(type.Name + " is not a component");
			return false;
		}
		foreach (string name in new string[] { "Instance", "instance" })
		{
			PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Static);
			if (property != null && property.PropertyType == type)
			{
				target = property.GetValue(null, null);
				return target != null;
			}
		}
		Error(type.Name + " has no live instance");
		return false;
	}

	static Component FindComponent(Type type, string objectName)
	{
		foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
		{
			if (type.IsInstanceOfType(c) && (objectName == null || c.gameObject.name == objectName))
			{
				return c;
			}
		}
		foreach (GameObject go in Scenes.SceneObjects())
		{
			if (objectName == null || go.name == objectName)
			{
				Component c = go.GetComponent(type);
				if (c != null)
				{
					return c;
				}
			}
		}
		return null;
	}

	static bool Split(string typeDotMember, out Type type, out string member)
	{
		int dot = typeDotMember.LastIndexOf('.');
		string typeName = dot > 0 ? typeDotMember.Substring(0, dot) : typeDotMember;
		member = dot > 0 ? typeDotMember.Substring(dot + 1) : string.Empty;
		type = FindType(typeName);
		if (type == null)
		{
			Error("unknown type " + typeName);
			return false;
		}
		if (type.Namespace == "Soomla.Store")
		{
			Error("type " + typeName + " is not reachable: the store's billing answers only the game's own handlers");
			return false;
		}
		if (member.Length == 0)
		{
			Error("usage: Type.member");
			return false;
		}
		return true;
	}

	// A type by its name, from the game's scripts first, then the stand-ins (UnityEngine, tk2d, services).
	static Type FindType(string name)
	{
		Type found;
		if (types.TryGetValue(name, out found))
		{
			return found;
		}
		Assembly[] assemblies = { typeof(GameBehaviour).Assembly, typeof(GameObject).Assembly };
		foreach (Assembly assembly in assemblies)
		{
			foreach (Type t in assembly.GetTypes())
			{
				if ((t.Name == name || t.FullName == name) && t.IsPublic && found == null)
				{
					found = t;
				}
			}
		}
		if (found != null)
		{
			types[name] = found;
		}
		return found;
	}

	static bool Convert(ParameterInfo[] parameters, string[] args, out object[] values)
	{
		values = new object[parameters.Length];
		if (parameters.Length != args.Length)
		{
			return false;
		}
		for (int i = 0; i < args.Length; i++)
		{
			Type t = parameters[i].ParameterType;
			try
			{
				if (t == typeof(string))
				{
					values[i] = args[i];
				}
				else if (t == typeof(bool))
				{
					values[i] = args[i] == "1" || bool.Parse(args[i]);
				}
				else if (t.IsEnum)
				{
					values[i] = Enum.Parse(t, args[i]);
				}
				else if (t == typeof(Vector3) || t == typeof(Vector2))
				{
					// x,y or x,y,z
					string[] xyz = args[i].Split(',');
					float x, y, z = 0f;
					if (xyz.Length < 2 || xyz.Length > 3 || !TryFloat(xyz[0], out x) || !TryFloat(xyz[1], out y) || (xyz.Length == 3 && !TryFloat(xyz[2], out z)))
					{
						return false;
					}
					if (t == typeof(Vector3))
					{
						values[i] = new Vector3(x, y, z);
					}
					else
					{
						values[i] = new Vector2(x, y);
					}
				}
				else
				{
					values[i] = System.Convert.ChangeType(args[i], t, CultureInfo.InvariantCulture);
				}
			}
			catch (Exception)
			{
				return false;
			}
		}
		return true;
	}

	static string Format(object value)
	{
		if (value == null || (value is UnityEngine.Object && (UnityEngine.Object)value == null))
		{
			return "null";
		}
		if (value is bool)
		{
			return (bool)value ? "true" : "false";
		}
		if (value is string)
		{
			return "\"" + value + "\"";
		}
		if (value is IFormattable)
		{
			return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
		}
		if (value is Array)
		{
			List<string> items = new List<string>();
			foreach (object item in (Array)value)
			{
				items.Add(Format(item));
			}
			return "[" + string.Join(", ", items.ToArray()) + "]";
		}
		return value.ToString();
	}

	// ---------------------------------------------------------------- The versus opponent

	static void Opponent(string[] words)
	{
		RealTimeMultiplayerClient room = PlayGamesPlatform.Instance.RealTime;
		string what = words.Length > 1 ? words[1] : string.Empty;
		if (what == "seat" && words.Length >= 4)
		{
			try
			{
				if (!room.SeatOpponent(words[2], string.Join(" ", Rest(words, 3))))
				{
					Error("no room is waiting for an opponent");
				}
			}
			catch (ArgumentException e)
			{
				Error(e.Message);
			}
		}
		else if (what == "clock" && words.Length == 3)
		{
			int count;
			if (!int.TryParse(words[2], out count))
			{
				Error("usage: opponent clock N");
				return;
			}
			bool delivered = true;
			for (int i = 1; i <= count; i++)
			{
				Engine.Step();
				if (i % 5 == 0 && delivered)
				{
					delivered = GameBehaviour.instance != null && room.DeliverFromOpponent(false, Message('I', BitConverter.GetBytes(GameBehaviour.instance.GetGameTime() + 1)));
				}
			}
			if (!delivered)
			{
				Error("no versus match: the clock stopped");
			}
		}
		else if (what == "unit" && words.Length == 4)
		{
			short unitNumber, line;
			if (!short.TryParse(words[2], out unitNumber) || !short.TryParse(words[3], out line))
			{
				Error("usage: opponent unit NUMBER LINE");
				return;
			}
			if (InMatch())
			{
				List<byte> data = new List<byte>();
				data.AddRange(BitConverter.GetBytes(unitNumber));
				data.AddRange(BitConverter.GetBytes(line));
				data.AddRange(BitConverter.GetBytes(GameBehaviour.instance.GetGameTime() + 5));
				Deliver(room, false, Message('U', data.ToArray()));
			}
		}
		else if ((what == "check" || what == "kill") && words.Length == 5)
		{
			short unitNumber;
			uint frame;
			if (!short.TryParse(words[2], out unitNumber) || !uint.TryParse(words[3], out frame) || (words[4] != "p1" && words[4] != "p2"))
			{
				Error("usage: opponent " + what + " NUMBER FRAME p1|p2");
				return;
			}
			if (InMatch())
			{
				List<byte> data = new List<byte>();
				data.AddRange(BitConverter.GetBytes(unitNumber));
				data.AddRange(BitConverter.GetBytes(frame));
				data.AddRange(BitConverter.GetBytes(words[4] == "p1"));
				Deliver(room, false, Message(what == "check" ? 'C' : 'K', data.ToArray()));
			}
		}
		else if ((what == "surrender" || what == "victory") && words.Length == 2)
		{
			if (InMatch())
			{
				bool opponentSide = !GameBehaviour.instance.player1;
				Deliver(room, true, Message(what == "surrender" ? 'F' : 'V', BitConverter.GetBytes(opponentSide)));
			}
		}
		else
		{
			Error("usage: opponent seat ID NAME | clock N | unit NUMBER LINE | check NUMBER FRAME SIDE | kill NUMBER FRAME SIDE | surrender | victory");
		}
	}

	static bool InMatch()
	{
		if (GameBehaviour.instance == null)
		{
			Error("no match is running");
			return false;
		}
		return true;
	}

	static bool Deliver(RealTimeMultiplayerClient room, bool reliable, byte[] data)
	{
		if (!room.DeliverFromOpponent(reliable, data))
		{
			Error("no versus room is connected");
			return false;
		}
		return true;
	}

	// [protocol 1][type][payload], as MultiplayerController reads it.
	static byte[] Message(char kind, byte[] payload)
	{
		List<byte> data = new List<byte>();
		data.Add(1);
		data.Add((byte)kind);
		data.AddRange(payload);
		return data.ToArray();
	}

	static void Sent()
	{
		List<SentMessage> messages = PlayGamesPlatform.Instance.RealTime.SentMessages;
		List<char> kinds = new List<char>();
		Dictionary<char, int> counts = new Dictionary<char, int>();
		foreach (SentMessage message in messages)
		{
			char kind = message.Data.Length > 1 ? (char)message.Data[1] : '?';
			if (!counts.ContainsKey(kind))
			{
				kinds.Add(kind);
				counts[kind] = 0;
			}
			counts[kind]++;
		}
		List<string> parts = new List<string>();
		foreach (char kind in kinds)
		{
			parts.Add(kind + " x" + counts[kind]);
		}
		Console.WriteLine("sent " + messages.Count + (parts.Count > 0 ? ": " + string.Join(", ", parts.ToArray()) : ""));
		messages.Clear();
	}

	// ---------------------------------------------------------------- Helpers

	static string[] Rest(string[] words, int from)
	{
		string[] rest = new string[Math.Max(0, words.Length - from)];
		Array.Copy(words, from, rest, 0, rest.Length);
		return rest;
	}

	static bool TryFloat(string text, out float value)
	{
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	static void Error(string message)
	{
		Console.WriteLine("Error: " + message);
	}
}
