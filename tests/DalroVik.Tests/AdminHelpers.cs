using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TCWebAPI;
using Xunit;

namespace DalroVik.Tests
{
    /// <summary>
    /// Answers the modal windows a form opens on the test's thread while its loop runs: message boxes
    /// (their texts are kept), file dialogs (given the next queued path) and forms of chosen types (a
    /// handler runs; it closes the form). Actions are posted to the form, so a window they open in turn
    /// is answered by a later tick.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        public Func<string, DialogResult> Answer = text => DialogResult.OK;
        public readonly Queue<string> Files = new Queue<string>();
        private readonly Dictionary<string, Action<Form>> handlers = new Dictionary<string, Action<Form>>();
        private readonly Dictionary<Form, DateTime> handled = new Dictionary<Form, DateTime>(), seen = new Dictionary<Form, DateTime>();
        private readonly Timer timer = new Timer { Interval = 30 };
        // the progress dialog's caller blocks this thread until the dialog is activated, and the window
        // manager does not activate a window over a modal one: its activation is raised from outside
        private readonly System.Threading.Timer progressTimer;
        private readonly HashSet<Form> progress = new HashSet<Form>();

        public Dialogs()
        {
            timer.Tick += (s, e) => Tick();
            timer.Start();
            progressTimer = new System.Threading.Timer(_ => ActivateProgress(), null, 100, 100);
        }

        private void ActivateProgress()
        {
            try
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.GetType().Name.StartsWith("ProgressBarForm") && f.IsHandleCreated && progress.Add(f))
                        f.BeginInvoke((Action)(() => Ui.Call(f, "OnActivated", EventArgs.Empty)));
            }
            catch (Exception) { }
        }

        public Dialogs On<T>(Action<T> handler) where T : Form
        {
            handlers[typeof(T).Name] = f => handler((T)f);
            return this;
        }

        private void Tick()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible) continue;
                if (handled.TryGetValue(f, out DateTime since))
                {
                    // a window left open (a button that did nothing) ends the test instead of hanging it; closed
                    // outside this tick, so that a question its closing asks is answered
                    if (DateTime.Now - since > TimeSpan.FromSeconds(20)) { Texts.Add("timeout: " + f.Text); handled[f] = DateTime.MaxValue.AddYears(-1); f.BeginInvoke((Action)f.Close); }
                    continue;
                }
                string type = f.GetType().Name;
                if (type == "MessageBoxForm")
                {
                    handled[f] = DateTime.Now;
                    string text = Ui.Field<string>(f, "msgbox_text");
                    Texts.Add(text);
                    DialogResult r = Answer(text);
                    MessageBoxButtons b = Ui.Field<MessageBoxButtons>(f, "msgbox_buttons");
                    if (b == MessageBoxButtons.OK) r = DialogResult.OK;
                    f.DialogResult = r;
                }
                else if (type.StartsWith("ProgressBarForm"))
                {
                    // the progress dialog's caller waits for its first activation
                    handled[f] = DateTime.MaxValue.AddYears(-1);
                    f.BeginInvoke((Action)f.Activate);
                }
                else if (type == "DialogForm" && Files.Count > 0)
                {
                    handled[f] = DateTime.Now;
                    // Mono's file dialog: its file name box is the plain editable ComboBox
                    ComboBox name = Ui.All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList);
                    name.Text = Files.Dequeue();
                    Button ok = Ui.All(f).OfType<Button>().First(x => x.Text.Replace("&", "") == "Save" || x.Text.Replace("&", "") == "Open");
                    f.BeginInvoke((Action)ok.PerformClick);
                }
                else if (handlers.TryGetValue(type, out Action<Form> h))
                {
                    // a form is handled once its Shown work is done
                    if (!seen.ContainsKey(f)) seen[f] = DateTime.Now;
                    if (DateTime.Now - seen[f] < TimeSpan.FromMilliseconds(150)) continue;
                    handled[f] = DateTime.Now;
                    f.BeginInvoke((Action)(() => h(f)));
                }
            }
        }

        public void Dispose()
        {
            progressTimer.Dispose();
            timer.Stop();
            timer.Dispose();
        }
    }

    internal static class Ui
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            MethodInfo m = o.GetType().GetMethods(Any).First(x => x.Name == name && x.GetParameters().Length == args.Length);
            try { return m.Invoke(o, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>
        /// Clicks a button as a user does: the focus moves to it first, so a text box keeps no caret while the
        /// progress dialog the click may show paints on its own thread (Mono draws the caret from there and
        /// crashed when the text box freed it at the same time).
        /// </summary>
        public static void Press(Button b)
        {
            b.Focus();
            b.PerformClick();
        }

        /// <summary>A handler as the designer wires it (sender and empty event args).</summary>
        public static void Click(object form, string handler) => Call(form, handler, null, EventArgs.Empty);

        public static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// Runs this thread's window messages in passes 10 ms apart, at least one, until <paramref name="until"/>
        /// holds after a pass; fails the test when it still does not after <paramref name="ms"/> milliseconds
        /// (20 s unless given), with <paramref name="why"/>'s text. Without a condition it is a pause: passes
        /// for ms (50 unless given).
        /// </summary>
        public static void Pump(Func<bool> until = null, int? ms = null, Func<string> why = null)
        {
            int limit = ms ?? (until == null ? 50 : 20000);
            var clock = System.Diagnostics.Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
                if (until != null && until()) return;
            } while (clock.ElapsedMilliseconds < limit);
            Assert.True(until == null || until(), "timed out after " + limit + " ms " + why?.Invoke());
        }
    }

    internal static class Cloud
    {
        public const string Admin = "domainadmin", Member = "member", PartnerAdmin = "partneradmin", ProjectA = "Admin-A", ProjectB = "Admin-B", Notice = "Maintenance notice";
        static bool seeded;

        /// <summary>The program's own sign-in and project choice, as an administrator of a domain of its own.</summary>
        public static WebApi SignIn(CloudFixture cloud, string user = Admin, string project = ProjectA)
        {
            if (!seeded)
            {
                cloud.Seed("--domain", "admindom:Admin Domain", "--contract", "standard", "--start", "2020/01/01", "--end", "2099/12/31", "--accounts", "50", "--partners", "5",
                    "--user", Admin + ":secret:TS0,TS1", "--user", Member + ":secret:TS1", "--project", ProjectA, "--project", ProjectB, "--notice", "1:" + Notice);
                // a partner administrator of project A alone
                cloud.Seed("--domain", "admindom", "--user", PartnerAdmin + ":secret:TS0P", "--project", ProjectA);
                seeded = true;
            }
            CloudFixture.SignIn(user, project);
            return Class_fuc._WebApi;
        }

        public static string ProjectId(string name) => Class_fuc._WebApi.ProjectList.Find(p => p.Name == name)?.Id;

        public static List<TerioUser> Users()
        {
            var all = new List<TerioUser>();
            Class_fuc._WebApi.GetAllUser(all);
            return all;
        }
    }
}
