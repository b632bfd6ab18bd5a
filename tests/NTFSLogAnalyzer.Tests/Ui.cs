using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace NTFSLogAnalyzer.Tests
{
    /// <summary>
    /// Runs a test's forms on a thread of their own, as the program's UI thread, and answers the
    /// modal dialogs they open through the open forms.
    /// </summary>
    public class Ui : IDisposable
    {
        /// <summary>Text of each dialog answered, in order (a message box's text, else the form's name)</summary>
        public readonly List<string> Dialogs = new List<string>();
        private readonly Func<string, DialogResult> m_answer;
        private readonly HashSet<Form> m_answered = new HashSet<Form>();
        private readonly Thread m_watcher;
        private volatile bool m_stop;

        /// <summary>File names the saved scans dialog listed, in order</summary>
        public readonly List<string> Listed = new List<string>();

        /// <summary>The file name typed into a save dialog before Save is pressed</summary>
        public string SavePath;

        /// <summary>
        /// p_answer chooses the answer to a dialog from its text: Yes or No to a question; for the
        /// saved scans dialog, OK opens the first one and Cancel cancels. Other message boxes get OK.
        /// </summary>
        public Ui(Func<string, DialogResult> p_answer = null)
        {
            m_answer = p_answer ?? (text => DialogResult.Yes);
            m_watcher = new Thread(Watch) { IsBackground = true };
            m_watcher.Start();
        }

        private static readonly BlockingCollection<Action> s_work = new BlockingCollection<Action>();
        private static Thread s_thread;

        /// <summary>
        /// Runs p_body on the tests' one UI thread, as the program's UI thread: Mono's WinForms
        /// marshals to the first thread that made a control, so every test's forms live on it.
        /// </summary>
        public static void Run(Action p_body)
        {
            lock (s_work)
            {
                if (null == s_thread)
                {
                    s_thread = new Thread(() =>
                    {
                        Action work;
                        while (true)
                        {
                            if (s_work.TryTake(out work, 10))
                                work();
                            else
                                Application.DoEvents();
                        }
                    }) { IsBackground = true };
                    s_thread.SetApartmentState(ApartmentState.STA);
                    s_thread.Start();
                }
            }
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            s_work.Add(() => { try { p_body(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            if (!done.WaitOne(180000))
                throw new TimeoutException("UI thread did not end");
            if (null != error)
                throw new Exception("UI thread failed", error);
        }

        /// <summary>Pumps the UI thread's messages until p_condition holds; false on time-out</summary>
        public static bool WaitFor(Func<bool> p_condition, int p_ms = 30000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!p_condition())
            {
                if (watch.ElapsedMilliseconds > p_ms)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>The first control of type T under p_root</summary>
        public static T Find<T>(Control p_root) where T : Control
        {
            foreach (Control child in p_root.Controls)
            {
                T found = child as T ?? Find<T>(child);
                if (null != found)
                    return found;
            }
            return null;
        }

        /// <summary>The control named p_name under p_root</summary>
        public static T Named<T>(Control p_root, string p_name) where T : Control
        {
            return (T)p_root.Controls.Find(p_name, true).Single();
        }

        public static string MessageText(Form p_form)
        {
            FieldInfo text = p_form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return null == text ? null : (string)text.GetValue(p_form);
        }

        private void Watch()
        {
            while (!m_stop)
            {
                try
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (m_answered.Contains(form) || !form.IsHandleCreated || !form.Visible)
                            continue;
                        string text = MessageText(form);
                        bool save = "DialogForm" == form.GetType().Name;
                        if (null == text && !save && form.Name != "RecentCases")
                            continue;
                        m_answered.Add(form);
                        lock (Dialogs)
                            Dialogs.Add(text ?? (save ? form.Text : form.Name));
                        DialogResult answer = m_answer(text ?? form.Name);
                        form.BeginInvoke(new MethodInvoker(() =>
                        {
                            if (save)
                                Save(form);
                            else
                                Answer(form, text, answer);
                        }));
                    }
                }
                catch (InvalidOperationException)
                {
                }
                Thread.Sleep(50);
            }
        }

        private void Answer(Form p_form, string p_text, DialogResult p_answer)
        {
            if (null == p_text)
            {
                Listed.AddRange(Find<DataGridView>(p_form).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
                Named<Button>(p_form, DialogResult.OK == p_answer ? "sysButtonOpen" : "sysButtonCancel").PerformClick();
            }
            else
            {
                FieldInfo buttons = p_form.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance);
                p_form.DialogResult = MessageBoxButtons.YesNo == (MessageBoxButtons)buttons.GetValue(p_form) ? p_answer : DialogResult.OK;
            }
        }

        /// <summary>Types SavePath as the file name of a save dialog and presses Save</summary>
        private void Save(Form p_form)
        {
            p_form.Controls.OfType<ComboBox>().First(c => ComboBoxStyle.DropDownList != c.DropDownStyle).Text = SavePath;
            p_form.Controls.OfType<Button>().First(b => "Save" == b.Text).PerformClick();
        }

        public bool Saw(string p_text)
        {
            lock (Dialogs)
                return Dialogs.Contains(p_text);
        }

        public void Dispose()
        {
            m_stop = true;
            m_watcher.Join();
        }
    }
}
