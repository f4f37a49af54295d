using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Buttons, GUI images, texts, screen and camera, and the scene's small animations.
// On the 1136x640 screen the MainCamera maps a world unit to 64 pixels around (568, 320).
public class gui_tests : scene
{
    /// <summary>
    /// Each button is named "tournament" plus its x, so the one at 0 is tournament0. It carries an
    /// Animator so that a refused purchase has somewhere to fire its trigger.
    /// </summary>
    static class_button Button(float x, float y)
    {
        var button = new GameObject("tournament" + x, typeof(Animator)).AddComponent<class_button>();
        button.transform.position = new Vector3(x, y, 0);
        button.fortumo = button.gameObject;
        return button;
    }

    [Fact]
    public void buttons_sit_on_screen_edges_set_tags_pay_and_load_after_their_sound()
    {
        MainCamera();
        // Points start at 950: enough for pay's price of 300 but not for dear's 1000.
        PlayerPrefs.SetFloat("points", 950);
        var edge = Button(0, 0);
        // At 64 pixels a unit the screen spans ±8.875 by ±5 world units. The expected edge
        // position is the left edge −8.875 plus half the doubled width (1) plus the 0.5 offset,
        // giving −7.375. The y is the top edge 5 less half the height (0.5), giving 4.5.
        edge.transform.localScale = new Vector3(2, 1, 1);
        edge.positionLeft = edge.positionTop = true;
        edge.offset = new Vector2(0.5f, 0);
        var pay = Button(0, 0);
        Sound(pay.gameObject, null, 0.3f);
        pay.onClickTag = "event";
        pay.onClickTagId = 1;
        pay.onClickTagStr = "map";
        pay.onClickTagStrId = "map2";
        pay.onClickPassingTag = "points";
        pay.onClickPassingValue = 300;
        pay.onClickLoad = "Loading";
        var dear = Button(3, 0);
        dear.onClickTag = "event";
        dear.onClickTagId = 2;
        dear.onClickPassingTag = "points";
        dear.onClickPassingValue = 1000;
        var links = Button(-3, 0);
        links.onClickURL = "example.org";
        links.onClickFB = "page";
        Host.Frame();
        Assert.Equal(-7.375f, edge.transform.position.x, 3);
        Assert.Equal(4.5f, edge.transform.position.y, 3);

        // 192 pixels is 3 world units, so this click lands on dear at x 3. The refused purchase
        // shows only as the Animator's buy trigger, with no event saved.
        Click(568 + 192, 320);
        Assert.Equal(new[] { "buy" }, dear.GetComponent<Animator>().triggers);
        Assert.Equal(0f, PlayerPrefs.GetFloat("event"));
        Click(568 - 192, 320);
        Assert.Equal(new[] { "http://example.org", "fb://page" }, Host.urls);
        // The centre click hits pay. Its tag values are saved at once and its sound starts, but no
        // level is loaded until time runs on.
        Click(568, 320);
        Assert.Equal(1f, PlayerPrefs.GetFloat("event"));
        Assert.Equal("map2", PlayerPrefs.GetString("map"));
        Assert.True(pay.audio.isPlaying);
        Assert.Null(Host.level);
        Host.Run(1);
        // The load ends the scene, so the listener pays once.
        Assert.Equal(new[] { "Loading" }, Host.levels);
        // 950 − 300 = 650, charged once because the level load ends the scene before the listener
        // can pay again.
        Assert.Equal(650f, PlayerPrefs.GetFloat("points"));
        // The badge key is the button's name, tournament0, with badge appended.
        Assert.Equal(1f, PlayerPrefs.GetFloat("tournament0badge"));
        // pay tests false, so the load destroyed the button's object.
        Assert.False(pay);

        // A camera is set up again for the scene that follows the load.
        MainCamera();
        // With debugDeleteSave a click wipes the save instead: event drops back to 0 and the menu
        // level loads.
        Button(0, 0).debugDeleteSave = true;
        Host.Frame();
        Click(568, 320);
        Assert.Equal(0f, PlayerPrefs.GetFloat("event"));
        Assert.Equal("menu", Host.level);
    }

    /// <summary>
    /// Each image pairs a GUITexture holding the picture with the class_texture behaviour that
    /// sizes, places and shows it.
    /// </summary>
    static class_texture Image(GameObject go, Texture texture)
    {
        go.AddComponent<GUITexture>().texture = texture;
        return go.AddComponent<class_texture>();
    }

    /// <summary>
    /// A touch that begins in one frame and is gone in the next, so the image sees a single press.
    /// </summary>
    static void Touch(float x, float y)
    {
        Host.SetTouches(new Touch(new Vector2(x, y), TouchPhase.Began));
        Host.Frame();
        Host.SetTouches();
        Host.Frame();
    }

    [Fact]
    public void images_are_sized_by_screen_chosen_by_strict_tags_slide_in_and_show_by_panel()
    {
        // skin 1 matches the second strictTag/strictId pair, so the second of the two textures is
        // shown.
        PlayerPrefs.SetFloat("skin", 1);
        var skins = new[] { new Texture(256, 128), new Texture(256, 128) };
        var image = Image(new GameObject("image"), skins[0]);
        image.texture = skins;
        image.strictTag = new[] { "skin", "skin" };
        image.strictId = new[] { 0f, 1f };
        var slide = Image(new GameObject("slide"), new Texture(256, 128));
        slide.animateLeft = true;
        var root = new GameObject("ui");
        var panel = Child(root, "options");
        var inPanel = Image(Child(panel, "volume"), new Texture(256, 128));
        Host.Frame();
        Assert.Same(skins[1], image.guiTexture.texture);
        // 568 by 284 is half the 1136-pixel screen width, keeping the texture's 256x128 shape of
        // 2:1, and x 284 centres it.
        var placed = new Rect(284, -462, 568, 284);
        Assert.Equal(placed, image.guiTexture.pixelInset);
        // animateLeft starts the image to the left of its place; 0.3 s later it has slid to x 284.
        Assert.True(slide.guiTexture.pixelInset.x < 0);
        Host.Run(0.3f);
        Assert.Equal(placed.x, slide.guiTexture.pixelInset.x, 0);
        // The panel's image is held above its place while the root is named ui rather than
        // options.
        Assert.True(inPanel.guiTexture.pixelInset.y > 0);

        // Naming the root after the panel brings its image into place. Skin 5 then matches no
        // strictId, and the first image moves to y 284.
        root.name = "options";
        PlayerPrefs.SetFloat("skin", 5);
        Host.Run(2.1f);
        Assert.Equal(placed, inPanel.guiTexture.pixelInset);
        Assert.Equal(284, image.guiTexture.pixelInset.y);
    }

    /// <summary>
    /// The guide writes into two UI Text objects, and its object also carries a sound.
    /// </summary>
    static guide Guide()
    {
        var go = new GameObject("guide");
        Sound(go, null, 60);
        var text = go.AddComponent<guide>();
        text.textTitle = new GameObject("title", typeof(Text)).GetComponent<Text>();
        text.textDescription = new GameObject("description", typeof(Text)).GetComponent<Text>();
        return text;
    }

    [Fact]
    public void touched_images_pause_activate_save_message_browse_load_and_sound()
    {
        PlayerPrefs.SetFloat("event", 1);
        var guide = Guide().gameObject;
        var root = new GameObject("ui");
        var pause = Image(Child(root, "pause"), new Texture(256, 128));
        // clickActivate works by renaming the image's root object, the same name switch that shows
        // a panel's images in the test above.
        pause.clickActivate = "paused";
        pause.clickPause = true;
        pause.clickSaveTag = "parts";
        pause.clickSaveId = 3;
        pause.clickBrowse = "http://example.org";
        pause.audioClick = new AudioClip(1);
        Host.Frame();
        // One touch at the centre runs every click action of the pause image: stop time, rename,
        // save, browse and play its click sound.
        Touch(568, 320);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("paused", root.name);
        Assert.Equal(3f, PlayerPrefs.GetFloat("parts"));
        Assert.Equal(new[] { "http://example.org" }, Host.urls);
        Assert.True(pause.audio.isPlaying);

        var play = Image(new GameObject("play"), new Texture(256, 128));
        play.clickActivate = "race";
        play.clickUnPause = true;
        play.clickMessage = "OnGuide";
        play.clickMessageTarget = guide;
        // The level list records Loading first, then the clickLevel number as text, then
        // clickLevelText.
        play.clickLevel = 2;
        play.clickLevelText = "map1";
        Host.Frame();
        Touch(568, 320);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { "Loading", "2", "map1" }, Host.levels);
    }

    [Fact]
    public void scores_fonts_titles_and_guides_show_the_saved_values()
    {
        PlayerPrefs.SetFloat("points", 305);
        PlayerPrefs.SetFloat("cash", 300);
        PlayerPrefs.SetFloat("badge", 2);
        PlayerPrefs.SetFloat("event", 2);
        PlayerPrefs.SetFloat("event_chase_time", 90);
        PlayerPrefs.SetString("map", "map5");
        // Ten digit textures named 0 to 9, so the drawn digits can be read back by name.
        var digits = Enumerable.Range(0, 10).Select(i => new Texture { name = "" + i }).ToArray();
        var left = new GameObject("left").AddComponent<class_score>();
        left.numberTexture = digits;
        left.numberFromTag = "points";
        left.alignLeft = true;
        var gone = new GameObject("gone").AddComponent<class_score>();
        // badge is 2, not the strictKey 1, so this score object is destroyed in the first frame.
        gone.strictTag = "badge";
        gone.strictKey = 1;
        var root = new GameObject("race");
        // The label sits under a panel named race. With the root also named race the font is
        // shown, and renaming the root to menu later hides it.
        var font = Child(Child(root, "race"), "label", typeof(GUIText)).AddComponent<class_font>();
        font.hideAndUnhide = true;
        var title = new GameObject("title", typeof(GUIText)).AddComponent<describe>();
        title.title = true;
        var cash = new GameObject("cash", typeof(TextMesh)).AddComponent<endgame>();
        var text = Guide();
        var guide = text.gameObject;
        Host.Frame();
        Assert.Equal(new[] { "3", "0", "5" }, Host.drawn.Select(d => d.texture.name));
        // Each digit is drawn 204.8 wide and 409.6 tall, so the left-aligned third digit of 305
        // starts at 2 × 204.8 = 409.6.
        Assert.Equal(new Rect(409.6f, 0, 204.8f, 409.6f), Host.drawn[2].rect);
        Assert.False(gone);
        Assert.Equal(113, font.guiText.fontSize);
        Assert.True(font.guiText.enabled);
        Assert.Equal("evolution tournament", title.guiText.text);
        Assert.Equal("received cash $300", cash.GetComponent<TextMesh>().text);
        // Saved event 2 selects the chase guide, and its description carries the saved
        // event_chase_time of 90.
        Assert.Equal("chase guide", text.textTitle.text);
        Assert.Contains("within 90 seconds", text.textDescription.text);

        left.alignLeft = false;
        left.alignRight = true;
        PlayerPrefs.SetFloat("points", 7);
        root.name = "menu";
        Host.Run(2);
        // Right-aligned, the single digit of 7 ends at the screen's edge: 1136 − 204.8.
        Assert.Equal(new Rect(1136 - 204.8f, 0, 204.8f, 409.6f), Host.drawn.Single().rect);
        Assert.False(font.guiText.enabled);
        // OnGuide sent to the guide's object leads to the Loading level.
        guide.SendMessage("OnGuide");
        Host.Frame();
        Assert.Equal("Loading", Host.level);

        // The loading scene loads the saved map after a second.
        new GameObject("loading").AddComponent<Loading>();
        // 0.9 s is still short of the second, so Loading stays; 0.2 s more passes it and the saved
        // map5 loads.
        Host.Run(0.9f);
        Assert.Equal("Loading", Host.level);
        Host.Run(0.2f);
        Assert.Equal("map5", Host.level);
    }

    [Fact]
    public void the_screen_shape_picks_positions_and_camera_sizes_and_the_camera_follows()
    {
        var cam = new GameObject("cam", typeof(Camera));
        var fit = cam.AddComponent<class_aspect_ratio>();
        fit.cameraSize = new Vector3(1, 2, 3);
        fit.positionIphone5 = new Vector3(1, 0, 0);
        fit.positionIpad = new Vector3(0, 1, 0);
        var view = new GameObject("view", typeof(Camera)).AddComponent<class_view>();
        view.iPhone5 = 6;
        view.iPhone4 = 7;
        view.iPad = 8;
        // The default 1136x640 screen picks the iPhone5 values: position (1, 0, 0) and size 6 for
        // both cameras.
        Host.Frame();
        Assert.Equal(new Vector3(1, 0, 0), cam.transform.localPosition);
        Assert.Equal(6, cam.camera.orthographicSize);
        Assert.Equal(6, view.camera.orthographicSize);
        // 960x640 picks the iPhone4 size, and 1024x768 the iPad position and size. Each check
        // follows 0.6 s of run time after the screen change.
        Host.SetScreen(960, 640);
        Host.Run(0.6f);
        Assert.Equal(7, cam.camera.orthographicSize);
        Assert.Equal(7, view.camera.orthographicSize);
        Host.SetScreen(1024, 768);
        Host.Run(0.6f);
        Assert.Equal(new Vector3(0, 1, 0), cam.transform.localPosition);
        Assert.Equal(8, cam.camera.orthographicSize);
        Assert.Equal(8, view.camera.orthographicSize);

        var target = new GameObject("truck");
        // After its 90° turn the target faces +x. So after 5 s the follower has settled 10 units
        // behind it and 5 above, at (0, 5, 10), and looks toward it.
        target.transform.position = new Vector3(10, 0, 10);
        target.transform.rotation = Quaternion.Euler(0, 90, 0);
        var follow = new GameObject("follow").AddComponent<SmoothFollow>();
        follow.target = target.transform;
        Host.Run(5);
        Assert.True(Vector3.Distance(new Vector3(0, 5, 10), follow.transform.position) < 0.1f);
        Assert.True(Vector3.Angle(follow.transform.forward, target.transform.position - follow.transform.position) < 1);
    }

    [Fact]
    public void scene_pieces_spin_face_connect_pulse_sound_and_score()
    {
        var spin = new GameObject("spin").AddComponent<rotate>();
        var gem = new GameObject("gem").AddComponent<gems>();
        var circle = new GameObject("circle").AddComponent<class_circle>();
        circle.left = true;
        var target = new GameObject("target");
        target.transform.position = new Vector3(0, 3, 10);
        var look = new GameObject("look").AddComponent<class_look>();
        look.target = target.transform;
        var line = new GameObject("line").AddComponent<class_connect>();
        line.target = target.transform;
        var stage = new GameObject("stage");
        Sound(stage, null, 10);
        var exhaust = Child(stage, "exhaust", typeof(ParticleSystem)).AddComponent<presentation>();
        exhaust.exhaust = true;
        var boom = new GameObject("firework");
        Sound(boom, null, 5);
        boom.AddComponent<firework>();
        // The score of 7 is cleared to 0 once the gymkhana cone has run its first frame.
        PlayerPrefs.SetFloat("score", 7);
        // The cone needs a Renderer for the tint it fades and a collider that is switched off
        // after a scoring hit.
        var cone = new GameObject("cone", typeof(Renderer), typeof(BoxCollider)).AddComponent<gymkhana>();
        cone.score = 10;
        var player = new GameObject("player", typeof(BoxCollider)) { tag = "Player" };
        Host.Frame();
        Assert.Equal(0f, PlayerPrefs.GetFloat("score"));
        Assert.Equal(180, look.transform.eulerAngles.y, 1);
        Assert.Equal(0, look.transform.eulerAngles.x, 1);
        Assert.Equal(new[] { Vector3.zero, target.transform.position }, line.GetComponent<LineRenderer>().positions);
        Assert.Equal(0, exhaust.particleSystem.startSize);
        // A hit with relative velocity 1 scores nothing. One with 5 adds the cone's 10 points and
        // disables its collider.
        cone.SendMessage("OnCollisionEnter", new Collision(player.collider, new Vector3(0, 0, 1)));
        Assert.Equal(0f, PlayerPrefs.GetFloat("score"));
        cone.SendMessage("OnCollisionEnter", new Collision(player.collider, new Vector3(0, 0, 5)));
        Assert.Equal(10f, PlayerPrefs.GetFloat("score"));
        Assert.False(cone.collider.enabled);
        Host.Run(0.5f);
        // 31 frames of 1/60 s: the first Host.Frame and the 30 of the half-second run. Spin turns
        // −200°/s about z, the gem +50°/s about y and the left-turning circle −50°/s about x. The
        // negative turns read back as 360 minus the angle.
        float seconds = 31 / 60f;
        Assert.Equal(360 - 200 * seconds, spin.transform.eulerAngles.z, 1);
        Assert.Equal(50 * seconds, gem.transform.eulerAngles.y, 1);
        Assert.Equal(360 - 50 * seconds, circle.transform.eulerAngles.x, 1);
        // Half a second after the hit, the cone's tint alpha has faded to 0.7.
        Assert.Equal(0.7f, cone.renderer.material.GetColor("_TintColor").a, 2);
        // 1.7 s more is enough for the firework's sound to start and for the cone to be destroyed.
        Host.Run(1.7f);
        Assert.True(boom.audio.isPlaying);
        Assert.False(cone);
    }
}
