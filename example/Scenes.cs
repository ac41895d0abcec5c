using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// The scenes and prefabs, built in code as Unity would load them from its files: only what the
/// scripts find by name or tag or are handed in the inspector. The art is blank placeholders.
/// The ground is at height 6.
/// </summary>
public static class Scenes
{
    // The drops an enemy rolls for: plain loot, a Speed and a Strength boost.
    public static GameObject[] loot;

    public static void Register(bool kbmControls)
    {
        // Bullets pass each other, as the project's layer collision settings would have it.
        Physics.IgnoreLayerCollision(8, 8);
        GameObject bullet = Prefab("Bullet");
        bullet.layer = 8;
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<SphereCollider>().radius = 0.1f;
        bullet.AddComponent<BaseBullet>().Set("HitParticle", Prefab("HitParticle").AddComponent<LifeSpanHelper>().Set("LifespanInSeconds", 0.5f).gameObject);
        GameObject player = Player(bullet, kbmControls);
        GameObject gameOverCanvas = Prefab("GameOverCanvas");
        Text("GameOverText", "", gameOverCanvas);
        GameObject portal = Prefab("Portal");
        Trigger(portal, 5);
        GameObject clockCanvas = Make("ClockCanvas", portal);
        portal.AddComponent<NextLevelPortal>().Set("ClockCanvas", clockCanvas).Set("countText", Text("Clock", "5", clockCanvas));
        GameObject ragDoll = Prefab("RagDoll");
        ragDoll.AddComponent<RagDollManager>();
        loot = new[] { Loot("Loot", 50, 60, PowerUpType.None), Loot("SpeedBoost", 10, 50, PowerUpType.Speed), Loot("StrengthBoost", 10, 50, PowerUpType.Strength) };
        GameObject genericDrop = Loot("GenericDrop", 25, 0, PowerUpType.None);
        genericDrop.AddComponent<PlayerSeekingLootLogic>();
        GameObject bag = Loot("Bag", 0, 0, PowerUpType.None);
        GameObject[] enemies = { Enemy("Enemy", false, ragDoll, loot, genericDrop, bag), Enemy("Thief", true, ragDoll, loot, genericDrop, bag) };

        SceneManager.Register("MainMenu", () =>
        {
            GameObject music = Make("Music");
            music.AddComponent<AudioSource>();
            music.AddComponent<PleaseDontStopTheMusic>();
        });
        SceneManager.Register("Lobby", () =>
        {
            GameObject manager = Make("GameManager");
            GameObject pauseCanvas = Make("PauseCanvas", manager);
            pauseCanvas.SetActive(false);
            manager.AddComponent<PersistentData>().Set("scoreText", Text("ScoreText", "Score: 0", manager));
            PlayerInputManager inputManager = manager.AddComponent<PlayerInputManager>();
            inputManager.playerPrefab = player;
            inputManager.maxPlayerCount = 4;
            manager.AddComponent<PlayerJoinManager>();
            manager.AddComponent<EndGameScript>().Set("GameOverCanvas", gameOverCanvas);
            manager.AddComponent<GameInfo>().Set("PauseCanvas", pauseCanvas);
            Material[] hats = { new Material { name = "Hat1" }, new Material { name = "Hat2" }, new Material { name = "Hat3" }, new Material { name = "Hat4" } };
            Make("PlayersObj").AddComponent<PersistentPlayer>().Set("pirateHatMats", hats);
            Text("PlayerNames", "0/4");
        });
        SceneManager.Register("SampleScene", () => Level("Level2", enemies, portal, bullet));
        SceneManager.Register("Level2", () => Level("", enemies, portal, bullet));
    }

    private static void Level(string nextScene, GameObject[] enemies, GameObject portal, GameObject bullet)
    {
        GameObject manager = Make("SceneManager");
        manager.AddComponent<SceneInfo>().Set("nextSceneName", nextScene).Set("playerSpawnPos", new Vector3(0, 6, 0));
        // An enemy comes from the east, a thief from the south and an enemy from the west, through the kill zone.
        Vector3[] spawnPoints = { new Vector3(10, 6, -10), new Vector3(0, 6, -24), new Vector3(-20, 6, -10) };
        manager.AddComponent<SpawnEnemies>().Set("enemyPrefabs", enemies).Set("spawnPoints", spawnPoints).Set("enemyCount", 3).Set("portalPrefab", portal);
        Text("UIContainer", "");
        Make("PrisonCenter", null, -30, 6, -30);
        GameObject pile = Make("TreasurePile", null, 0, 6, -10);
        pile.AddComponent<AudioSource>();
        pile.AddComponent<TreasurePileScript>();
        Trigger(pile, 2);
        GameObject ship = Make("ShipBoardingArea", null, 16, 6, -4);
        ship.AddComponent<AudioSource>();
        ship.AddComponent<ShipBoardingScript>();
        Trigger(ship, 2);
        Make("Waypoint", null, 12, 6, -12).tag = "Waypoint";
        Make("Waypoint", null, 12, 6, 4).tag = "Waypoint";
        GameObject killZone = Make("KillZone", null, -14, 6, -10);
        killZone.AddComponent<KillZone>();
        Trigger(killZone, 2);
        Make("Wall", null, 0, 6, 14).AddComponent<BoxCollider>().size = new Vector3(10, 4, 1);
        Gun<GunInfo>("Gun", 5, 2, 50, bullet);
        GameObject shotgun = Gun<ShotgunInfo>("Shotgun", -5, 3, 9, bullet);
        shotgun.GetComponent<ShotgunInfo>().Set("ShotgunSound", shotgun.AddComponent<AudioSource>());
        GameObject rapidFire = Make("RapidFire", null, 0, 6, 6);
        rapidFire.AddComponent<Activate_RF>();
        Trigger(rapidFire, 1);
        GameObject rockingShip = Make("Ship", null, 20, 0, 0);
        rockingShip.AddComponent<HingeJoint>();
        rockingShip.AddComponent<shipWaterEffect>();
        Make("Shape").AddComponent<MoveShape>();
        Make("CannonBall", null, 20, 8, 0).AddComponent<Rigidbody>().gameObject.AddComponent<cannonBallLogic>();
        RawImage frame = Make("Frame").AddComponent<RawImage>();
        Make("FramedImage").AddComponent<RawImage>().gameObject.AddComponent<FrameHelper>().Set("frame", frame);
    }

    private static GameObject Player(GameObject bullet, bool kbmControls)
    {
        GameObject player = Prefab("Player", 0, 6, 0);
        player.tag = "Player";
        TopDownPlayerController controller = player.AddComponent<TopDownPlayerController>();
        player.AddComponent<MeshFilter>().mesh = new Mesh { name = "PlayerBody" };
        player.AddComponent<CharacterController>();
        player.AddComponent<NavMeshAgent>().speed = 10;
        player.AddComponent<boostQue>();
        PlayerInput input = player.AddComponent<PlayerInput>();
        input.actionMaps["LobbyActions"] = new[] { "Join", "Leave", "StartGame" };
        input.actionMaps["Player"] = new[] { "Move", "Look", "Fire", "Melee", "Dash", "Pause", "Exit" };
        input.actionMaps["Dead"] = new[] { "RequestRespawn", "Pause", "Exit" };

        GameObject barrel = Make("Barrel", player, 0, 0, 1);
        GameObject humanBullet = Make("HumanBullet", player);
        SphereCollider humanBulletCollider = Trigger(humanBullet, 1.5f);
        humanBulletCollider.enabled = false;
        humanBullet.AddComponent<MeshRenderer>().enabled = false;
        humanBullet.AddComponent<HumanBullet>();
        GameObject model = Make("Model", player);
        Animator animator = model.AddComponent<Animator>();
        animator.events.Add(("Melee", 0.2f, "ActivateSword"));
        animator.events.Add(("Melee", 0.6f, "DeActivateSword"));
        model.AddComponent<AnimationScript>();
        SkinnedMeshRenderer playerMesh = model.AddComponent<SkinnedMeshRenderer>();
        GameObject sword = Make("Sword", model, 0, 0, 1);
        CapsuleCollider swordCollider = sword.AddComponent<CapsuleCollider>();
        swordCollider.isTrigger = true;
        swordCollider.radius = 1;
        swordCollider.enabled = false;
        sword.AddComponent<AudioSource>();
        sword.AddComponent<PlayerMelee>().Set("TopDownPlayerControllerRef", controller);
        GameObject pip = Make("PIP", player);
        pip.AddComponent<RectTransform>();
        pip.AddComponent<PIP>();
        Mesh starterGun = new Mesh { name = "StarterGun" };
        Make("GunModel", player).AddComponent<MeshFilter>().mesh = starterGun;
        GameObject panel = Make("AbilityPanel", player);
        foreach (string image in new[] { "QAbilityImage", "WAbilityImage", "EAbilityImage", "RAbilityImage", "TAbilityImage", "BoostQImage" })
        {
            controller.Set(image, Make(image, panel).AddComponent<Image>());
        }
        foreach (string ability in new[] { "qAbility", "wAbility", "eAbility", "rAbility", "tAbility" })
        {
            GameObject abilityObj = Make(ability, player);
            (ability == "eAbility" ? abilityObj.AddComponent<DashAbility>() : abilityObj.AddComponent<BaseAbility>()).Set("abilityCooldown", ability == "eAbility" ? 3f : 2f);
            controller.Set(ability, abilityObj);
        }
        controller.Set("myPIP", pip).Set("myAbilityPanel", panel).Set("OutOfAmmoAlert", Text("AmmoText", "30", panel).gameObject)
            .Set("HumanBullet", humanBullet).Set("PlayerMesh", playerMesh).Set("myAnimator", animator).Set("DefaultGunMesh", starterGun)
            .Set("GunFireSoundEffect", player.AddComponent<AudioSource>()).Set("DeathSound", player.AddComponent<AudioSource>())
            .Set("ReloadSound", player.AddComponent<AudioSource>()).Set("bullet", bullet).Set("tempGunBarrel", barrel)
            .Set("gunFireRate", 0.1f).Set("isKBMControls", kbmControls);
        return player;
    }

    private static GameObject Enemy(string name, bool isThief, GameObject ragDoll, GameObject[] loot, GameObject genericDrop, GameObject bag)
    {
        GameObject enemy = Prefab(name);
        enemy.tag = "Enemy";
        EnemyAIController controller = enemy.AddComponent<EnemyAIController>();
        controller.isThief = isThief;
        controller.Set("ragDoll", ragDoll);
        EnemyData data = enemy.AddComponent<EnemyData>();
        data.HitsRequired = isThief ? 2 : 3;
        data.speed = isThief ? 1.5f : 2;
        data.dropChance = 100;
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<DropLootHandler>().Set("lootToDropArray", loot).Set("genericDrop", genericDrop).Set("stolenLootObject", bag);
        enemy.AddComponent<SphereCollider>().radius = 1;
        GameObject perception = Make("Perception", enemy);
        Trigger(perception, 4);
        perception.AddComponent<AIPerception>();
        GameObject sword = Make("Sword", enemy);
        sword.AddComponent<SphereCollider>().radius = 0.8f;
        sword.AddComponent<MeleeScript>();
        Make("Body", enemy).AddComponent<SkinnedMeshRenderer>().sharedMaterial = new Material { name = name + "Skin" };
        return enemy;
    }

    private static GameObject Loot(string name, int value, float dropRate, PowerUpType boost)
    {
        GameObject loot = Prefab(name);
        loot.tag = "Loot";
        Trigger(loot, 1);
        loot.AddComponent<BasePickup>().Set("value", value).Set("dropRate", dropRate).Set("boost", boost).destroyDelayInSeconds = 20;
        return loot;
    }

    private static GameObject Gun<T>(string name, float x, float fireRate, int maxAmmo, GameObject bullet) where T : GunInfo, new()
    {
        GameObject gun = Make(name, null, x, 6, 0);
        gun.AddComponent<MeshFilter>();
        gun.AddComponent<MeshRenderer>();
        Trigger(gun, 1);
        T info = gun.AddComponent<T>();
        info.fireRate = fireRate;
        info.maxAmmo = maxAmmo;
        info.Bullet = bullet;
        gun.AddComponent<GunPickupScript>();
        info.Set("GunMesh", new Mesh { name = name });
        return gun;
    }

    private static SphereCollider Trigger(GameObject obj, float radius)
    {
        SphereCollider collider = obj.AddComponent<SphereCollider>();
        collider.isTrigger = true;
        collider.radius = radius;
        return collider;
    }

    private static TextMeshProUGUI Text(string name, string text, GameObject parent = null)
    {
        TextMeshProUGUI label = Make(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent?.transform, false);
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    private static GameObject Prefab(string name, float x = 0, float y = 0, float z = 0) => Engine.Prefab(Make(name, null, x, y, z));
}
