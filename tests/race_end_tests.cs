/*
 * Plays whole events with scene.Run and checks the finish GUI name, the sound chosen, the
 * PlayerPrefs written at the end and the level loaded after the end delay. Host.Reset between the
 * two halves of a test starts the second race from a clean state.
 */
using UnityEngine;
using Xunit;

// The race clock and the end of a race, a smash and a chase, through game as the scene
// joins it, with the example's race and its physics.
public class race_end_tests : scene
{
    /// <summary>
    /// True when the named child under the game's sound node is playing.
    /// </summary>
    static bool Playing(race scene, string sound) => scene.game.transform.FindChild("sound/" + sound).audio.isPlaying;

    [Fact]
    public void a_race_ends_at_three_laps_won_or_lost()
    {
        Host.SetAxis("Vertical", 1);
        var scene = Race(0);
        // With the throttle held, the player finishes three laps with the race clock between 24
        // and 26 seconds. The result level follows about 3.5 seconds later, and gameover 0 records
        // the win.
        scene.Run(28);
        Assert.Equal(3, scene.player.lap);
        Assert.InRange(scene.game.time_race, 24, 26);
        Assert.Equal("finish", scene.gui.name);
        Assert.True(Playing(scene, "youwin"));
        scene.Run(3.5f);
        Assert.Equal("result", Host.level);
        Assert.Equal(0, PlayerPrefs.GetInt("gameover"));

        Host.Reset();
        scene = Race(0);
        // In the second race the opponent reaches three laps first. That sets gameover to 1 and
        // still loads the result level.
        scene.Run(60);
        Assert.Equal(3, scene.opponent.lap);
        Assert.True(scene.player.lap < 3);
        Assert.Equal(1, PlayerPrefs.GetInt("gameover"));
        Assert.Equal("result", Host.level);
    }

    [Fact]
    public void a_smash_is_won_when_all_is_smashed_and_a_chase_lost_on_time()
    {
        // The saved 1000 points plus point_smash 300 are expected to give 1300 points and 300
        // cash, with map2_event_smash set to 2 once the only prop is smashed.
        PlayerPrefs.SetFloat("points", 1000);
        PlayerPrefs.SetFloat("point_smash", 300);
        PlayerPrefs.SetFloat("event_smash_time", 60);
        var scene = Race(1, "map2");
        Display();
        var prop = Prop(Vector3.zero);
        scene.Run(4);
        // While a prop is still standing, no level has been loaded.
        Assert.Null(Host.level);
        prop.SendMessage("OnTriggerEnter", scene.player.GetComponent<Collider>());
        scene.Run(0.1f);
        Assert.Equal("finish", scene.gui.name);
        Assert.Equal(300f, PlayerPrefs.GetFloat("cash"));
        Assert.Equal(1300f, PlayerPrefs.GetFloat("points"));
        Assert.Equal(2f, PlayerPrefs.GetFloat("map2_event_smash"));
        scene.Run(3.5f);
        Assert.Equal("ads", Host.level);

        Host.Reset();
        // A five-second chase limit stops the clock between 5 and 5.1 seconds. The test expects
        // tryagain, map1_event_chase left at 0 and gameover still 0, then the ads level.
        PlayerPrefs.SetFloat("event_chase_time", 5);
        scene = Race(2);
        scene.Run(8);
        Assert.Equal("finish", scene.gui.name);
        Assert.True(Playing(scene, "tryagain"));
        Assert.InRange(scene.game.time_race, 5, 5.1f);
        Assert.Equal(0, PlayerPrefs.GetFloat("map1_event_chase"));
        Assert.Equal(0, PlayerPrefs.GetInt("gameover"));
        scene.Run(3);
        Assert.Equal("ads", Host.level);
    }
}
