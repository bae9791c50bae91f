using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UnshackleGUI.Tests
{
    /// <summary>
    /// Starts the program's windows on the test's thread, as Program.Main does, finds their named
    /// controls, pumps their messages and answers their modal dialogs.
    /// </summary>
    internal static class Ui
    {
        public static string AppFile(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

        /// <summary>
        /// A new Root with a folder per service under unshackle/services, in the home folder, where
        /// the folder dialog finds it.
        /// </summary>
        public static string MakeRoot(params string[] services)
        {
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "unshackle-tests", Guid.NewGuid().ToString("N"));
            foreach (var s in services) Directory.CreateDirectory(Path.Combine(root, "unshackle", "services", s));
            return root;
        }

        public static void AddCookies(string root, string service)
        {
            Directory.CreateDirectory(Path.Combine(root, "unshackle", "cookies", service));
            File.WriteAllText(Path.Combine(root, "unshackle", "cookies", service, "cookies.txt"), "c");
        }

        /// <summary>
        /// Writes config.json (none when root is null), clears the program's other files, and
        /// opens the main window.
        /// </summary>
        public static MainForm StartMain(string? root, string profiles = "{}")
        {
            foreach (var f in new[] { "config.json", "jobs.json", "success_strings.txt" }) File.Delete(AppFile(f));
            if (root != null)
                File.WriteAllText(AppFile("config.json"), $"{{ \"RootPath\": {Newtonsoft.Json.JsonConvert.ToString(root)}, \"BinaryName\": \"uv\", \"Profiles\": {profiles} }}");
            return Open();
        }

        /// <summary>
        /// Starts the program on the files as they are, as Program.Main does, after ending the
        /// windows that earlier tests left open.
        /// </summary>
        public static MainForm Open()
        {
            foreach (var old in Application.OpenForms.OfType<SchedulerForm>().ToList()) old.Shutdown();
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var form = new MainForm();
            form.Show();
            Pump();
            return form;
        }

        public static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        public static string Text(Control form, string name) => Find<Control>(form, name).Text;

        public static void Pump(int ms = 100)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
        }

        public static void WaitFor(Func<bool> done, int ms = 20000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Pump(50);
            }
        }

        /// <summary>
        /// Runs action, waiting for as many dialogs as given; each modal dialog it opens is shown
        /// to fill, then answered with the button whose text is answer, else its accept button.
        /// Returns what each dialog said.
        /// </summary>
        public static List<string> Answering(Action action, string answer = "OK", Action<Form>? fill = null, int dialogs = 0)
        {
            var said = new List<string>();
            var seen = new HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && seen.Add(f)).ToList())
                {
                    var text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog);
                    said.Add(text as string ?? dialog.Text);
                    fill?.Invoke(dialog);
                    var button = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == answer);
                    (button ?? (Button)dialog.AcceptButton).PerformClick();
                }
            };
            timer.Start();
            try { action(); WaitFor(() => said.Count >= dialogs); Pump(); }
            finally { timer.Dispose(); }
            return said;
        }

        /// <summary>
        /// Picks path with the folder button, as the user does in the folder dialog.
        /// </summary>
        public static void Browse(MainForm form, string path) => Answering(Find<Button>(form, "btnBrowse").PerformClick, "OK", d =>
        {
            var tree = d.Controls.OfType<TreeView>().Single();
            tree.GetType().GetProperty("SelectedPath", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tree, path);
        });

        /// <summary>
        /// Edits one row of the property grid as the user does, so the grid raises
        /// PropertyValueChanged.
        /// </summary>
        public static void EditGrid(MainForm form, string label, object value)
        {
            var grid = Find<PropertyGrid>(form, "pgProfile");
            GridItem item = grid.SelectedGridItem;
            while (item.Parent != null) item = item.Parent;
            var row = All(item).First(i => i.Label == label);
            var setValue = row.GetType().GetMethod("SetValue", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(object), typeof(string).MakeByRefType() }, null);
            setValue.Invoke(row, new object?[] { value, null });
            Pump();
        }

        public static IEnumerable<GridItem> All(GridItem item) =>
            item.GridItems.Cast<GridItem>().SelectMany(i => new[] { i }.Concat(All(i)));
    }
}
