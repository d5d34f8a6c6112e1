using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DyingLightPersianInstaller;

// Drives Form1 as a person would: its private controls by reflection, its dialogs answered from a timer.
static class Ui
{
    public static Form1 Open()
    {
        var form = new Form1();
        form.Show();
        // Lets Load and the first layout run before tests read the controls.
        Application.DoEvents();
        return form;
    }

    public static T Get<T>(Form1 form, string field) =>
        (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

    /// <summary>
    /// Returns on timeout without failing, so callers must assert the outcome.
    /// </summary>
    public static void Pump(Func<bool> done, int seconds = 20)
    {
        var watch = Stopwatch.StartNew();
        while (!done() && watch.Elapsed.TotalSeconds < seconds)
            Application.DoEvents();
    }

    public static IEnumerable<Control> Controls(Control parent) =>
        parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
}

// While open, answers each dialog whose caption is a key by pressing the button its value names, and closes any other;
// Seen lists the captions, in order.
sealed class Dialogs : Dictionary<string, string>, IDisposable
{
    public readonly List<string> Seen = new List<string>();
    /// <summary>
    /// A Windows Forms timer ticks on the UI thread, and modal dialogs keep its messages flowing.
    /// </summary>
    readonly Timer timer = new Timer { Interval = 100 };

    public Dialogs()
    {
        timer.Tick += (s, e) =>
        {
            // Copied first because closing a dialog changes OpenForms during the loop.
            foreach (Form dialog in Application.OpenForms.Cast<Form>().ToList())
                if (dialog.Visible && dialog.Modal)
                {
                    Seen.Add(dialog.Text);
                    if (ContainsKey(dialog.Text))
                        Ui.Controls(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == this[dialog.Text]).PerformClick();
                    else
                        dialog.Close();
                }
        };
        timer.Start();
    }

    public void Dispose() => timer.Dispose();
}
