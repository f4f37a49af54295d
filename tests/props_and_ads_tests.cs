/*
 * Checks smashable props, the explosion, the guiding arrow and the ad banner using the shared
 * scene helpers and the Host clock. Each test builds its objects and steps one Host.Frame before
 * sending any message. It then fires Unity messages such as OnTriggerEnter and OnBannerLoaded
 * through SendMessage. Host.Run lets the timed effects finish before the test checks PlayerPrefs,
 * collider flags, audio and GUI text.
 */
using UnityEngine;
using Xunit;

// Smash props and the ad banner.
public class props_and_ads_tests : scene
{
    [Fact]
    public void a_prop_smashed_by_the_player_pays_the_display_and_not_by_the_opponent()
    {
        // Money starts at 10, so the expected 15 after one player smash means a payout of 5, and
        // the opponent's smash must leave it at 10.
        PlayerPrefs.SetFloat("money", 10);
        var scene = Race(1);
        var display = Display();
        var mine = Prop(new Vector3(50, 0, 0));
        var theirs = Prop(new Vector3(-50, 0, 0));
        Host.Frame();
        // The opponent hits the prop on the negative x side. The prop must still lose its trigger,
        // which is how the arrow test also reads a prop as smashed, but no money moves.
        theirs.SendMessage("OnTriggerEnter", scene.opponent.GetComponent<Collider>());
        Host.Run(0.5f);
        Assert.Equal(10f, PlayerPrefs.GetFloat("money"));
        Assert.False(theirs.collider.isTrigger);

        mine.SendMessage("OnTriggerEnter", scene.player.GetComponent<Collider>());
        Assert.Equal(15f, PlayerPrefs.GetFloat("money"));
        // The Front part under the prop's parent takes gravity, so the pieces fall once the player
        // hits the prop.
        Assert.True(mine.transform.parent.FindChild("Front").rigidbody.useGravity);
        Assert.True(scene.player.transform.FindChild("sound_crash").audio.isPlaying);
        Assert.True(scene.game.transform.FindChild("sound/waytogo").audio.isPlaying);
        Host.Run(0.5f);
        // The label is read half a second later, so the cash text is expected to update on a later
        // frame rather than at the moment of the smash.
        Assert.Equal("$15", display.transform.parent.FindChild("text_cash").guiText.text);
    }

    [Fact]
    public void an_explosion_pushes_bodies_in_reach_but_the_player_then_goes()
    {
        var bomb = new GameObject("bomb", typeof(SphereCollider));
        Sound(bomb, null);
        bomb.AddComponent<explode>();
        var crate = new GameObject("crate", typeof(BoxCollider), typeof(Rigidbody));
        crate.transform.position = new Vector3(2, 0, 0);
        crate.rigidbody.isKinematic = true;
        var far = new GameObject("far", typeof(BoxCollider), typeof(Rigidbody));
        far.transform.position = new Vector3(20, 0, 0);
        var player = new GameObject("player", typeof(BoxCollider), typeof(Rigidbody)) { tag = "Player" };
        Host.Frame();
        // A body that is not tagged Player entering the trigger must not set the bomb off, so the
        // crate stays kinematic.
        bomb.SendMessage("OnTriggerEnter", crate.collider);
        Assert.True(crate.rigidbody.isKinematic);

        bomb.SendMessage("OnTriggerEnter", player.collider);
        Assert.False(crate.rigidbody.isKinematic);
        // The crate is at x = 2 from the bomb at the origin, so a push away from the blast gives
        // positive x velocity. The body at x = 20 is expected out of reach and keeps zero
        // velocity, as does the player.
        Assert.True(crate.rigidbody.velocity.x > 0);
        Assert.Equal(Vector3.zero, player.rigidbody.velocity);
        Assert.Equal(Vector3.zero, far.rigidbody.velocity);
        Assert.True(bomb.audio.isPlaying);
        Host.Run(2.1f);
        // A destroyed Unity object converts to false, so this checks that the bomb removes itself
        // within about 2.1 seconds.
        Assert.False(bomb);
    }

    [Fact]
    public void the_arrow_points_at_the_nearest_prop_left_and_goes_when_none_is()
    {
        PlayerPrefs.SetFloat("event", 1);
        new GameObject("player") { tag = "Player" };
        // The near prop is 20 units away along z and the far one 60 along x. The arrow's red
        // channel is expected to be distance / 100, so 0.2 for the near prop and 0.6 for the far
        // one.
        var near = Prop(new Vector3(0, 0, 20));
        var far = Prop(new Vector3(60, 0, 0));
        var arrow = new GameObject("arrow", typeof(Renderer));
        arrow.AddComponent<arrow>();
        Host.Run(3);
        Assert.True(Vector3.Angle(arrow.transform.forward, Vector3.forward) < 2);
        Assert.Equal(new Color(0.2f, 0.8f, 0, 0.5f).r, arrow.renderer.material.color.r, 2);

        // Clearing isTrigger marks the near prop as smashed, so the arrow moves on to the far prop
        // along +x.
        near.collider.isTrigger = false;
        Host.Run(3);
        Assert.True(Vector3.Angle(arrow.transform.forward, Vector3.right) < 2);
        Assert.Equal(0.6f, arrow.renderer.material.color.r, 2);
        far.collider.isTrigger = false;
        Host.Frame();
        // With no trigger prop left, the arrow destroys its own GameObject within one frame.
        Assert.False(arrow);
    }

    [Fact]
    public void in_a_race_the_arrow_points_at_the_next_checkpoint_and_in_a_chase_at_the_opponent()
    {
        foreach (var eventId in new[] { 0, 2 })
        {
            // Host.Reset clears the previous pass so that the race (event 0) and the chase (event
            // 2) each start fresh.
            Host.Reset();
            var scene = Race(eventId);
            var pointer = new GameObject("arrow", typeof(Renderer)).AddComponent<arrow>();
            pointer.target = scene.player;
            scene.player.next = scene.checkpoints[2];
            // The pointer stays at the origin, so the goal's position vector is also the direction
            // it must face, and its length gives the expected red value.
            var goal = eventId == 0 ? scene.checkpoints[2].transform.position : scene.opponent.transform.position;
            Host.Run(3);
            Assert.True(Vector3.Angle(pointer.transform.forward, goal) < 2);
            Assert.Equal(goal.magnitude / 100, pointer.renderer.material.color.r, 2);
        }
    }

    [Fact]
    public void a_loaded_banner_moves_the_element_up_during_a_race()
    {
        // The static flags are cleared so that a banner made in an earlier test does not count as
        // already created.
        iad.created = iad.created_iad = false;
        var ads = new GameObject("iad", typeof(iad));
        var scene = Race(0);
        var element = new GameObject("element", typeof(GUITexture));
        element.guiTexture.texture = new Texture(256, 128);
        element.AddComponent<class_texture>();
        element.AddComponent<option_manager>().iad = true;
        Host.Run(1.5f);
        // Before any banner loads, the element keeps a zero offset.
        Assert.Equal(0, element.GetComponent<class_texture>().offsetIphone.y);

        // Once the banner loads, a second iad object must be removed while the first survives,
        // iad_loaded is saved as 1, and both the iPhone and iPad offsets move to -8.
        ads.SendMessage("OnBannerLoaded");
        var copy = new GameObject("iad", typeof(iad));
        Host.Run(1.5f);
        Assert.Equal(1f, PlayerPrefs.GetFloat("iad_loaded"));
        Assert.Equal(-8, element.GetComponent<class_texture>().offsetIphone.y);
        Assert.Equal(-8, element.GetComponent<class_texture>().offsetIpad.y);
        Assert.True(ads);
        Assert.False(copy);

        // The level load ends the scene but the one copy kept with DontDestroyOnLoad.
        scene.game.SendMessage("finish");
        Host.Run(3.1f);
        Assert.Equal("result", Host.level);
        Assert.False(scene.game || element);
        Assert.True(ads);
        // Deleting the key and waiting 0.2 seconds shows that the surviving banner keeps writing
        // iad_loaded after the level change.
        PlayerPrefs.DeleteKey("iad_loaded");
        Host.Run(0.2f);
        Assert.Equal(1f, PlayerPrefs.GetFloat("iad_loaded"));
    }
}
