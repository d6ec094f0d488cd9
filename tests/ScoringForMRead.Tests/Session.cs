using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelbeLio.ScoringForMRead.Tests
{
    /// <summary>
    /// Runs Program.Main on its own STA thread, as the program starts, and answers its message
    /// boxes from a timer on that thread. Mono reads HOME once per process, so each session
    /// clears the program's folders in it first: run the tests with HOME set to a new folder.
    /// </summary>
    internal sealed class Session : IDisposable
    {
        internal static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        internal static readonly string SettingsPath = Home + "/.local/share/BelbeLio/ScoringForMRead";
        internal static readonly string UserPath = Home + "/採点forマークシート読取君";
        internal static readonly string MasterPath = UserPath + "/■採点マスタ";
        internal static readonly string CsvPath = UserPath + "/■読取値CSV";
        internal static readonly string ResultPath = UserPath + "/■採点結果";

        /// <summary>Texts of the message boxes shown, in order.</summary>
        internal readonly List<string> Messages = new List<string>();
        internal readonly List<Exception> Errors = new List<Exception>();
        /// <summary>The button pressed for a message box, from its text.</summary>
        internal Func<string, DialogResult> Answer = text => DialogResult.OK;
        internal FormMain Main;
        Thread _thread;
        Control _invoker;

        internal Session(bool clear = true)
        {
            foreach (string dir in new[] { SettingsPath, UserPath })
            {
                if (clear && Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                }
            }
            Directory.CreateDirectory(SettingsPath);
            // As Program.Main sets it, for masters written before the start.
            Program.s_settingsPath = SettingsPath.Replace('/', '\\');
        }

        /// <summary>Starts Program.Main; with waitMain, returns once FormMain is shown.</summary>
        internal Session Start(bool waitMain = true)
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            _thread = new Thread(() =>
            {
                Application.ThreadException += (s, e) => Errors.Add(e.Exception);
                // Made on this thread, so that Invoke runs here what the test hands in.
                _invoker = new Control();
                _invoker.CreateControl();
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => AnswerMessageBoxes();
                timer.Start();
                ready.Set();
                try
                {
                    // Runs Program.Main with the program as the entry assembly, whose folder
                    // holds Assets and the manual.
                    AppDomain.CurrentDomain.ExecuteAssembly(typeof(Program).Assembly.Location);
                }
                catch (Exception ex)
                {
                    Errors.Add(ex);
                }
                timer.Dispose();
            });
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();
            ready.WaitOne();
            if (waitMain)
            {
                Main = WaitForm<FormMain>();
            }
            return this;
        }

        void AnswerMessageBoxes()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name != "MessageBoxForm" || !form.Visible || form.Tag != null)
                {
                    continue;
                }
                form.Tag = "answered";
                string text = (string)Field(form, "msgbox_text");
                Messages.Add(text);
                // Mono's message box returns the DialogResult that closes it.
                form.DialogResult = Answer(text);
            }
        }

        /// <summary>Waits for a form of type T that is loaded and shown.</summary>
        internal T WaitForm<T>() where T : Form
        {
            // Mono shows a dialog before its Load has run; its Shown event comes after.
            FieldInfo shown = typeof(Form).GetField("shown_raised", BindingFlags.NonPublic | BindingFlags.Instance);
            return WaitFor(() => Ui(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (shown == null || (bool)shown.GetValue(f)))), typeof(T).Name);
        }

        /// <summary>
        /// Waits for a dialog to be closed and disposed: what its caller does after it follows
        /// before the next call here runs.
        /// </summary>
        internal void WaitClosed(Form form)
        {
            WaitFor(() => Ui(() => form.IsDisposed ? form : null), form.Name + " closing");
        }

        internal T WaitFor<T>(Func<T> find, string what) where T : class
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (DateTime.Now < end && _thread.IsAlive)
            {
                T found = find();
                if (found != null)
                {
                    return found;
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException(what + " did not come; messages: " + string.Join(" / ", Messages) + "; errors: " + string.Join(" / ", Errors));
        }

        /// <summary>Runs on the program's thread and waits for the result.</summary>
        internal T Ui<T>(Func<T> func)
        {
            IAsyncResult call = _invoker.BeginInvoke(func);
            if (!call.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(60)))
            {
                throw new TimeoutException("the program's thread is busy; messages: " + string.Join(" / ", Messages));
            }
            return (T)_invoker.EndInvoke(call);
        }

        internal void Ui(Action action)
        {
            Ui<object>(() =>
            {
                action();
                return null;
            });
        }

        /// <summary>Runs on the program's thread without waiting, for what opens a dialog.</summary>
        internal void Post(Action action)
        {
            _invoker.BeginInvoke(action);
        }

        /// <summary>Clicks a form's button, a private field, on the program's thread.</summary>
        internal void Click(Form form, string button, bool wait = true)
        {
            Action click = () => ((Button)Field(form, button)).PerformClick();
            if (wait)
            {
                Ui(click);
            }
            else
            {
                Post(click);
            }
        }

        static readonly MethodInfo s_wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// A left click at a point of a control, as its window receives it: the control takes
        /// the focus, then the button goes down and up. Waits for what the click opens to close.
        /// </summary>
        internal void MouseClick(Control control, Point point)
        {
            Ui(() =>
            {
                IntPtr position = (IntPtr)((point.Y << 16) | point.X);
                s_wndProc.Invoke(control, new object[] { Message.Create(control.Handle, 0x201, (IntPtr)1, position) });
                s_wndProc.Invoke(control, new object[] { Message.Create(control.Handle, 0x202, IntPtr.Zero, position) });
            });
        }

        /// <summary>Keys pressed where the focus is, through the form's key processing first.</summary>
        internal void Key(Form form, params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                Send(form, 0x100, (int)key);
            }
        }

        /// <summary>Text typed where the focus is, one character after the other.</summary>
        internal void Type(Form form, string text)
        {
            foreach (char c in text)
            {
                Send(form, 0x102, c);
            }
        }

        void Send(Form form, int message, int parameter)
        {
            // The focus comes back to the form a little after a message box closes.
            Control focused = WaitFor(() => Ui(() => Focused(form)), "the focus");
            Ui(() =>
            {
                Message m = Message.Create(focused.Handle, message, (IntPtr)parameter, IntPtr.Zero);
                if (!focused.PreProcessMessage(ref m))
                {
                    s_wndProc.Invoke(focused, new object[] { m });
                }
            });
        }

        static Control Focused(Control control)
        {
            return control.Focused ? control : control.Controls.Cast<Control>().Select(Focused).FirstOrDefault(c => c != null);
        }

        internal static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>Waits for the program's thread to end, as after 終了.</summary>
        internal bool WaitForExit()
        {
            return _thread.Join(TimeSpan.FromSeconds(60));
        }

        public void Dispose()
        {
            // Dialogs are closed first, the top one each time: an exit asked while a dialog is
            // open ends the dialog's loop only, and the main loop goes on.
            for (int i = 0; i < 10 && _thread != null && _thread.IsAlive; i++)
            {
                Post(() =>
                {
                    foreach (Extend.FormEx form in Application.OpenForms.OfType<Extend.FormEx>())
                    {
                        form.EnableClose = true;
                    }
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (dialog != null)
                    {
                        dialog.Close();
                    }
                    else
                    {
                        Application.Exit();
                    }
                });
                _thread.Join(TimeSpan.FromSeconds(3));
            }
        }
    }
}
