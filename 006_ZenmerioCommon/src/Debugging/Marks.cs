/*
 * Mark pairs a label with a millisecond count and prints it either absolute or relative to a start
 * time. Stopwatches holds one shared static dictionary of Stopwatch objects. Each is keyed by the
 * index's ToString text and is created on first use by any of its methods.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Zenmerio.Common.Debugging
{
public class Mark
{
    public string Text { get; set; }
    public int Milliseconds { get; set; }

    public Mark(string text, int milliseconds)
    {
        Text = text;
        Milliseconds = milliseconds;
    }

    public override string ToString()
    {
        string result = Text + @": " + Milliseconds;
        if (CarriageReturn)
        {
            result += "\n";
        }
        return result;
    }

    public string ToString(int fromMilliseconds)
    {
        // Relative form: a Milliseconds of 1500 with fromMilliseconds 1200 prints "label: 300".
        int difference = Milliseconds-fromMilliseconds;
        string result = Text + @": " + difference;
        if (CarriageReturn)
        {
            result += "\n";
        }
        return result;
    }

    public bool CarriageReturn { get; set; }
}

public static class Stopwatches
{
    public static Dictionary<string, Stopwatch> Watches { get; set; }=new Dictionary<string, Stopwatch>();

    public static Stopwatch GetInstance(object index)
    {
        // Keying by text means 5 and "5" share one watch.
        string indexString = index.ToString();
        Stopwatch result;
        if (Watches.ContainsKey(indexString))
        {
            result = Watches[indexString];
        }
        else
        {
            // A new watch is stored unstarted, so GetMs or Stop on an unknown key simply registers
            // a watch with zero elapsed time.
            result = new Stopwatch();
            Watches[indexString] = result;
        }
        return result;
    }

    public static void Start(object index)
    {
        GetInstance(index).Start();
    }

    public static void Stop(object index)
    {
        GetInstance(index).Stop();
    }

    public static int GetMs(object index)
    {
        return GetInstance(index).ElapsedMilliseconds.ToInt();
    }

    public static void Log(object index)
    {
        Log(GetInstance(index), index.ToString());
    }

    public static void Log(this Stopwatch watch, string key)
    {
        long milliseconds = watch.ElapsedMilliseconds;
    }
}
}
