using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace obteNix.Tests
{
    /// <summary>
    /// Runs the designer in a fresh AppDomain (its settings, languages and trial are static, and
    /// are loaded once a program run), on an STA thread, under the X display that xvfb-run gives,
    /// with its settings folder inside the sandbox.
    /// </summary>
    public class Gui : MarshalByRefObject
    {
        /// <summary>
        /// Starts frmMain with args, shows it, and runs scenario(form, sandbox folder) on its
        /// thread. The scenario must capture nothing (it crosses into the other AppDomain).
        /// </summary>
        public static void Run(Sandbox box, Action<frmMain, string> scenario, params string[] args)
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", box[".config"]);
            // Mono's file dialogs remember their last folder across runs; one since deleted (an old
            // sandbox) makes the next dialog stop on an error box, so each run starts without it
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono/mwf_config"));
            Environment.SetEnvironmentVariable("MONO_IOMAP", "all");
            AppDomain domain = AppDomain.CreateDomain("designer", null, new AppDomainSetup
            {
                ApplicationBase = Sandbox.BinDir,
                ConfigurationFile = Path.Combine(Sandbox.BinDir, "obteNix.exe.config")
            });
            try
            {
                // from the build folder, not the runner's shadow copy, so the programs find their native stand-ins
                var gui = (Gui)domain.CreateInstanceFromAndUnwrap(Path.Combine(Sandbox.BinDir, Path.GetFileName(typeof(Gui).Assembly.Location)), typeof(Gui).FullName);
                gui.RunHere(scenario, args, box.Dir);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
                AppDomain.Unload(domain);
            }
        }

        public void RunHere(Action<frmMain, string> scenario, string[] args, string dir)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    using (var form = new frmMain(args))
                    {
                        form.Show();
                        Application.DoEvents();
                        scenario(form, dir);
                    }
                }
                catch (Exception ex)
                {
                    error = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                throw new Exception(error.GetType().Name + ": " + error.Message + "\n" + error.StackTrace);
        }

        /// <summary>Calls a handler (or any method) of the form by name.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                                 .First(x => x.Name == method && x.GetParameters().Length == args.Length);
            object ret = m.Invoke(target, args);
            Application.DoEvents();
            return ret;
        }

        /// <summary>Clicks a handler of the form: method(sender null, EventArgs.Empty).</summary>
        public static void Click(frmMain form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        /// <summary>Fails unless a control placed on the form lies inside the form's client area.</summary>
        public static void Inside(frmMain form, Control control)
        {
            Assert.True(form.ClientRectangle.Contains(control.Bounds), control.Name + " " + control.Bounds + " is outside " + form.ClientRectangle);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>
        /// Answers the next modal window that opens while action runs: when a form whose type
        /// name contains typeName shows, answer(form) runs on it (e.g. fills fields and closes it).
        /// </summary>
        public static void Answering(string typeName, Action<Form> answer, Action action)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            bool answered = false;
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.GetType().Name.Contains(typeName));
                if (f == null || answered)
                    return;
                answered = true;
                timer.Stop();
                answer(f);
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
            Assert.True(answered, "no " + typeName + " window opened");
        }

        /// <summary>Runs action and fails if it opens any window (which would otherwise wait forever).</summary>
        public static void NoWindow(Action action)
        {
            string opened = null;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal);
                if (f == null)
                    return;
                opened = f.GetType().Name + " \"" + f.Text + "\"";
                f.Close();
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
            Assert.True(opened == null, opened + " opened");
        }

        static IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));
        }

        /// <summary>Presses the button of a window by its text (a MessageBox's Yes, a dialog's OK).</summary>
        public static void Press(Form f, string text)
        {
            All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>Answers a (Mono) file dialog: types path as the file name and presses Open or Save.</summary>
        public static void ChooseFile(Form f, string path)
        {
            Label label = All(f).OfType<Label>().First(x => x.Text == "File name:");
            All(f).OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - label.Top)).First().Text = path;
            All(f).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
        }
    }
}
