using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host as the program does, and reads its scene back.</summary>
static class Play
{
	static Host host;

	/// <summary>The host at the main menu, or in a level loaded behind the menu's purchase check.</summary>
	public static Host Start(string level = null)
	{
		BleedBehavior.BloodAmount = 0;
		host = new Host(TextWriter.Null);
		if (level != null)
		{
			Application.LoadLevel(level);
			Run("wait 0.02");
		}
		return host;
	}

	public static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			host.Execute(command);
		}
	}

	public static GameObject Obj(string name) => Engine.Objects.First(g => g.name == name);

	public static bool Active(string name) => Obj(name).activeInHierarchy;

	public static string Text(string name) => Obj(name).GetComponent<UILabel>().text;

	public static string Ammo => Text("Current Ammo Label") + "/" + Text("Total Ammo Label");

	public static Client Player => Obj("Player").GetComponent<Client>();

	public static RoundManager Rounds => Obj("Round Manager").GetComponent<RoundManager>();

	public static Zombie[] Zombies => Engine.Objects.Select(g => g.GetComponent<Zombie>()).Where(z => z != null).ToArray();

	public static int Count(string name) => Engine.Objects.Count(g => g.name == name);

	public static void KillAll()
	{
		foreach (Zombie z in Zombies)
		{
			z.HeadShot();
		}
	}

	/// <summary>Kills the zombies every second until the round label leaves round, or time stops.</summary>
	public static int ClearRound(int round, int kills = 0)
	{
		for (int seconds = 0; seconds < 200 && Text("Round Label") == round.ToString() && Time.timeScale > 0; seconds++)
		{
			Run("wait 1");
			KillAll();
		}
		return Player.kills - kills;
	}
}
