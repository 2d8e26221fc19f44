/*
 * Gameplay tests: each starts in the gameplay scene and drives it with simulated time, frames,
 * shots and direct calls, then checks spawning, zombie movement and animation states, damage and
 * death, waves and mission completion, and the zombie kinds. The numbers of seconds passed to
 * Engine.Run set where in a spawn or wait a check falls. Zombies are read back through Engine.All,
 * and the animation state through the stub Animator's "animState" integer, which reads 0 until
 * set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Game
{
    /// <summary>
    /// The base constructor has loaded the menu; Later closes a rate-us popup if one is open, then
    /// Play clicks Play and runs 1.1 s so the gameplay scene is built.
    /// </summary>
    public GameplayTests()
    {
        Later();
        Play();
    }

    static GameObject[] Zombies => Engine.All<Enemy>().Select(e => e.gameObject).ToArray();
    /// <summary>
    /// Reads the first Animator in the zombie's active tree; a name never set gives 0 in the stub.
    /// </summary>
    static int AnimState(GameObject zombie) => zombie.GetComponentInChildren<Animator>().GetInteger("animState");

    [Fact]
    public void Waves_spawn_zombies_one_by_one_at_the_spawn_points()
    {
        // Spawns are expected two seconds apart: one zombie after 2 s at (10,0,0), a second after
        // 4 s at (0,0,10), and both the wave's spawned and in-scene counters then read 2.
        Engine.Run(2);
        Assert.Equal(new Vector3(10, 0, 0), Assert.Single(Zombies).transform.position);
        Engine.Run(2);
        Assert.Equal(new Vector3(0, 0, 10), Zombies[1].transform.position);
        Assert.Equal((2, 2), (WaveSystem.instance.zombies_spawned, WaveSystem.instance.zombies_in_scene));
    }

    [Fact]
    public void A_zombie_waits_walks_attacks_and_chases_again()
    {
        Engine.Run(2);
        var zombie = Zombies[0];
        // Spawned at about 2 s, the zombie is still on its spawn point at 4.2 s, but after one
        // more second it has walked past x 9 in state 7.
        Engine.Run(2.2f);
        Assert.Equal(new Vector3(10, 0, 0), zombie.transform.position);
        Engine.Run(1);
        Assert.True(zombie.transform.position.x < 9);
        Assert.Equal(7, AnimState(zombie));
        // After six more seconds it has stopped: its position is the same a second later and its
        // state is 3; moving the player away puts it back in state 7 with the player as its
        // destination after one frame.
        Engine.Run(6);
        var stop = zombie.transform.position;
        Engine.Run(1);
        Assert.Equal((3, stop), (AnimState(zombie), zombie.transform.position));
        One<playercontroller>().transform.position = new Vector3(-5, 0, 0);
        Engine.Frame();
        Assert.Equal((7, new Vector3(-5, 0, 0)), (AnimState(zombie), zombie.GetComponent<NavMeshAgent>().destination));
    }

    [Fact]
    public void Shots_take_hp_turn_the_bar_red_under_20_percent_and_kill()
    {
        Engine.Run(2);
        var zombie = Zombies[0];
        // Trace: the head shot of 30 leaves 40 on both the slider and the text; the fill stays
        // white after the body shot of 20 and turns red after one more point; two head shots of 10
        // then end at -1.
        Program.Shoot("Head", 30);
        Assert.Equal((40f, "40"), (zombie.GetComponentInChildren<Slider>().value, Text("EnemyHealth")));
        Program.Shoot("Body", 20);
        Assert.Equal(Color.white, zombie.GetComponentsInChildren<Image>()[1].color);
        Program.Shoot("Body", 1);
        Assert.Equal(new Color(255, 0, 0), zombie.GetComponentsInChildren<Image>()[1].color);
        Program.Shoot("Head", 10);
        Program.Shoot("Head", 10);
        Assert.Equal((-1, "-1"), (zombie.GetComponent<DamageManager>().hp, Text("EnemyHealth")));
        // After death the blood impact is shown, the health slider is gone and the state is 5,
        // which a player standing on the zombie does not change; five seconds later the object is
        // destroyed, so it converts to false.
        Assert.True(Shown("BloodImpact") && zombie.GetComponentInChildren<Slider>() == null);
        Assert.Equal(5, AnimState(zombie));
        One<playercontroller>().transform.position = zombie.transform.position;
        Engine.Frame();
        Assert.Equal(5, AnimState(zombie));
        Engine.Run(5);
        Assert.False(zombie);
    }

    [Fact]
    public void The_last_zombie_of_a_wave_starts_the_next_and_the_last_wave_completes_the_mission()
    {
        // Each wave is given 4.1 s to spawn and must match its number, then every zombie takes 100
        // damage; after the second wave the mission-complete screen appears only 2.1 s later, and
        // playerLevel goes from its first-run 1 to 2.
        for (int wave = 1; wave <= 2; wave++)
        {
            Engine.Run(4.1f);
            Assert.Equal(wave, WaveSystem.instance.curr_wave);
            foreach (var zombie in Zombies)
                zombie.GetComponent<DamageManager>().ApplyDamage(100);
        }
        Assert.False(Shown("MissionComplete"));
        Engine.Run(2.1f);
        Assert.True(Shown("MissionComplete"));
        Assert.Equal(2, Pref("playerLevel"));
    }

    [Fact]
    public void PlayRankSound_plays_the_rank_clip()
    {
        One<AnimationSounds>().PlayRankSound();
        Assert.Contains("Sound: rank_up", log);
    }

    [Fact]
    public void TurnOffDamageTexture_hides_it()
    {
        One<DamageTexture>().TurnOffDamageTexture();
        Assert.False(Shown("DamageTexture"));
    }

    [Fact]
    public void GroundChecking_is_true_on_the_ground_only()
    {
        Engine.Run(2.1f);
        var enemy = One<Enemy>();
        Assert.True(enemy.GroundChecking());
        // Raised to y 50, the enemy is far off the ground plane.
        enemy.transform.position = new Vector3(10, 50, 0);
        Assert.False(enemy.GroundChecking());
    }

    [Fact]
    public void Outside_damage_stops_at_death_and_AfterDead_scores_the_distance()
    {
        Engine.Run(2.1f);
        var damage = One<DamageManager>();
        // Trace: 60 then 50 leaves -10, and the third hit of 50 changes nothing; the score line
        // names 3 m, the distance of the killing hit, not the 7 of the ignored one.
        damage.ApplyDamage(60, Vector3.zero, 12, 0);
        damage.ApplyDamage(50, Vector3.zero, 3, 0);
        damage.ApplyDamage(50, Vector3.zero, 7, 0);
        Assert.Equal(-10, damage.hp);
        damage.AfterDead();
        Assert.Equal("10 (last kill at 3 m)", Text("Score"));
    }

    [Theory]
    [InlineData(true, false, 1.8f)]
    [InlineData(false, true, 0.9f)]
    [InlineData(false, false, 1.7f)]
    public void Zombie_kinds_set_their_speed(bool running, bool walking, float speed)
    {
        // The kind flags are set on the fresh clone before Engine.Frame, and the speed is read
        // only after that frame.
        var enemy = Object.Instantiate(WaveSystem.instance.zombie).GetComponent<Enemy>();
        enemy.runningZombie = running;
        enemy.walkingZombie = walking;
        Engine.Frame();
        Assert.Equal(speed, enemy.GetComponent<NavMeshAgent>().speed);
    }

    [Fact]
    public void A_brute_attacks_from_4_units_and_chases_again()
    {
        var brute = Object.Instantiate(WaveSystem.instance.zombie).GetComponent<Enemy>();
        brute.bruteBoss = true;
        // Placed at x 3, the brute is in state 3 after the first frame; moving the player to
        // (-5,0,0) makes it chase again with that point as its destination.
        brute.transform.position = new Vector3(3, 0, 0);
        Engine.Frame();
        Assert.Equal(3, AnimState(brute.gameObject));
        One<playercontroller>().transform.position = new Vector3(-5, 0, 0);
        Engine.Frame();
        Assert.Equal((7, new Vector3(-5, 0, 0)), (AnimState(brute.gameObject), brute.GetComponent<NavMeshAgent>().destination));
    }
}
