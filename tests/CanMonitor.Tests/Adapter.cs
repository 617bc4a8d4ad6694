/*
 * Starts the Python adapter stub for one test and takes the port name from the first line it
 * prints. A background thread collects every later line under a lock. Lines waits briefly and
 * returns a copy, and Dispose closes MainForm's port before killing the script.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

/// <summary>
/// Runs stubs/stn_adapter.py for a test: Port is its pseudo-terminal, Lines what it has received.
/// </summary>
internal sealed class Adapter : IDisposable
{
    public readonly string Port;

    private readonly Process process;

    private readonly List<string> lines = new List<string>();

    public Adapter(params string[] options)
    {
        string root = AppDomain.CurrentDomain.BaseDirectory;
        // Walks up from the test binaries until the script is found; GetDirectoryName returns null
        // at the root, so a missing script ends in an exception from Path.Combine.
        while (!File.Exists(Path.Combine(root, "stubs", "stn_adapter.py")))
        {
            root = Path.GetDirectoryName(root);
        }
        // The -u flag keeps Python's output unbuffered, so each line reaches the reader as soon as
        // it is printed.
        ProcessStartInfo start = new ProcessStartInfo("python3", "-u " + Path.Combine(root, "stubs", "stn_adapter.py") + " " + string.Join(" ", options));
        start.UseShellExecute = false;
        start.RedirectStandardOutput = true;
        process = Process.Start(start);
        Port = process.StandardOutput.ReadLine();
        new Thread(() =>
        {
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null)
            {
                lock (lines)
                {
                    lines.Add(line);
                }
            }
        }) { IsBackground = true }.Start();
    }

    public static string Frames(params string[] frames)
    {
        string path = Path.GetTempFileName();
        File.WriteAllLines(path, frames);
        return path;
    }

    /// <summary>The lines received so far, after waiting a moment for the last of them.</summary>
    public List<string> Lines
    {
        get
        {
            Ui.Pump(200);
            lock (lines)
            {
                return lines.ToList();
            }
        }
    }

    public List<string> LinesSince(int count)
    {
        // Callers pass a count taken from Lines before an action, so they get only what that
        // action sent.
        return Lines.Skip(count).ToList();
    }

    public void Dispose()
    {
        if (MainForm.Port != null && MainForm.Port.IsOpen)
        {
            MainForm.Port.Close();
        }
        process.Kill();
        process.WaitForExit();
    }
}
