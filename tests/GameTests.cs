// One test a job of the game, each through the example's scene and the stand-in's player loop.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]//the stand-in's state is shared

public class GameTests
{
    /// <summary>
    /// xUnit builds a new GameTests for each test, so each test gets a fresh Scene, whose
    /// constructor clears the shared loop, time and keys.
    /// </summary>
    private readonly Scene scene = new Scene();

    /// <summary>
    /// Every frame holds the same keys, so GetKeyDown sees one press on the first frame and none
    /// after, unless the frame before held the key.
    /// </summary>
    private void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++) scene.Step(keys);
    }

    private void SendBanditAway() => scene.enemy.transform.position = new Vector3(50, 0);//beyond agroRange

    [Fact]
    public void Walk_moves_and_flips_the_player_and_sets_AnimState()
    {
        SendBanditAway();
        Frames(30, KeyCode.D);
        // 30 frames of 1/60 s at the speed of 5 that the combat test expects outside combat gives
        // 0.5 × 5 = 2.5. A negative x scale faces right, since the scene starts at 2, facing left.
        Assert.Equal(2.5, scene.player.transform.position.x, 0.001);
        Assert.Equal(-2, scene.player.transform.localScale.x);
        Assert.Equal(2, scene.playerAnimator.GetInteger("AnimState"));
        Frames(6, KeyCode.A);
        Assert.Equal(2, scene.player.transform.position.x, 0.001);
        Assert.Equal(2, scene.player.transform.localScale.x);
        Frames(1, KeyCode.A, KeyCode.D);
        Assert.Equal(0, scene.playerAnimator.GetInteger("AnimState"));
    }

    [Fact]
    public void Jump_gives_one_impulse_per_press_while_grounded()
    {
        // An empty frame first lets the trigger check find the sensor on the ground before the
        // press.
        Frames(1);
        // Space is held for two frames but is down only in the first, so the velocity shows one
        // impulse. The stub rigidbody has no gravity, so 17.5 stays.
        Frames(2, KeyCode.Space);
        Assert.Equal(17.5f, scene.player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.True(scene.playerAnimator.GetBool("Jump"));
    }

    [Fact]
    public void Ground_sensor_grounds_flashes_Grounded_and_clears_on_leaving()
    {
        // The sensor's local y of −0.3 times the player's y scale of 2 puts it at −0.6. |−0.6 −
        // (−1)| = 0.4 is under the half heights 0.5 + 0.05, so the first frame's trigger check
        // enters the ground.
        Frames(1);
        Assert.True(IsGround.isGround);
        Assert.True(scene.playerAnimator.GetBool("Grounded"));
        Frames(1);
        Assert.False(scene.playerAnimator.GetBool("Grounded"));
        var next = new GameObject { tag = "Ground" };//the next ground, under the sensor too
        next.transform.position = new Vector3(0, -1);
        next.AddComponent<BoxCollider2D>();
        // A frame passes so the next ground is entered before the first is left, so leaving one of
        // two grounds must keep the player grounded.
        Frames(1);
        scene.ground.transform.position = new Vector3(0, -10);
        Frames(1);
        Assert.True(IsGround.isGround);//still on the next one
        next.transform.position = new Vector3(0, -10);
        Frames(1);
        Assert.False(IsGround.isGround);
    }

    [Fact]
    public void On_an_untagged_collider_the_player_is_not_grounded_and_neither_jumps_nor_attacks()
    {
        // The collider still overlaps the sensor and still gets trigger messages; only the tag
        // differs.
        scene.ground.tag = "Untagged";
        Frames(1);
        Frames(1, KeyCode.Space, KeyCode.Mouse0);
        Assert.False(IsGround.isGround);
        Assert.Equal(0, scene.player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.False(scene.playerAnimator.GetBool("Jump"));
        Assert.False(scene.playerAnimator.GetBool("Attack"));
    }

    [Fact]
    public void Attack_locks_movement_hurts_the_bandit_in_front_and_five_hits_kill_it()
    {
        Frames(100);//the bandit comes up; the player faces left, away from it
        Frames(1, KeyCode.Mouse0);
        Frames(41, KeyCode.D);
        Assert.True(scene.playerAnimator.GetBool("Attack"));
        Assert.Equal(0, scene.player.transform.position.x);//locked
        Assert.False(scene.enemy.animator.GetBool("Hurt"));//missed
        Frames(5, KeyCode.D);
        Assert.True(scene.player.transform.position.x > 0);
        Frames(1, KeyCode.Mouse0);
        Frames(18);
        Assert.False(scene.enemy.animator.GetBool("Hurt"));
        Frames(6);//0.35 s after the press
        Assert.True(scene.enemy.animator.GetBool("Hurt"));
        Frames(20);
        // The first hit plus these four makes five. Each press is followed by 44 empty frames, a
        // cycle of 45 frames or 0.75 s.
        for (int i = 0; i < 4; i++)
        {
            Frames(1, KeyCode.Mouse0);
            Frames(44);
        }
        Assert.True(scene.enemy.animator.GetBool("IsDead"));
        Assert.False(scene.enemy.enabled);
        Assert.Null(scene.enemy.GetComponent<Rigidbody2D>());
        Assert.False(scene.enemy.GetComponent<Collider2D>().enabled);

        // The stub Animator never clears a set parameter, so Hurt is reset here to show whether a
        // new blow lands on the dead bandit.
        scene.enemy.animator.SetBool("Hurt", false);
        float deadAt = scene.enemy.transform.position.x;
        Frames(1, KeyCode.Mouse0);
        Frames(43);
        Assert.False(scene.enemy.animator.GetBool("Hurt"));//no longer hit
        Frames(45, KeyCode.A);
        Assert.Equal(deadAt, scene.enemy.transform.position.x);//no longer chases
    }

    [Fact]
    public void Combat_stance_lasts_five_seconds_after_an_attack()
    {
        SendBanditAway();
        Frames(1);
        Frames(1, KeyCode.Mouse0);
        // Counting the press frame, 261 frames or 4.35 s follow the attack, under five seconds. 50
        // more make 311 frames, about 5.18 s, past it.
        Frames(260);
        Assert.Equal(1, scene.playerAnimator.GetInteger("AnimState"));
        Assert.Equal(4, scene.player.speed);
        Frames(50);
        Assert.Equal(0, scene.playerAnimator.GetInteger("AnimState"));
        Assert.Equal(5, scene.player.speed);
    }

    [Fact]
    public void Bandit_stands_out_of_range_chases_facing_the_player_and_stops_near_it()
    {
        scene.enemy.transform.position = new Vector3(8, 0);
        // At 8 away the bandit stands and at 5 away it chases, so the test expects its agroRange
        // to lie between 5 and 8.
        Frames(10);
        Assert.Equal(0, scene.enemy.animator.GetInteger("Movement"));
        Assert.Equal(8, scene.enemy.transform.position.x);
        scene.enemy.transform.position = new Vector3(5, 0);
        scene.enemy.transform.localScale = new Vector3(-2, 2, 1);//facing away
        Frames(30);
        Assert.Equal(2, scene.enemy.animator.GetInteger("Movement"));
        // It closes 1 unit in 30 frames, 2 units a second, and returns to scale 2, facing the
        // player at x 0.
        Assert.Equal(4, scene.enemy.transform.position.x, 0.001);
        Assert.Equal(2, scene.enemy.transform.localScale.x);
        Frames(70);
        Assert.Equal(1, scene.enemy.animator.GetInteger("Movement"));
        Assert.InRange(scene.enemy.transform.position.x, 1.85f, 1.9f);
    }

    [Fact]
    public void Bandit_hits_once_a_cycle_until_the_player_dies_and_stops_moving()
    {
        scene.enemy.transform.position = new Vector3(1.5f, 0);
        Frames(1);
        Assert.True(scene.enemy.animator.GetBool("Attack"));
        Frames(22);
        // Each blow takes 20. One has landed by frame 23, no other by frame 73, and a second by
        // frame 98.
        Assert.Equal(80, scene.player.currentHealth);
        Frames(50);
        Assert.Equal(80, scene.player.currentHealth);//not every frame
        Frames(25);
        Assert.Equal(60, scene.player.currentHealth);
        Frames(250);
        Assert.Equal(0, scene.player.currentHealth);
        Assert.True(scene.playerAnimator.GetBool("Death"));
        Assert.False(scene.player.enabled);
        Assert.Null(scene.player.GetComponent<Rigidbody2D>());
        Assert.False(scene.player.GetComponent<Collider2D>().enabled);
        Frames(80, KeyCode.D);//hit once more while dead
        Assert.Equal(0, scene.player.transform.position.x);
        Assert.Equal(0, scene.player.currentHealth);//a dead player is hurt no more
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void A_fighter_killed_before_its_blow_lands_does_not_land_it(bool playerFirst)
    {
        SendBanditAway();
        scene.player.maxHealth = scene.enemy.maxHealth = 20;//one blow kills
        Frames(1, KeyCode.D);//the player faces right
        if (playerFirst) Frames(1, KeyCode.Mouse0);
        scene.enemy.transform.position = new Vector3(1.5f, 0);
        Frames(1);//the bandit starts its blow
        if (!playerFirst) Frames(1, KeyCode.Mouse0);
        Frames(30);
        // Only the fighter who struck first survives: either the bandit dies and the player keeps
        // 20, or the player falls to 0.
        Assert.Equal(playerFirst, scene.enemy.animator.GetBool("IsDead"));
        Assert.Equal(playerFirst ? 20 : 0, scene.player.currentHealth);
    }

    [Fact]
    public void Camera_moves_toward_target_plus_offset_by_smoothFactor_times_fixedDeltaTime()
    {
        SendBanditAway();
        scene.cam.transform.position = new Vector3(-3, 1, -10);
        Frames(1);
        // The goal is target x 0 plus offset x 0. Lerp with t = 5 × 1/60 ≈ 0.083 moves −3 by 3 ×
        // 0.083 to about −2.75.
        Assert.Equal(-3 + 3 * 5 / 60.0, scene.cam.transform.position.x, 0.001);
    }

    [Fact]
    public void Contact_sensor_is_on_while_touching_off_while_disabled_and_reset_by_OnEnable()
    {
        Frames(1);
        Assert.True(scene.groundSensor.State());
        scene.ground.transform.position = new Vector3(0, -10);
        Frames(1);
        Assert.False(scene.groundSensor.State());
        scene.ground.transform.position = new Vector3(0, -1);
        Frames(1);
        // 0.1 s is six frames. After five (0.083 s) the sensor is still off, and after seven
        // (0.117 s) it reads the ground again.
        scene.groundSensor.Disable(0.1f);
        Frames(5);
        Assert.False(scene.groundSensor.State());
        Frames(2);
        Assert.True(scene.groundSensor.State());
        // The stub Behaviour sends OnEnable only on a change from false to true. The reset holds
        // because no new enter message comes while the pair is already touching.
        scene.groundSensor.enabled = false;
        scene.groundSensor.enabled = true;
        Assert.False(scene.groundSensor.State());
    }

    [Fact]
    public void Gizmo_draws_the_attack_range_at_the_attack_point_and_nothing_without_one()
    {
        TextWriter console = Console.Out;
        var drawn = new StringWriter();
        Console.SetOut(drawn);
        PlayerLoop.Send(scene.player, "OnDrawGizmosSelected");
        scene.player.attackPoint = null;
        PlayerLoop.Send(scene.player, "OnDrawGizmosSelected");
        Console.SetOut(console);
        // The attack point's local (−0.5, 0) is doubled by the player's scale to (−1, 0, 0), and
        // the null point adds no second line.
        Assert.Equal("Gizmos.DrawWireSphere (-1.00, 0.00, 0.00) radius 0.5" + Environment.NewLine, drawn.ToString());
    }
}
