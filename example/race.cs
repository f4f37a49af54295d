using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part for one race: builds the race as a map scene holds it, with the game's own
/// classes, and stands in for the engine's physics between frames.
/// </summary>
public class race
{
    public game game;
    public Transform gui;
    public racer player;
    public racer opponent;
    public race_checkpoint[] checkpoints;
    readonly Dictionary<racer, WheelCollider[]> wheels = new Dictionary<racer, WheelCollider[]>();

    static GameObject Child(Transform parent, string name, params System.Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.parent = parent;
        return go;
    }

    static AudioSource Sound(Transform parent, string name, float length)
    {
        var audio = Child(parent, name, typeof(AudioSource)).audio;
        audio.clip = new AudioClip(length);
        return audio;
    }

    /// <summary>A ring of count checkpoints of the given radius; the first is the start.</summary>
    public race(int count = 6, float ring = 30)
    {
        var camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        game = camera.AddComponent<game>();
        var sound = Child(camera.transform, "sound").transform;
        foreach (var clip in new[] { "readygo", "waytogo", "youwin", "tryagain", "pling" }) Sound(sound, clip, 2);
        Child(camera.transform, "ready", typeof(Renderer));
        Child(camera.transform, "go", typeof(Renderer));
        gui = new GameObject("gui").transform;
        game.gui = gui;
        game.style = new Texture[10];
        for (int i = 0; i < game.style.Length; i++) game.style[i] = new Texture { name = "style" + i };
        game.player = player = Car("player", "Player", typeof(class_car), "monster_truck_body");
        game.opponent = opponent = Car("opponent", "Opponent", typeof(class_car_AI), "monster_truck_bodyAI");
        player.gameObject.AddComponent<respawn>().body = player.transform.FindChild("monster_truck_body");
        checkpoints = new race_checkpoint[count];
        for (int i = 0; i < count; i++)
        {
            double a = i * 2 * System.Math.PI / count;
            var cp = new GameObject("checkpoint" + i, typeof(SphereCollider));
            cp.transform.position = new Vector3(ring * (float)System.Math.Sin(a), 0, ring * (float)System.Math.Cos(a));
            ((SphereCollider)cp.collider).radius = 5;
            cp.collider.isTrigger = true;
            checkpoints[i] = cp.AddComponent<race_checkpoint>();
        }
        for (int i = 0; i < count; i++) checkpoints[i].next = checkpoints[(i + 1) % count];
        checkpoints[0].start = true;
        player.transform.position = checkpoints[0].transform.position + new Vector3(-1, 0, 0);
        opponent.transform.position = checkpoints[0].transform.position + new Vector3(1, 0, 0);
    }

    public racer Car(string name, string tag, System.Type controller, string body)
    {
        var car = new GameObject(name, typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource));
        car.tag = tag;
        car.audio.clip = new AudioClip(20);
        Child(car.transform, body, typeof(Renderer));
        Sound(car.transform, "sound_crash", 1);
        Child(car.transform, "TyreRearLeft", typeof(ParticleSystem));
        Child(car.transform, "TyreRearRight", typeof(ParticleSystem));
        var r = car.AddComponent<racer>();
        var drive = car.AddComponent(controller);
        var w = new WheelCollider[4];
        string[] names = { "rr", "rl", "fr", "fl" };
        for (int i = 0; i < 4; i++)
        {
            w[i] = Child(car.transform, "wheel" + names[i], typeof(WheelCollider)).GetComponent<WheelCollider>();
            controller.GetField("wheel" + names[i]).SetValue(drive, w[i]);
            controller.GetField("tyre" + names[i]).SetValue(drive, Child(car.transform, "tyre" + names[i]).transform);
        }
        if (drive is class_car c) c.gui = gui;
        wheels[r] = w;
        return r;
    }

    /// <summary>
    /// The physics between two frames: each car goes toward its next checkpoint at a pace that
    /// follows its rear wheels' torque (none while braking), its wheels turn with that pace, and a
    /// checkpoint whose radius a car is inside gets OnTriggerStay.
    /// </summary>
    public void Physics(float dt = 1 / 60f)
    {
        foreach (var pair in wheels)
        {
            if (!pair.Key) continue; // the scene ended with a level load
            var car = pair.Key.transform;
            var w = pair.Value;
            float pace = w[0].brakeTorque > 0 ? 0 : (w[0].motorTorque + w[1].motorTorque) / 2;
            if (pair.Key.next)
            {
                var to = pair.Key.next.transform.position - car.position;
                car.LookAt(pair.Key.next.transform.position);
                car.position += to.normalized * Mathf.Clamp(pace * dt, 0, to.magnitude);
            }
            car.rigidbody.velocity = car.forward * pace;
            foreach (var wheel in w)
            {
                wheel.rpm = pace * 12;
                wheel.isGrounded = true;
            }
            foreach (var cp in checkpoints)
                if (Vector3.Distance(car.position, cp.transform.position) <= ((SphereCollider)cp.collider).radius)
                    cp.SendMessage("OnTriggerStay", car.collider);
        }
    }

    /// <summary>Runs frames, each followed by the physics, for the given seconds of game time.</summary>
    public void Run(float seconds)
    {
        for (int i = (int)(seconds * 60); i > 0; i--)
        {
            Host.Frame();
            Physics();
        }
    }
}
