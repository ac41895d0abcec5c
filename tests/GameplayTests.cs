/*
 * Plays the example game through text commands and checks each feature by looking at scene
 * objects, texts and component fields. Each test first calls Game.Start or Game.StartGame to
 * restart the program. It then alternates Play commands with assertions. Commands are either host
 * input such as "join", "1 Move 0 -1" and "key q on", or "wait" steps that run game time. The
 * stubs keep players and physics contacts in static sets, so the tests run one at a time, as the
 * assembly attribute in Game sets.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>One test for each thing the game does, from the example's start.</summary>
public class GameplayTests
{
    [Fact]
    public void MenuMusicLivesIntoTheLobbyOnly()
    {
        Start();
        Play("wait 0.1", "play", "wait 0.1");
        Assert.NotNull(GameObject.Find("Music"));
        // Back to the menu from the lobby: only the music already playing is left.
        SceneManager.LoadScene("MainMenu");
        Play("wait 0.1", "play", "wait 0.1");
        // Count looks at root objects by name, so a second Music copy made by the menu would show
        // here as 2.
        Assert.Equal(1, Count("Music"));
        Play("join", "wait 0.1", "1 StartGame", "wait 0.01");
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("Music"));
    }

    [Fact]
    public void PlayersJoinAndLeaveTheLobby()
    {
        Start();
        Play("play", "join");
        // No wait follows this join, so the lobby text is expected to update during the join
        // command itself.
        Assert.Equal("1/4", Text("PlayerNames"));
        Play("join", "wait 0.1");
        Assert.Equal("2/4", Text("PlayerNames"));
        Assert.Equal("PlayersObj", Player(2).transform.parent.name);
        Assert.Equal("LobbyActions", Player(2).GetComponent<PlayerInput>().currentActionMap);
        // The second player's picture-in-picture panel is expected at (225, -125) in its canvas.
        Assert.Equal(new Vector3(225, -125, 0), Player(2).getMyPIP().GetComponent<RectTransform>().anchoredPosition3D);
        Assert.Equal("Hat2", Player(2).GetComponentInChildren<SkinnedMeshRenderer>().material.name);
        Assert.Null(GameObject.Find("AbilityPanel"));

        // Player(n) indexes PlayerInput.all, which the stub keeps in join order and shrinks when a
        // player is destroyed, so the former player 2 becomes player 1.
        Play("1 Leave", "wait 0.1");
        Assert.Equal("1/4", Text("PlayerNames"));
        Assert.Equal(1, PlayerInput.all.Count);
        // The slot and hat given back serve the fourth player.
        Play("join", "join", "join", "wait 0.1");
        Assert.Equal("4/4", Text("PlayerNames"));
        Assert.Equal("Hat1", Player(4).GetComponentInChildren<SkinnedMeshRenderer>().material.name);
        // Play returns the program's output, so the refused fifth join is checked word for word.
        Assert.Equal("join refused\n", Play("join"));
        Assert.Equal(4, PlayerInput.all.Count);
    }

    [Fact]
    public void StartGameLoadsSampleSceneWithThePlayers()
    {
        StartGame(2);
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, Data.maxPlayers);
        Assert.All(new[] { 1, 2 }, n => Assert.Equal("Player", Player(n).GetComponent<PlayerInput>().currentActionMap));
        Assert.NotNull(GameObject.Find("PlayersObj"));
        // Joining is closed once the game starts, even with fewer than four players.
        Assert.Equal("join refused\n", Play("join"));
    }

    [Fact]
    public void MoveAndLookTurnAndMoveThePlayer()
    {
        StartGame();
        Play("1 Move 0 -1", "wait 0.5");
        // A move south for 0.5 s ends 5 units down z, that is 10 units a second, with the height
        // of 6 unchanged. The player faces the move direction.
        Assert.Equal(new Vector3(0, 6, -5), Player(1).transform.position);
        Assert.Equal(new Vector3(0, 0, -1), Player(1).transform.forward);
        Assert.Equal(1, Find<Animator>("Model").GetFloat("Forward"));
        Play("1 Look 1 0", "wait 0.01");
        // A Look input turns the player to +x within 0.01 s, while the move input is still held.
        Assert.Equal(new Vector3(1, 0, 0), Player(1).transform.forward);
        Vector3 paused = Player(1).transform.position;
        // While paused, a full second with the move input still held leaves the position
        // unchanged.
        Play("1 Pause", "wait 1");
        Assert.Equal(paused, Player(1).transform.position);
    }

    [Fact]
    public void StarterGunFiresCountsDownAndReloads()
    {
        StartGame();
        Play("1 Look 0 1", "1 Fire on", "wait 1");
        // One second of fire leaves 21 of 30 rounds: nine rounds, in line with 0.1 s a round.
        Assert.Equal("21", Ammo(1));
        BaseBullet bullet = Find<BaseBullet>("Bullet");
        Assert.Same(Player(1).gameObject, bullet.getOwner());
        // The first bullets have met the wall.
        Assert.True(Count("HitParticle") > 0);
        Play("wait 2.1", "1 Fire off");
        // After 3.1 s of fire the magazine is empty. The fire sound played 30 times, the reload
        // sound once, and "!" shows during the reload.
        Assert.Equal("!", Ammo(1));
        Assert.Equal(1, Field<AudioSource>(Player(1), "ReloadSound").playCount);
        Assert.Equal(30, Field<AudioSource>(Player(1), "GunFireSoundEffect").playCount);
        Play("wait 1.8");
        Assert.Equal("!", Ammo(1));
        Play("wait 0.3");
        // The reload ends between 1.8 and 2.1 s after fire is released.
        Assert.Equal("30", Ammo(1));
        Play("wait 5.2");
        // Bullets and hit effects remove themselves within 5.2 s.
        Assert.Equal(0, Count("Bullet") + Count("HitParticle"));
    }

    [Fact]
    public void BulletsKillEnemiesThatDropLoot()
    {
        StartGame();
        Play("1 Look 0 -1", "1 Fire on", "wait 1");
        // The thief from the south took two hits; its drop chases the killer.
        Assert.Null(GameObject.Find("Thief"));
        Assert.True(Count("HitParticle") > 0);
        Assert.Equal(1, Count("RagDoll"));
        Play("wait 6");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        // By 7 s all three enemies are dead, each leaving a RagDoll, and all ragdolls are gone 10
        // s later.
        Assert.Equal(3, Count("RagDoll"));
        Assert.Equal("Score: 25", Text("ScoreText"));
        Assert.Equal(1, Count("Loot"));
        Play("wait 10");
        Assert.Equal(0, Count("RagDoll"));
    }

    [Fact]
    public void LootAndBoostsGoToScoreAndQueue()
    {
        StartGame();
        // The player starts on the spawn point; this loot lies 3 units south of it. Walking there
        // adds 10 score and queues a Speed boost, shown in green on BoostQImage.
        Drop(Scenes.loot[1], 0, -3);
        Play("1 Move 0 -1", "wait 0.2", "1 Move 0 0", "wait 0.1");
        Assert.Equal("Score: 10", Text("ScoreText"));
        Assert.Equal(PowerUpType.Speed, Player(1).GetComponent<boostQue>().peakBoost());
        Assert.Equal(new Color(0, 255, 0), Find<Image>("BoostQImage").color);
        // A dash across the loot picks it up.
        Drop(Scenes.loot[0], 0, -30);
        Play("1 Move 0 -1", "1 Dash", "1 Move 0 0", "wait 0.1");
        // The dash crosses loot 30 units south. The score rises from 10 to 60, so this loot is
        // worth 50.
        Assert.Equal("Score: 60", Text("ScoreText"));
        Drop(Scenes.loot[0], 20, 20);
        // Loot left lying is expected to vanish between 19.9 and 20.1 s after it is dropped.
        Play("wait 19.9");
        Assert.NotNull(GameObject.Find("Loot"));
        Play("wait 0.2");
        Assert.Null(GameObject.Find("Loot"));
    }

    [Fact]
    public void PickedUpGunsFireTheirOwnLoop()
    {
        StartGame();
        Play("1 Move 1 0", "wait 0.4", "1 Move 0 0", "wait 0.1");
        // Child 4 of the player holds the weapon mesh, which after 0.4 s walking east is the
        // picked-up Gun.
        Assert.Equal("Gun", Player(1).transform.GetChild(4).GetComponent<MeshFilter>().mesh.name);
        Play("1 Look 0 1", "1 Fire on", "wait 1", "wait 10");
        // The held gun fires bullets without using the starter gun's counter, which still reads
        // 30.
        Assert.Equal("30", Ammo(1));
        Assert.True(Count("Bullet") > 0);
        // The shotgun left lying has expired; the held gun has not.
        Assert.Null(GameObject.Find("Shotgun"));
        Assert.NotNull(GameObject.Find("Gun"));
    }

    [Fact]
    public void RapidFirePadGivesTheStarterGun120Rounds()
    {
        StartGame();
        Play("1 Move 0 1", "wait 0.5", "1 Move 0 0", "wait 0.1");
        Assert.Equal("120", Ammo(1));
        Play("1 Fire on", "wait 1.01");
        // 20 rounds in 1.01 s: 0.05 s a round while rapid fire lasts.
        Assert.Equal("100", Ammo(1));
        Play("wait 5.5", "1 Fire off");
        // At 6.51 s all 120 rounds are spent (6 s at 0.05 s each), and the gun is reloading.
        Assert.Equal("!", Ammo(1));
        Play("wait 2.1");
        Assert.Equal("30", Ammo(1));
        // The reload ended rapid fire: 0.1 s a round again.
        Play("1 Fire on", "wait 1.01");
        Assert.Equal("21", Ammo(1));
    }

    [Fact]
    public void MeleeSwingKillsAndRefillsAmmo()
    {
        StartGame();
        // Half a second of fire spends some rounds, so the refill from the melee kill can be seen.
        Play("1 Fire on", "wait 0.5", "1 Fire off", "1 Melee on");
        Assert.True(Find<Animator>("Model").GetBool("Melee"));
        Assert.True(Player(1).invincible);
        GameObject enemy = GameObject.Find("Enemy");
        // The enemy is placed 2.5 units along +z from the spawn point, inside the sword's reach.
        enemy.transform.position = new Vector3(0, 6, 2.5f);
        Play("wait 0.25");
        Assert.True(Find<CapsuleCollider>("Sword").enabled);
        // This goes through Object's == operator, which in Unity treats a destroyed object as
        // null. Assert.Null would only match a real null reference.
        Assert.True(enemy == null);
        Assert.Equal("30", Ammo(1));
        Play("1 Melee off", "wait 0.5");
        Assert.False(Find<CapsuleCollider>("Sword").enabled);
        // The release's window outlasts the press's.
        Play("wait 1.3");
        // Invincibility still holds 1.3 s after the release and is gone 0.25 s later.
        Assert.True(Player(1).invincible);
        Play("wait 0.25");
        Assert.False(Player(1).invincible);
    }

    [Fact]
    public void DashTakesTheNextBoostAndMovesThePlayer()
    {
        StartGame();
        // This loot is dropped on the player's own spot, so it is queued within the 0.1 s wait
        // before the dash.
        Drop(Scenes.loot[2], 0, 0);
        Play("wait 0.1");
        GameObject enemy = GameObject.Find("Enemy");
        enemy.transform.position = new Vector3(20, 6, 0);
        Play("1 Move 1 0", "1 Dash", "1 Move 0 0");
        // With no wait, the dash has already moved the player 10 units east when the command
        // returns, and it used the queued boost.
        Assert.Equal(new Vector3(10, 6, 0), Player(1).transform.position);
        Assert.True(Player(1).invincible);
        Assert.True(Find<MeshRenderer>("HumanBullet").enabled);
        Assert.Equal(PowerUpType.None, Player(1).GetComponent<boostQue>().peakBoost());
        Play("wait 0.01");
        Assert.True(enemy == null);
        // E's image stays red during the dash cooldown, and is back to white 3.1 s after the first
        // dash.
        Assert.Equal(new Color(255, 0, 0), Find<Image>("EAbilityImage").color);
        Play("wait 2");
        Assert.False(Find<MeshRenderer>("HumanBullet").enabled);
        // A dash during the cooldown does not restart it.
        Play("1 Dash", "wait 1.1");
        Assert.False(Player(1).invincible);
        Assert.Equal(new Color(255, 255, 255), Find<Image>("EAbilityImage").color);

        Drop(Scenes.loot[1], 10, 0);
        Play("wait 0.1", "1 Pause", "1 Move 1 0", "1 Dash");
        // While paused, a dash neither moves the player nor takes the queued Speed boost.
        Assert.Equal(new Vector3(10, 6, 0), Player(1).transform.position);
        Assert.Equal(PowerUpType.Speed, Player(1).GetComponent<boostQue>().peakBoost());
    }

    [Fact]
    public void AbilityKeysTintTheirImages()
    {
        StartGame();
        // "key" lines press raw keys rather than player actions. Q stays red for the cooldown and
        // is white again 2 s later.
        Play("key q on", "wait 0.05", "key q off");
        Assert.Equal(new Color(255, 0, 0), Find<Image>("QAbilityImage").color);
        Play("wait 2");
        Assert.Equal(new Color(255, 255, 255), Find<Image>("QAbilityImage").color);
        Play("key w on", "key r on", "key t on", "wait 0.02");
        Assert.All(new[] { "WAbilityImage", "RAbilityImage", "TAbilityImage" }, n => Assert.Equal(new Color(255, 0, 0), Find<Image>(n).color));
    }

    [Fact]
    public void PauseStopsTimeAndExitReturnsToTheMenu()
    {
        StartGame();
        // Exit without pausing first leaves the game running in SampleScene.
        Play("1 Exit", "wait 0.1");
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
        Play("1 Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("PauseCanvas"));
        Play("1 Pause");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("PauseCanvas"));
        Play("1 Pause", "1 Exit", "wait 0.1");
        // Exit from the pause menu returns to MainMenu with the manager, the players' parent and
        // every player destroyed.
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("GameManager"));
        Assert.Null(GameObject.Find("PlayersObj"));
        Assert.Equal(0, PlayerInput.all.Count);
    }

    [Fact]
    public void EnemiesHeadForTheTreasureAndChasePlayers()
    {
        StartGame();
        Play("wait 0.1");
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(3, enemies.Length);
        // Each agent's speed is expected to equal its EnemyData speed, and each first heads for
        // the TreasurePile.
        Assert.All(enemies, e => Assert.Equal(e.GetComponent<EnemyData>().speed, e.GetComponent<NavMeshAgent>().speed));
        Assert.All(enemies, e => Assert.Equal("TreasurePile", e.GetComponent<EnemyAIController>().target.name));
        // The west enemy walks into the kill zone.
        Play("wait 1.5");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Assert.Equal(1, Count("RagDoll"));

        EnemyAIController enemy = Find<EnemyAIController>("Enemy");
        // Placed 3.5 units south of the spawn point, the enemy switches its target to the player
        // within 0.01 s.
        enemy.transform.position = new Vector3(0, 6, -3.5f);
        Play("wait 0.01");
        Assert.Same(Player(1).transform, enemy.target);
        Play("wait 2.5");
        // 2.5 s near the enemy is expected to kill the player.
        Assert.False(Player(1).getIsAlive());
    }

    [Fact]
    public void ThiefStealsRunsAndBoardsTheShip()
    {
        StartGame();
        Play("wait 8");
        EnemyAIController thief = Find<EnemyAIController>("Thief");
        // After 8 s the thief has taken loot from a starting score of 0, bringing it to -100.
        Assert.Equal("Score: -100", Text("ScoreText"));
        Assert.True(thief.stoleLoot);
        // The expected colour is given as Color32 and converted, dividing each byte by 255,
        // because the stub compares colours exactly.
        Assert.Equal((Color)new Color32(255, 219, 179, 0), thief.GetComponentInChildren<SkinnedMeshRenderer>().material.color);
        Assert.True(thief.target.CompareTag("Waypoint"));
        Play("wait 6");
        Assert.Equal("ShipBoardingArea", thief.target.name);
        Play("wait 6");
        Assert.True(thief == null);
        Assert.Equal(1, Find<AudioSource>("ShipBoardingArea").playCount);
        // When the thief boards, the ship's sound plays once and the game is lost in red text.
        Assert.Equal("DEFEAT!\n ALL TREASURE LOST", Text("GameOverText"));
        Assert.Equal(Color.red, Find<TMP_Text>("GameOverText").color);
    }

    [Fact]
    public void ThiefKilledOnTheWayDropsItsBag()
    {
        StartGame();
        Play("wait 8");
        Find<EnemyAIController>("Thief").transform.position = new Vector3(-14, 6, -10);
        Play("wait 0.1");
        // Moved onto the player's fire line, the thief dies and leaves a Bag. Picking the bag up
        // restores the 100 points, giving a score of 0.
        Find<BasePickup>("Bag").RayCastPickup(Player(1).gameObject);
        Assert.Equal("Score: 0", Text("ScoreText"));
    }

    [Fact]
    public void DeadPlayerGoesToPrisonAndRespawnsFor250()
    {
        StartGame(2);
        Player(1).setDead();
        // setDead sends the player to the prison at (-30, 6, -30) and switches it to the Dead
        // action map.
        Assert.Equal(new Vector3(-30, 6, -30), Player(1).transform.position);
        Assert.Equal("Dead", Player(1).GetComponent<PlayerInput>().currentActionMap);
        Assert.Equal(1, Field<AudioSource>(Player(1), "DeathSound").playCount);
        Play("1 RequestRespawn", "wait 0.1");
        // A score of 0 is too little for a respawn, so the request does nothing.
        Assert.False(Player(1).getIsAlive());
        Data.scoreIncrement(300);
        Play("1 RequestRespawn", "wait 0.1");
        // The respawn costs 250 of the 300 added, leaving 50. The player returns to the spawn
        // point with a full magazine and 2 s of invincibility.
        Assert.Equal("Score: 50", Text("ScoreText"));
        Assert.True(Player(1).getIsAlive());
        Assert.Equal(new Vector3(0, 6, 0), Player(1).transform.position);
        Assert.Equal("Player", Player(1).GetComponent<PlayerInput>().currentActionMap);
        Assert.Equal("30", Ammo(1));
        Assert.True(Player(1).invincible);
        Play("wait 2");
        Assert.False(Player(1).invincible);
    }

    [Fact]
    public void PortalCountsDownToTheNextLevel()
    {
        StartGame();
        Play("1 Look 0 -1", "1 Fire on", "wait 7", "1 Fire off");
        GameObject portal = GameObject.Find("Portal");
        // Seven seconds of fire south clears the enemies, and a portal appears at (0, 10, -10).
        Assert.Equal(new Vector3(0, 10, -10), portal.transform.position);
        Play("1 Move 0 -1", "wait 0.8", "1 Move 0 0", "wait 1.05");
        Assert.Equal("4", Text("Clock"));
        Play("wait 3");
        // After 0.8 s walking south the player stands in the portal. The clock reads 4 after 1.05
        // s, then 1 after 3 s more, and Level2 loads a second later.
        Assert.Equal("1", Text("Clock"));
        Play("wait 1");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector3(0, 6, 0), Player(1).transform.position);
        // The next level shows the kept score as the UIContainer text.
        Assert.Equal(Data.score.ToString(), Text("UIContainer"));
    }

    [Fact]
    public void ClearingTheLastLevelWinsAndReturnsToTheMenu()
    {
        StartGame();
        SceneManager.LoadScene("Level2");
        Play("1 Look 0 -1", "1 Fire on", "wait 8");
        // With Level2 loaded directly as the last level, clearing it shows a green victory text.
        Assert.StartsWith("VICTORY!\n SCORE:", Text("GameOverText"));
        Assert.Equal(Color.green, Find<TMP_Text>("GameOverText").color);
        Play("wait 3");
        // Three seconds after victory the game returns to MainMenu without the manager or players.
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("GameManager"));
        Assert.Null(GameObject.Find("PlayersObj"));
    }

    [Fact]
    public void SceneEffectsRockSlideExpireAndFollow()
    {
        StartGame();
        // Enough score that the thief's theft does not lose the game.
        Data.scoreIncrement(1000);
        HingeJoint hinge = Find<HingeJoint>("Ship");
        float target = hinge.spring.targetPosition;
        // The ship's hinge starts with a spring target between 1 and 10, which changes within 6.1
        // s.
        Assert.InRange(target, 1, 10);
        Find<RawImage>("FramedImage").enabled = false;
        Play("wait 6.1");
        Assert.NotEqual(target, hinge.spring.targetPosition);
        Assert.Null(GameObject.Find("CannonBall"));
        Assert.False(Find<RawImage>("Frame").enabled);
        Play("wait 14");
        Assert.True(GameObject.Find("Shape").transform.position.x > -8);
        Play("wait 16");
        // Shape is past x -8 at 20.1 s and below x -10 at 36.1 s.
        Assert.True(GameObject.Find("Shape").transform.position.x < -10);
    }

    [Fact]
    public void RightClickWalksAKeyboardAndMousePlayer()
    {
        StartGame(1, kbmControls: true);
        Play("1 Move 1 0", "1 Dash", "1 Move 0 0", "wait 1");
        // A keyboard-and-mouse player dashes the same 10 units east.
        Assert.Equal(new Vector3(10, 6, 0), Player(1).transform.position);
        Play("click 10 -5", "wait 2");
        // A right click at (10, -5) walks the player there within 2 s, at the same height of 6.
        Assert.Equal(new Vector3(10, 6, -5), Player(1).transform.position);
    }
}
