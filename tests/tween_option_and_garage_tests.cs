/*
 * Each test builds its objects and steps one Host.Frame. It then drives input through Click,
 * SendMessage or saved PlayerPrefs and waits with Host.Run before reading scales, AudioListener
 * and RenderSettings values, GUI text and the loaded level.
 */
using UnityEngine;
using Xunit;

// Tweens shown and hidden by a button click, the saved options applied as a race starts, and a
// garage purchase run end to end through Start coroutines, WaitForSeconds and SendMessage.
public class tween_option_and_garage_tests : scene
{
    [Fact]
    public void a_button_click_shows_and_hides_tweens_and_stops_its_own()
    {
        MainCamera();
        var button = new GameObject("button", typeof(class_button), typeof(class_tween));
        button.transform.localScale = new Vector3(2, 1, 1);
        var shown = new GameObject("shown", typeof(class_tween));
        var hidden = new GameObject("hidden", typeof(class_tween));
        var click = button.GetComponent<class_button>();
        click.objectTweenEnable = new[] { shown.GetComponent<class_tween>() };
        click.objectTweenDisable = new[] { hidden.GetComponent<class_tween>() };
        Host.Frame();
        // The shown tween starts at zero scale and must reach one after the click, while the
        // hidden one must reach zero.
        shown.transform.localScale = Vector3.zero;
        button.GetComponent<class_tween>().Hide();
        Host.Run(0.1f);
        Click(568, 320);
        var buttonScale = button.transform.localScale;
        // The button's full x scale is 2, so a value between 0.1 and 1.9 catches it mid-tween. It
        // must then stay frozen at that scale, because the click stops the button's own tween.
        Assert.InRange(buttonScale.x, 0.1f, 1.9f);
        Host.Run(0.5f);
        Assert.Equal(Vector3.one, shown.transform.localScale);
        Assert.Equal(Vector3.zero, hidden.transform.localScale);
        Assert.Equal(buttonScale, button.transform.localScale);
    }

    [Fact]
    public void game_start_applies_the_saved_options_and_leaves_unset_ones()
    {
        PlayerPrefs.SetFloat("volume", 51);
        var scene = Race(0);
        Host.Frame();
        // A saved volume of 51 is expected to give 0.5, and an unset ambient leaves the default
        // grey of 0.2.
        Assert.Equal(0.5f, AudioListener.volume, 3);
        Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1), RenderSettings.ambientLight);

        Host.Reset();
        PlayerPrefs.SetFloat("ambient", 25);
        Race(0);
        Host.Frame();
        // When volume is unset it stays at 1, while an ambient of 25 gives a green channel of 0.5.
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(0.5f, RenderSettings.ambientLight.g, 3);
    }

    [Fact]
    public void garage_buys_a_part_then_checks_out()
    {
        PlayerPrefs.SetFloat("points", 1500);
        PlayerPrefs.SetFloat("hud", 1);
        PlayerPrefs.SetFloat("style", 10);
        var shop = Garage();
        var go = shop.gameObject;
        var money = shop.textMoney;
        var checkout = shop.proceed.transform.FindChild("checkout").gameObject;
        var reset = shop.proceed.transform.FindChild("reset").gameObject;
        Host.Run(0.2f);
        Assert.Equal("$1500", money.guiText.text);
        // With 1500 points and style 10, the unlock object is shown.
        Assert.True(shop.unlock.activeSelf);

        PlayerPrefs.SetFloat("turbo", 2);
        // Buying with turbo 2 set takes $1000 off the display, shows checkout instead of reset and
        // stores tempTurbo 2. Checkout then saves 500 points and loads the menu.
        go.SendMessage("buy");
        Assert.Equal("$500", money.guiText.text);
        Assert.True(checkout.activeSelf && !reset.activeSelf);
        Assert.Equal(2f, PlayerPrefs.GetFloat("tempTurbo"));
        go.SendMessage("checkout");
        Assert.Equal(500f, PlayerPrefs.GetFloat("points"));
        Assert.Equal("menu", Host.level);
    }
}
