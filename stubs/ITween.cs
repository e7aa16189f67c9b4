// Stand-in for iTween: Hash, and AudioTo fading an AudioSource's volume to "volume" over "time" seconds after "delay".
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class iTween
{
    class Fade
    {
        public AudioSource source;
        public float from, to, time, delay, elapsed;
        public bool started;
    }

    static readonly List<Fade> fades = new List<Fade>();

    static iTween()
    {
        Engine.TweenUpdate += (deltaTime, unscaledDeltaTime) => Update(deltaTime);
        Engine.Resetting += fades.Clear;
    }

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void AudioTo(GameObject target, Hashtable args)
    {
        AudioSource source = target.GetComponent<AudioSource>();
        if (source == null)
            return;
        fades.RemoveAll(f => f.source == source);
        // Fades linearly and reads only volume, time and delay. iTween eases by its default curve,
        // can also tween pitch, and uses one second when time is missing, where this stub uses
        // zero.
        fades.Add(new Fade
        {
            source = source,
            to = Convert.ToSingle(args["volume"]),
            time = Convert.ToSingle(args["time"]),
            delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0
        });
    }

    static void Update(float deltaTime)
    {
        foreach (Fade fade in fades.ToArray())
        {
            if (fade.source == null)
            {
                fades.Remove(fade);
                continue;
            }
            fade.elapsed += deltaTime;
            if (fade.elapsed < fade.delay)
                continue;
            if (!fade.started)
            {
                fade.started = true;
                fade.from = fade.source.volume;
            }
            float k = fade.time > 0 ? Math.Min(1, (fade.elapsed - fade.delay) / fade.time) : 1;
            fade.source.volume = fade.from + (fade.to - fade.from) * k;
            if (k >= 1)
                fades.Remove(fade);
        }
    }
}
