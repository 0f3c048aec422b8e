/*
 * Drives one zombie from spawn to removal. Awake finds the Player and Round Manager by name,
 * caches components, sets 900 health and chases the player; barricade-room triggers switch the
 * target to that room's barricade until it leaves. Update attacks at most every 4 seconds when
 * close and re-paths otherwise. Shots, head hits and Die adjust health, score and the round
 * manager's count.
 */
using UnityEngine;
using System.Collections;

public class Zombie : MonoBehaviour {
	
	Client c;
	
	public GameObject player;
	Barricade b;
	
	RoundManager rm;
	public GameObject roundManager;
	
	CapsuleCollider cc;
	Animation anim;
	AudioSource audioSource;
	NavMeshAgent nav;
	
	public int health;
	
	int damage;
	
	GameObject target;
	
	/// <summary>
	/// Dead makes Approach, Attack, Shot, HeadShot and Die do nothing.
	/// </summary>
	enum ZombieState
	{
		Barricaded,
		Free,
		Dead
	};
	
	ZombieState zombieState;
	
	void OnTriggerEnter(Collider other)
    {
		if(other.tag == "Barricade Room")
		{
			// A trigger name not listed here leaves the previous target unchanged.
			switch(other.name)
			{
				case "Barricade Room 1 Trigger":
				target = GameObject.Find("Wood Barricade 1");
				break;
				
				case "Barricade Room 2 Trigger":
				target = GameObject.Find("Wood Barricade 2");
				break;
				
				case "Barricade Room 3 Trigger":
				target = GameObject.Find("Wood Barricade 3");
				break;
				
				case "Barricade Room 4 Trigger":
				target = GameObject.Find("Wood Barricade 4");
				break;
				
				case "Barricade Room 5 Trigger":
				target = GameObject.Find("Wood Barricade 5");
				break;
			}
			
			zombieState = ZombieState.Barricaded;
			Approach();
		}
		
		if(other.gameObject.tag == "Bullet")
		{
			Shot();
		}
    }
	
 	void OnTriggerExit(Collider other)
    {
		if(other.tag == "Barricade Room")
		{
			zombieState = ZombieState.Free;
			DetermineTarget();
		}
    }

	void DetermineTarget()
	{		
		if(zombieState == ZombieState.Free)
		{
			target = player;
			Approach();
		}
	}
	
	void Approach()
	{
		if(target != null && zombieState != ZombieState.Dead)
		{
			Vector3 targetDir = target.transform.position - transform.position;
			Vector3.RotateTowards(transform.forward, targetDir, 10, 0);
			// Sets a fresh destination at the target's current position; Update calls this every
			// frame while out of range.
			nav.SetDestination(target.transform.position);
			anim.Play("run");
		}
	}
	
	void Attack()
	{
		if(zombieState != ZombieState.Dead)
		{
			// Barricade targets take Barricade.Damage; the player takes c.Damage(200).
			if(target != null && target.tag == "Barricade")
			{
				b = target.GetComponent<Barricade>();
				anim.Play("attack1");
				audioSource.PlayOneShot(audioSource.clip);
				b.Damage();
			}
			
			if(target != null && target.tag == "Player")
			{
				anim.Play("attack1");
				audioSource.PlayOneShot(audioSource.clip);
				c.Damage(damage);
			}
		}
	}
	
	public void PlayBlood()
	{
		Object.Instantiate(Resources.Load("BloodSplatEffect"), transform.position, transform.rotation);
	}
	
	public IEnumerator Die()
	{
		// The Dead guard makes a second call, such as knife then bullet, score nothing: the kill,
		// 50 points and the enemiesAlive decrement happen once.
		if(zombieState != ZombieState.Dead)
		{	
			zombieState = ZombieState.Dead;
			cc.enabled = false;
			nav.Stop();
			anim.Stop();
			anim.Play("fallToFace");
		
			c.kills++;
			c.points += 50;
			c.UpdatePoints();
		
			rm.enemiesAlive--;
			rm.CheckEnemyCount();
			
			yield return new WaitForSeconds(3);
			Object.Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// From 900 health, pistol hits (300) kill on the third, 900 → 600 → 300 → 0; the other listed
	/// weapons (450) kill on the second. Each hit adds 10 points before Die adds 50.
	/// </summary>
	public void Shot()
	{
		if(zombieState != ZombieState.Dead)
		{
			switch(c.currentWeapon)
			{
			case Client.CurrentWeapon.Pistol:
				health -= 300;
				break;
				
			case Client.CurrentWeapon.Carbine:
				health -= 450;
				break;
				
			case Client.CurrentWeapon.QK:
				health -= 450;
				break;
				
			case Client.CurrentWeapon.SMG:
				health -= 450;
				break;
				
			case Client.CurrentWeapon.RayGun:
				health -= 450;
				break;
			}
			
			anim.Play("hit2");
			PlayBlood();
			
			c.points += 10;
			c.UpdatePoints();
			
			if(health < 1)
			{
				StartCoroutine(Die());
			}
		}
	}
	
	/// <summary>
	/// Kills at any health and counts a headshot, without the 10-point hit bonus.
	/// </summary>
	public void HeadShot()
	{
		if(zombieState != ZombieState.Dead)
		{
			anim.Play("hit2");
			PlayBlood();
			
			c.headshots++;
			
			StartCoroutine(Die());
		}
	}
	
	// Use this for initialization
	void Awake () 
	{
		// Spawned copies look up scene objects by name, so the scene needs objects named Player
		// and Round Manager.
		player = GameObject.Find("Player");
		roundManager = GameObject.Find("Round Manager");
		
		c = player.GetComponent<Client>();
		rm = roundManager.GetComponent<RoundManager>();
		
		cc = GetComponent<CapsuleCollider>();
		anim = GetComponent<Animation>();
		audioSource = GetComponent<AudioSource>();
		nav = GetComponent<NavMeshAgent>();
		
		zombieState = ZombieState.Free;
		health = 900;
		
		damage = 200;
		
		// Called last so nav and anim are cached before Approach uses them.
		DetermineTarget();
	}
	
	/// <summary>
	/// Time of the last attack; from its initial 0, the first attack comes once Time.time passes 4.
	/// </summary>
	float oldTime;
	void Update()
	{		
		// Squared distances: under 10 means within about 3.16 units of a barricade, under 5 within
		// about 2.24 of the player.
		if(target.tag == "Barricade")
		{
			if((transform.position - target.transform.position).sqrMagnitude < 10)
			{
				if(Time.time - oldTime > 4)
				{
				    oldTime = Time.time;
					Attack();
				}
				
				return;
			}
		}
		
		if(target.tag == "Barricade")
		{
			if((transform.position - target.transform.position).sqrMagnitude > 10)
			{
				Approach();
			}
		}
		
		if(target == player)
		{
			if((transform.position - target.transform.position).sqrMagnitude < 5)
			{
				if(Time.time - oldTime > 4)
				{
				    oldTime = Time.time;
					Attack();
				}
				
				return;
			}
		}
		
		if(target == player)
		{
			if((transform.position - target.transform.position).sqrMagnitude > 5)
			{
				Approach();
			}
		}
	}
}
