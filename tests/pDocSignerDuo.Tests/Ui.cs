/*
 * A single background STA thread takes queued actions from Work and runs them in order; Run queues
 * one action, waits up to two minutes and rethrows any exception it raised. While an action runs,
 * a 50 ms WinForms timer on that thread looks for visible modal forms and answers each once,
 * recording its text; this works because a shown modal dialog keeps the thread's message loop
 * running. The remaining helpers read and write private fields and call private methods by
 * reflection, searching base types where noted.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace pDocSignerDuo.Tests
{
    /// <summary>
    /// Runs test code on one long-lived UI thread and answers the modal dialogs the programs open:
    /// message boxes by the caption of a button, file and folder dialogs by a path (null cancels).
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Unbounded queue whose only consumer is the thread started in the static constructor.
        /// </summary>
        static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        static Ui()
        {
            // The loop lasts for the life of the process, since no code here completes Work.
            var thread = new Thread(() => { foreach (var action in Work.GetConsumingEnumerable()) action(); });
            // WinForms dialogs and ActiveX controls such as the media player need a
            // single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            // Being a background thread, it does not keep the test process alive.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>Runs the action on the UI thread; returns the texts of the dialogs answered meanwhile.</summary>
        public static List<string> Run(Action action, Func<string, string> answer = null)
        {
            // Filled on the UI thread and read only after done is set.
            var texts = new List<string>();
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Work.Add(() =>
                {
                    // A new set for each Run, so each dialog is answered once per call.
                    var handled = new HashSet<Form>();
                    var timer = new System.Windows.Forms.Timer { Interval = 50 };
                    // The default answer "OK" clicks a button captioned OK.
                    timer.Tick += (s, e) => Answer(handled, texts, answer ?? (t => "OK"));
                    timer.Start();
                    // The exception is captured here and rethrown on the calling thread.
                    try { action(); }
                    catch (Exception ex) { error = ex; }
                    finally { timer.Dispose(); done.Set(); }
                });
                // On a timeout the caller stops waiting, but the action may still be running on
                // the UI thread.
                if (!done.Wait(TimeSpan.FromMinutes(2))) throw new TimeoutException("UI action did not finish");
            }
            // The original exception is the InnerException.
            if (error != null) throw new Exception("UI action failed", error);
            return texts;
        }

        /// <summary>Lets the UI thread process its messages for a while (timers, invokes).</summary>
        public static void Pump(int milliseconds)
        {
            // Calls DoEvents every 10 ms until the time is up; Pump(300) gives about 30 rounds.
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
        }

        static void Answer(HashSet<Form> handled, List<string> texts, Func<string, string> answer)
        {
            // Works on a copy, because answering can close forms and change OpenForms during the
            // loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Modal || !form.Visible || handled.Contains(form)) continue;
                handled.Add(form);
                // Field returns null where a form has no such field, so a plain form has no
                // CommonDialog and its text falls back to its title.
                var dialog = Field(form, "owner") as CommonDialog;
                string text = Field(form, "msgbox_text") as string ?? form.Text;
                texts.Add(text);
                // A null reply cancels file and folder dialogs; for other forms it matches no
                // button, so the form is closed.
                string reply = answer(text);
                if (dialog is FileDialog)
                {
                    // Mono's file dialog returns OK only through its own Open button.
                    if (reply != null) ((ComboBox)Field(dialog, "fileNameComboBox")).Text = reply;
                    ((Button)Field(dialog, reply == null ? "cancelButton" : "openSaveButton")).PerformClick();
                }
                else if (dialog is FolderBrowserDialog)
                {
                    if (reply != null) SetField(typeof(FolderBrowserDialog), dialog, "selectedPath", reply);
                    form.DialogResult = reply == null ? DialogResult.Cancel : DialogResult.OK;
                }
                else
                {
                    // Ampersands are removed, so "&Yes" matches "Yes"; if no caption matches, the
                    // form is closed instead.
                    var button = Controls(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == reply);
                    if (button != null) button.PerformClick(); else form.Close();
                }
            }
        }

        /// <summary>
        /// Depth-first: each child comes before its own children.
        /// </summary>
        public static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var grandChild in Controls(child)) yield return grandChild;
            }
        }

        /// <summary>
        /// Walks the base types because GetField does not return private fields declared on a base
        /// class; null means no field found or a null value.
        /// </summary>
        public static object Field(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return field.GetValue(target);
            }
            return null;
        }

        public static T Control<T>(object form, string name) where T : class
        {
            return (T)Field(form, name);
        }

        /// <summary>
        /// Looks only at the given type, so callers pass the type that declares the field; an
        /// unknown name throws NullReferenceException.
        /// </summary>
        public static void SetField(Type type, object target, string name, object value)
        {
            type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        /// <summary>
        /// Takes the first method with that name up the hierarchy; a name with overloads on one
        /// type throws AmbiguousMatchException.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (info != null)
                {
                    // Unwraps TargetInvocationException so tests see the exception the method
                    // raised.
                    try { return info.Invoke(target, args); }
                    catch (TargetInvocationException ex) { throw ex.InnerException; }
                }
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        /// <summary>Clicks a control's Click handler as a user click would.</summary>
        public static void Click(object form, string button)
        {
            // Click(form, "btnOk") calls btnOk_Click(form, EventArgs.Empty); the sender passed is
            // the form, not the button.
            Call(form, button + "_Click", form, EventArgs.Empty);
        }
    }
}
