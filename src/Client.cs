/*
 * Runs the player side of a round-based shooter: health with timed regeneration, points, a held
 * and a stowed weapon with separate magazine and reserve counts for each gun, zoom, knife,
 * wall-gun purchases and barricade repair, and the playing, pause and end HUD. Its public methods
 * are its entry points: Shoot, Reload, Zoom, Knife, SwitchWeapon, Pause, Damage and Interact, plus
 * WallGunInteration, which arms a prompt that a later Interact call carries out. The state shared
 * between methods is playerState, zoomState and currentWeapon. Shoot, Zoom, Knife and Reload act
 * only in the Normal state, and every method that changes the held weapon ends zoom first, because
 * Zoom moves the parent of whichever weapon currentWeapon names. Pause, Die and EndDemo freeze
 * play by setting Time.timeScale to 0 and swap the playingGUI, pauseGUI and deadGUI groups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

public class Client : MonoBehaviour
{   
    /// <summary>
    /// Hit points, set to 1000 in Start. Heal raises it by 100 every two seconds and never above
    /// 1000. Damage lowers it with no floor, and any value under 1 ends the game through Die.
    /// </summary>
    public int health;
    /// <summary>
    /// Score that is spent as currency. Interact subtracts a price only after checking that points
    /// is at least that price, so purchases made here never take it below zero. UpdatePoints must
    /// run after any change for the label to follow.
    /// </summary>
    public int points;
    /// <summary>
    /// Set to 1 in Awake, so Start's UpdateRound shows 1. NewRound adds one per call, and Die reads
    /// it for the survived message.
    /// </summary>
    public int round;
    /// <summary>
    /// kills and headshots are not changed by any method here; this class only copies them into the
    /// pause and end stat labels.
    /// </summary>
    public int kills;
    public int headshots;
    
    /// <summary>
    /// Time.time of the last heal step. Heal compares against it to keep steps more than two
    /// seconds apart, and it only moves when a step is taken. So the first hit after a long stretch
    /// at full health can be partly healed on the very next frame.
    /// </summary>
    private float oldTime;
    
    public UILabel pointsLabel;
    public UILabel currentAmmoLabel;
    public UILabel totalAmmoLabel;
    public GameObject pauseButton;
    public UILabel roundLabel;
    public UILabel survivedLabel;
    public GameObject thanksForPlayingLabel;
    /// <summary>
    /// Pause-screen stat labels, which Die and EndDemo also fill with the final numbers.
    /// </summary>
    public UILabel pausePointsAmountLabel;
    public UILabel pauseKillsAmountLabel;
    public UILabel pauseHeadshotsAmountLabel;
    
    /// <summary>
    /// RoundManager taken from roundManager in Awake. BeginDemo and the method that follows it call
    /// its BeginRound.
    /// </summary>
    private RoundManager rm;
    public GameObject roundManager;
    
    public GameObject touchLeftLabel;
    public GameObject touchRightLabel;
    public GameObject arrowSprite;
    public GameObject tapLabel;
    public GameObject doubleTapLabel;
    
    /// <summary>
    /// Prompt shown by ActivateInteractionGUI. ResetInteractionGUI hides it and clears its text,
    /// and Interact, Die and EndDemo all call that method.
    /// </summary>
    public GameObject interactionButton;
    public UILabel interactionLabel;
    
    /// <summary>
    /// Bullet spawn points. Unzoomed shots start at the crosshair's transform, and zoomed shots
    /// start at the dot object of the weapon in hand.
    /// </summary>
    public GameObject crosshair;
    public GameObject pistolDot;
    public GameObject carbineDot;
    public GameObject qkDot;
    public GameObject smgDot;
    public GameObject rayGunDot;
    
    /// <summary>
    /// Zoom sets its fieldOfView to 45 when zooming in and back to 60 when zooming out.
    /// </summary>
    public Camera mainCamera;
    
    /// <summary>
    /// Holds the Barricade last repaired through Interact. Each repair case reassigns it before
    /// use.
    /// </summary>
    private Barricade b;
    public GameObject woodBarricade1;
    public GameObject woodBarricade2;
    public GameObject woodBarricade3;
    public GameObject woodBarricade4;
    public GameObject woodBarricade5; 
    
    /// <summary>
    /// Weapon in hand. Zoom, Shoot, Reload, UpdateAmmoLabels and ActivateCurrentWeaponParent all
    /// branch on it, so whenever it changes, zoom must already be off and the matching parent
    /// object must be shown.
    /// </summary>
    public CurrentWeapon currentWeapon;
    /// <summary>
    /// Stowed weapon, or Empty when only one weapon is carried. SwitchWeapon swaps it with
    /// currentWeapon, and CurrentToSecondary fills it only while it is Empty.
    /// </summary>
    private SecondaryWeapon secondaryWeapon;
    /// <summary>
    /// Reload and Knife hold a value other than Normal across their waits. That is what blocks
    /// Shoot, Zoom, Knife and a second Reload in the meantime.
    /// </summary>
    private PlayerState playerState;
    private ZoomState zoomState;
    /// <summary>
    /// Whether each wall gun has been bought. Once Purchased, WallGunInteration offers ammo or a
    /// trade instead of the sale. After Start, no method here sets one back to NotPurchased.
    /// </summary>
    private WallGunState carbine;
    private WallGunState qk;
    private WallGunState smg;
    private WallGunState rayGun;
    /// <summary>
    /// Action armed by WallGunInteration and run by Interact, which resets it to None afterwards.
    /// No method here sets the repair values; Interact acts on whatever value this public field
    /// holds.
    /// </summary>
    public InteractionState currentInteraction;
    /// <summary>
    /// Toggled only by Pause. Die and EndDemo freeze time without changing it.
    /// </summary>
    private PauseState pauseState;
    
    public GameObject pistolParent;
    public GameObject knifeParent;
    public GameObject carbineParent;
    public GameObject qkParent;
    public GameObject smgParent;
    public GameObject rayGunParent;
    
    /// <summary>
    /// Muzzle flash spawn points, one per gun; the knife has none.
    /// </summary>
    public GameObject pistolMuzzlePosition;
    public GameObject carbineMuzzlePosition;
    public GameObject qkMuzzlePosition;
    public GameObject smgMuzzlePosition;
    public GameObject rayGunMuzzlePosition;
    
    /// <summary>
    /// Animation components cached from the parent objects in Start. Shoot, Reload and Knife play
    /// clips on them by name.
    /// </summary>
    private Animation pistolAnim;
    private Animation knifeAnim;
    private Animation carbineAnim;
    private Animation qkAnim;
    private Animation smgAnim;
    private Animation rayGunAnim;
    
    /// <summary>
    /// AudioSource on this object, cached in Awake. Every sound here goes through PlayOneShot, so
    /// overlapping effects don't cut each other off.
    /// </summary>
    private AudioSource audioSource;
    public AudioClip pistolSound;
    public AudioClip knifeSound;
    public AudioClip carbineSound;
    public AudioClip qkSound;
    public AudioClip smgSound;
    public AudioClip rayGunSound;
    public AudioClip pistolReloadSound;
    public AudioClip carbineReloadSound;
    public AudioClip qkReloadSound;
    public AudioClip smgReloadSound;
    public AudioClip rayGunReloadSound;
    public AudioClip cashSound;
    public AudioClip grunt;
    public AudioClip roundStart;
    
    /// <summary>
    /// Objects hidden as a group by DeactivateWeaponParents before a single weapon or the knife is
    /// shown again.
    /// </summary>
    public List<GameObject> weaponParents = new List<GameObject>();
    /// <summary>
    /// HUD groups swapped by Pause, Die and EndDemo. Those methods also pick some entries by object
    /// name, so renaming those objects in the scene changes what gets shown.
    /// </summary>
    public List<GameObject> playingGUI = new List<GameObject>();
    public List<GameObject> pauseGUI = new List<GameObject>();
    public List<GameObject> endDemoGUI = new List<GameObject>();
    public List<GameObject> deadGUI = new List<GameObject>();
    
    /// <summary>
    /// For each gun, CurrentAmmo is the loaded magazine and TotalAmmo the reserve. Reload repeats
    /// the magazine sizes 15, 30, 20, 20 and 15 as literals. The refills in Interact and the checks
    /// in WallGunInteration also use literal counts, so a size change must be made in all three
    /// places.
    /// </summary>
    private int pistolCurrentAmmo = 15;
    private int pistolTotalAmmo = 15;
    private int carbineCurrentAmmo = 30;
    private int carbineTotalAmmo = 30;
    private int qkCurrentAmmo = 20;
    private int qkTotalAmmo = 20;
    private int smgCurrentAmmo = 20;
    private int smgTotalAmmo = 20;
    private int rayGunCurrentAmmo = 15;
    private int rayGunTotalAmmo = 30;        
    
    /// <summary>
    /// Weapons that can be held. The names match SecondaryWeapon's except for Empty. The two enums
    /// are converted by name in switch statements, not by casting, because Empty shifts
    /// SecondaryWeapon's numeric values up by one.
    /// </summary>
    public enum CurrentWeapon
    {
        Pistol,
        Carbine,
        QK,
        SMG,
        RayGun
    }
    
    /// <summary>
    /// Empty lets SwitchWeapon refuse to act and tells CurrentToSecondary that the slot can take
    /// the weapon in hand.
    /// </summary>
    private enum SecondaryWeapon
    {
        Empty,
        Pistol,
        Carbine,
        QK,
        SMG,
        RayGun
    }
    
    /// <summary>
    /// Dead is set by Die and by EndDemo. Shoot, Zoom, Reload and Knife each require Normal, so
    /// none of them acts in any other state.
    /// </summary>
    private enum PlayerState
    {
        Normal,
        Reloading,
        Knifing,
        Dead
    }
    
    /// <summary>
    /// Zoomed means the held weapon's parent sits at its aim offset, the crosshair is hidden and
    /// the field of view is 45.
    /// </summary>
    private enum ZoomState
    {
        NotZoomed,
        Zoomed
    }
    
    private enum WallGunState
    {
        NotPurchased,
        Purchased
    }
    
    /// <summary>
    /// Prompt choices. Buy values cost points, ammo values reset both counts of one gun, trade
    /// values swap the held weapon for one already bought, and repair values start a barricade's
    /// Repair coroutine.
    /// </summary>
    public enum InteractionState
    {
        None,
        RepairBarricade1,
        RepairBarricade2,
        RepairBarricade3,
        RepairBarricade4,
        RepairBarricade5,
        BuyCarbine,
        BuyCarbineAmmo,
        TradeForCarbine,
        BuyQK,
        BuyQKAmmo,
        TradeForQK,
        BuySMG,
        BuySMGAmmo,
        TradeForSMG,
        BuyRayGun,
        BuyRayGunAmmo,
        TradeForRayGun
    }
    
    enum PauseState
    {
        Paused,
        NotPaused
    }
    
    /// <summary>
    /// Unity runs Awake before any Start, so the cached round manager, the audio source and round
    /// are ready when Start and later callers need them.
    /// </summary>
    void Awake()
    {
        round = 1;
        rm = roundManager.GetComponent<RoundManager>();
        audioSource = GetComponent<AudioSource>();  
    }
    
    /// <summary>
    /// Sets the starting health, points and loadout, fills the HUD labels and caches each weapon's
    /// Animation component. All six parent objects must be assigned, since GetComponent is called
    /// on each one.
    /// </summary>
    void Start()
    {
        health = 1000;
        
        //If Demo then starting points are 0
        if (GameObject.Find("Asylum Level") != null)
        {
            // When that object is found in the scene, the player starts with 2000 points, nothing
            // stowed and the carbine still for sale. Otherwise the player starts with 0 points and
            // the carbine already bought and stowed, so SwitchWeapon works from the first frame.
            points = 2000;
            secondaryWeapon = SecondaryWeapon.Empty;
            carbine = WallGunState.NotPurchased;
        }
        else
        {
            points = 0;
            secondaryWeapon = SecondaryWeapon.Carbine;
            carbine = WallGunState.Purchased;
        }
        
        UpdateRound();
        
        currentWeapon = CurrentWeapon.Pistol;
        playerState = PlayerState.Normal;
        zoomState = ZoomState.NotZoomed;
        currentInteraction = InteractionState.None;
        pauseState = PauseState.NotPaused;
        
        // The other wall guns always start unbought; only the carbine depends on the scene check
        // above.
        qk = WallGunState.NotPurchased;
        smg = WallGunState.NotPurchased;
        rayGun = WallGunState.NotPurchased;
        
        pistolAnim = pistolParent.GetComponent<Animation>();
        knifeAnim = knifeParent.GetComponent<Animation>();
        carbineAnim = carbineParent.GetComponent<Animation>();
        qkAnim = qkParent.GetComponent<Animation>();
        smgAnim = smgParent.GetComponent<Animation>();
        rayGunAnim = rayGunParent.GetComponent<Animation>();   
        
        // Writes the starting points to the label. Nothing refreshes it again until the next
        // UpdatePoints call.
        UpdatePoints();
    }
    
    /// <summary>
    /// Hint sequence run as a coroutine: four stages of 8 seconds each, 32 seconds in all, with the
    /// pause button and the points and round labels hidden, then the first round starts.
    /// WaitForSeconds counts scaled time, so the waits don't advance while Time.timeScale is 0.
    /// </summary>
    public IEnumerator BeginDemo()
    {  
        pauseButton.SetActive(false); //Can't pause during the beging of the demo
        pointsLabel.enabled = false;
        roundLabel.enabled = false;
        
        touchLeftLabel.SetActive(true);
        yield return new WaitForSeconds(8);
        
        touchLeftLabel.SetActive(false);
        touchRightLabel.SetActive(true);
        yield return new WaitForSeconds(8);
        
        touchRightLabel.SetActive(false);
        // The arrow stays on through both tap stages and is hidden together with the double-tap
        // hint.
        arrowSprite.SetActive(true);
        tapLabel.SetActive(true);
        yield return new WaitForSeconds(8);
        
        tapLabel.SetActive(false);
        doubleTapLabel.SetActive(true);
        yield return new WaitForSeconds(8);
        
        arrowSprite.SetActive(false);
        doubleTapLabel.SetActive(false);
        
        // The HUD comes back before BeginRound, so pausing is possible from the first round on.
        pauseButton.SetActive(true);
        pointsLabel.enabled = true;
        roundLabel.enabled = true;
        
        //Now Begin The First Round 
        rm.BeginRound();
    }
    
    /// <summary>
    /// Starts a round at once through the round manager, skipping the hint stages and HUD hiding
    /// that BeginDemo does first.
    /// </summary>
    public void FuckMe()
    {
        rm.BeginRound();    
    }
    
    /// <summary>
    /// Plays the round-start clip, and skips it when Awake found no AudioSource on this object.
    /// </summary>
    public void PlayRoundSound()
    {
        if (audioSource != null)
        {
            audioSource.PlayOneShot(roundStart);
        }
    }
    
    /// <summary>
    /// Advances the round by one and shows the new number. Die later reads this value for its
    /// survived message.
    /// </summary>
    public void NewRound()
    {
         round += 1;
         roundLabel.text = round.ToString();   
    }
    
    /// <summary>
    /// Demo ending: it marks the player Dead and freezes time as Die does, clears the prompt, hides
    /// the playing and pause HUD, shows the final stats and the deadGUI group, and adds the thanks
    /// label.
    /// </summary>
    public void EndDemo()
    {
        BleedBehavior.BloodAmount = 0.4f;
        playerState = PlayerState.Dead;//Kind of a hack to demo to end the game, but it works
        // With timeScale at 0, Time.time stops, so Heal's two-second check and any scaled waits
        // stop too.
        Time.timeScale = 0;
        
        //Deactivate Button/Label For Any Interactions
        ResetInteractionGUI();
        
        //Deactivate All Playing GUI
        foreach (GameObject obj in playingGUI)
        {
            obj.SetActive(false);
        }
        
        foreach (GameObject obj in pauseGUI)
        {
            obj.SetActive(false);
        }   
     
        // Reuses the pause screen's stat labels for the final numbers.
        pausePointsAmountLabel.text = points.ToString();
        pauseKillsAmountLabel.text = kills.ToString();
        pauseHeadshotsAmountLabel.text = headshots.ToString();
        
        // Shows every deadGUI entry except those named Survived Label and Game Over Label. An
        // entry named Purchase Full Game Label is shown here, while Die hides it.
        foreach (GameObject obj in deadGUI)
        {
            //Set whatever gui we don't want to see to False
            if (obj.name != "Survived Label" && obj.name != "Game Over Label")
            {
                obj.SetActive(true);
            }
        }
        
        thanksForPlayingLabel.SetActive(true);
    }
    
    /// <summary>
    /// Runs the heal check every frame; Heal itself limits steps to one per two seconds.
    /// </summary>
    void Update()
    {
        Heal();
    }
    
    /// <summary>
    /// Subtracts the hit, plays the grunt and sets the blood level from the new health. Example: a
    /// hit of 100 from 750 leaves 650, which is in the 200 to 699 band, so BloodAmount becomes 0.5.
    /// A result of 1000 or more matches no band and leaves the blood level as it was.
    /// </summary>
    public void Damage(int damage)
    {
        health -= damage;
        audioSource.PlayOneShot(grunt);
        
        if (health >= 700 && health < 1000)
        {
            BleedBehavior.BloodAmount = 0.4f;
        }
        else if (health >= 200 && health < 700)
        {
            BleedBehavior.BloodAmount = 0.5f;
        }
        else if (health < 200)
        {
            BleedBehavior.BloodAmount = 0.6f;   
        }
        
        // Any result of 0 or below calls Die; for example, a hit of 60 at 50 health leaves -10.
        if (health < 1)
        {
            Die();   
        }
    }
    
    /// <summary>
    /// Once more than two seconds have passed since the last step, a wounded player gains 100
    /// health, or jumps to 1000 from 950 or above, and the blood level is set from the new value.
    /// Example: 150 becomes 250 and sets 0.5, and 960 becomes 1000 and has its blood cleared by the
    /// check below.
    /// </summary>
    private void Heal()
    {
       if ((Time.time - oldTime) > 2.0f)         
       {
           if (health < 1000)
           {
               // Moving the mark only when a step is taken keeps steps at least two seconds apart
               // while the player is wounded.
               oldTime = Time.time;
               // From 950 or more, adding 100 would pass the maximum, so the value is set straight
               // to 1000.
               if (health >= 950)
               {
                   health = 1000;
               }
               else
               {
                   health += 100;
               }
               
               if (health >= 700 && health < 1000)
               {
                   BleedBehavior.BloodAmount = 0.4f;
               }
               else if (health >= 200 && health < 700)
               {
                   BleedBehavior.BloodAmount = 0.5f;
               }
               else if (health < 200)
               {
                   BleedBehavior.BloodAmount = 0.6f;   
               }
           }
           
           // Full health falls outside every band above, so this check clears the blood effect. It
           // runs inside the two-second block, so a heal that reaches 1000 clears the blood on the
           // same step.
           if (health == 1000 && BleedBehavior.BloodAmount != 0)
           {
               BleedBehavior.BloodAmount = 0;   
           }
       }
    }
    
    /// <summary>
    /// Toggles pause. Pausing stops scaled time, hides playingGUI, refreshes the stat labels and
    /// shows pauseGUI. Resuming restores time, hides pauseGUI and shows playingGUI again.
    /// </summary>
    public void Pause()
    {
       if (pauseState == PauseState.NotPaused)
       {
           pauseState = PauseState.Paused;
           Time.timeScale = 0;
           
           foreach (GameObject obj in playingGUI)
           {
                obj.SetActive(false);
           }
           
           pausePointsAmountLabel.text = points.ToString();
           pauseKillsAmountLabel.text = kills.ToString();
           pauseHeadshotsAmountLabel.text = headshots.ToString();
           
           foreach (GameObject obj in pauseGUI)
           {
                obj.SetActive(true);
           }
       }
       else
       {
            pauseState = PauseState.NotPaused;
            Time.timeScale = 1;  
            
            foreach (GameObject obj in pauseGUI)
            {
                obj.SetActive(false);
            }
            
            // While zoomed, resuming keeps any playingGUI entry named Crosshair Sprite hidden,
            // because Zoom hides the crosshair for the length of the zoom.
            if (zoomState == ZoomState.Zoomed)
            {
                foreach (GameObject obj in playingGUI)
                {
                    //Don't show crosshair during zoom
                    if (obj.name != "Crosshair Sprite")
                    {
                        obj.SetActive(true);
                    }
                }
            }
            else
            {
                foreach (GameObject obj in playingGUI)
                {
                    obj.SetActive(true);
                }
            }
       }
    }
    
    /// <summary>
    /// Plays the purchase sound for callers outside this class; Interact plays the same clip
    /// directly.
    /// </summary>
    public void PlayCashSound()
    {
        audioSource.PlayOneShot(cashSound);
    }
    
    /// <summary>
    /// Knife swing run as a coroutine. It ends zoom, then, only from Normal, hides the weapons,
    /// shows the knife, plays the swing and waits 0.833 seconds before showing the weapon in hand
    /// again. The Knifing state blocks shooting, zooming, reloading and a second swing during the
    /// wait.
    /// </summary>
    public IEnumerator Knife()
    {
        //End zoom before knifing
        if (zoomState == ZoomState.Zoomed)
        {
            Zoom();   
        }
        
        //Can't Knife during reload
        if (playerState == PlayerState.Normal)
        {
            playerState = PlayerState.Knifing;
            
            DeactivateWeaponParents();
            knifeParent.SetActive(true);
            
            audioSource.PlayOneShot(knifeSound);
            knifeAnim.Play("knifeA1");
            yield return new WaitForSeconds(0.833f);
            
            DeactivateWeaponParents();
            // Shows the parent of whatever currentWeapon names at this point and refreshes both
            // ammo labels from that weapon's counts.
            ActivateCurrentWeaponParent();
            
            playerState = PlayerState.Normal;
        }   
    }
    
    /// <summary>
    /// Toggles zoom, only in the Normal state. Zooming in moves the held weapon's parent to its aim
    /// offset, hides the crosshair and narrows the field of view to 45. Zooming out restores the
    /// hip offset, the crosshair and 60. Only currentWeapon's parent moves, so callers that change
    /// weapons call this before they change currentWeapon.
    /// </summary>
    public void Zoom()
    {
        //Can't zoom during reload
        if (playerState == PlayerState.Normal)
        {
            if (zoomState == ZoomState.NotZoomed)
            {
                // Each offset here pairs with one in the zoom-out branch below. Changing one
                // without its partner makes the weapon end up somewhere else after a full toggle.
                switch (currentWeapon)    
                {
                    case CurrentWeapon.Pistol:
                        
                        pistolParent.transform.localPosition = new Vector3(0f, -0.021f, 0f);
                        break;
                        
                    case CurrentWeapon.Carbine:
                        
                        carbineParent.transform.localPosition = new Vector3(0.00f, -0.09f, 0.05f);
                        break;
                        
                    case CurrentWeapon.QK:
                        
                        qkParent.transform.localPosition = new Vector3(0f, -0.09f, 0.02f);
                        break;
                        
                    case CurrentWeapon.SMG:
                        
                        smgParent.transform.localPosition = new Vector3(0.0002f, -0.1f, 0f);
                        break;
                        
                    case CurrentWeapon.RayGun:
                        
                        rayGunParent.transform.localPosition = new Vector3(0f, -0.021f, 0f);
                        break;
                }
                
                crosshair.SetActive(false);
                mainCamera.fieldOfView = 45;
                zoomState = ZoomState.Zoomed;
            }
            else if (zoomState == ZoomState.Zoomed)
            {
                switch (currentWeapon)    
                {
                    case CurrentWeapon.Pistol:
                        
                        pistolParent.transform.localPosition = new Vector3(0.005f, -0.021f, 0);
                        break;
                        
                    case CurrentWeapon.Carbine:
                        
                        carbineParent.transform.localPosition = new Vector3(0.02f, -0.09f, 0.05f);
                        break;
                        
                    case CurrentWeapon.QK:
                        
                        qkParent.transform.localPosition = new Vector3(0.03f, -0.09f, 0.02f);
                        break;
                        
                    case CurrentWeapon.SMG:
                        
                        smgParent.transform.localPosition = new Vector3(0.03f, -0.1f, 0f);
                        break;
                        
                    case CurrentWeapon.RayGun:
                        
                        rayGunParent.transform.localPosition = new Vector3(0.005f, -0.021f, 0);
                        break;
                }
                
                crosshair.SetActive(true);
                mainCamera.fieldOfView = 60;
                zoomState = ZoomState.NotZoomed;
            }
        }
    }
    
    /// <summary>
    /// Fires one round of the held weapon when its magazine is not empty and the state is Normal. A
    /// shot lowers the magazine by one, updates the label, plays the fire clip and sound, spawns a
    /// muzzle flash at the weapon's muzzle and a Bullet prefab, and pushes the bullet. Any refused
    /// shot, whether for lack of ammo or state, starts Reload, which itself does nothing unless the
    /// state is Normal.
    /// </summary>
    public void Shoot()
    {
        switch (currentWeapon)    
        {
            case CurrentWeapon.Pistol:
                
                // Example: a shot with 1 round loaded leaves 0. The next call finds 0 and takes
                // the reload branch instead.
                if (pistolCurrentAmmo > 0 && playerState == PlayerState.Normal)
                {
                    pistolCurrentAmmo -= 1;
                    currentAmmoLabel.text = pistolCurrentAmmo.ToString();
                    pistolAnim.Play("pistolfire");
                    audioSource.PlayOneShot(pistolSound);
                    
                    // Resources.Load finds the prefab by name in a Resources folder, and this
                    // lookup runs on every shot.
                    Instantiate(Resources.Load("Pistol Muzzle"), 
                                pistolMuzzlePosition.transform.position, 
                                pistolMuzzlePosition.transform.rotation);
                    
                    GameObject projectileInstance;
                    
                    //If not zoomed bullet goes where you're looking
                    if (zoomState == ZoomState.NotZoomed)
                    {
                        // Instantiate returns an Object, and the as cast gives the GameObject
                        // whose Rigidbody is read below.
                        projectileInstance = Instantiate(Resources.Load("Bullet"), 
                                                         crosshair.transform.position, 
                                                         crosshair.transform.rotation) as GameObject;
                    }
                    else
                    {
                        projectileInstance = Instantiate(Resources.Load("Bullet"), 
                                                         pistolDot.transform.position, 
                                                         pistolDot.transform.rotation) as GameObject;
                    }
                    
                    Rigidbody  projectileBody = projectileInstance.GetComponent<Rigidbody>();
                    // The push follows this object's forward axis, not the spawn point's rotation,
                    // with a force of 1000 in the default force mode. The rotation given to
                    // Instantiate only orients the bullet.
                    projectileBody.AddForce(transform.forward * 1000);
                }
                else
                {
                    StartCoroutine(Reload());
                }
                break;
                
            case CurrentWeapon.Carbine:
                
                if (carbineCurrentAmmo > 0 && playerState == PlayerState.Normal)
                {
                    carbineCurrentAmmo -= 1;
                    currentAmmoLabel.text = carbineCurrentAmmo.ToString();
                    carbineAnim.Play("carbineFire");
                    audioSource.PlayOneShot(carbineSound);
                    
                    Instantiate(Resources.Load("Carbine Muzzle"), 
                                carbineMuzzlePosition.transform.position, 
                                carbineMuzzlePosition.transform.rotation);
                    
                    GameObject projectileInstance;
                    
                    if (zoomState == ZoomState.NotZoomed)
                    {
                        projectileInstance = Instantiate(Resources.Load("Bullet"), 
                                                         crosshair.transform.position, 
                                                         crosshair.transform.rotation) as GameObject;
                    }
                    else
                    {
                        projectileInstance = Instantiate(Resources.Load("Bullet"), 
                                                         carbineDot.transform.position, 
                                                         carbineDot.transform.rotation) as GameObject;
                    }
                    
                    Rigidbody  projectileBody = projectileInstance.GetComponent<Rigidbody>();
                    projectileBody.AddForce(transform.forward * 1000);
                }
                else
                {
                    StartCoroutine(Reload());
                }
                break;
                
            case CurrentWeapon.QK:
                
                if (qkCurrentAmmo > 0 && playerState == PlayerState.Normal)
                {
                    qkCurrentAmmo -= 1;
                    currentAmmoLabel.text = qkCurrentAmmo.ToString();
                    qkAnim.Play("QKfire");
                    audioSource.PlayOneShot(qkSound);
                    
                    // The QK shares the carbine's muzzle flash prefab.
                    Instantiate(Resources.Load("Carbine Muzzle"), 
                                qkMuzzlePosition.transform.position, 
                                qkMuzzlePosition.transform.rotation);
                    
                    GameObject projectileInstance;
                    
                    if (zoomState == ZoomState.NotZoomed)
                    {
                        projectileInstance = Instantiate(Resources.Load("Bullet"), 
                                                         crosshair.transform.position, 
                                                         crosshair.transform.rotation) as GameObject;
                    }
                    else
                    {
                        projectileInstance = Instantiate(Resources.Load("Bullet"), 
                                                         qkDot.transform.position, 
                                                         qkDot.transform.rotation) as GameObject;
                    }
                    
                    Rigidbody  projectileBody = projectileInstance.GetComponent<Rigidbody>();
                    projectileBody.AddForce(transform.forward * 1000);
                }
                else
                {
                    StartCoroutine(Reload());
                }
                break;
                
            case CurrentWeapon.SMG:
                
                if (smgCurrentAmmo > 0 && playerState == PlayerState.Normal)
                {
                    smgCurrentAmmo -= 1;
                    currentAmmoLabel.text = smgCurrentAmmo.ToString();
                    smgAnim.Play("smgfire");
                    audioSource.PlayOneShot(smgSound);
                    
                    Instantiate(Resources.Load("SMG Muzzle"), 
                                smgMuzzlePosition.transform.position, 
                                smgMuzzlePosition.transform.rotation);
                    
                    GameObject projectileInstance;
                    
                    if (zoomState == ZoomState.NotZoomed)
                    {
                        projectileInstance = Instantiate(Resources.Load("Bullet"), 
                                                         crosshair.transform.position, 
                                                         crosshair.transform.rotation) as GameObject;
                    }
                    else
                    {
                        projectileInstance = Instantiate(Resources.Load("Bullet"), 
                                                         smgDot.transform.position, 
                                                         smgDot.transform.rotation) as GameObject;
                    }
                    
                    Rigidbody  projectileBody = projectileInstance.GetComponent<Rigidbody>();
                    projectileBody.AddForce(transform.forward * 1000);
                }
                else
                {
                    StartCoroutine(Reload());
                }
                break;
                
            case CurrentWeapon.RayGun:
                
                if (rayGunCurrentAmmo > 0 && playerState == PlayerState.Normal)
                {
                    rayGunCurrentAmmo -= 1;
                    currentAmmoLabel.text = rayGunCurrentAmmo.ToString();
                    rayGunAnim.Play("pulserFire");
                    audioSource.PlayOneShot(rayGunSound);
                    
                    Instantiate(Resources.Load("Ray Gun Muzzle"), 
                                rayGunMuzzlePosition.transform.position, 
                                rayGunMuzzlePosition.transform.rotation);
                    
                    GameObject projectileInstance;
                    
                    if (zoomState == ZoomState.NotZoomed)
                    {
                        projectileInstance = Instantiate(Resources.Load("Bullet"), 
                                                         crosshair.transform.position, 
                                                         crosshair.transform.rotation) as GameObject;
                    }
                    else
                    {
                        projectileInstance = Instantiate(Resources.Load("Bullet"), 
                                                         rayGunDot.transform.position, 
                                                         rayGunDot.transform.rotation) as GameObject;
                    }
                    
                    Rigidbody  projectileBody = projectileInstance.GetComponent<Rigidbody>();
                    projectileBody.AddForce(transform.forward * 1000);
                }
                else
                {
                    StartCoroutine(Reload());
                }
                break;
        }
    }
    
    /// <summary>
    /// Reloads the current weapon if its magazine is not full and its reserve is not empty. Ammo
    /// moves at the start and the labels change only after the animation time, so the HUD lags the
    /// true counts during the wait; they then show the weapon in hand, which a switch or trade
    /// during the wait may have changed. Zoom is ended first. The state is set back to Normal
    /// after the switch in every case, including when no reload was needed.
    /// </summary>
    public IEnumerator Reload()
    {
       //Don't want to be able to reload more than once at the same time
       if (playerState == PlayerState.Normal)
       {
           // Unzooming first puts the weapon back at its hip offset and shows the crosshair before
           // the reload animation plays.
           if (zoomState == ZoomState.Zoomed)
           {
                Zoom();   
           }
           
           switch (currentWeapon)    
            {
                case CurrentWeapon.Pistol:
                    
                    if (pistolCurrentAmmo < 15 && pistolTotalAmmo > 0)
                    {
                        // From here the Reloading state blocks Shoot, Zoom, Knife and further
                        // reloads until the wait below ends.
                        playerState = PlayerState.Reloading;   
                        pistolAnim.Play("pistolreload");   
                        audioSource.PlayOneShot(pistolReloadSound); 
                        
                        // Rounds needed to fill the 15-round magazine. Example: with 6 loaded, 9
                        // are needed; with 20 in reserve, 9 is less, so the reserve drops to 11
                        // and the magazine reaches 15.
                        int ammoNeeded = (15 - pistolCurrentAmmo);
                        
                        if (ammoNeeded < pistolTotalAmmo)
                        {
                            pistolTotalAmmo -= ammoNeeded;
                            pistolCurrentAmmo += ammoNeeded;
                        }
                        else
                        {
                            // The reserve has no more than is needed, so all of it is loaded.
                            // Example: 6 loaded and 5 in reserve give 11 loaded and 0 left. With
                            // exactly 9 in reserve, this branch also fills the magazine.
                            pistolCurrentAmmo += pistolTotalAmmo;
                            pistolTotalAmmo = 0;
                        }
                        
                        // Only the state is held during this wait; the counts were already moved
                        // above.
                        yield return new WaitForSeconds(1.7f);
                        
                        UpdateAmmoLabels();
                    }
                    break;
                    
                case CurrentWeapon.Carbine:
                    
                    if (carbineCurrentAmmo < 30 && carbineTotalAmmo > 0)
                    {
                        playerState = PlayerState.Reloading;
                        carbineAnim.Play("carbineReload");
                        audioSource.PlayOneShot(carbineReloadSound);
                        
                        // Example: with 12 of 30 loaded, 18 are needed; a reserve of 30 gives 30
                        // loaded and 12 left.
                        int ammoNeeded = (30 - carbineCurrentAmmo);
                        
                        if (ammoNeeded < carbineTotalAmmo)
                        {
                            carbineTotalAmmo -= ammoNeeded;
                            carbineCurrentAmmo += ammoNeeded;
                        }
                        else
                        {
                            carbineCurrentAmmo += carbineTotalAmmo;
                            carbineTotalAmmo = 0;
                        }
                        
                        yield return new WaitForSeconds(3.3f);
                        
                        UpdateAmmoLabels();
                    }
                    break;
                    
                case CurrentWeapon.QK:
                    
                    if (qkCurrentAmmo < 20 && qkTotalAmmo > 0)
                    {
                        playerState = PlayerState.Reloading;
                        qkAnim.Play("QKreload");
                        audioSource.PlayOneShot(qkReloadSound);
                        
                        int ammoNeeded = (20 - qkCurrentAmmo);
                        
                        if (ammoNeeded < qkTotalAmmo)
                        {
                            qkTotalAmmo -= ammoNeeded;
                            qkCurrentAmmo += ammoNeeded;
                        }
                        else
                        {
                            qkCurrentAmmo += qkTotalAmmo;
                            qkTotalAmmo = 0;
                        }
                        
                        yield return new WaitForSeconds(2.967f);
                        
                        UpdateAmmoLabels();
                    }
                    break;
                    
                case CurrentWeapon.SMG:
                    
                    if (smgCurrentAmmo < 20 && smgTotalAmmo > 0)
                    {
                        playerState = PlayerState.Reloading;
                        smgAnim.Play("smgreload");
                        audioSource.PlayOneShot(smgReloadSound);
                        
                        int ammoNeeded = (20 - smgCurrentAmmo);
                        
                        if (ammoNeeded < smgTotalAmmo)
                        {
                            smgTotalAmmo -= ammoNeeded;
                            smgCurrentAmmo += ammoNeeded;
                        }
                        else
                        {
                            smgCurrentAmmo += smgTotalAmmo;
                            smgTotalAmmo = 0;
                        }
                        
                        yield return new WaitForSeconds(2.767f);
                        
                        UpdateAmmoLabels();
                    }
                    break;
                    
                case CurrentWeapon.RayGun:
                    
                    // The ray gun's magazine holds 15, but its reserve starts at and refills to
                    // 30.
                    if (rayGunCurrentAmmo < 15 && rayGunTotalAmmo > 0)
                    {
                        playerState = PlayerState.Reloading;
                        rayGunAnim.Play("pulserReload");
                        audioSource.PlayOneShot(rayGunReloadSound);
                        
                        int ammoNeeded = (15 - rayGunCurrentAmmo);
                        
                        if (ammoNeeded < rayGunTotalAmmo)
                        {
                            rayGunTotalAmmo -= ammoNeeded;
                            rayGunCurrentAmmo += ammoNeeded;
                        }
                        else
                        {
                            rayGunCurrentAmmo += rayGunTotalAmmo;
                            rayGunTotalAmmo = 0;
                        }
                        
                        yield return new WaitForSeconds(2.3f);
                        
                        UpdateAmmoLabels();
                    }
                    break;
             }   
           
           playerState = PlayerState.Normal;
       }
    }
               
    /// <summary>
    /// Writes the magazine and reserve counts of the weapon in hand to the two ammo labels.
    /// </summary>
    private void UpdateAmmoLabels()
    {
        switch (currentWeapon)    
        {
            case CurrentWeapon.Pistol:
                
               currentAmmoLabel.text = pistolCurrentAmmo.ToString();
               totalAmmoLabel.text = pistolTotalAmmo.ToString(); 
               break;
               
            case CurrentWeapon.Carbine:
                
               currentAmmoLabel.text = carbineCurrentAmmo.ToString();
               totalAmmoLabel.text = carbineTotalAmmo.ToString(); 
               break;
               
            case CurrentWeapon.QK:
                
               currentAmmoLabel.text = qkCurrentAmmo.ToString();
               totalAmmoLabel.text = qkTotalAmmo.ToString(); 
               break;
               
            case CurrentWeapon.SMG:
                
               currentAmmoLabel.text = smgCurrentAmmo.ToString();
               totalAmmoLabel.text = smgTotalAmmo.ToString(); 
               break;
               
            case CurrentWeapon.RayGun:
                
               currentAmmoLabel.text = rayGunCurrentAmmo.ToString();
               totalAmmoLabel.text = rayGunTotalAmmo.ToString(); 
               break;
        }
    }
    
    /// <summary>
    /// Shows the interaction button with the given text. WallGunInteration calls it right after
    /// setting currentInteraction, so the text and the armed action match.
    /// </summary>
    private void ActivateInteractionGUI(string message)
    {
        interactionButton.SetActive(true);
        interactionLabel.text = message;
    }
    
    /// <summary>
    /// Interact calls this after every interaction, whatever the outcome.
    /// </summary>
    public void UpdatePoints()
    {
        pointsLabel.text = points.ToString();
    }
    
    private void UpdateRound()
    {
        roundLabel.text = round.ToString();
    }
    
    /// <summary>
    /// Picks the prompt for the wall gun named by wallGun, which must be one of four decal names;
    /// any other string changes nothing. An unbought gun offers the sale at its price. A bought gun
    /// held in either slot offers ammo when its magazine or reserve is below the refill amount. A
    /// bought gun in neither slot offers a trade.
    /// </summary>
    public void WallGunInteration(string wallGun)
    {
        switch (wallGun)    
        {
            case "Carbine Decal":
                if (carbine == WallGunState.NotPurchased)
                {
                    currentInteraction = InteractionState.BuyCarbine;
                    ActivateInteractionGUI("Buy Carbine [2000]");
                }   
                else
                {
                    if (currentWeapon == CurrentWeapon.Carbine || secondaryWeapon == SecondaryWeapon.Carbine)
                    {
                        // With 30 loaded and 30 in reserve neither test holds, so no ammo prompt
                        // is armed or shown.
                        if (carbineCurrentAmmo < 30 || carbineTotalAmmo < 30)
                        {
                            currentInteraction = InteractionState.BuyCarbineAmmo;
                            ActivateInteractionGUI("Buy Carbine Ammo [500]");
                        }
                    }
                    else
                    {
                        if (carbine == WallGunState.Purchased)
                        {
                            currentInteraction = InteractionState.TradeForCarbine;
                            ActivateInteractionGUI("Trade for Carbine");                            
                        }
                    }
                }
                break;
                
            case "QK Decal":
                if (qk == WallGunState.NotPurchased)
                {
                    currentInteraction = InteractionState.BuyQK;
                    ActivateInteractionGUI("Buy QK [1000]");
                }   
                else
                {
                    if (currentWeapon == CurrentWeapon.QK || secondaryWeapon == SecondaryWeapon.QK)
                    {
                        if (qkCurrentAmmo < 20 || qkTotalAmmo < 20)
                        {
                            currentInteraction = InteractionState.BuyQKAmmo;
                            ActivateInteractionGUI("Buy QK Ammo [250]");
                        }
                    }
                    else
                    {
                        if (qk == WallGunState.Purchased)
                        {
                            currentInteraction = InteractionState.TradeForQK;
                            ActivateInteractionGUI("Trade for QK");                            
                        }
                    }
                }
                break;
                
            case "SMG Decal":
                if (smg == WallGunState.NotPurchased)
                {
                    currentInteraction = InteractionState.BuySMG;
                    ActivateInteractionGUI("Buy SMG [1500]");
                }   
                else
                {
                    if (currentWeapon == CurrentWeapon.SMG || secondaryWeapon == SecondaryWeapon.SMG)
                    {
                        if (smgCurrentAmmo < 20 || smgTotalAmmo < 20)
                        {
                            currentInteraction = InteractionState.BuySMGAmmo;
                            ActivateInteractionGUI("Buy SMG Ammo [375]");
                        }
                    }
                    else
                    {
                        if (smg == WallGunState.Purchased)
                        {
                            currentInteraction = InteractionState.TradeForSMG;
                            ActivateInteractionGUI("Trade for SMG");                            
                        }
                    }
                }
                break;
                
            case "Ray Gun Decal":
                if (rayGun == WallGunState.NotPurchased)
                {
                    currentInteraction = InteractionState.BuyRayGun;
                    ActivateInteractionGUI("Buy Ray Gun [2000]");
                }   
                else
                {
                    if (currentWeapon == CurrentWeapon.RayGun || secondaryWeapon == SecondaryWeapon.RayGun)
                    {
                        // The ray gun's reserve is compared with 30, its refill amount, not with
                        // its magazine size of 15.
                        if (rayGunCurrentAmmo < 15 || rayGunTotalAmmo < 30)
                        {
                            currentInteraction = InteractionState.BuyRayGunAmmo;
                            ActivateInteractionGUI("Buy Ray Gun Ammo [500]");
                        }
                    }
                    else
                    {
                        if (rayGun == WallGunState.Purchased)
                        {
                            currentInteraction = InteractionState.TradeForRayGun;
                            ActivateInteractionGUI("Trade for Ray Gun");                            
                        }
                    }
                }
                break;
        }
    }
    
    /// <summary>
    /// Shows the held weapon's parent and writes its two counts to the labels. It hides nothing, so
    /// callers run DeactivateWeaponParents first.
    /// </summary>
    private void ActivateCurrentWeaponParent()
    {
        switch (currentWeapon)    
        {
            case CurrentWeapon.Pistol:
                pistolParent.SetActive(true);
                currentAmmoLabel.text = pistolCurrentAmmo.ToString();
                totalAmmoLabel.text = pistolTotalAmmo.ToString();
                break;
                
            case CurrentWeapon.Carbine:
                carbineParent.SetActive(true);
                currentAmmoLabel.text = carbineCurrentAmmo.ToString();
                totalAmmoLabel.text = carbineTotalAmmo.ToString();
                break;
                
            case CurrentWeapon.QK:
                qkParent.SetActive(true);
                currentAmmoLabel.text = qkCurrentAmmo.ToString();
                totalAmmoLabel.text = qkTotalAmmo.ToString();
                break;
                
            case CurrentWeapon.SMG:
                smgParent.SetActive(true);
                currentAmmoLabel.text = smgCurrentAmmo.ToString();
                totalAmmoLabel.text = smgTotalAmmo.ToString();
                break;
                
            case CurrentWeapon.RayGun:
                rayGunParent.SetActive(true);
                currentAmmoLabel.text = rayGunCurrentAmmo.ToString();
                totalAmmoLabel.text = rayGunTotalAmmo.ToString();
                break;
        }
    }
    
    /// <summary>
    /// Hides every object in weaponParents, the knife parent included if it is in the list.
    /// </summary>
    private void DeactivateWeaponParents()
    {
        foreach (GameObject obj in weaponParents)
        {
            obj.SetActive(false);
        }
    }
    
    /// <summary>
    /// Stows the held weapon only when the stowed slot is Empty; if a weapon is already stowed,
    /// nothing changes. Callers run it before overwriting currentWeapon, so the outgoing weapon is
    /// the one that gets stowed.
    /// </summary>
    private void CurrentToSecondary()
    {
        //Only assign secondary if empty
        if (secondaryWeapon == SecondaryWeapon.Empty)
        {
            switch (currentWeapon)    
            {
            case CurrentWeapon.Pistol:
                
                secondaryWeapon = SecondaryWeapon.Pistol;
                break;
                
            case CurrentWeapon.Carbine:
                
                secondaryWeapon = SecondaryWeapon.Carbine;
                break;
                
            case CurrentWeapon.QK:
                
                secondaryWeapon = SecondaryWeapon.QK;
                break;
                
            case CurrentWeapon.SMG:
                
                secondaryWeapon = SecondaryWeapon.SMG;
                break;
                
            case CurrentWeapon.RayGun:
                
                secondaryWeapon = SecondaryWeapon.RayGun;
                break;
            }
        }
    }
    
    /// <summary>
    /// Hides the interaction button and empties its text. currentInteraction is left for the caller
    /// to reset.
    /// </summary>
    public void ResetInteractionGUI()
    {
        interactionButton.SetActive(false);
        interactionLabel.text = string.Empty;
    }
    
    /// <summary>
    /// Game over: marks the player Dead, sets the blood level to 0.4 and freezes time, clears the
    /// prompt, hides the playing and pause HUD, fills the stat labels and the survived message, and
    /// shows the deadGUI group.
    /// </summary>
    private void Die()
    {
        playerState = PlayerState.Dead;
        BleedBehavior.BloodAmount = 0.4f;
        Time.timeScale = 0;
        
        //Deactivate Button/Label For Any Interactions
        ResetInteractionGUI();
        
        //Deactivate All Playing GUI
        foreach (GameObject obj in playingGUI)
        {
            obj.SetActive(false);
        }
        
        foreach (GameObject obj in pauseGUI)
        {
            obj.SetActive(false);
        }   
     
        pausePointsAmountLabel.text = points.ToString();
        pauseKillsAmountLabel.text = kills.ToString();
        pauseHeadshotsAmountLabel.text = headshots.ToString();

        // Picks singular or plural: round 3 gives You survived 3 rounds, and round 1 gives You
        // survived 1 round.
        if (round > 1)
        {
            survivedLabel.text = "You survived " + round + " rounds";
        }
        else
        {
            survivedLabel.text = "You survived 1 round";
        }
    
        // Shows every deadGUI entry except one named Purchase Full Game Label, the opposite choice
        // to EndDemo.
        foreach (GameObject obj in deadGUI)
        {
            //Set whatever gui we don't want to see to False
            if (obj.name != "Purchase Full Game Label")
            {
                obj.SetActive(true);
            }
        }
    }
    
    /// <summary>
    /// Carries out currentInteraction. A purchase needs enough points and otherwise does nothing.
    /// Whichever case ran, or none, the method ends by refreshing points, hiding the prompt and
    /// clearing currentInteraction, so each armed prompt serves one call.
    /// </summary>
    public void Interact()
    {
        switch (currentInteraction)    
        {
            case InteractionState.RepairBarricade1:
                // Repair is started as a coroutine on the Barricade itself, so it runs on that
                // component, not on this one.
                b = woodBarricade1.GetComponent<Barricade>();
                b.StartCoroutine(b.Repair());
                break;
                
            case InteractionState.RepairBarricade2:
                b = woodBarricade2.GetComponent<Barricade>();
                b.StartCoroutine(b.Repair());
                break;
                
            case InteractionState.RepairBarricade3:
                b = woodBarricade3.GetComponent<Barricade>();
                b.StartCoroutine(b.Repair());
                break;
                
            case InteractionState.RepairBarricade4:
                b = woodBarricade4.GetComponent<Barricade>();
                b.StartCoroutine(b.Repair());
                break;
                
            case InteractionState.RepairBarricade5:
                b = woodBarricade5.GetComponent<Barricade>();
                b.StartCoroutine(b.Repair());
                break;
                
            case InteractionState.BuyCarbine:
                if (points >= 2000)
                {
                    carbine = WallGunState.Purchased;
                    points -= 2000;
                    audioSource.PlayOneShot(cashSound);
                    
                    //End zoom before purchasing
                    if (zoomState == ZoomState.Zoomed)
                    {
                        // Zoom must end before currentWeapon changes. It moves the parent of the
                        // weapon that currentWeapon names, so a later call would move the new
                        // weapon's parent instead of the old one's.
                        Zoom();   
                    }
                    
                    DeactivateWeaponParents();
                    carbineParent.SetActive(true);
                    currentAmmoLabel.text = carbineCurrentAmmo.ToString();
                    totalAmmoLabel.text = carbineTotalAmmo.ToString(); 
                    // Runs while currentWeapon still names the old weapon, so that weapon is the
                    // one stowed when the slot is Empty. Example: with the pistol in hand and
                    // nothing stowed, buying leaves the carbine in hand and the pistol stowed. If
                    // a weapon is already stowed, the one that was in hand ends up in neither
                    // slot.
                    CurrentToSecondary();
                    currentWeapon = CurrentWeapon.Carbine;                    
                }
                break;
                
            case InteractionState.BuyCarbineAmmo:
                if (points >= 500)
                {
                    points -= 500;
                    audioSource.PlayOneShot(cashSound);
                    
                    // The refill sets both counts to fixed values, 30 loaded and 30 in reserve,
                    // rather than adding to them.
                    carbineCurrentAmmo = 30;
                    carbineTotalAmmo = 30;
                    UpdateAmmoLabels();
                }
                break;
                
            // A trade swaps only the hand weapon. The stowed slot is left as it is, and zoom is
            // ended first, as for a purchase.
            case InteractionState.TradeForCarbine:
                //End zoom before trading
                if (zoomState == ZoomState.Zoomed)
                {
                    Zoom();
                }
                
                currentWeapon = CurrentWeapon.Carbine;
                DeactivateWeaponParents();
                carbineParent.SetActive(true);
                currentAmmoLabel.text = carbineCurrentAmmo.ToString();
                totalAmmoLabel.text = carbineTotalAmmo.ToString();
                break;
                
            case InteractionState.BuyQK:
                 if (points >= 1000)
                {
                    qk = WallGunState.Purchased;
                    points -= 1000;
                    audioSource.PlayOneShot(cashSound);
                    
                    //End zoom before purchasing
                    if (zoomState == ZoomState.Zoomed)
                    {
                        Zoom();   
                    }
                           
                    DeactivateWeaponParents();
                    qkParent.SetActive(true);
                    currentAmmoLabel.text = qkCurrentAmmo.ToString();
                    totalAmmoLabel.text = qkTotalAmmo.ToString(); 
                    CurrentToSecondary();
                    currentWeapon = CurrentWeapon.QK;                    
                }
                break;
                
            case InteractionState.BuyQKAmmo:
                if (points >= 250)
                {
                    points -= 250;
                    audioSource.PlayOneShot(cashSound);
                    
                    qkCurrentAmmo = 20;
                    qkTotalAmmo = 20;
                    UpdateAmmoLabels();
                }
                break;
                
            case InteractionState.TradeForQK:
                //End zoom before trading
                if (zoomState == ZoomState.Zoomed)
                {
                    Zoom();
                }
                
                currentWeapon = CurrentWeapon.QK;
                DeactivateWeaponParents();
                qkParent.SetActive(true);
                currentAmmoLabel.text = qkCurrentAmmo.ToString();
                totalAmmoLabel.text = qkTotalAmmo.ToString();
                break;
                
            case InteractionState.BuySMG:
                if (points >= 1500)
                {
                    smg = WallGunState.Purchased;
                    points -= 1500;
                    audioSource.PlayOneShot(cashSound);
                    
                    //End zoom before purchasing
                    if (zoomState == ZoomState.Zoomed)
                    {
                        Zoom();   
                    }
                          
                    DeactivateWeaponParents();
                    smgParent.SetActive(true);
                    currentAmmoLabel.text = smgCurrentAmmo.ToString();
                    totalAmmoLabel.text = smgTotalAmmo.ToString(); 
                    CurrentToSecondary();
                    currentWeapon = CurrentWeapon.SMG;                    
                }
                break;
                
            case InteractionState.BuySMGAmmo:
                if (points >= 375)
                {
                    points -= 375;
                    audioSource.PlayOneShot(cashSound);
                    
                    smgCurrentAmmo = 20;
                    smgTotalAmmo = 20;
                    UpdateAmmoLabels();
                }
                break;
                
            case InteractionState.TradeForSMG:
                //End zoom before trading
                if (zoomState == ZoomState.Zoomed)
                {
                    Zoom();
                }
                
                currentWeapon = CurrentWeapon.SMG;
                DeactivateWeaponParents();
                smgParent.SetActive(true);
                currentAmmoLabel.text = smgCurrentAmmo.ToString();
                totalAmmoLabel.text = smgTotalAmmo.ToString();
                break;
                
            case InteractionState.BuyRayGun:
                if (points >= 2000)
                {
                    rayGun = WallGunState.Purchased;
                    points -= 2000;
                    audioSource.PlayOneShot(cashSound);
                    
                    //End zoom before purchasing
                    if (zoomState == ZoomState.Zoomed)
                    {
                        Zoom();   
                    }
                    
                    DeactivateWeaponParents();
                    rayGunParent.SetActive(true);
                    currentAmmoLabel.text = rayGunCurrentAmmo.ToString();
                    totalAmmoLabel.text = rayGunTotalAmmo.ToString(); 
                    CurrentToSecondary();
                    currentWeapon = CurrentWeapon.RayGun;                    
                }
                break;
                
            case InteractionState.BuyRayGunAmmo:
                if (points >= 500)
                {
                    points -= 500;
                    audioSource.PlayOneShot(cashSound);
                    
                    // Ray gun refill: 15 loaded and 30 in reserve, the same as its starting
                    // counts.
                    rayGunCurrentAmmo = 15;
                    rayGunTotalAmmo = 30;
                    UpdateAmmoLabels();
                }
                break;
                
            case InteractionState.TradeForRayGun:
                //End zoom before trading
                if (zoomState == ZoomState.Zoomed)
                {
                    Zoom();
                }
                
                currentWeapon = CurrentWeapon.RayGun;
                DeactivateWeaponParents();
                rayGunParent.SetActive(true);
                currentAmmoLabel.text = rayGunCurrentAmmo.ToString();
                totalAmmoLabel.text = rayGunTotalAmmo.ToString();
                break;
        }

        // Reached after every case, including a purchase refused for lack of points.
        UpdatePoints();
        ResetInteractionGUI();   
        currentInteraction = InteractionState.None;
    }
    
    /// <summary>
    /// Swaps the held and stowed weapons when a weapon is stowed. Example: the carbine in hand with
    /// the pistol stowed becomes the pistol in hand with the carbine stowed.
    /// </summary>
    public void SwitchWeapon()
    {
        //If there is no secondary weapon we can't switch over
        if (secondaryWeapon != SecondaryWeapon.Empty)
        {
            // Saved before the first switch overwrites currentWeapon, because the second switch
            // needs the old value to fill the stowed slot.
            CurrentWeapon previousWeapon = currentWeapon;
            
            //In case our weapon is zoomed we unzoom before switching
            if (zoomState == ZoomState.Zoomed)
            {
                // Runs while currentWeapon still names the outgoing weapon, so the right parent
                // goes back to its hip offset.
                Zoom();
            }
            
            //Switch to our secondary
            DeactivateWeaponParents();
            
            // Empty has no case here; the outer check keeps it from reaching this switch.
            switch (secondaryWeapon)
            {
                case SecondaryWeapon.Pistol:
                    pistolParent.SetActive(true);
                    currentAmmoLabel.text = pistolCurrentAmmo.ToString();
                    totalAmmoLabel.text = pistolTotalAmmo.ToString();
                    currentWeapon = CurrentWeapon.Pistol;
                    break;
                    
                case SecondaryWeapon.Carbine:
                    carbineParent.SetActive(true);
                    currentAmmoLabel.text = carbineCurrentAmmo.ToString();
                    totalAmmoLabel.text = carbineTotalAmmo.ToString();
                    currentWeapon = CurrentWeapon.Carbine;
                    break;
                    
                case SecondaryWeapon.QK:
                    qkParent.SetActive(true);
                    currentAmmoLabel.text = qkCurrentAmmo.ToString();
                    totalAmmoLabel.text = qkTotalAmmo.ToString();
                    currentWeapon = CurrentWeapon.QK;
                    break;
                    
                case SecondaryWeapon.SMG:
                    smgParent.SetActive(true);
                    currentAmmoLabel.text = smgCurrentAmmo.ToString();
                    totalAmmoLabel.text = smgTotalAmmo.ToString();
                    currentWeapon = CurrentWeapon.SMG;
                    break;
                    
                case SecondaryWeapon.RayGun:
                    rayGunParent.SetActive(true);
                    currentAmmoLabel.text = rayGunCurrentAmmo.ToString();
                    totalAmmoLabel.text = rayGunTotalAmmo.ToString();
                    currentWeapon = CurrentWeapon.RayGun;
                    break;
            }
            
            //Currently we're using our secondary, so assign the previous to our secondary
            switch (previousWeapon)
            {
                case CurrentWeapon.Pistol:
                    secondaryWeapon = SecondaryWeapon.Pistol;
                    break;
                    
                case CurrentWeapon.Carbine:
                    secondaryWeapon = SecondaryWeapon.Carbine;
                    break;
                    
                case CurrentWeapon.QK:
                    secondaryWeapon = SecondaryWeapon.QK;
                    break;
                    
                case CurrentWeapon.SMG:
                    secondaryWeapon = SecondaryWeapon.SMG;
                    break;
                    
                case CurrentWeapon.RayGun:
                    secondaryWeapon = SecondaryWeapon.RayGun;
                    break;
            }
        }
    }
}
