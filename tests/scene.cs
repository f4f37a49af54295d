using UnityEngine;
using Xunit;

// The engine state is static: tests run one at a time, each on a cleared scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class scene
{
    protected scene() { Host.Reset(); }

    /// <summary>The MainCamera: orthographic, size 5, at z -10; 64 pixels a unit on 1136x640.</summary>
    protected static GameObject MainCamera()
    {
        var go = new GameObject("Main Camera", typeof(Camera));
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0, 0, -10);
        return go;
    }

    protected static GameObject Child(GameObject parent, string name, params System.Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.parent = parent.transform;
        return go;
    }

    protected static AudioSource Sound(GameObject parent, string name, float length = 1)
    {
        var audio = (name == null ? parent : Child(parent, name)).AddComponent<AudioSource>();
        audio.clip = new AudioClip(length);
        return audio;
    }

    /// <summary>A mouse press at a screen point (y from the bottom) for one frame, then the release.</summary>
    protected static void Click(float x, float y)
    {
        Host.Mouse(x, y, true);
        Host.Frame();
        Host.Mouse(x, y, false);
    }

    /// <summary>The garage with its money text, checkout and reset under proceed, and unlock sign.</summary>
    protected static garage Garage()
    {
        var proceed = new GameObject("proceed");
        Child(proceed, "checkout");
        Child(proceed, "reset");
        var shop = new GameObject("garage", typeof(AudioSource)).AddComponent<garage>();
        shop.textMoney = new GameObject("money", typeof(GUIText));
        shop.proceed = proceed;
        shop.unlock = new GameObject("unlock");
        return shop;
    }

    /// <summary>A smash prop: Back, Center and Front trigger pieces, destruction on Center.</summary>
    protected static GameObject Prop(Vector3 position)
    {
        var prop = new GameObject("prop");
        foreach (var piece in new[] { "Back", "Center", "Front" })
            Child(prop, piece, typeof(BoxCollider), typeof(Rigidbody)).collider.isTrigger = true;
        prop.transform.position = position;
        var center = prop.transform.FindChild("Center").gameObject;
        center.AddComponent<destruction>();
        return center;
    }

    /// <summary>The Display with its money counter in place, beside its text_cash.</summary>
    protected static GameObject Display()
    {
        var hud = new GameObject("hud");
        Child(hud, "text_cash", typeof(GUIText));
        var display = Child(hud, "display", typeof(money));
        display.tag = "Display";
        display.transform.position = new Vector3(0, 2, 0);
        return display;
    }

    protected static race Race(float eventId, string map = "map1")
    {
        PlayerPrefs.SetFloat("event", eventId);
        PlayerPrefs.SetString("map", map);
        return new race();
    }
}
