/*
 * Checks gameplay rules end to end: each test starts a fresh game with StartGame, drives it
 * through scripted Play steps naming a player, an action and values or a wait in seconds, then
 * reads scene objects, on-screen text and component state. The helpers come from the statically
 * imported Game class, and StartGame's optional argument gives the player count.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static Game;

/// <summary>The rules and branches the gameplay rests on.</summary>
public class RuleTests
{
    [Fact]
    public void ShotgunSpendsThreeRoundsATickThenHandsBackTheStarterGun()
    {
        StartGame();
        // Walking left for 0.4 s puts player 1 on the shotgun; the mesh on child 4 shows which gun
        // is held.
        Play("1 Look 0 1", "1 Move -1 0", "wait 0.4", "1 Move 0 0", "wait 0.1");
        GameObject shotgun = GameObject.Find("Shotgun");
        Assert.Equal("Shotgun", Player(1).transform.GetChild(4).GetComponent<MeshFilter>().mesh.name);
        Play("1 Fire on", "wait 0.01");
        GameObject[] bullets = Roots().Where(g => g.name == "Bullet").ToArray();
        Assert.Equal(3, bullets.Length);
        // One tick fires three pellets, spread one unit apart at x = -5, -4 and -3.
        Assert.Equal(new[] { -5.0, -4.0, -3.0 }, bullets.Select(b => System.Math.Round(b.transform.position.x)).OrderBy(x => x));
        Assert.Equal(6, shotgun.GetComponent<ShotgunInfo>().currentAmmo);
        // The ammo readout stays at 30 while the shotgun fires, and the later NotEqual shows it
        // changes once the starter gun is back.
        Assert.Equal("30", Ammo(1));
        // 9 rounds are three ticks; the gun then hands back the starter gun and is gone.
        Play("wait 0.95");
        Assert.True(shotgun == null);
        Play("wait 0.25");
        Assert.Equal("StarterGun", Player(1).transform.GetChild(4).GetComponent<MeshFilter>().mesh.name);
        Assert.NotEqual("30", Ammo(1));
    }

    [Fact]
    public void MeleeKillInRapidFireKeepsTheAmmo()
    {
        StartGame();
        // Firing for 0.5 s starts rapid fire, and the ammo left afterwards is the baseline for the
        // check below.
        Play("1 Move 0 1", "wait 0.5", "1 Move 0 0", "1 Fire on", "wait 0.5", "1 Fire off", "wait 0.1");
        string ammo = Ammo(1);
        Play("1 Melee on");
        GameObject enemy = GameObject.Find("Enemy");
        // The enemy is placed in melee reach so the kill lands within the 0.25 s wait.
        enemy.transform.position = new Vector3(0, 6, 7.5f);
        Play("wait 0.25");
        Assert.True(enemy == null);
        Assert.Equal(ammo, Ammo(1));
        Assert.True(Player(1).isRapidFire);
    }

    [Fact]
    public void GameEndsOnlyWhenAllAreDeadUnder250()
    {
        StartGame(2);
        Player(1).setDead();
        Play("wait 0.1");
        Assert.Null(GameObject.Find("GameOverText"));
        // With the score raised to 250, the last death still shows no game-over text, so 250 is
        // not under the limit.
        Data.scoreIncrement(250);
        Player(2).setDead();
        Play("wait 0.1");
        Assert.Null(GameObject.Find("GameOverText"));

        StartGame(1);
        Player(1).setDead();
        Play("wait 0.1");
        // A lone player dying at the starting score ends the game, and 5 s later the main menu
        // loads.
        Assert.Equal("DEFEAT!\n ALL TREASURE LOST", Text("GameOverText"));
        Play("wait 5");
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BoostQueueHandsOutTheNewestAndSpeedDoublesTheDash()
    {
        StartGame();
        Drop(Scenes.loot[2], 0, 0);
        Play("wait 0.1");
        Drop(Scenes.loot[1], 0, 0);
        Play("wait 0.1");
        // The second pickup, Speed, is on top even though Strength came first.
        Assert.Equal(PowerUpType.Speed, Player(1).GetComponent<boostQue>().peakBoost());
        Play("1 Move 1 0", "1 Dash");
        Assert.Equal(new Vector3(20, 6, 0), Player(1).transform.position);
        // The dash used Speed, so Strength is next and then the queue is empty.
        Assert.Equal(PowerUpType.Strength, Player(1).GetComponent<boostQue>().getNextBoost());
        Assert.Equal(PowerUpType.None, Player(1).GetComponent<boostQue>().getNextBoost());
    }

    [Fact]
    public void DropRatesOf100AndZeroPickLootOrTheGenericDrop()
    {
        StartGame();
        foreach (GameObject loot in Scenes.loot) loot.GetComponent<BasePickup>().Set("dropRate", 100f);
        DropLootHandler handler = Find<DropLootHandler>("Enemy");
        handler.dropLoot(Player(1).gameObject);
        Play("wait 0.01");
        Assert.Equal(1, Roots().Count(g => g.CompareTag("Loot")));
        // With every rate at 100, a tagged loot item drops and the generic drop does not.
        Assert.Equal(0, Count("GenericDrop"));

        foreach (GameObject loot in Scenes.loot) loot.GetComponent<BasePickup>().Set("dropRate", 0f);
        handler.dropLoot(Player(1).gameObject);
        Play("wait 2");
        // With every rate at 0, the generic drop path shows a score of 25 after 2 s.
        Assert.Equal("Score: 25", Text("ScoreText"));
    }

    [Fact]
    public void ThiefTakesNothingWhileTheScoreIsBelowZero()
    {
        StartGame();
        Data.scoreIncrement(-1);
        Play("wait 8");
        EnemyAIController thief = Find<EnemyAIController>("Thief");
        Assert.Equal("Score: -1", Text("ScoreText"));
        // At -1 the thief steals nothing and keeps the pile as its target.
        Assert.False(thief.stoleLoot);
        Assert.Equal("TreasurePile", thief.target.name);

        // A thief carrying loot back through the pile takes nothing more.
        StartGame();
        Data.scoreIncrement(200);
        Play("wait 8");
        thief = Find<EnemyAIController>("Thief");
        thief.transform.position = new Vector3(0, 6, -30);
        Play("wait 0.02");
        thief.transform.position = new Vector3(0, 6, -10);
        Play("wait 0.02");
        // 200 minus one theft of 100 leaves 100, so the second pass took nothing.
        Assert.Equal("Score: 100", Text("ScoreText"));
    }

    [Fact]
    public void PortalStartsItsClockOnce()
    {
        StartGame(2);
        Play("1 Look 0 -1", "1 Fire on", "wait 7", "1 Fire off", "1 Move 0 -1", "wait 0.8", "1 Move 0 0", "wait 2.05");
        // The clock starts when player 1 goes through, and 2.05 s later it reads 3.
        Assert.Equal("3", Text("Clock"));
        Play("2 Move 0 -1", "wait 0.8", "2 Move 0 0", "wait 0.5");
        // Player 2 going through does not restart it, so it keeps counting down to 2.
        Assert.Equal("2", Text("Clock"));
    }
}
