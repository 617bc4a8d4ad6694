using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program's forms as a user would: MainForm started as Program.Main starts it, its
/// toolbar clicked through its own handler, and message boxes answered as they open.
/// </summary>
internal static class Ui
{
    static Ui()
    {
        // The program's own code must be the first to use StringLookup (see stringtable.md).
        new ConnectionForm().Dispose();
    }

    public static string Text(int id)
    {
        return StringLookup.GetString(id);
    }

    public static MainForm Start(string port, int baudRate, int protocol, Program.ConnectionType type)
    {
        return Start(port, baudRate, protocol, type, true);
    }

    public static MainForm Start(string port, int baudRate, int protocol, Program.ConnectionType type, bool argsParsed)
    {
        Program.PortName = port;
        Program.BaudRate = baudRate;
        Program.ProtocolId = protocol;
        Program.InterfaceCode = (int)type;
        Program.SelectedInterface = type;
        Program.ArgsParsed = argsParsed;
        MainForm form = new MainForm();
        form.Show();
        Pump(300);
        return form;
    }

    public static T Get<T>(object target, string name)
    {
        Type type = target as Type ?? target.GetType();
        FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        return (T)field.GetValue(target is Type ? null : target);
    }

    public static void Set(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static void Call(object target, string method, params object[] args)
    {
        try
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }

    /// <summary>
    /// Clicks a toolbar button through MainForm's handler, answering message boxes as Answering does.
    /// </summary>
    public static List<string> Click(MainForm form, int button, params DialogResult[] answers)
    {
        ToolBar toolBar = Get<ToolBar>(form, "toolBar1");
        return Answering(() => Call(form, "toolBar1_ButtonClick", toolBar, new ToolBarButtonClickEventArgs(toolBar.Buttons[button])), answers);
    }

    public static bool Enabled(MainForm form, int button)
    {
        return Get<ToolBar>(form, "toolBar1").Buttons[button].Enabled;
    }

    /// <summary>
    /// Runs the action and answers each message box that opens meanwhile with the next answer
    /// (OK once they run out). Returns the text of each message box, in order.
    /// </summary>
    public static List<string> Answering(Action action, params DialogResult[] answers)
    {
        List<string> shown = new List<string>();
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            foreach (Form open in Application.OpenForms)
            {
                if (open.GetType().Name == "MessageBoxForm" && open.Visible && open.DialogResult == DialogResult.None)
                {
                    shown.Add(Get<string>(open, "msgbox_text"));
                    open.DialogResult = shown.Count <= answers.Length ? answers[shown.Count - 1] : DialogResult.OK;
                    return;
                }
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Dispose();
        }
        return shown;
    }

    /// <summary>
    /// Runs the action on a thread of its own, for a test whose end (Application.Exit) would
    /// leave the test thread's message queue quitting.
    /// </summary>
    public static void OnOwnThread(Action action)
    {
        ExceptionDispatchInfo failure = null;
        Thread thread = new Thread(() =>
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                failure = ExceptionDispatchInfo.Capture(e);
            }
        });
        thread.Start();
        thread.Join();
        if (failure != null)
        {
            failure.Throw();
        }
    }

    public static void Pump(int milliseconds)
    {
        MainForm.DelayMs(milliseconds);
    }
}
