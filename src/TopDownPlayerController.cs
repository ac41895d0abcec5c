/*
 * Runs one joined player from lobby to gameplay. In the lobby it claims a picture-in-picture slot
 * and a material from PersistentPlayer and keeps the joined-count label current; OnStartGame moves
 * every player to the "Player" action map and loads the game scene. During play, Update moves and
 * turns the player from stick input, or steers the NavMeshAgent toward a clicked point under mouse
 * controls, and refreshes the ability icons. The fireGun coroutine spends, shows and reloads the
 * built-in gun's ammo. Input message handlers mostly store values that Update and fireGun read on
 * each tick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using TMPro;

public class TopDownPlayerController : MonoBehaviour
{
    [SerializeField] private GameObject myPIP;
    [SerializeField] private GameObject myAbilityPanel;
    [SerializeField] private GameObject OutOfAmmoAlert;

    [SerializeField] private GameObject HumanBullet;

    [SerializeField] private SkinnedMeshRenderer PlayerMesh;

    [SerializeField] private AudioSource GunFireSoundEffect;
    [SerializeField] private AudioSource DeathSound;
    [SerializeField] private AudioSource ReloadSound;

    [SerializeField] private Animator myAnimator;

    /// <summary>
    /// Cleared only by setDead and restored by setAlive; Update skips movement and abilities while
    /// it is false.
    /// </summary>
    private bool isAlive;

    //Related to the currently equiped gun
    private GunInfo gunInf;

    [SerializeField]
    private GameObject gunObj;
    [SerializeField] private Mesh DefaultGunMesh;

    public bool invincible { get; set; }
    // Invincibility windows still running; the last one to end clears invincible.
    private int invincibleWindows;

    private int maxAmmo = 30;
    private int currentAmmo = 30;

    [SerializeField]
    private float moveSpeed = 10f;
    private Ray raycast;
    private CharacterController characterController;

    private Transform destination;
    private NavMeshAgent agent;


    [SerializeField]
    private bool isKBMControls;

    //Ability UI elements
    [SerializeField] private Image QAbilityImage;
    [SerializeField] private Image WAbilityImage;
    [SerializeField] private Image EAbilityImage;
    [SerializeField] private Image RAbilityImage;
    [SerializeField] private Image TAbilityImage;

    [SerializeField] private Image BoostQImage;

    private Color onCooldownColor = new Color(255, 166, 168);
    private bool isQReady = true;
    private bool isEReady = true;

    /* 
        Abilities, info may be consitutionaly defined 
        There is a tremondous ammount of code duplication here, surely
        something could be done to refactor this.
     */
    [SerializeReference]
    private GameObject qAbility;
    BaseAbility qAbilityInfo;

    [SerializeField]
    private GameObject wAbility;
    BaseAbility wAbilityInfo;

    [SerializeField]
    private GameObject eAbility;
    BaseAbility eAbilityInfo;

    [SerializeField]
    private GameObject rAbility;
    BaseAbility rAbilityInfo;

    [SerializeField]
    private GameObject tAbility;
    BaseAbility tAbilityInfo;

    //InputSystem
    private Vector2 moveVector;
    private Vector2 lookVector;
    [SerializeField]
    private GameObject bullet;

    //Input System, atempting to use onFire so that I don't have to deal with ifFiring
    private bool isFiring = false;


    private bool isStarterGun = true;
    [SerializeField]
    private GameObject tempGunBarrel;

    [SerializeField]
    private float gunFireRate;

    /// <summary>
    /// setDead clears this, but setAlive does not set it back; Update restores control only once
    /// the living player is within 5 units of the spawn point.
    /// </summary>
    private bool isPlayerControl = true;

    [SerializeField]
    private GameObject cannonBall;

    public bool isRapidFire = false;

    /// <summary>
    /// -1 means no reload is pending. Otherwise it holds the Time.time at which ammo reached zero,
    /// and fireGun reloads once more than 2 seconds have passed.
    /// </summary>
    private float timeLostAmmo = -1;

    AnimationScript CharacterAnimationScript;

    [SerializeField]
    SkinnedMeshRenderer PlayerMeshRenderer;


    /// <summary>
    /// Gives the wait between fireGun ticks in seconds; for example, gunFireRate 0.1 with modifier
    /// 1 waits 0.1 s, which is up to 10 shots a second.
    /// </summary>
    private float computeFireRate(float modiferAsFloatForMultiply)
    {
        return gunFireRate * modiferAsFloatForMultiply;
    }

    /// <summary>
    /// Halves the wait to 0.05 s, fills a 120-round magazine and drops any pending reload; the next
    /// ReloadAmmo ends the mode and returns to 30 rounds at 0.1 s.
    /// </summary>
    public void RapidFire()
    {
        timeLostAmmo = -1;
        isRapidFire = true;
        gunFireRate = .05f;
        maxAmmo = 120;
        currentAmmo = 120;
    }

    public Vector2 getMoveVector()
    {
        return moveVector;
    }

    public void setGun(GunInfo gunInfo, GameObject gunObj)
    {
        Debug.Log("Set Gun");
        if (this.gunObj != null)
        {
            Destroy(this.gunObj);
            gunInfo = null;
            gunObj = null;
        }
        this.gunInf = gunInfo;
        this.gunObj = gunObj;
        Debug.Log("Im a child " + transform.GetChild(transform.childCount - 2).name);
        if (gunInfo != null)
        {
            // Child 4 holds the gun model, and its mesh is swapped here to the equipped gun's
            // mesh; fireGun can set DefaultGunMesh back on it when no gun object is held.
            transform.GetChild(4).gameObject.GetComponent<MeshFilter>().mesh = gunInfo.getGunMesh();
        }
    }

    void OnJoin()
    {
        GameObject.Find("PlayerNames").GetComponent<TMP_Text>().text = GameObject.Find("GameManager").GetComponent<PlayerInputManager>().playerCount.ToString() + "/4";
    }

    /// <summary>
    /// Returns this player's PIP position and material to PersistentPlayer so a later joiner can
    /// reuse them. The label counts this player out, so three joined players show "2/4", and then
    /// the object is destroyed.
    /// </summary>
    void OnLeave()
    {
        TMP_Text playerText = GameObject.Find("PlayerNames").GetComponent<TMP_Text>();
        GameObject.Find("PlayersObj").GetComponent<PersistentPlayer>().returnPIPtoList(myPIP.GetComponent<RectTransform>().anchoredPosition3D);
        GameObject.Find("PlayersObj").GetComponent<PersistentPlayer>().returnMatToList(PlayerMesh.material);
        playerText.text = (GameObject.Find("GameManager").GetComponent<PlayerInputManager>().playerCount - 1).ToString() + "/4";
        Destroy(gameObject);

    }

    /// <summary>
    /// Claims the next free PIP anchor and player material, which OnLeave gives back. The forced
    /// canvas update applies the new anchor at once.
    /// </summary>
    public void setupPIPPos()
    {
        myPIP.GetComponent<RectTransform>().anchoredPosition3D = GameObject.Find("PlayersObj").GetComponent<PersistentPlayer>().getAvailPIP();
        PlayerMesh.material = GameObject.Find("PlayersObj").GetComponent<PersistentPlayer>().getAvailMat();

        Canvas.ForceUpdateCanvases();
    }


    public GameObject getMyPIP()
    {
        return myPIP;
    }

    void OnStartGame()
    {
        GameObject gameManagerObj = GameObject.Find("GameManager");

        Debug.Log("COUNTP: " + GameObject.Find("PlayerNames").GetComponent<TMP_Text>().text.CompareTo("0/4").ToString());
        // Starts only when the label sorts after "0/4", meaning at least one player has joined;
        // "1/4".CompareTo("0/4") is positive because '1' follows '0'.
        if (GameObject.Find("PlayerNames").GetComponent<TMP_Text>().text.CompareTo("0/4") > 0)
        {
            Time.timeScale = 1;
            foreach (PlayerInput players in GameObject.Find("PlayersObj").GetComponentsInChildren<PlayerInput>())
            {

                players.SwitchCurrentActionMap("Player");
            }
            GameObject.Find("GameManager").GetComponent<PlayerInputManager>().DisableJoining();

            gameManagerObj.GetComponent<PersistentData>().updateMaxPlayers(gameManagerObj.GetComponent<PlayerInputManager>().playerCount);
            SceneManager.LoadScene("SampleScene");


        }
    }

    private void Awake()
    {
        isAlive = true;
    }

    public bool getIsAlive()
    {
        return isAlive;
    }

    /// <summary>
    /// Guarded by isAlive, so repeat calls do nothing. It removes control, moves the player to
    /// PrisonCenter with its agent off and switches to the "Dead" action map. Only then does it ask
    /// EndGameScript whether the game should end, so this player already reads as not alive during
    /// that check.
    /// </summary>
    public void setDead()
    {
        if (isAlive)
        {
            isAlive = false;
            isPlayerControl = false;
            transform.position = GameObject.Find("PrisonCenter").transform.position;
            agent.enabled = false;
            GetComponent<PlayerInput>().SwitchCurrentActionMap("Dead");
            DeathSound.Play();
            GameObject.Find("GameManager").GetComponent<EndGameScript>().shouldGameEnd();
        }
        else
        {
            Debug.Log("I am not dead for I am not alive");
        }
    }

    /// <summary>
    /// Reverses setDead except for isPlayerControl, which Update restores near spawn. ReloadAmmo
    /// refills the gun and ends any rapid fire.
    /// </summary>
    public void setAlive()
    {
        isAlive = true;
        gameObject.transform.position = GameObject.Find("SceneManager").GetComponent<SceneInfo>().getPlayerSpawnPos();
        GetComponent<PlayerInput>().SwitchCurrentActionMap("Player");
        agent.enabled = true;

        ReloadAmmo();
    }


    /// <summary>
    /// Respawns the player in exchange for score, with a short period of invincibility.
    /// </summary>
    void OnRequestRespawn()
    {
        Debug.Log("reqres");
        PersistentData gameManagerRef = GameObject.Find("GameManager").GetComponent<PersistentData>();
        // A respawn costs 250 score, so 300 leaves 50, and requests below 250 are ignored. The
        // dash is made ready at once, and the 2 s invincibility starts before setAlive moves the
        // player.
        if (gameManagerRef.score >= 250)
        {
            isEReady = true;
            gameManagerRef.scoreIncrement(-250);
            //Invincibility frames
            StartCoroutine(invincibility(2f));
            setAlive();
        }
    }

    /// <summary>
    /// Deprecated
    /// </summary>
    public void ResetToSpawnPosition()
    {
        isPlayerControl = false;
        gameObject.transform.position = GameObject.Find("SceneManager").GetComponent<SceneInfo>().getPlayerSpawnPos();
        isPlayerControl = true;

        ReloadAmmo();

    }


    // Start is called before the first frame update
    void Start()
    {
        // PIP and material are claimed first. The player is then parented under PlayersObj, where
        // OnStartGame finds every player and OnExit destroys them all together.
        setupPIPPos();

        transform.parent = GameObject.Find("PlayersObj").transform;
        CharacterAnimationScript = GetComponentInChildren<AnimationScript>();
        characterController = GetComponent<CharacterController>();
        //Coroutine
        StartCoroutine(fireGun());
        if (isKBMControls)
        {

            // With mouse controls the CharacterController is switched off, so movement comes only
            // from the NavMeshAgent destination that Update sets.
            GetComponent<CharacterController>().enabled = false;
        }

        // Initial Set up for Abilities
        qAbilityInfo = qAbility.GetComponent<BaseAbility>();
        wAbilityInfo = wAbility.GetComponent<BaseAbility>();
        eAbilityInfo = eAbility.GetComponent<BaseAbility>();
        rAbilityInfo = rAbility.GetComponent<BaseAbility>();
        tAbilityInfo = tAbility.GetComponent<BaseAbility>();

        agent = GetComponent<NavMeshAgent>();
        agent.destination = transform.position;

        //Update ability UI images based of of set Abilities
        QAbilityImage.sprite = qAbilityInfo.getAbilityImage();
        WAbilityImage.sprite = wAbilityInfo.getAbilityImage();
        EAbilityImage.sprite = eAbilityInfo.getAbilityImage();
        RAbilityImage.sprite = rAbilityInfo.getAbilityImage();
        TAbilityImage.sprite = tAbilityInfo.getAbilityImage();

    }

    // Update is called once per frame
    void Update()
    {

        /* Quick fix for bug where the players would load in with the animations at the frame intervals 
        If players are already loaded, don't worry, it won't be called, and there is a way to fix the bug from happening at all*/
        if (SceneManager.GetActiveScene().name == "Lobby" && myAbilityPanel.activeSelf)
        {
            // The panel and mesh are hidden in the Lobby scene and shown in any other scene. Each
            // branch runs only when the panel's state differs, so the switch happens once per
            // scene change.
            myAbilityPanel.SetActive(false);
            PlayerMesh.enabled = false;
        }
        else if (SceneManager.GetActiveScene().name != "Lobby" && !myAbilityPanel.activeSelf)
        {
            myAbilityPanel.SetActive(true);
            PlayerMesh.enabled = true;
        }
        //Check to make sure player isn't dead
        if (isAlive && isPlayerControl)
        {
            if (isKBMControls)
            {
                // A right-click only stores the camera ray; the destination below is rebuilt from
                // that ray every frame until the next click.
                if (Input.GetMouseButtonDown(1))
                {
                    raycast = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Debug.Log("Click " + Input.mousePosition);
                }

                // The mouse-driven destination is a point 20 units along the last click ray,
                // flattened to the player's height. Before the first click there is no ray.
                if (raycast.direction != Vector3.zero)
                    agent.destination = new Vector3(raycast.GetPoint(20).x, transform.position.y, raycast.GetPoint(20).z);
            }

            //Listen and parse for Ability input
            abilityInput();
            Debug.Log("Lx: " + lookVector.x + " Ly: " + lookVector.y);
            //Command for Animation script to update
            if (!isKBMControls)
            {


                // Normalizing ignores how far the stick is tilted, so any push gives full speed
                // and diagonals are no faster; (0.3, 0) becomes (1, 0, 0), and a zero vector stays
                // zero.
                Vector3 normalMoveVector = new Vector3(moveVector.x, 0, moveVector.y).normalized;
                CharacterAnimationScript.UpdateAnimator(moveVector, lookVector, normalMoveVector);
                //Handle left joystick
                if (Mathf.Abs(lookVector.x) >= 0.1f || Mathf.Abs(lookVector.y) >= 0.1)
                {

                    // Either look axis past the 0.1 dead zone sets the heading. Atan2(x, y) is
                    // measured from +z toward +x, so look (1, 0) gives 90 degrees and the player
                    // faces +x. Multiplying by timeScale makes the angle 0 while paused.
                    transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(lookVector.x, lookVector.y) * Mathf.Rad2Deg * Time.timeScale, Vector3.up);
                }
                else
                {
                    Debug.Log("Look is 0 " + lookVector);
                    // Without look input the player faces its move direction; with both sticks
                    // idle, Atan2(0, 0) is 0, so the player turns to face +z.
                    transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(moveVector.x, moveVector.y) * Mathf.Rad2Deg * Time.timeScale, Vector3.up);
                }
                //Left Joystick movement
                characterController.Move(Time.deltaTime * normalMoveVector * moveSpeed);
            }
            Debug.Log("AlivePOS");
            transform.position = new Vector3(transform.position.x, 6f, transform.position.z);
            abilityCooldownHandler();
            switch (GetComponent<boostQue>().peakBoost())
            {
                case PowerUpType.Speed:
                    BoostQImage.color = new Color(0, 255, 0);
                    break;
                case PowerUpType.Strength:
                    BoostQImage.color = new Color(132, 100, 0);
                    break;
                case PowerUpType.None:
                    BoostQImage.color = new Color(0, 0, 0);
                    break;
                default:
                    BoostQImage.color = new Color(255, 255, 255);
                    break;
            }
        }
        else if (isAlive && Vector3.Distance(transform.position, GameObject.Find("SceneManager").GetComponent<SceneInfo>().getPlayerSpawnPos()) < 5)
        {
            // Hands control back after setAlive once the player is within 5 units of spawn, which
            // is true right after the teleport there.
            isPlayerControl = true;
        }
    }

    /// <summary>
    /// Ends rapid fire first so the refill uses the normal 30-round cap, then clears the reload
    /// timer.
    /// </summary>
    public void ReloadAmmo()
    {
        if (isRapidFire)
        {
            maxAmmo = 30;
            gunFireRate = .1f;
            isRapidFire = false;
        }
        currentAmmo = maxAmmo;
        timeLostAmmo = -1;
    }

    /// <summary>
    /// Runs forever from Start, with one tick per computeFireRate(1) seconds. The built-in gun
    /// fires only while no gun object is held. When ammo runs out the label shows "!" and a reload
    /// follows after 2 s; ammo emptied at t = 10 reloads on the first tick after t = 12.
    /// </summary>
    private IEnumerator fireGun()
    {
        while (true)
        {
            Debug.Log("AMM| " + currentAmmo + " Time| " + timeLostAmmo);
            if (timeLostAmmo != -1 && Time.time > timeLostAmmo + 2)
            {

                ReloadAmmo();
            }
            // The label is not rewritten at zero, so the "!" set below stays until the reload.
            if (currentAmmo != 0)
            {
                OutOfAmmoAlert.GetComponent<TMP_Text>().text = currentAmmo.ToString();
            }
            if (gunObj == null && GetComponent<MeshFilter>().mesh != DefaultGunMesh)
            {
                transform.GetChild(4).gameObject.GetComponent<MeshFilter>().mesh = DefaultGunMesh;
            }
            if (isFiring && gunObj == null && currentAmmo > 0)
            {
                Debug.Log("Fire " + isFiring);
                GameObject bulletRef = Instantiate(bullet, tempGunBarrel.transform.position, this.transform.rotation);
                GunFireSoundEffect.Play();
                bulletRef.GetComponent<BaseBullet>().setOwner(gameObject);
                currentAmmo--;
            }
            else if (currentAmmo == 0 && timeLostAmmo == -1)
            {
                // Requiring timeLostAmmo to be -1 starts the reload timer and sound once per empty
                // spell, not on every tick.
                ReloadSound.Play();
                timeLostAmmo = Time.time;
                OutOfAmmoAlert.GetComponent<TMP_Text>().text = "!";
            }
            yield return new WaitForSeconds(computeFireRate(1));
        }
    }

    /*
     *  The following functions are listeners for player input. These input functions call other functions which may be called 
     *  from other scripts
     */
    void OnMove(InputValue moveVal)
    {
        moveVector = moveVal.Get<Vector2>();
    }

    /// <summary>
    /// Input fires bool
    /// </summary>
    /// <param name="fireVal"></param>
    void OnFire(InputValue fireVal)
    {
        // The stored press state drives fireGun's built-in gun, while an equipped gun is told
        // directly, with this player and the barrel transform.
        isFiring = fireVal.isPressed;
        if (gunInf != null)
        {
            gunInf.fireGun(gameObject, tempGunBarrel, isFiring);
        }
    }

    /*
     * Melee input
     */
    void OnMelee(InputValue meleeVal)
    {
        Debug.Log("MEA" + meleeVal);
        // The animator flag follows the button's press state, and every call also opens a 2 s
        // invincibility window.
        myAnimator.SetBool("Melee", meleeVal.isPressed);
        TriggerInvincibility(2f);
    }

    /*
     * Input for looking around
     */
    void OnLook(InputValue lookVal)
    {
        lookVector = lookVal.Get<Vector2>();
    }

    /// <summary>
    /// When the player presses exit during the pause screen, the game will bring them to the main menu. That is it.
    /// </summary>
    void OnExit(InputValue exitVal)
    {
        // Works only while paused. Players are children of PlayersObj, so destroying it with
        // GameManager removes them before the main menu loads.
        if (Time.timeScale == 0)
        {
            Destroy(GameObject.Find("GameManager"));
            Destroy(GameObject.Find("PlayersObj"));
            SceneManager.LoadScene("MainMenu");
        }
    }


    /// <summary>
    /// Pause menu toggle
    /// </summary>
    void OnPause(InputValue pauseVal)
    {
        // Timescale doubles as the pause flag and is shared by all players, so any player can open
        // or close the pause canvas.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            GameObject.Find("GameManager").GetComponent<GameInfo>().GetPauseCanvas().SetActive(false);
        }
        else
        {
            Time.timeScale = 0;
            GameObject.Find("GameManager").GetComponent<GameInfo>().GetPauseCanvas().SetActive(true);
        }
    }
    /// <summary>
    /// Input for the e ability
    /// </summary>
    void OnDash(InputValue dashVal)
    {
        // The dash is ignored while paused. Its activation time is recorded in real time for
        // abilityCooldownHandler. The next boost changes the dash: Speed doubles the 1000 range to
        // 2000, and Strength shows the HumanBullet for 2 s and lets the dash kill enemies on its
        // path.
        if (Time.timeScale != 0)
        {
            //default dash range
            float abilityRange = 1000;

            if (isEReady)
            {
                //activate the ability and start its cooldown
                eAbilityInfo.activateAbility(transform);
                eAbilityInfo.setTimeAbilityWasActivated(Time.realtimeSinceStartup);
                bool isDeathEffect = false;


                PowerUpType currBuff = boostTypeHandler();
                switch (currBuff)
                {
                    case PowerUpType.Speed:
                        abilityRange *= 2;
                        break;
                    case PowerUpType.Strength:
                        isDeathEffect = true;

                        HumanBullet.GetComponent<HumanBullet>().toggleCollider();
                        HumanBullet.GetComponent<HumanBullet>().toggleMesh();
                        StartCoroutine(EndHumanBullet());

                        Debug.Log("UStrong");
                        //Enhance abilites with powers
                        break;
                    default:
                        break;
                }
                //set back to false
                isEReady = false;
                StartCoroutine(invincibility(3));
                Vector3 abilityDirection = new Vector3(moveVector.x, 0, moveVector.y).normalized;
                Debug.DrawRay(transform.position, abilityDirection * abilityRange, Color.red);
                Ray dashRay = new Ray(transform.position, abilityDirection * abilityRange);
                // A Ray normalizes its direction, and RaycastAll without a distance checks the
                // whole line. So every Loot pickup along it, and with Strength every Enemy, is hit
                // whatever abilityRange is.
                RaycastHit[] rayHits = Physics.RaycastAll(dashRay);

                foreach (RaycastHit hit in rayHits)
                {
                    //An if cascade to check to make sure that colliders are touched and if they are of the correct type
                    if (hit.transform.CompareTag("Loot"))
                    {
                        hit.transform.GetComponent<BasePickup>().RayCastPickup(gameObject);
                    }
                    if (hit.transform.CompareTag("Enemy") & isDeathEffect)
                    {
                        hit.transform.GetComponent<EnemyAIController>().HandleDeath();
                    }
                }
                // The move is scaled by the frame time: 1000 × 1/60 s is about 16.7 units at 60
                // fps, twice that with Speed. With no move input the direction is zero and the
                // player stays put.
                characterController.Move(Time.deltaTime * abilityDirection * abilityRange);

                //Check the path back behind the player as well
                Ray backRay = new Ray(transform.position, -abilityDirection * abilityRange);
                Debug.DrawRay(transform.position, -abilityDirection * abilityRange, Color.red);
                foreach (RaycastHit hit in Physics.RaycastAll(backRay))
                {
                    if (hit.transform.CompareTag("Loot"))
                    {
                        hit.transform.GetComponent<BasePickup>().RayCastPickup(gameObject);
                    }
                    if (hit.transform.CompareTag("Enemy") & isDeathEffect)
                    {
                        hit.transform.GetComponent<EnemyAIController>().HandleDeath();
                    }
                }
            }
        }
    }

    IEnumerator EndHumanBullet()
    {
        // After 2 s the same two toggles run again, returning the collider and mesh to their state
        // before the dash.
        yield return new WaitForSeconds(2);
        HumanBullet.GetComponent<HumanBullet>().toggleCollider();
        HumanBullet.GetComponent<HumanBullet>().toggleMesh();

    }

    public void TriggerInvincibility(float timeInSeconds)
    {
        StartCoroutine(invincibility(timeInSeconds));
    }

    /*
     * Coroutine to handle the vincibility, sets to true and then sets to false once no other window is open
     */
    IEnumerator invincibility(float timeInSeconds)
    {
        // Overlapping windows keep the flag on. A 3 s dash at t = 0 and a 2 s melee at t = 2 leave
        // one window open at t = 3, so invincible clears only at t = 4.
        invincibleWindows++;
        invincible = true;
        yield return new WaitForSeconds(timeInSeconds);
        if (--invincibleWindows == 0)
            invincible = false;
    }

    /// <summary>
    /// Input listeners for abilites
    /// </summary>
    private void abilityInput()
    {
        // Polls legacy Input each frame. Only Q activates an ability, and isQReady makes a held
        // key fire once per cooldown. W, E, R and T only turn their icons red, looking them up by
        // name.
        if (Input.GetKey("q"))
        {
            if (isQReady)
            { //Pressed
                QAbilityImage.color = new Color(255, 0, 0);
                qAbilityInfo.activateAbility(transform);
                isQReady = false;
                // The coroutine turns the icon white again and makes Q ready after the ability's
                // cooldown.
                StartCoroutine(qAbilityCooldown(qAbilityInfo.getCooldown()));
            }
        }
        if (Input.GetKey("w"))
        {
            GameObject.Find("WAbilityImage").GetComponent<Image>().color = new Color(255, 0, 0);
        }
        if (Input.GetKey("e"))
        {
            GameObject.Find("EAbilityImage").GetComponent<Image>().color = new Color(255, 0, 0);
        }
        if (Input.GetKey("r"))
        {
            GameObject.Find("RAbilityImage").GetComponent<Image>().color = new Color(255, 0, 0);
        }
        if (Input.GetKey("t"))
        {
            GameObject.Find("TAbilityImage").GetComponent<Image>().color = new Color(255, 0, 0);
        }

    }

    private PowerUpType boostTypeHandler()
    {
        return GetComponent<boostQue>().getNextBoost();
    }

    private void abilityCooldownHandler()
    {
        // Readiness uses real time since startup, so paused time counts; a dash activated at 100 s
        // with a 5 s cooldown is ready after 105 s.
        if (Time.realtimeSinceStartup > eAbilityInfo.getTimeAbilityWasActivated() + eAbilityInfo.getCooldown())
        {
            isEReady = true;
            EAbilityImage.color = new Color(255, 255, 255);
        }
        else
        {
            EAbilityImage.color = new Color(255, 0, 0);
        }

        // OnRequestRespawn can make the dash ready before its cooldown ends. The else branch then
        // paints the icon red, and this sets it back to white to match.
        if (isEReady && EAbilityImage.color != new Color(255, 255, 255))
        {
            EAbilityImage.color = new Color(255, 255, 255);
        }
    }

    IEnumerator qAbilityCooldown(float cooldownDelay)
    {
        // WaitForSeconds uses scaled time, so a pause lengthens the Q cooldown, unlike the E
        // cooldown.
        yield return new WaitForSeconds(cooldownDelay);
        QAbilityImage.color = new Color(255, 255, 255);
        StopCoroutine(qAbilityCooldown(cooldownDelay));
        isQReady = true;
    }
}
