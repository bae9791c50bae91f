using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace UnshackleGUI.Tests
{
    public class SchedulerFormTests
    {
        /// <summary>
        /// ALPHA gets cookies from Root, BETA has a service folder but no cookies, and GAMMA has no
        /// service folder.
        /// </summary>
        private const string Profiles = "{ \"Default\": { \"Language\": \"en US\", \"Service\": \"ALPHA\" }, \"NoCookie\": { \"Service\": \"BETA\" }, \"Gone\": { \"Service\": \"GAMMA\" } }";

        private static string Root()
        {
            var root = Ui.MakeRoot("ALPHA", "BETA");
            Ui.AddCookies(root, "ALPHA");
            return root;
        }

        /// <summary>
        /// Fails when more than one live scheduler is open, which is why Open shuts earlier ones
        /// down.
        /// </summary>
        private static SchedulerForm Scheduler() => Application.OpenForms.OfType<SchedulerForm>().Single(f => !f.IsDisposed);

        private static DataGridView Grid(SchedulerForm s) => Ui.Find<DataGridView>(s, "gridJobs");

        private static List<SchedulerJob> Jobs(SchedulerForm s) => Grid(s).Rows.Cast<DataGridViewRow>().Select(r => (SchedulerJob)r.DataBoundItem).ToList();

        private static JArray SavedJobs() => JArray.Parse(File.ReadAllText(Ui.AppFile("jobs.json")));

        /// <summary>
        /// Reads the private field by name; renaming it breaks every test that ticks.
        /// </summary>
        private static Timer Runner(SchedulerForm s) => (Timer)typeof(SchedulerForm).GetField("_runnerTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s);

        /// <summary>
        /// Raises the runner's tick instead of waiting 10 seconds, then waits until no task runs.
        /// </summary>
        private static void Tick(SchedulerForm s, bool wait = true)
        {
            // OnTick raises the timer's Tick on this thread at once.
            typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Runner(s), new object[] { EventArgs.Empty });
            if (wait) Ui.WaitFor(() => Jobs(s).All(j => j.Status != "Running..."));
        }

        /// <summary>
        /// Fills the task form and presses Add Task; the start defaults to a minute ago.
        /// </summary>
        private static SchedulerJob AddTask(SchedulerForm s, string name, string url, string profile = "Default",
            DateTime? start = null, int retries = 3, int delay = 15, string post = "", string trigger = "rbOneTime", params string[] days)
        {
            Ui.Find<TextBox>(s, "txtName").Text = name;
            Ui.Find<TextBox>(s, "txtUrl").Text = url;
            Ui.Find<ComboBox>(s, "comboProfile").SelectedItem = profile;
            // A start one minute ago makes a one-time task due on the next tick.
            Ui.Find<DateTimePicker>(s, "dtPicker").Value = start ?? DateTime.Now.AddMinutes(-1);
            Ui.Find<NumericUpDown>(s, "numRetries").Value = retries;
            Ui.Find<NumericUpDown>(s, "numRetryDelay").Value = delay;
            Ui.Find<TextBox>(s, "txtPostCmd").Text = post;
            Ui.Find<RadioButton>(s, trigger).Checked = true;
            foreach (var day in days) Ui.Find<CheckBox>(s, day).Checked = true;
            Ui.Find<Button>(s, "btnAddUpdate").PerformClick();
            // A new task is expected as the last row.
            return Jobs(s).Last();
        }

        [Fact]
        public void TasksAreAddedEditedDeletedAndComeBack()
        {
            var main = Ui.StartMain(Root(), Profiles);
            var s = Scheduler();
            Assert.True(s.Visible);
            var add = Ui.Find<Button>(s, "btnAddUpdate");
            Assert.Equal(new[] { "Please enter a URL or ID." }, Ui.Answering(add.PerformClick));
            Assert.Empty(Jobs(s));

            AddTask(s, "One", "show-1", start: DateTime.Now.AddHours(1));
            AddTask(s, "Two", "show-2", "NoCookie", DateTime.Now.AddHours(1));
            Assert.Equal(new[] { "One", "Two" }, SavedJobs().Select(j => (string)j["Name"]));

            var grid = Grid(s);
            // Selecting a row loads the task into the form, and the button then updates rather
            // than adds.
            grid.CurrentCell = grid.Rows[0].Cells[0];
            Assert.Equal("show-1", Ui.Text(s, "txtUrl"));
            Ui.Find<TextBox>(s, "txtName").Text = "Renamed";
            Assert.Equal(new[] { "Task Updated!" }, Ui.Answering(add.PerformClick));
            Assert.Equal(new[] { "Renamed", "Two" }, Jobs(s).Select(j => j.Name));

            grid.CurrentCell = grid.Rows[1].Cells[0];
            Ui.Find<Button>(s, "btnToolNew").PerformClick();
            Assert.Equal(("", "Add Task"), (Ui.Text(s, "txtName"), add.Text));

            // Column 5 is Enabled; unticking it is saved without pressing Save.
            grid.Rows[0].Cells[5].Value = false;
            Assert.False((bool)SavedJobs()[0]["Enabled"]);

            grid.CurrentCell = grid.Rows[1].Cells[0];
            Assert.Equal(new[] { "Delete task 'Two'?" }, Ui.Answering(Ui.Find<Button>(s, "btnToolDelete").PerformClick, "Yes"));
            Ui.Find<Button>(s, "btnToolSave").PerformClick();

            main.Close();
            using var restarted = Ui.Open();
            var back = Jobs(Scheduler()).Single();
            Assert.Equal(("Renamed", false), (back.Name, back.Enabled));
        }

        [Fact]
        public void OnAFirstStartTasksRunInTheBrowsedRootWithTheServiceShown()
        {
            var root = Root();
            using var main = Ui.StartMain(null);
            Ui.Browse(main, root);
            var s = Scheduler();
            // With no config the task takes the browsed root and the service shown in the main
            // window.
            var first = AddTask(s, "First", "ep-60");
            Tick(s);
            Assert.Equal("Success", first.Status);
            Assert.True(File.Exists(Path.Combine(root, "downloads", "ALPHA", "ep-60")));

            Ui.Find<ComboBox>(main, "comboService").SelectedItem = "BETA";
            AddTask(s, "Second", "ep-61");
            Tick(s);
            // The service chosen in the main window afterwards is used by the next task.
            Assert.Contains("[CMD]: uv run unshackle dl BETA \"ep-61\"", Ui.Text(s, "txtLog"));
        }

        [Fact]
        public void TriggersWorkOutTheNextRun()
        {
            using var main = Ui.StartMain(Root(), Profiles);
            var s = Scheduler();
            // An hour ago on the hour, e.g. 13:00 when it is 14:25.
            var start = DateTime.Today.AddHours(DateTime.Now.Hour - 1);
            Ui.Find<TextBox>(s, "txtUrl").Text = "week-0";
            Ui.Find<RadioButton>(s, "rbWeekly").Checked = true;
            Assert.Equal(new[] { "Please tick at least one weekday." }, Ui.Answering(Ui.Find<Button>(s, "btnAddUpdate").PerformClick));
            Assert.Empty(Jobs(s));

            var inThreeDays = start.AddDays(3);

            // Weekday boxes are "chk" plus the first three letters of the day name, e.g. "chkThu".
            var weekly = AddTask(s, "Weekly", "week-1", start: start, trigger: "rbWeekly", days: "chk" + inThreeDays.DayOfWeek.ToString().Substring(0, 3));
            // Only that weekday is ticked, so the next run is the same hour three days on.
            Assert.Equal(inThreeDays, weekly.ScheduledTime);

            var daily = AddTask(s, "Daily", "day-1", start: start, trigger: "rbDaily");
            // A daily start already past moves one day on when added.
            Assert.Equal(start.AddDays(1), daily.ScheduledTime);
            daily.ScheduledTime = start;
            Tick(s);
            // After a daily run the task stays enabled, returns to Pending and is set one day
            // later.
            Assert.Equal(("Pending", true, start.AddDays(1)), (daily.Status, daily.Enabled, daily.ScheduledTime));
        }

        [Fact]
        public void RunnerRunsDueTasksAndJudgesEachOutcome()
        {
            var root = Root();
            using var main = Ui.StartMain(root, Profiles);
            var s = Scheduler();
            var post = Path.Combine(root, "post.txt");
            // Surrounding spaces and quotes are expected to be removed, giving "show-1" quoted
            // once in the command.
            var ok = AddTask(s, "Ok", " \"show-1\" ", post: $"echo done > {post}");
            // Ok downloads show-1 first, so this task finds the file, is skipped and runs no post
            // command.
            var skip = AddTask(s, "Skip", "show-1", post: $"echo done > {post}.skip");
            // A missing cookie ends in Auth Failed and disables the task without retrying.
            var auth = AddTask(s, "Auth", "show-2", "NoCookie");
            var gone = AddTask(s, "Gone", "show-3", "Gone", retries: 2, delay: 0);
            var later = AddTask(s, "Later", "show-4", start: DateTime.Now.AddHours(1));

            Tick(s);
            // The post command runs on its own, so the test waits for its file and pumps a little
            // longer.
            Ui.WaitFor(() => File.Exists(post));
            Ui.Pump(500);
            var log = Ui.Text(s, "txtLog");
            Assert.Contains("[CMD]: uv run unshackle dl --lang \"en US\" ALPHA \"show-1\"", log);
            Assert.Contains("[CMD]: Downloaded in", log);
            Assert.Equal(("Success", false), (ok.Status, ok.Enabled));
            Assert.Contains("[INFO] Job 'Skip' skipped (File exists).", log);
            Assert.False(File.Exists(post + ".skip"));
            Assert.Equal(("Auth Failed", false), (auth.Status, auth.Enabled));
            Assert.Equal("Retrying (1/2)", gone.Status);
            Assert.InRange(gone.ScheduledTime, DateTime.Now.AddMinutes(14), DateTime.Now.AddMinutes(15));
            Assert.Equal("Pending", later.Status);
            // scheduler.log is read from the working directory, not from the binaries folder.
            Assert.Contains("[SUCCESS] Job 'Ok' finished.", File.ReadAllText("scheduler.log"));
            // The runner writes the default success strings when the file is missing.
            Assert.Equal(new[] { "downloaded in", "processed all titles", "100%" }, File.ReadAllLines(Ui.AppFile("success_strings.txt")));

            gone.ScheduledTime = DateTime.Now.AddMinutes(-1);
            Tick(s);
            // A retry counts up to the limit, here 2, and the task stays enabled.
            Assert.Equal(("Retrying (2/2)", true), (gone.Status, gone.Enabled));
            gone.ScheduledTime = DateTime.Now.AddMinutes(-1);
            Tick(s);
            // One failure past the limit marks the task Failed and disables it.
            Assert.Equal(("Failed", false), (gone.Status, gone.Enabled));

            // A tick while another still runs its first task: the second task runs once.
            var first = AddTask(s, "First", "show-8");
            var second = AddTask(s, "Second", "show-9");
            // The pause lets First start before the second tick arrives.
            Tick(s, wait: false);
            Ui.Pump(500);
            Tick(s);
            Assert.Equal(("Success", "Success"), (first.Status, second.Status));
            Assert.Single(Regex.Matches(Ui.Text(s, "txtLog"), "Executing Job 'Second'"));
        }

        [Fact]
        public void SuccessWordCountsDespiteNonZeroExitCode()
        {
            // Starting once sets up the files; the success strings are replaced after closing,
            // because StartMain would delete them.
            Ui.StartMain(Root(), Profiles).Close();
            File.WriteAllLines(Ui.AppFile("success_strings.txt"), new[] { "", " No Cookies " });
            using var main = Ui.Open();
            var s = Scheduler();
            var task = AddTask(s, "Word", "show-7", "NoCookie");
            Tick(s);
            Assert.Contains("403 Unauthorized", Ui.Text(s, "txtLog"));
            // A success string found in the output counts as success although the tool reported
            // 403.
            Assert.Equal("Success", task.Status);
        }

        [Fact]
        public void RunNowRunsTheSelectedTaskAfterAsking()
        {
            using var main = Ui.StartMain(Root(), Profiles);
            var s = Scheduler();
            var task = AddTask(s, "Now", "show-5", start: DateTime.Now.AddHours(1));
            var run = Ui.Find<Button>(s, "btnToolRun");
            // No row is current yet, so Run asks for a selection.
            Assert.Equal(new[] { "Please select a task to run." }, Ui.Answering(run.PerformClick));

            var grid = Grid(s);
            grid.CurrentCell = grid.Rows[0].Cells[0];
            // The context menu asks the same question, and No leaves the task untouched.
            Assert.Equal(new[] { "Run 'Now' immediately?" }, Ui.Answering(grid.ContextMenuStrip.Items["menuRun"].PerformClick, "No"));
            Assert.Equal("Pending", task.Status);
            // dialogs: 2 makes Answering also wait for the completion message.
            Assert.Equal(new[] { "Run 'Now' immediately?", "Run completed. Check log for details." }, Ui.Answering(run.PerformClick, "Yes", dialogs: 2));
            Assert.Equal("Success", task.Status);
        }

        [Fact]
        public void ClosingTheSchedulerHidesItAndTheMainWindowEndsIt()
        {
            var main = Ui.StartMain(Root(), Profiles);
            var s = Scheduler();
            var task = AddTask(s, "Hidden", "show-6");
            s.Close();
            Ui.Pump();
            Assert.False(s.Visible || s.IsDisposed);
            // Closing only hides the scheduler; its runner keeps ticking.
            Assert.True(Runner(s).Enabled);
            Tick(s);
            Assert.Equal("Success", task.Status);

            main.Close();
            Ui.Pump();
            // Closing the main window disposes the scheduler.
            Assert.True(s.IsDisposed);
        }
    }
}
