using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the engine's part (the scene that is loaded, the frames) and the player's (typed touches
/// and clicks). Arguments are separated by ", ", since object names hold spaces.
/// </summary>
public class Host
{
	readonly TextWriter output;

	/// <summary>Registers the scenes and prefabs and loads the main menu.</summary>
	public Host(TextWriter output)
	{
		this.output = output;
		Engine.Reset();
		Engine.LevelLoaded += level => output.WriteLine("level: " + level);
		Scenes.Register();
		Application.LoadLevel("Main Menu");
		Engine.LoadPending();
	}

	public bool Quit { get { return Engine.quit; } }

	public void Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string[] args = words.Length > 1 ? words[1].Split(new[] { ", " }, StringSplitOptions.None) : new string[0];
		try
		{
			switch (words[0])
			{
				case "":
					break;
				case "send":
					Send(args);
					break;
				case "wait":
					for (int frames = (int)Math.Round(Number(args[0]) / Engine.FrameLength); frames > 0 && !Quit; frames--)
					{
						Engine.Frame();
					}
					break;
				case "mouse":
					Input.mousePosition = new Vector3(Number(args[0]), Number(args[1]), 0);
					break;
				case "set":
					Set(Find(args[0]), args[1], args[2]);
					break;
				case "show":
					if (args.Length == 0)
					{
						ShowScreen();
					}
					else
					{
						ShowObject(Find(args[0]));
					}
					break;
				default:
					output.WriteLine("unknown command: " + words[0] + " (send, wait, mouse, set, show)");
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is InvalidCastException)
		{
			output.WriteLine("usage: send OBJECT, MESSAGE[, OTHER] | wait SECONDS | mouse X, Y | set OBJECT, FIELD, VALUE | show [OBJECT]");
		}
		catch (MissingMemberException e)
		{
			output.WriteLine(e.Message);
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>The first object of the scene with that name, the active ones first.</summary>
	static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(g => g.name == name);
		if (found == null)
		{
			throw new MissingMemberException("no object named " + name);
		}
		return found;
	}

	/// <summary>NGUI's and the physics engine's part: a message, with another object's collider.</summary>
	void Send(string[] args)
	{
		Engine.RunStarts();
		GameObject target = GameObject.Find(args[0]);
		GameObject other = args.Length > 2 ? GameObject.Find(args[2]) : target;
		if (target == null || other == null)
		{
			output.WriteLine("no active object named " + (target == null ? args[0] : args[2]));
			return;
		}
		target.SendMessage(args[1], args.Length > 2 ? other.GetComponent<Collider>() : null);
	}

	/// <summary>The inspector's part: a public field of one of the object's scripts.</summary>
	static void Set(GameObject target, string field, string value)
	{
		foreach (Component component in target.GetComponents<Component>())
		{
			FieldInfo info = component.GetType().GetField(field);
			if (info != null)
			{
				info.SetValue(component, info.FieldType.IsEnum ? Enum.Parse(info.FieldType, value)
					: Convert.ChangeType(value, info.FieldType, CultureInfo.InvariantCulture));
				return;
			}
		}
		throw new MissingMemberException(target.name + " has no field " + field);
	}

	/// <summary>What the screen shows: the labels' texts and the buttons.</summary>
	void ShowScreen()
	{
		output.WriteLine(string.Format(CultureInfo.InvariantCulture, "level: {0}, time: {1:0.00}, timeScale: {2}, volume: {3:0.00}, blood: {4}",
			Application.loadedLevelName, Time.time, Time.timeScale, AudioListener.volume, BleedBehavior.BloodAmount));
		foreach (GameObject g in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			UILabel label = g.GetComponent<UILabel>();
			if (label != null && label.enabled)
			{
				output.WriteLine("  " + g.name + ": " + label.text);
			}
			if (g.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance) != null))
			{
				output.WriteLine("  [" + g.name + "] button");
			}
		}
	}

	/// <summary>Whether the object is active, where it stands, and its components' public fields.</summary>
	void ShowObject(GameObject target)
	{
		output.WriteLine(target.name + ": " + (target.activeInHierarchy ? "active" : "inactive") + ", tag " + target.tag
			+ ", position " + target.transform.position + ", forward " + target.transform.forward);
		foreach (Component component in target.GetComponents<Component>())
		{
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				object value = field.GetValue(component);
				UnityEngine.Object named = value as UnityEngine.Object;
				ICollection list = value as ICollection;
				output.WriteLine("  " + component.GetType().Name + "." + field.Name + " = "
					+ (named != null ? named.name : list != null ? list.Count + " items" : Convert.ToString(value, CultureInfo.InvariantCulture)));
			}
		}
	}
}
