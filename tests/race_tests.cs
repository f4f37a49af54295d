/*
 * Runs the race scene without physics, so each test writes wheel rpm, grounding, positions and
 * touches by hand. It then reads torque, steer angles, audio pitch, health and PlayerPrefs after
 * Host.Frame or Host.Run. Most tests first wait about three seconds, because the ready sign holds
 * the cars until go is raised somewhere between 2.5 and 2.7 seconds. OnTriggerStay and
 * OnCollisionEnter are sent directly to checkpoints, shells and cars to stand in for contacts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The race, on the example's race scene without its physics, so that each
// test sets wheel rpm, positions and triggers itself.
public class race_tests : scene
{
    [Fact]
    public void the_race_starts_from_the_saved_keys_and_raises_go_after_the_ready_sign()
    {
        PlayerPrefs.SetFloat("turbo", 3);
        PlayerPrefs.SetFloat("cash", 50);
        PlayerPrefs.SetFloat("style", 10);
        PlayerPrefs.SetFloat("points", 5000);
        var scene = Race(0);
        var cam = scene.game.transform;
        Host.Frame();
        // With turbo 3 saved, the player's power is expected to be 265, while the opponent stays
        // at 200.
        Assert.Equal(265, scene.player.GetComponent<class_car>().power);
        Assert.Equal(200, scene.opponent.GetComponent<class_car_AI>().power);
        // The saved cash is expected to be consumed to 0 when the race starts.
        Assert.Equal(0f, PlayerPrefs.GetFloat("cash"));
        // Style 10 with only 5000 points drops to 9 and the body shows style[9]. With 20000
        // points, the next test expects style 10 to stay and the body renderer to be hidden.
        Assert.Equal(9f, PlayerPrefs.GetFloat("style"));
        var body = scene.player.transform.FindChild("monster_truck_body").renderer;
        Assert.True(body.enabled);
        Assert.Same(scene.game.style[9], body.material.mainTexture);
        var rival = scene.opponent.transform.FindChild("monster_truck_bodyAI").renderer.material.mainTexture;
        // The opponent's texture comes from one of the first nine styles.
        Assert.Contains(rival, scene.game.style.Take(9));
        Assert.True(cam.FindChild("ready").renderer.enabled && !cam.FindChild("go").renderer.enabled);
        Assert.True(cam.FindChild("sound/readygo").audio.isPlaying);
        Host.Run(2.5f);
        // At 2.5 seconds go is still false, and by 2.7 seconds it is true.
        Assert.False(scene.game.go);
        Host.Run(0.2f);
        Assert.True(scene.game.go);
        Assert.True(cam.FindChild("go").renderer.enabled && !cam.FindChild("ready").renderer.enabled);
        Host.Run(1.1f);
        Assert.False(cam.FindChild("go").renderer.enabled);
    }

    [Fact]
    public void style_ten_stays_with_enough_points_and_a_chase_opponent_starts_two_waypoints_on()
    {
        PlayerPrefs.SetFloat("style", 10);
        PlayerPrefs.SetFloat("points", 20000);
        var scene = Race(2);
        scene.Run(0.1f);
        Assert.Equal(10f, PlayerPrefs.GetFloat("style"));
        Assert.False(scene.player.transform.FindChild("monster_truck_body").renderer.enabled);
        Assert.Equal(scene.checkpoints[2].transform.position, scene.opponent.transform.position);
    }

    [Fact]
    public void the_player_drives_on_keys_only_after_go_and_brakes_at_the_finish()
    {
        Host.SetAxis("Vertical", 1);
        Host.SetAxis("Horizontal", 1);
        var scene = Race(0);
        var car = scene.player.GetComponent<class_car>();
        Host.Run(1);
        // Before go, the throttle key gives no torque.
        Assert.Equal(0, car.wheelrr.motorTorque);
        Host.Run(2);
        // After go, full throttle gives torque 20. Full right steering turns the front wheels 20
        // and the rear wheels -10, and the idle pitch is 0.7 with no tyre smoke.
        Assert.Equal(20, car.wheelrr.motorTorque);
        Assert.Equal(20, car.wheelfl.steerAngle);
        Assert.Equal(-10, car.wheelrl.steerAngle);
        Assert.Equal(0.7f, car.audio.pitch);
        Assert.False(car.transform.FindChild("TyreRearLeft").particleSystem.enableEmission);

        // At 300 rpm on grounded wheels, the test expects torque cut to 0, pitch 1.3, smoke from
        // the rear tyres and an 18 degree roll on the tyre mesh.
        foreach (var w in new[] { car.wheelrr, car.wheelrl, car.wheelfr }) { w.rpm = 300; w.isGrounded = true; }
        Host.Frame();
        Assert.Equal(0, car.wheelrr.motorTorque);
        Assert.Equal(1.3f, car.audio.pitch, 3);
        Assert.True(car.transform.FindChild("TyreRearRight").particleSystem.enableEmission);
        Assert.Equal(18, car.tyrefr.localRotation.eulerAngles.x, 0);

        // Renaming the GUI to finish makes reverse input brake with 100 and no torque.
        scene.gui.name = "finish";
        Host.SetAxis("Vertical", -1);
        Host.Frame();
        Assert.Equal(100, car.wheelrr.brakeTorque);
        Assert.Equal(0, car.wheelrr.motorTorque);
    }

    [Fact]
    public void tilt_and_touch_zones_by_hand_override_the_keys_and_reverse_is_capped()
    {
        PlayerPrefs.SetFloat("option_tilt", 2);
        PlayerPrefs.SetFloat("option_hand", 25);
        var scene = Race(0);
        var car = scene.player.GetComponent<class_car>();
        Host.Run(2.7f);
        // A tilt of -0.25 on x steers the front wheels -10 and the rear wheels 5. The touch at x =
        // 100 with hand option 25 throttles to 20 instead of steering.
        Host.SetAcceleration(new Vector3(-0.25f, 0, 0));
        Host.SetTouches(new Touch(new Vector2(100, 50), TouchPhase.Stationary));
        Host.Frame();
        Assert.Equal(-10, car.wheelfr.steerAngle, 3);
        Assert.Equal(5, car.wheelrr.steerAngle, 3);
        Assert.Equal(20, car.wheelrr.motorTorque);
        Host.SetTouches(new Touch(new Vector2(300, 50), TouchPhase.Moved));
        Host.Frame();
        Assert.Equal(-20, car.wheelrr.motorTorque);
        // Once the rear wheels turn at -150 rpm, reverse torque is cut to 0. Lifting the touch
        // also leaves 0.
        car.wheelrr.rpm = car.wheelrl.rpm = -150;
        Host.Frame();
        Assert.Equal(0, car.wheelrr.motorTorque);
        Host.SetTouches(new Touch(new Vector2(300, 50), TouchPhase.Ended));
        car.wheelrr.rpm = car.wheelrl.rpm = 0;
        Host.Frame();
        Assert.Equal(0, car.wheelrr.motorTorque);

        PlayerPrefs.SetFloat("option_hand", 75);
        // Hand option 75 mirrors the zones, so a touch at x = 1000 now throttles. The loop below
        // shows that the left-side steering touches still yield to the tilt.
        Host.SetTouches(new Touch(new Vector2(1000, 50), TouchPhase.Stationary));
        Host.Run(0.6f);
        Assert.Equal(20, car.wheelrr.motorTorque);
        // The mirrored steering zones give way to the tilt too.
        foreach (var x in new[] { 100, 300 })
        {
            Host.SetTouches(new Touch(new Vector2(x, 50), TouchPhase.Stationary));
            Host.Frame();
            Assert.Equal(-10, car.wheelfr.steerAngle, 3);
        }
    }

    [Fact]
    public void the_opponent_drives_to_its_next_checkpoint_and_brakes_for_corners()
    {
        PlayerPrefs.SetInt("race", 2);
        var scene = Race(0);
        var ai = scene.opponent.GetComponent<class_car_AI>();
        scene.checkpoints[1].transform.position = new Vector3(10, 0, 0);
        Host.Run(1);
        // Race 2 saved raises the opponent's power from 200 to 205, and it has no torque before
        // go.
        Assert.Equal(205, ai.power);
        Assert.Equal(0, ai.wheelrr.motorTorque);
        Host.Run(2);
        scene.opponent.transform.position = Vector3.zero;
        scene.opponent.next = scene.checkpoints[1];
        ai.wheelrr.rpm = 120;
        Host.Frame();
        // With the checkpoint at x = 10 from the origin, the front wheels steer 20 and the rear
        // wheels -10. The test expects no torque at 120 rpm and full torque at 100 rpm.
        Assert.Equal(20, ai.wheelfr.steerAngle, 3);
        Assert.Equal(-10, ai.wheelrr.steerAngle, 3);
        Assert.Equal(0, ai.wheelrr.motorTorque);
        ai.wheelrr.rpm = 100;
        Host.Frame();
        Assert.Equal(20, ai.wheelrr.motorTorque);
        // Facing the checkpoint directly, the opponent keeps torque 20 even at 200 rpm.
        scene.opponent.transform.LookAt(scene.checkpoints[1].transform);
        ai.wheelrr.rpm = 200;
        Host.Run(1.6f);
        Assert.Equal(20, ai.wheelrr.motorTorque);
    }

    [Fact]
    public void in_a_chase_the_opponent_steers_at_the_player_half_the_time()
    {
        PlayerPrefs.SetFloat("event_chase_time", 60);
        var scene = Race(2);
        var ai = scene.opponent.GetComponent<class_car_AI>();
        scene.opponent.next = scene.checkpoints[1];
        Host.Run(3);
        scene.opponent.transform.position = Vector3.zero;
        scene.opponent.transform.rotation = Quaternion.identity;
        scene.checkpoints[1].transform.position = new Vector3(10, 0, 0);
        scene.opponent.next = scene.checkpoints[1];
        // The checkpoint is to the right and the player to the left, so steer angles of both +60
        // and -60 over 600 frames show the opponent alternating between the two targets.
        scene.player.transform.position = new Vector3(-10, 0, 0);
        var angles = Enumerable.Range(0, 600).Select(_ => { Host.Frame(); return Mathf.Round(ai.wheelfr.steerAngle); }).ToList();
        Assert.Equal(60, ai.turning);
        Assert.Contains(60f, angles);
        Assert.Contains(-60f, angles);
    }

    [Fact]
    public void the_other_controller_drives_on_buttons_loses_torque_uphill_and_unsticks_its_ai()
    {
        var scene = Race(0);
        var truck = scene.Car("truck", "Untagged", typeof(m), "body").GetComponent<m>();
        truck.audioEngine = truck.audio;
        Host.Run(1);
        // The truck's collider stays disabled at first and is enabled by the time the brake test
        // ends.
        Assert.False(truck.collider.enabled);
        truck.SendMessage("event_button_accelerator", true);
        truck.SendMessage("event_button_turn_right", true);
        Host.Run(0.5f);
        Assert.Equal(300, truck.wheelrr.motorTorque);
        Assert.Equal(20, truck.wheelfr.steerAngle, 3);
        // Pitching the truck 30 degrees halves the torque from 300 to 150, and the brake button
        // then gives -150.
        truck.transform.localEulerAngles = new Vector3(30, 0, 0);
        Host.Run(0.1f);
        Assert.Equal(150, truck.wheelrr.motorTorque, 1);
        truck.SendMessage("event_button_accelerator", false);
        truck.SendMessage("event_button_brake", true);
        Host.Run(1);
        Assert.Equal(-150, truck.wheelrr.motorTorque, 1);
        Assert.True(truck.collider.enabled);

        var ai = scene.Car("ai", "Untagged", typeof(m), "body").GetComponent<m>();
        ai.audioEngine = ai.audio;
        ai.AI = true;
        var r = ai.GetComponent<racer>();
        r.next = scene.checkpoints[1];
        r.previous = scene.checkpoints[0];
        // The AI car is placed far from its checkpoints. Within about 1.1 seconds it is expected
        // back at its previous checkpoint, cps[0].
        ai.transform.position = new Vector3(0, 0, 100);
        Host.Run(0.5f);
        Assert.Equal(300, ai.wheelrr.motorTorque);
        Assert.True(ai.wheelfr.steerAngle > 0);
        Host.Run(0.6f);
        Assert.Equal(scene.checkpoints[0].transform.position, ai.transform.position);
    }

    [Fact]
    public void checkpoints_link_back_advance_racers_in_order_count_laps_and_grow_the_target_gem()
    {
        var scene = Race(0);
        var cps = scene.checkpoints;
        var p = scene.player;
        var col = p.GetComponent<Collider>();
        Host.Run(3);
        // After the start, each checkpoint is linked back to the one before it.
        Assert.Same(cps[0], cps[1].previous);
        cps[3].SendMessage("OnTriggerStay", col);
        Assert.Same(cps[4], p.next);
        Host.Run(1);
        // Passing 4, 5 and then 0 completes lap 1. The best lap is taken from the current race
        // clock, and next returns to cps[1].
        foreach (var i in new[] { 4, 5, 0 }) cps[i].SendMessage("OnTriggerStay", col);
        Assert.Equal(1, p.lap);
        Assert.Equal(scene.game.time_race, p.best_lap);
        Assert.Same(cps[1], p.next);
        Host.Run(0.5f);
        // The gem on the next checkpoint grows to a scale of at least 7, while the gem on the one
        // just passed shrinks to 0.
        Assert.True(cps[1].transform.FindChild("gem(Clone)").localScale.x >= 7);
        Assert.True(cps[0].transform.FindChild("gem(Clone)").localScale.x <= 0);
        cps[1].SendMessage("OnTriggerStay", col);
        Host.Frame();
        Assert.True(scene.game.transform.FindChild("sound/pling").audio.isPlaying);
    }

    [Fact]
    public void out_of_order_checkpoints_count_nothing_and_only_a_faster_lap_is_best()
    {
        var scene = Race(0);
        var cps = scene.checkpoints;
        var p = scene.player;
        var col = p.GetComponent<Collider>();
        Host.Run(3);
        // Hitting checkpoints out of order leaves lap and pos at 0 and keeps next at cps[1] and
        // previous at cps[0].
        cps[0].SendMessage("OnTriggerStay", col);
        cps[3].SendMessage("OnTriggerStay", col);
        cps[0].SendMessage("OnTriggerStay", col);
        Assert.Equal(0, p.lap);
        Assert.Equal(0, p.pos);
        Assert.Same(cps[1], p.next);
        Assert.Same(cps[0], p.previous);

        // One lap visits checkpoints 1 to 5 and then 0 after waiting the given seconds. The slower
        // second lap keeps the first best time, and the three-second lap replaces it.
        void Lap(float seconds) { Host.Run(seconds); foreach (var c in cps.Skip(1).Append(cps[0])) c.SendMessage("OnTriggerStay", col); }
        Lap(4);
        float first = p.best_lap;
        Lap(5);
        Assert.Equal(first, p.best_lap);
        Lap(3);
        Assert.Equal(3, p.best_lap, 1);
        Assert.Equal(3, p.lap);
    }

    [Fact]
    public void a_stuck_player_respawns_at_its_last_checkpoint_and_blinks_and_the_pause_buttons_move_cars_back()
    {
        var scene = Race(0);
        var cps = scene.checkpoints;
        var p = scene.player;
        p.previous = cps[2];
        p.next = cps[3];
        p.transform.position = new Vector3(100, 0, 0);
        // After 4.5 seconds the stuck player has not moved. By 5.5 seconds it sits on its previous
        // checkpoint, facing the next one.
        Host.Run(4.5f);
        Assert.Equal(new Vector3(100, 0, 0), p.transform.position);
        Host.Run(1);
        Assert.Equal(cps[2].transform.position, p.transform.position);
        Assert.True(Vector3.Angle(p.transform.forward, cps[3].transform.position - cps[2].transform.position) < 1);
        var body = p.transform.FindChild("monster_truck_body").renderer;
        // The body renderer toggles over 20 frames, so both true and false are seen.
        var seen = Enumerable.Range(0, 20).Select(_ => { Host.Frame(); return body.enabled; }).Distinct().Count();
        Assert.Equal(2, seen);

        // Each manual respawn places the car two checkpoints before its next one and makes next
        // the checkpoint in between. For example, the opponent's next is cps[5], so it lands on
        // cps[3] with next cps[4]. The plain reSpawn message uses the player's previous
        // checkpoint.
        scene.game.SendMessage("reSpawnPlayer");
        Assert.Equal(cps[1].transform.position, p.transform.position);
        Assert.Same(cps[2], p.next);
        scene.opponent.next = cps[5];
        scene.game.SendMessage("reSpawnOpponent");
        Assert.Equal(cps[3].transform.position, scene.opponent.transform.position);
        Assert.Same(cps[4], scene.opponent.next);
        p.previous = cps[4];
        scene.game.SendMessage("reSpawn");
        Assert.Equal(cps[4].transform.position, p.transform.position);
    }

    [Fact]
    public void shells_fire_at_a_rival_ahead_and_shells_and_rams_take_health()
    {
        PlayerPrefs.SetFloat("hud", 2);
        var scene = Race(0);
        var gun = Child(scene.player.gameObject, "gun");
        var shell = Child(gun, "shell", typeof(BoxCollider), typeof(Rigidbody), typeof(TrailRenderer));
        shell.AddComponent<bullet>().enable = false;
        gun.AddComponent<shoot>();
        scene.player.transform.position = Vector3.zero;
        scene.player.transform.rotation = Quaternion.identity;
        // At 150 units ahead the rival is out of range and only the shell template is under the
        // gun. At (10, 0, 50) clones fire forward with positive z velocity and are gone after 1.2
        // seconds.
        scene.opponent.transform.position = new Vector3(0, 0, 150);
        Host.Run(0.5f);
        Assert.Equal(1, gun.transform.Cast<Transform>().Count());
        scene.opponent.transform.position = new Vector3(10, 0, 50);
        Host.Run(0.5f);
        var shells = gun.transform.Cast<Transform>().Where(t => t.name == "shell(Clone)").ToList();
        Assert.NotEmpty(shells);
        Assert.True(shells[0].rigidbody.velocity.z > 0);
        Assert.True(scene.player.audio.isPlaying);
        Host.Run(1.2f);
        Assert.False(shells[0]);

        var fast = new Vector3(0, 0, 20);
        // A fast shell takes the opponent from 100 to 95. The fast and slow hits together take the
        // player to 93, and a ram at 15 takes the opponent down a further 10 to 85.
        shell.SendMessage("OnCollisionEnter", new Collision(scene.opponent.GetComponent<Collider>(), fast));
        shell.SendMessage("OnCollisionEnter", new Collision(scene.player.GetComponent<Collider>(), fast));
        shell.SendMessage("OnCollisionEnter", new Collision(scene.player.GetComponent<Collider>(), new Vector3(0, 0, 5)));
        Assert.Equal(95, scene.opponent.health);
        Assert.Equal(93, scene.player.health);
        scene.player.SendMessage("OnCollisionEnter", new Collision(scene.opponent.GetComponent<Collider>(), new Vector3(15, 0, 0)));
        Assert.Equal(85, scene.opponent.health);
        Assert.True(scene.opponent.transform.FindChild("sound_crash").audio.isPlaying);
    }
}
