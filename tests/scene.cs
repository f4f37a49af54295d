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

    protected static race Race(float eventId, string map = "map1")
    {
        PlayerPrefs.SetFloat("event", eventId);
        PlayerPrefs.SetString("map", map);
        return new race();
    }
}
