using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public record Shot(float Time, string Name, Vector3 Start, Pilka Ball)
{
    public float Speed;
}

static class Play
{
    /// <summary>Runs frames for some seconds, or until the condition holds, with the keeper put in the way
    /// of the lowest coming ball (save) or beside it; answers each shot with its top downward speed.</summary>
    public static List<Shot> Keep(Scene s, float seconds, bool save, Func<bool> until = null)
    {
        var shots = new List<Shot>();
        var old = Engine.Find<Pilka>().ToList();
        for (int i = 0; i < seconds * 60 && until?.Invoke() != true; i++)
        {
            Engine.Frame();
            foreach (Pilka b in Engine.Find<Pilka>().Where(b => !old.Contains(b) && shots.All(x => x.Ball != b)))
                shots.Add(new Shot(Time.time, b.name, b.transform.position, b));
            foreach (Shot x in shots)
                x.Speed = Math.Max(x.Speed, -x.Ball.GetComponent<Rigidbody2D>().velocity.y);
            Pilka ball = Engine.Find<Pilka>().Where(b => b.punktyZaObrone > 0 && b.transform.position.y > -2.6f).OrderBy(b => b.transform.position.y).FirstOrDefault();
            if (ball == null) continue;
            float bx = ball.transform.position.x;
            s.keeper.transform.position = new Vector3(save ? bx : bx + (bx > 0 ? -1.5f : 1.5f), -3);
        }
        return shots;
    }

    /// <summary>A PlayerPrefs file holding the given keys.</summary>
    public static string Prefs(params (string key, int value)[] values)
    {
        string path = Path.GetTempFileName();
        File.WriteAllLines(path, values.Select(v => v.key + "\t" + v.value));
        return path;
    }

    public static void Near(double[] expected, IEnumerable<double> actual, double tolerance)
    {
        Assert.Equal(expected.Length, actual.Count());
        Assert.All(expected.Zip(actual), p => Assert.Equal(p.First, p.Second, tolerance));
    }

    public static bool Logged(string line) => Engine.Log.Contains(line);

    /// <summary>Plays a round from the start screen: saves until the score is reached, then concedes.</summary>
    public static void Round(Scene s, int points)
    {
        s.Do("play");
        Keep(s, 60, true, () => int.Parse(s.gz.punkty.text) >= points);
        Keep(s, 20, false, () => Time.timeScale < 1);
        Engine.Run(0.6f);
    }
}
