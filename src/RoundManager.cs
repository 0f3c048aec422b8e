/*
 * Runs zombie waves. Start begins the current round when an object named Asylum Level exists, and
 * otherwise starts the Client's BeginDemo coroutine. BeginRound picks a spawn plan from c.round.
 * Each plan sets enemiesAlive and starts parallel Spawn coroutines that place random zombie
 * prefabs at random spawn points. Zombie.Die decrements enemiesAlive and calls CheckEnemyCount,
 * which at zero starts the next round or ends the demo.
 */
using UnityEngine;
using System.Collections;

public class RoundManager : MonoBehaviour {
	
	Client c;
	
	public GameObject player;
	
	/// <summary>
	/// Spawn picks one of these fifteen by index 1–15, so each must be assigned; spawnPoint1 also
	/// seeds the default position.
	/// </summary>
	public GameObject spawnPoint1;
	public GameObject spawnPoint2;
	public GameObject spawnPoint3;
	public GameObject spawnPoint4;
	public GameObject spawnPoint5;
	public GameObject spawnPoint6;
	public GameObject spawnPoint7;
	public GameObject spawnPoint8;
	public GameObject spawnPoint9;
	public GameObject spawnPoint10;
	public GameObject spawnPoint11;
	public GameObject spawnPoint12;
	public GameObject spawnPoint13;
	public GameObject spawnPoint14;
	public GameObject spawnPoint15;
	
	/// <summary>
	/// Zombies still owed this round: set to the plan total before spawning and reduced once per
	/// zombie by Zombie.Die.
	/// </summary>
	public int enemiesAlive;
	
	/// <summary>
	/// Spawns amount zombies one at a time, waiting interval seconds after each. Several calls run
	/// side by side.
	/// </summary>
	IEnumerator Spawn(int amount, float interval)
    {
        for (int i = 0; i < amount; i++)
        {
			// Integer Random.Range excludes its maximum, so type is 1–3 and position is 1–15, each
			// matching a case below.
			int type = Random.Range(1, 4);
			int position = Random.Range(1, 16);
			
        	// Seeding from spawnPoint1 makes pos and rot definitely assigned before the switch.
        	Vector3 pos = spawnPoint1.transform.position;
			Quaternion rot = spawnPoint1.transform.rotation;
			
			switch(position)
			{
				case 1:
				pos = spawnPoint1.transform.position;
				rot = spawnPoint1.transform.rotation;
				break;
				
				case 2:
				pos = spawnPoint2.transform.position;
				rot = spawnPoint2.transform.rotation;
				break;
				
				case 3:
				pos = spawnPoint3.transform.position;
				rot = spawnPoint3.transform.rotation;
				break;
				
				case 4:
				pos = spawnPoint4.transform.position;
				rot = spawnPoint4.transform.rotation;
				break;
				
				case 5:
				pos = spawnPoint5.transform.position;
				rot = spawnPoint5.transform.rotation;
				break;
				
				case 6:
				pos = spawnPoint6.transform.position;
				rot = spawnPoint6.transform.rotation;
				break;
				
				case 7:
				pos = spawnPoint7.transform.position;
				rot = spawnPoint7.transform.rotation;
				break;
				
				case 8:
				pos = spawnPoint8.transform.position;
				rot = spawnPoint8.transform.rotation;
				break;
				
				case 9:
				pos = spawnPoint9.transform.position;
				rot = spawnPoint9.transform.rotation;
				break;
				
				case 10:
				pos = spawnPoint10.transform.position;
				rot = spawnPoint10.transform.rotation;
				break;
				
				case 11:
				pos = spawnPoint11.transform.position;
				rot = spawnPoint11.transform.rotation;
				break;
				
				case 12:
				pos = spawnPoint12.transform.position;
				rot = spawnPoint12.transform.rotation;
				break;
				
				case 13:
				pos = spawnPoint13.transform.position;
				rot = spawnPoint13.transform.rotation;
				break;
				
				case 14:
				pos = spawnPoint14.transform.position;
				rot = spawnPoint14.transform.rotation;
				break;
				
				case 15:
				pos = spawnPoint15.transform.position;
				rot = spawnPoint15.transform.rotation;
				break;
			}
        
			switch(type)
			{
				case 1:
				// The spawned zombie finds its player and round manager by name in its own Awake.
				Object.Instantiate(Resources.Load("Zombie Male"), pos, rot);
				break;
				
				case 2:
				Object.Instantiate(Resources.Load("Zombie Fat"), pos, rot);
				break;
				
				case 3:
				Object.Instantiate(Resources.Load("Zombie Female"), pos, rot);
				break;
			}
		
            // The wait follows each spawn, so Spawn(5, 2f) places zombies at 0, 2, 4, 6 and 8
            // seconds, then ends after a final wait.
            yield return new WaitForSeconds(interval);
        }
    }

	/// <summary>
	/// Runs after every death. At zero or below, the asylum level calls c.NewRound before
	/// BeginRound, so the plan switch reads c.round as NewRound leaves it; otherwise c.EndDemo
	/// runs.
	/// </summary>
	public void CheckEnemyCount()
	{
		if(enemiesAlive <= 0)
		{			
			if(GameObject.Find("Asylum Level") != null)
			{
				c.NewRound();
				BeginRound();
			}
			
			else
			{
				c.EndDemo();
			}
		}
	}
	
	/// <summary>
	/// Round values 1–14 pick their own plan; anything else, including 15 upward, zero or
	/// negatives, uses SpawnRound15.
	/// </summary>
	public void BeginRound()
	{
		c.PlayRoundSound();
		
		switch(c.round)
		{
			case 1:
			SpawnRound1();
			break;
			
			case 2:
			SpawnRound2();
			break;
			
			case 3:
			SpawnRound3();
			break;
			
			case 4:
			SpawnRound4();
			break;
			
			case 5:
			SpawnRound5();
			break;
			
			case 6:
			SpawnRound6();
			break;
			
			case 7:
			SpawnRound7();
			break;
			
			case 8:
			SpawnRound8();
			break;
			
			case 9:
			SpawnRound9();
			break;
			
			case 10:
			SpawnRound10();
			break;
			
			case 11:
			SpawnRound11();
			break;
			
			case 12:
			SpawnRound12();
			break;
			
			case 13:
			SpawnRound13();
			break;
			
			case 14:
			SpawnRound14();
			break;
			
			default:
			SpawnRound15();
			break;
		}
		
	}
		
	/// <summary>
	/// Every plan sets enemiesAlive to the sum of its Spawn amounts (here 5 + 5 + 10 = 20) before
	/// starting them, since each StartCoroutine instantiates its first zombie at once.
	/// </summary>
	void SpawnRound1()
	{
		enemiesAlive = 20;
		StartCoroutine(Spawn(5, 1f));
		StartCoroutine(Spawn(5, 2f));
		StartCoroutine(Spawn(10, 4f));
	}
	
	void SpawnRound2()
	{
		enemiesAlive = 20;
		StartCoroutine(Spawn(10, 2f));
		StartCoroutine(Spawn(5, 3f));
		StartCoroutine(Spawn(5, 1f));
	}
	
	void SpawnRound3()
	{
		enemiesAlive = 25;
		StartCoroutine(Spawn(10, 2f));
		StartCoroutine(Spawn(10, 2f));
		StartCoroutine(Spawn(5, 1f));
	}
	
	void SpawnRound4()
	{
		enemiesAlive = 30;
		StartCoroutine(Spawn(10, 2f));
		StartCoroutine(Spawn(10, 3f));
		StartCoroutine(Spawn(10, 5f));
	}
	
	void SpawnRound5()
	{
		enemiesAlive = 35;
		StartCoroutine(Spawn(10, 2f));
		// The 10-second stream places its fifth zombie at 40 s, long after the 20-zombie, 1-second
		// stream ends at 19 s.
		StartCoroutine(Spawn(5, 10f));
		StartCoroutine(Spawn(20, 1f));
	}
	
	void SpawnRound6()
	{
		enemiesAlive = 40;
		StartCoroutine(Spawn(20, 2f));
		StartCoroutine(Spawn(5, 1f));
		StartCoroutine(Spawn(15, 3f));
	}
	
	void SpawnRound7()
	{
		enemiesAlive = 45;
		StartCoroutine(Spawn(5, 1f));
		StartCoroutine(Spawn(20, 4f));
		StartCoroutine(Spawn(20, 2f));
	}
	
	void SpawnRound8()
	{
		enemiesAlive = 50;
		StartCoroutine(Spawn(25, 3f));
		StartCoroutine(Spawn(25, 5f));
	}
	
	void SpawnRound9()
	{
		enemiesAlive = 55;
		StartCoroutine(Spawn(20, 2f));
		StartCoroutine(Spawn(35, 3f));
	}
	
	void SpawnRound10()
	{
		enemiesAlive = 60;
		StartCoroutine(Spawn(10, 3f));
		StartCoroutine(Spawn(20, 4f));
		StartCoroutine(Spawn(30, 6f));
	}
	
	void SpawnRound11()
	{
		enemiesAlive = 65;
		StartCoroutine(Spawn(30, 2f));
		StartCoroutine(Spawn(10, 4f));
		StartCoroutine(Spawn(25, 2f));
	}
	
	void SpawnRound12()
	{
		enemiesAlive = 70;
		StartCoroutine(Spawn(20, 2f));
		StartCoroutine(Spawn(20, 3f));
		StartCoroutine(Spawn(20, 4f));
		StartCoroutine(Spawn(10, 1f));
	}
	
	void SpawnRound13()
	{
		enemiesAlive = 75;
		StartCoroutine(Spawn(20, 2f));
		StartCoroutine(Spawn(30, 4f));
		StartCoroutine(Spawn(25, 2f));
	}
	
	void SpawnRound14()
	{
		enemiesAlive = 80;
		StartCoroutine(Spawn(40, 2f));
		StartCoroutine(Spawn(40, 4f));
	}
	
	void SpawnRound15()
	{
		enemiesAlive = 85;
		// All 85 come from one stream, the last at 84 × 2 = 168 s.
		StartCoroutine(Spawn(85, 2f));
	}
	
	// Use this for initialization
	void Start () 
	{
		// c must be cached before BeginRound, which reads c.round and calls c.PlayRoundSound.
		c = player.GetComponent<Client>();
		
		if(GameObject.Find("Asylum Level") != null)
		{
			BeginRound();
		}
			
		else
		{
			c.StartCoroutine(c.BeginDemo());
		}
	}
}
