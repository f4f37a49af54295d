using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tournament, the event screen, the garage, the money counter, the car's look
// and parts, the menu and the options.
public class menu_tests : scene
{
    /// <summary>
    /// The board's TextMesh children: eight first-round places, four quarter-final winners, two
    /// semi-final winners and the winner.
    /// </summary>
    static readonly string[] slots = { "1", "2", "3", "4", "5", "6", "7", "8", "quarter1", "quarter2", "quarter3", "quarter4", "semi1", "semi2", "winner" };

    /// <summary>
    /// Each call builds a fresh board and runs one frame, so successive calls play successive
    /// rounds from the saved keys.
    /// </summary>
    static result Result()
    {
        var go = new GameObject("result");
        Sound(go, null, 60);
        foreach (var slot in slots) Child(go, slot, typeof(TextMesh));
        var board = go.AddComponent<result>();
        board.info = new GameObject("info", typeof(Text)).GetComponent<Text>();
        Host.Frame();
        return board;
    }

    static string Slot(result board, string slot) => board.transform.FindChild(slot).GetComponent<TextMesh>().text;

    [Fact]
    public void the_player_wins_the_tournament_round_by_round_and_is_paid()
    {
        // point_race 500 is the prize: after the final it is added to cash (0 + 500) and to points
        // (100 + 500 = 600).
        PlayerPrefs.SetFloat("point_race", 500);
        PlayerPrefs.SetFloat("points", 100);
        PlayerPrefs.SetString("map", "map3");
        var board = Result();
        Assert.Equal("quarter final", board.info.text);
        // The player holds place 1, and place 8 shows the opponent name saved under player_8,
        // which must not be empty.
        Assert.Equal("player", Slot(board, "1"));
        Assert.Equal(PlayerPrefs.GetString("player_8"), Slot(board, "8"));
        Assert.NotEqual("", Slot(board, "8"));
        board.SendMessage("OnResult");
        Assert.Equal("Loading", Host.level);
        Host.Frame();
        board = Result();
        Assert.Equal("semi final", board.info.text);
        Assert.Equal("player", Slot(board, "quarter1"));
        board = Result();
        Assert.Equal("final", board.info.text);
        Assert.Equal("player", Slot(board, "semi1"));
        board = Result();
        Assert.Equal("winner +500pts", board.info.text);
        Assert.Equal("player", Slot(board, "winner"));
        Assert.Equal(500f, PlayerPrefs.GetFloat("cash"));
        Assert.Equal(600f, PlayerPrefs.GetFloat("points"));
        // map3_event_race at 2 marks the race event of the saved map as done, the same value the
        // event screen counts as complete.
        Assert.Equal(2f, PlayerPrefs.GetFloat("map3_event_race"));
        board.SendMessage("OnResult");
        // After the winner screen the board moves on to ads and sets the round counter race back
        // to 0.
        Assert.Equal("ads", Host.level);
        Assert.Equal(0, PlayerPrefs.GetInt("race"));
    }

    [Fact]
    public void after_gameover_the_rounds_play_out_without_the_player()
    {
        var board = Result();
        // gameover is set between two boards, so the second plays out the remaining rounds at once
        // without the player. race reaches 4, place 2 takes quarter1, and nothing is paid or
        // marked done.
        PlayerPrefs.SetInt("gameover", 1);
        board = Result();
        Assert.Equal(4, PlayerPrefs.GetInt("race"));
        Assert.Equal("end of race", board.info.text);
        Assert.Equal(2, PlayerPrefs.GetInt("quarter1"));
        Assert.NotEqual(1, PlayerPrefs.GetInt("semi1"));
        Assert.NotEqual("player", Slot(board, "winner"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("map1_event_race"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("cash"));
    }

    [Fact]
    public void the_event_screen_shows_completion_labels_and_bars_and_resets_the_current_points()
    {
        PlayerPrefs.SetFloat("iad", 1);
        PlayerPrefs.SetFloat("event", 1);
        PlayerPrefs.SetString("map", "map4");
        PlayerPrefs.SetFloat("point_smash", 300);
        PlayerPrefs.SetFloat("point_race", 500);
        PlayerPrefs.SetFloat("points", 1234);
        // Three of the fifteen events are done: 3 / 15 = 20%.
        foreach (var key in new[] { "map1_event_race", "map1_event_smash", "map2_event_chase" }) PlayerPrefs.SetFloat(key, 2);
        var screen = new GameObject("events");
        Sound(screen, null, 60);
        screen.AddComponent<event_manager>();
        @event Label(System.Action<@event> set)
        {
            var label = new GameObject("label", typeof(TextMesh)).AddComponent<@event>();
            set(label);
            return label;
        }
        // Each label shows one value from the saved keys; the opponent label does not survive the
        // first frame with these keys.
        var rival = Label(l => l.opponent = true);
        var race = Label(l => l.point_race = true);
        var done = Label(l => l.completion = true);
        var total = Label(l => l.point_total = true);
        var bar = new GameObject("bar");
        // A 4-wide bar filled to 20% becomes 0.8 wide. Its centre moves to −1.6, so its left end
        // stays at −2 (−1.6 − 0.4).
        bar.transform.localScale = new Vector3(4, 1, 1);
        bar.AddComponent<progress>().max = 100;
        var bar2 = new GameObject("bar2");
        bar2.transform.localScale = new Vector3(4, 1, 1);
        // class_progress reads its fill from the complete key, 20, which the event screen writes
        // in the same frame.
        var tagged = bar2.AddComponent<class_progress>();
        tagged.tagId = "complete";
        tagged.max = 100;
        Host.Frame();
        Assert.Equal(20f, PlayerPrefs.GetFloat("complete"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("point_smash"));
        Assert.Equal(500f, PlayerPrefs.GetFloat("point_race"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("iad"));
        Assert.Equal(2f, PlayerPrefs.GetFloat("oTurret"));
        Assert.False(rival);
        Assert.Equal("+500", race.GetComponent<TextMesh>().text);
        Assert.Equal("20% completed", done.GetComponent<TextMesh>().text);
        Assert.Equal("$1234", total.GetComponent<TextMesh>().text);
        Assert.Equal(0.8f, bar.transform.localScale.x, 3);
        Assert.Equal(-1.6f, bar.transform.position.x, 3);
        Assert.Equal(0.8f, bar2.transform.localScale.x, 3);
        // The total label refreshes on its own, so 1.1 s later it shows the new 99 points; no
        // level is loaded along the way.
        PlayerPrefs.SetFloat("points", 99);
        Host.Run(1.1f);
        Assert.Equal("$99", total.GetComponent<TextMesh>().text);
        Assert.Null(Host.level);
    }

    [Fact]
    public void with_all_fifteen_events_done_the_keys_are_cleared_and_gameover_loads()
    {
        // 5 maps × 3 events gives the 15 keys map1_event_race to map5_event_chase.
        var keys = Enumerable.Range(1, 5).SelectMany(i => new[] { "race", "smash", "chase" }.Select(e => $"map{i}_event_{e}")).ToList();
        foreach (var key in keys) PlayerPrefs.SetFloat(key, 2);
        var screen = new GameObject("events");
        Sound(screen, null, 60);
        screen.AddComponent<event_manager>();
        Host.Frame();
        Assert.Equal(100f, PlayerPrefs.GetFloat("complete"));
        Assert.All(keys, key => Assert.Equal(0f, PlayerPrefs.GetFloat(key)));
        Assert.Equal("gameover", Host.level);
    }

    [Fact]
    public void a_negative_garage_balance_hides_checkout_shows_reset_and_keeps_the_temp_parts()
    {
        PlayerPrefs.SetFloat("points", 500);
        PlayerPrefs.SetFloat("hud", 1);
        // The shop's proceed object holds the checkout and reset children, which the balance
        // switches between.
        var shop = Garage();
        var go = shop.gameObject;
        var checkout = shop.proceed.transform.FindChild("checkout").gameObject;
        var reset = shop.proceed.transform.FindChild("reset").gameObject;
        Host.Frame();
        Assert.False(shop.unlock.activeSelf);
        PlayerPrefs.SetFloat("turbo", 3);
        // Buying turbo 3 with 500 points leaves −9500, so that part costs 10000. The negative
        // balance turns the money red, swaps checkout for reset, and leaves the temp keys alone:
        // tempTurbo stays 0 and tempHud keeps the hud value 1.
        go.SendMessage("buy");
        Assert.Equal("$-9500", shop.textMoney.guiText.text);
        Assert.Equal(new Color(1, 0, 0, 1), shop.textMoney.guiText.color);
        Assert.True(!checkout.activeSelf && reset.activeSelf);
        Assert.Equal(0f, PlayerPrefs.GetFloat("tempTurbo"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("tempHud"));

        // Reset drops the unpaid turbo and shows $500 again in the normal colour, whose green is
        // 164/255. It also swaps the buttons back.
        go.SendMessage("Reset");
        Assert.Equal(0f, PlayerPrefs.GetFloat("turbo"));
        Assert.Equal("$500", shop.textMoney.guiText.text);
        Assert.Equal(164 / 255f, shop.textMoney.guiText.color.g, 3);
        Assert.True(checkout.activeSelf && !reset.activeSelf);
    }

    [Fact]
    public void the_money_counter_slides_in_then_counts_up_the_prize()
    {
        var display = Display();
        display.transform.position = new Vector3(1, 0, 0);
        var text = display.transform.parent.FindChild("text_cash").guiText;
        Host.Frame();
        // The prize is saved at once. The text holds $0 through the first second and shows $3 by
        // 2.5 s, by which time the counter has slid from x 1 to 0. A second later it has risen to
        // y 2.
        display.SendMessage("GiveMoney", 3f);
        Assert.Equal(3f, PlayerPrefs.GetFloat("money"));
        Host.Run(1);
        Assert.Equal("$0", text.text);
        Host.Run(1.5f);
        Assert.Equal("$3", text.text);
        Assert.InRange(display.transform.position.x, -0.01f, 0.01f);
        Host.Run(1);
        Assert.InRange(display.transform.position.y, 2f, 2.01f);
    }

    [Fact]
    public void the_car_shows_its_style_and_parts_and_fits_the_bought_ones()
    {
        // style 3 picks the fourth of ten textures. parts 2 shows the part with partId 2 and hides
        // the others. wheel 2 installs the second wheel as a clone under the truck.
        PlayerPrefs.SetFloat("style", 3);
        PlayerPrefs.SetFloat("parts", 2);
        PlayerPrefs.SetFloat("wheel", 2);
        var garage = new GameObject("garage");
        var dino = Child(garage, "Dino_Truck");
        var truck = Child(garage, "truck", typeof(Renderer));
        var look = truck.AddComponent<selectCar>();
        look.style = Enumerable.Range(0, 10).Select(i => new Texture { name = "style" + i }).ToArray();
        var hud = Child(garage, "hud", typeof(Renderer));
        hud.AddComponent<Selection>().partId = 2;
        var turret = Child(garage, "turret", typeof(Renderer));
        turret.AddComponent<Selection>().partId = 3;
        var parts = truck.AddComponent<class_upgrade>();
        parts.resource = new[] { "wheel", "wheel" };
        parts.resourceId = new[] { 1f, 2f };
        PlayerPrefs.SetFloat("turbo", 2);
        var engine = Child(garage, "engine").AddComponent<class_upgrade>();
        engine.resource = new[] { "turbo", "turbo" };
        engine.resourceId = new[] { 1f, 2f };
        engine.resourceName = new[] { "upgrades/turbo1", "upgrades/turbo2" };
        Host.Frame();
        Assert.Same(look.style[3], truck.renderer.material.mainTexture);
        Assert.False(dino.activeSelf);
        Assert.True(hud.renderer.enabled && !turret.renderer.enabled);
        Assert.NotNull(truck.transform.FindChild("wheel2(Clone)"));
        Assert.Null(truck.transform.FindChild("wheel1(Clone)"));
        // Calling install again with turbo unchanged still leaves one child, so an installed part
        // is replaced rather than stacked.
        engine.install();
        Assert.Single(engine.transform.Cast<Transform>());

        // style 10 is past the ten textures, so the truck is scaled to zero and the Dino_Truck
        // object is shown instead.
        PlayerPrefs.SetFloat("style", 10);
        PlayerPrefs.SetFloat("wheel", 1);
        PlayerPrefs.SetFloat("turbo", 1);
        // install swaps both parts for their level 1 versions and removes the level 2 clones.
        truck.SendMessage("install");
        engine.SendMessage("install");
        Host.Run(0.2f);
        Assert.Equal(Vector3.zero, truck.transform.localScale);
        Assert.True(dino.activeSelf);
        Assert.NotNull(truck.transform.FindChild("wheel1(Clone)"));
        Assert.Null(truck.transform.FindChild("wheel2(Clone)"));
        Assert.Equal("turbo1(Clone)", engine.transform.Cast<Transform>().Single().name);
    }

    [Fact]
    public void the_menu_sets_the_first_style_applies_temp_parts_and_fades_the_music_in()
    {
        // With no first_time key the menu sets style 9, marks first_time, copies tempHud 2 into
        // hud, sets event to −1 and clears iad.
        PlayerPrefs.SetFloat("tempHud", 2);
        PlayerPrefs.SetFloat("iad", 1);
        var go = new GameObject("menu");
        Sound(go, null, 60);
        go.AddComponent<menu>();
        Host.Frame();
        Assert.Equal(9f, PlayerPrefs.GetFloat("style"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("first_time"));
        Assert.Equal(2f, PlayerPrefs.GetFloat("hud"));
        Assert.Equal(-1f, PlayerPrefs.GetFloat("event"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("iad"));
        // The music starts near 0.1 and reaches full volume within 1.2 s.
        Assert.InRange(go.audio.volume, 0.05f, 0.15f);
        Host.Run(1.2f);
        Assert.InRange(go.audio.volume, 1f, 1.01f);

        // first_time is now set, so a second menu keeps the saved style 4.
        PlayerPrefs.SetFloat("style", 4);
        new GameObject("menu", typeof(AudioSource)).AddComponent<menu>();
        Host.Frame();
        Assert.Equal(4f, PlayerPrefs.GetFloat("style"));
    }

    [Fact]
    public void options_get_defaults_and_apply_volume_light_and_tilt()
    {
        // option_tilt is already 2, so it keeps its value while the missing keys get defaults.
        // With tilt at 2 the tilt element's GUITexture is hidden.
        PlayerPrefs.SetFloat("option_tilt", 2);
        new GameObject("option").AddComponent<option>();
        var element = new GameObject("steer", typeof(GUITexture));
        element.AddComponent<option_manager>().deviceTilt = true;
        Host.Frame();
        Assert.Equal(50f, PlayerPrefs.GetFloat("volume"));
        Assert.Equal(25f, PlayerPrefs.GetFloat("option_hand"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("option_sfx"));
        Assert.Equal(2f, PlayerPrefs.GetFloat("option_tilt"));
        Assert.Equal(0.49f, AudioListener.volume, 3);
        Assert.Equal(new Color(1, 1, 1, 1), RenderSettings.ambientLight);
        Assert.False(element.guiTexture.enabled);
        // ambient is read again while time runs: 0.3 s after it is set to 25, the ambient light's
        // blue is 0.5.
        PlayerPrefs.SetFloat("ambient", 25);
        Host.Run(0.3f);
        Assert.Equal(0.5f, RenderSettings.ambientLight.b, 3);
    }

    [Fact]
    public void a_slider_drags_within_its_bar_saves_its_percent_and_sets_the_time_scale()
    {
        MainCamera();
        PlayerPrefs.SetFloat("volume", 25);
        var bar = new GameObject("bar");
        // The bar is 4 wide around 0, so 0 to 100 percent spans x −2 to 2. Volume 25 puts the
        // thumb at −1, and the time scale is percent / 50: 0.5 here and 1.5 at 75.
        bar.transform.localScale = new Vector3(4, 0.5f, 1);
        var thumb = new GameObject("thumb").AddComponent<class_slider>();
        thumb.horizontalSlider = thumb.timeScale = true;
        thumb.bar = bar;
        thumb.saveTag = "volume";
        Host.Frame();
        Assert.Equal(-1, thumb.transform.position.x, 3);
        Assert.Equal(0.5f, Time.timeScale, 3);
        // Pixel 504 is world −1, on the thumb, and 632 is +1 ((632 − 568) / 64), so the press and
        // drag carry the thumb to 1.
        Host.Mouse(504, 320, true);
        Host.Frame();
        Host.Mouse(632, 320, true);
        Host.Run(0.2f);
        Assert.Equal(1, thumb.transform.position.x, 3);
        Assert.Equal(75f, PlayerPrefs.GetFloat("volume"));
        Assert.Equal(1.5f, Time.timeScale, 3);
        // Pixel 1000 is world 6.75, far past the bar's end at 2, and the thumb stays at 1. Moves
        // with the button up do not move it either.
        Host.Mouse(1000, 320, true);
        Host.Frame();
        Assert.Equal(1, thumb.transform.position.x, 3);
        Host.Mouse(700, 320, false);
        Host.Frame();
        Host.Mouse(100, 320, false);
        Host.Frame();
        Assert.Equal(1, thumb.transform.position.x, 3);
        // Near the low end time almost stops, so the release comes before the next save tick.
        Host.Mouse(632, 320, true);
        Host.Frame();
        // Pixel 446 is world −1.906, just 0.094 from the bar's left end, about 2.3% of its 4
        // units, which is saved as 2.
        Host.Mouse(446, 320, true);
        Host.Run(0.5f);
        Host.Mouse(446, 320, false);
        Host.Frame();
        Assert.Equal(2f, PlayerPrefs.GetFloat("volume"));
    }

    [Fact]
    public void a_checkbox_writes_its_default_once_then_toggles_between_two_and_one()
    {
        MainCamera();
        PlayerPrefs.SetString("map", "map1");
        PlayerPrefs.SetFloat("option_sfx", 1);
        var on = new Texture { name = "on" };
        var off = new Texture { name = "off" };
        class_checkbox Box(string id, bool state, float x)
        {
            var box = new GameObject(id, typeof(Renderer)).AddComponent<class_checkbox>();
            box.transform.position = new Vector3(x, 0, 0);
            box.id = id;
            box.defaultState = state;
            box.textureOn = on;
            box.textureOff = off;
            return box;
        }
        // An empty id takes its key from the saved map value plus idSavedAppend: map1 + _music.
        var fresh = Box("", true, 0);
        fresh.idSaved = "map";
        fresh.idSavedAppend = "_music";
        var saved = Box("option_sfx", true, 3);
        var unset = Box("option_tilt", false, -3);
        // Defaults are written only where the key is unset, 2 for on and 1 for off. option_sfx
        // keeps its saved 1 and shows the off texture.
        Host.Frame();
        Assert.Equal(2f, PlayerPrefs.GetFloat("map1_music"));
        Assert.Same(on, fresh.renderer.material.mainTexture);
        Assert.Equal(1f, PlayerPrefs.GetFloat("option_sfx"));
        Assert.Same(off, saved.renderer.material.mainTexture);
        Assert.Equal(1f, PlayerPrefs.GetFloat("option_tilt"));
        // Pixel (568, 320) is the world origin, where only the fresh box stands. Each click
        // toggles map1_music between 1 and 2 and leaves option_sfx as it was.
        Click(568, 320);
        Assert.Equal(1f, PlayerPrefs.GetFloat("map1_music"));
        Assert.Same(off, fresh.renderer.material.mainTexture);
        Click(568, 320);
        Assert.Equal(2f, PlayerPrefs.GetFloat("map1_music"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("option_sfx"));
    }
}
