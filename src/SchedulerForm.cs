/*
 * Keeps a list of scheduled download jobs in jobs.json, shows them in a grid with an edit panel,
 * and runs due jobs by starting a command line through cmd.exe. The constructor loads the success
 * keywords, wires the UI, loads the jobs and only then starts a 10-second timer. Each tick picks
 * jobs that are enabled, pending or retrying and past their time, then RunJob builds the command,
 * captures the output and judges the outcome. HandleSuccess or HandleFailure then reschedules or
 * disables the job, and SaveJobs writes the whole list back. The timer, the buttons and the grid
 * all share the one _jobs list, and closing the window by hand only hides it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace UnshackleGUI
{
    public class SchedulerForm : Form
    {
        /// <summary>
        /// Resolved against the application's base directory, so the jobs file does not depend on
        /// the current working directory.
        /// </summary>
        private string _jobsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "jobs.json");
        /// <summary>
        /// One keyword per line; RunJob matches them in lower case against the captured output.
        /// </summary>
        private string _successStringsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "success_strings.txt");
        
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and its handler may touch controls
        /// and _jobs directly.
        /// </summary>
        private Timer _runnerTimer;
        /// <summary>
        /// Bound to the grid; LoadJobs may swap in a new instance, which is why it binds the grid
        /// again.
        /// </summary>
        private BindingList<SchedulerJob> _jobs = new BindingList<SchedulerJob>();
        private List<string> _profiles;
        private string _rootPath;
        private string _binaryName;
        /// <summary>
        /// Null means the editor is in Add mode; otherwise BtnAdd_Click writes the fields straight
        /// into this object, which is already in _jobs.
        /// </summary>
        private SchedulerJob _editingJob = null;
        /// <summary>
        /// Trimmed and lower-cased, so matching in RunJob is case-insensitive.
        /// </summary>
        private List<string> _successKeywords = new List<string>();

        // 🔥 CONTROL VARIABLŲ
        private bool _forceClose = false; 

        private IContainer components;
        private Panel pnlToolbar;
        private Button btnToolNew;
        private Button btnToolSave;
        private Button btnToolRun;
        private Button btnToolDelete;
        private DataGridView gridJobs;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem menuRun;
        private ToolStripMenuItem menuDelete;
        private GroupBox grpDetails;
        private Button btnAddUpdate;
        private TextBox txtName;
        private Label lblName;
        private TextBox txtUrl;
        private Label lblUrl;
        private ComboBox comboProfile;
        private Label lblProfile;
        private TextBox txtPostCmd;
        private Label lblPostCmd;
        private NumericUpDown numRetries;
        private Label lblRetries;
        private NumericUpDown numRetryDelay;
        private Label lblRetryDelay;
        private Label lblRetryStatus;
        private GroupBox grpTrigger;
        private RadioButton rbOneTime;
        private RadioButton rbDaily;
        private RadioButton rbWeekly;
        private DateTimePicker dtPicker;
        private Label lblStartTime;
        private Panel pnlWeekly;
        private CheckBox chkMon;
        private CheckBox chkTue;
        private CheckBox chkWed;
        private CheckBox chkThu;
        private CheckBox chkFri;
        private CheckBox chkSat;
        private CheckBox chkSun;
        private TextBox txtLog;

        /// <summary>
        /// The order matters: controls must exist before InitializeCustomUI binds them, and the
        /// timer starts last so no tick sees the list before LoadJobs fills it.
        /// </summary>
        public SchedulerForm(List<string> profiles, string rootPath, string binaryName)
        {
            InitializeComponent();
            _profiles = profiles;
            _rootPath = rootPath;
            _binaryName = binaryName;

            LoadSuccessStrings();
            InitializeCustomUI();
            LoadJobs();

            _runnerTimer = new Timer();
            // 10000 ms, so a job can start up to about ten seconds after its scheduled time.
            _runnerTimer.Interval = 10000; 
            _runnerTimer.Tick += CheckAndRunJobs;
            _runnerTimer.Start();
        }

        // 🔥🔥🔥 VIENINTELIS BŪDAS IŠ KITUR SUSTABDYTI APLIKACIJĄ 🔥🔥🔥
        public void Shutdown()
        {
            _forceClose = true; // Pakeliame vėliavėlę, kad OnFormClosing leistų uždaryti
            _runnerTimer.Stop();
            this.Close();
        }

        /// <summary>
        /// Must run after InitializeComponent; sets the columns and attaches all event handlers,
        /// since the designer code attaches none.
        /// </summary>
        private void InitializeCustomUI()
        {
            gridJobs.AllowUserToAddRows = false;
            comboProfile.DataSource = _profiles;

            // Without this the grid would add a column for every job property; Clear removes any
            // that were made before.
            gridJobs.AutoGenerateColumns = false;
            gridJobs.DataSource = _jobs;
            
            gridJobs.Columns.Clear();
            gridJobs.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name", HeaderText = "Name", Width = 150 });
            gridJobs.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Recurrence", HeaderText = "Trigger", Width = 80 });
            // ScheduledTime is both the first start time and, after a retry or rescheduling, the
            // next run, so one column shows both.
            gridJobs.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ScheduledTime", HeaderText = "Next Run", Width = 130 });
            gridJobs.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Status", HeaderText = "Status", Width = 120 });
            gridJobs.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Url", HeaderText = "URL", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            gridJobs.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "Enabled", HeaderText = "Active", Width = 60 });
            
            gridJobs.RowTemplate.Height = 30;

            this.btnAddUpdate.Click += BtnAdd_Click;
            this.btnToolSave.Click += (s, e) => SaveJobs();
            this.btnToolNew.Click += (s, e) => ClearInputs();
            this.btnToolDelete.Click += BtnRemove_Click;
            this.btnToolRun.Click += BtnRunNow_Click;

            menuRun.Click += BtnRunNow_Click;
            menuDelete.Click += BtnRemove_Click;

            this.gridJobs.SelectionChanged += GridJobs_SelectionChanged;
            this.rbWeekly.CheckedChanged += (s, e) => { pnlWeekly.Visible = rbWeekly.Checked; };
            
            // Any committed cell edit, such as toggling Active, saves the whole list at once.
            this.gridJobs.CellValueChanged += (s, e) => { SaveJobs(); };
            // A checkbox cell only raises CellValueChanged once its edit is committed, so
            // committing on the dirty state makes an Active toggle save right away.
            this.gridJobs.CurrentCellDirtyStateChanged += (s, e) => {
                if (gridJobs.IsCurrentCellDirty) gridJobs.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };

            ClearInputs();
        }

        /// <summary>
        /// Unreadable or empty files fall back to three default keywords, which are also written
        /// out. Example: a file holding "  Done  " and a blank line gives the single keyword
        /// "done".
        /// </summary>
        private void LoadSuccessStrings()
        {
            if (File.Exists(_successStringsPath))
            {
                // A read error is swallowed and leaves the list empty, which then brings in the
                // defaults below.
                try { _successKeywords = File.ReadAllLines(_successStringsPath).Where(line => !string.IsNullOrWhiteSpace(line)).Select(line => line.Trim().ToLower()).ToList(); } catch { }
            }
            if (_successKeywords.Count == 0)
            {
                _successKeywords = new List<string> { "downloaded in", "processed all titles", "100%" };
                // If the write fails, the defaults still apply for this session.
                try { File.WriteAllLines(_successStringsPath, _successKeywords); } catch { }
            }
        }

        /// <summary>
        /// Copies the selected job into the editor and switches the button to Update mode, so the
        /// next BtnAdd_Click edits this same object.
        /// </summary>
        private void GridJobs_SelectionChanged(object sender, EventArgs e)
        {
            var job = gridJobs.CurrentRow?.DataBoundItem as SchedulerJob;
            if (job != null)
            {
                _editingJob = job;
                txtName.Text = job.Name;
                txtUrl.Text = job.Url;
                // A profile name not in the combo is skipped, and the combo keeps its previous
                // selection.
                if(comboProfile.Items.Contains(job.ProfileName)) comboProfile.SelectedItem = job.ProfileName;
                dtPicker.Value = job.ScheduledTime;
                
                numRetries.Value = job.MaxRetries;
                txtPostCmd.Text = job.PostRunCommand;
                numRetryDelay.Value = job.RetryDelayInMinutes;
                if(lblRetryStatus != null) lblRetryStatus.Text = $"Attempt: {job.CurrentRetries}/{job.MaxRetries}";

                // Setting one radio button in the group unchecks the others, so only the matching
                // one stays checked.
                rbOneTime.Checked = job.Recurrence == "OneTime";
                rbDaily.Checked = job.Recurrence == "Daily";
                rbWeekly.Checked = job.Recurrence == "Weekly";
                
                // Day names use the English DayOfWeek spelling, which CalculateNextRun compares
                // against DayOfWeek.ToString().
                chkMon.Checked = job.WeeklyDays.Contains("Monday");
                chkTue.Checked = job.WeeklyDays.Contains("Tuesday");
                chkWed.Checked = job.WeeklyDays.Contains("Wednesday");
                chkThu.Checked = job.WeeklyDays.Contains("Thursday");
                chkFri.Checked = job.WeeklyDays.Contains("Friday");
                chkSat.Checked = job.WeeklyDays.Contains("Saturday");
                chkSun.Checked = job.WeeklyDays.Contains("Sunday");

                btnAddUpdate.Text = "Update Task";
                btnAddUpdate.BackColor = Color.DarkOrange; 
                btnAddUpdate.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Returns the editor to Add mode with defaults: 3 retries, 15 minutes delay, one-time
        /// start now and no weekdays.
        /// </summary>
        private void ClearInputs()
        {
            _editingJob = null;
            txtName.Clear(); txtUrl.Clear(); txtPostCmd.Clear();
            numRetries.Value = 3; numRetryDelay.Value = 15; dtPicker.Value = DateTime.Now;
            if(lblRetryStatus != null) lblRetryStatus.Text = "Attempt: 0";
            rbOneTime.Checked = true;
            foreach(Control c in pnlWeekly.Controls) if(c is CheckBox cb) cb.Checked = false;
            btnAddUpdate.Text = "Add Task";
            btnAddUpdate.BackColor = Color.FromArgb(60, 60, 60);
            btnAddUpdate.ForeColor = Color.White;
            // Without a current row, the selection handler cannot refill the form.
            gridJobs.CurrentCell = null;
            gridJobs.ClearSelection();
        }

        /// <summary>
        /// Validates the input, then fills either the job being edited or a new one, and saves the
        /// list.
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtUrl.Text)) { MessageBox.Show("Please enter a URL or ID.", "Missing Input", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
            // A weekly task without a weekday would never get a next run and would run on every
            // tick.
            if (rbWeekly.Checked && !pnlWeekly.Controls.OfType<CheckBox>().Any(c => c.Checked)) { MessageBox.Show("Please tick at least one weekday.", "Missing Input", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }

            SchedulerJob job = _editingJob ?? new SchedulerJob();

            job.Name = string.IsNullOrWhiteSpace(txtName.Text) ? "New Task" : txtName.Text;
            job.Url = txtUrl.Text;
            // The combo text is the key BuildCommand looks up in the Profiles section of
            // config.json.
            job.ProfileName = comboProfile.Text;
            job.ScheduledTime = dtPicker.Value;
            // Both spinners keep the default 0 to 100 range, as InitializeComponent sets no
            // Minimum or Maximum.
            job.MaxRetries = (int)numRetries.Value;
            job.RetryDelayInMinutes = (int)numRetryDelay.Value;
            job.PostRunCommand = txtPostCmd.Text;

            if (rbDaily.Checked) job.Recurrence = "Daily";
            else if (rbWeekly.Checked) job.Recurrence = "Weekly";
            else job.Recurrence = "OneTime";

            job.WeeklyDays.Clear();
            if (chkMon.Checked) job.WeeklyDays.Add("Monday");
            if (chkTue.Checked) job.WeeklyDays.Add("Tuesday");
            if (chkWed.Checked) job.WeeklyDays.Add("Wednesday");
            if (chkThu.Checked) job.WeeklyDays.Add("Thursday");
            if (chkFri.Checked) job.WeeklyDays.Add("Friday");
            if (chkSat.Checked) job.WeeklyDays.Add("Saturday");
            if (chkSun.Checked) job.WeeklyDays.Add("Sunday");

            // Every save re-arms the job: a Failed, Success or Auth Failed job becomes Pending
            // with no retries used, so it can run again.
            job.Enabled = true;
            job.Status = "Pending";
            job.CurrentRetries = 0;

            // Moves a recurring start to the first matching time after now. Example: Daily at
            // 08:00 saved at 09:30 becomes 08:00 tomorrow; a one-time job in the past stays and
            // runs on the next tick.
            if (job.Recurrence != "OneTime") CalculateNextRun(job);

            // An edited job is already in the list, so only a new one is added.
            if (_editingJob == null) _jobs.Add(job);
            else MessageBox.Show("Task Updated!");

            SaveJobs();
            // Redraws the rows so the edited values show in the grid.
            gridJobs.Refresh();
            ClearInputs();
        }

        private void BtnRemove_Click(object sender, EventArgs e)
        {
            var job = gridJobs.CurrentRow?.DataBoundItem as SchedulerJob;
            if (job != null && MessageBox.Show($"Delete task '{job.Name}'?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // Removing from the bound list also removes its grid row.
                _jobs.Remove(job);
                SaveJobs();
                ClearInputs();
            }
        }

        /// <summary>
        /// Runs on the UI thread; during the await the window stays usable and the timer keeps
        /// ticking.
        /// </summary>
        private async void BtnRunNow_Click(object sender, EventArgs e)
        {
            var job = gridJobs.CurrentRow?.DataBoundItem as SchedulerJob;
            if (job != null)
            {
                if (MessageBox.Show($"Run '{job.Name}' immediately?", "Run Now", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    AppendLog($"[USER] Manually triggered run for '{job.Name}'...");
                    await RunJob(job);
                    // Shown only after the run and its rescheduling and saving are done.
                    MessageBox.Show("Run completed. Check log for details.");
                }
            }
            else MessageBox.Show("Please select a task to run.");
        }

        private async void CheckAndRunJobs(object sender, EventArgs e)
        {
            // A job is due when enabled, Pending or "Retrying (n/m)", and at or past its time.
            // "Running...", "Success", "Failed" and "Auth Failed" are never due. Example: after
            // one failure with a 15-minute delay, a job becomes due again 15 minutes later.
            Func<SchedulerJob, bool> due = j => j.Enabled && (j.Status == "Pending" || j.Status.StartsWith("Retrying")) && j.ScheduledTime <= DateTime.Now;
            // A snapshot, so the list can change during the awaits below without breaking the
            // loop.
            var jobsToRun = _jobs.Where(due).ToList();

            // Jobs run one after another; a long download delays the others due on the same tick.
            // Each is checked again before it starts: a later tick or Run Now may have run it
            // meanwhile.
            foreach (var job in jobsToRun) if (due(job)) await RunJob(job);
        }

        /// <summary>
        /// Checks the outcome in a fixed order: skip words, then success, then auth words, then
        /// failure. So output with "403" and exit code 0 still counts as success.
        /// </summary>
        private async Task RunJob(SchedulerJob job)
        {
            // This status takes the job out of the due check, so later ticks do not start it again
            // while it runs.
            job.Status = "Running...";
            gridJobs.Refresh();

            // BuildCommand may update _rootPath from config.json, so it must run before _rootPath
            // is passed as the working directory below.
            string cmd = BuildCommand(job);
            AppendLog($"Executing Job '{job.Name}'...");
            AppendLog($"[CMD]: {cmd}"); 

            var (exitCode, output) = await RunProcessAsync(cmd, _rootPath);
            string outputLower = output.ToLower();

            // Either stream may hold a keyword. Example: exit code 1 with "100%" in the output is
            // a success. A process that failed to start returns -1 and empty output, so it counts
            // as a failure.
            bool success = _successKeywords.Any(k => outputLower.Contains(k)) || exitCode == 0;

            // Checked first, so these count as success whatever the exit code, and the post-run
            // command is not started.
            if (outputLower.Contains("already exists") || outputLower.Contains("skipping"))
            {
                AppendLog($"[INFO] Job '{job.Name}' skipped (File exists).");
                HandleSuccess(job);
            }
            else if (success)
            {
                AppendLog($"[SUCCESS] Job '{job.Name}' finished.");
                if (!string.IsNullOrWhiteSpace(job.PostRunCommand)) 
                {
                    AppendLog($"Running Post-Command...");
                    // Started without waiting; only a start error is logged.
                    RunPostCommand(job);
                }
                HandleSuccess(job);
            }
            else if (outputLower.Contains("unauthorized") || outputLower.Contains("login failed") || outputLower.Contains("403"))
            {
                job.Status = "Auth Failed";
                job.Enabled = false;
                AppendLog($"[FATAL] Job '{job.Name}' auth failed.");
            }
            else
            {
                HandleFailure(job);
            }

            // Saved after every run, so retry counts and next times survive a restart.
            SaveJobs();
            gridJobs.Refresh();
            // The label is only updated when the editor is showing this job.
            if(_editingJob == job && lblRetryStatus != null) lblRetryStatus.Text = $"Attempt: {job.CurrentRetries}/{job.MaxRetries}";
        }

        /// <summary>
        /// Recurring jobs are rescheduled from their current ScheduledTime. After a retry that time
        /// is the retry time. Example: daily 08:00, failed, retried and succeeded at 08:15, next
        /// runs at 08:15 tomorrow.
        /// </summary>
        private void HandleSuccess(SchedulerJob job)
        {
            job.CurrentRetries = 0; 
            if (job.Recurrence == "OneTime") { job.Status = "Success"; job.Enabled = false; }
            else { CalculateNextRun(job); job.Status = "Pending"; job.Enabled = true; AppendLog($"-> Rescheduled '{job.Name}' to {job.ScheduledTime}"); }
        }

        /// <summary>
        /// Example with MaxRetries 3: the first three failures give "Retrying (1/3)" to "(3/3)",
        /// and the fourth gives "Failed". With MaxRetries 0 the first failure is final.
        /// </summary>
        private void HandleFailure(SchedulerJob job)
        {
            if (job.CurrentRetries < job.MaxRetries)
            {
                job.CurrentRetries++;
                job.Status = $"Retrying ({job.CurrentRetries}/{job.MaxRetries})";
                // A delay of 0 falls back to 15 minutes.
                int delay = job.RetryDelayInMinutes > 0 ? job.RetryDelayInMinutes : 15;
                job.ScheduledTime = DateTime.Now.AddMinutes(delay);
                AppendLog($"[WARNING] Job '{job.Name}' failed. Retrying in {delay}m.");
            }
            else { job.Status = "Failed"; job.Enabled = false; AppendLog($"[FAILURE] Job '{job.Name}' failed permanently."); }
        }

        /// <summary>
        /// Steps whole days forward from the current time, keeping the time of day, until it is
        /// after now and, for weekly jobs, on a listed weekday. Example: Mon/Thu at 20:00, last
        /// Monday, now Tuesday 21:00: Tue 20:00 has passed, Wed is unlisted, so Thu 20:00. One-time
        /// jobs and weekly jobs with no days stay unchanged.
        /// </summary>
        private void CalculateNextRun(SchedulerJob job)
        {
            DateTime nextRun = job.ScheduledTime;
            if (job.Recurrence == "Daily") { while (nextRun <= DateTime.Now) nextRun = nextRun.AddDays(1); }
            else if (job.Recurrence == "Weekly" && job.WeeklyDays.Count > 0)
            {
                while (!(nextRun > DateTime.Now && job.WeeklyDays.Contains(nextRun.DayOfWeek.ToString()))) nextRun = nextRun.AddDays(1);
            }
            job.ScheduledTime = nextRun;
        }

        private void LoadJobs()
        {
            if (File.Exists(_jobsPath))
            {
                // A bad file leaves the empty list; it is reported and copied to jobs.json.bak,
                // since the next save replaces it. The grid is bound again because _jobs is a new
                // instance here.
                try { var loaded = JsonConvert.DeserializeObject<List<SchedulerJob>>(File.ReadAllText(_jobsPath)); if (loaded != null) _jobs = new BindingList<SchedulerJob>(loaded); }
                catch (Exception ex) { try { File.Copy(_jobsPath, _jobsPath + ".bak", true); } catch { } MessageBox.Show("Error loading jobs: " + ex.Message + "\nThe file was copied to jobs.json.bak."); }
            }
            gridJobs.DataSource = _jobs;
        }

        /// <summary>
        /// Writes the whole list indented, replacing the file; a failure only shows a message, and
        /// the list in memory is kept.
        /// </summary>
        private void SaveJobs()
        {
            try { string json = JsonConvert.SerializeObject(_jobs, Formatting.Indented); File.WriteAllText(_jobsPath, json); } 
            catch (Exception ex) { MessageBox.Show("Error saving jobs: " + ex.Message); }
        }

        /// <summary>
        /// The command is the binary name, "run unshackle dl", the flags in params.json order, the
        /// service, then the quoted URL.
        /// </summary>
        private string BuildCommand(SchedulerJob job)
        {
            // The profile, Root and binary name are read from config.json, where the main window
            // saves them; without that file the values given at start stay. A missing profile
            // gives no flags, only the service-less command and the URL.
            string configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.json");
            var profileSettings = new Dictionary<string, object>();
            var settings = File.Exists(configPath) ? JsonConvert.DeserializeObject<AppSettings>(File.ReadAllText(configPath)) : null;
            // Replaces the fields for the rest of the session, not only this command.
            if (settings != null) { _rootPath = settings.RootPath; _binaryName = settings.BinaryName; }
            if (settings?.Profiles != null && settings.Profiles.TryGetValue(job.ProfileName, out var saved)) profileSettings = saved;

            // params.json has to be present, since File.ReadAllText throws without it; its list
            // decides which profile values become flags and in what order.
            var parameters = JsonConvert.DeserializeObject<List<UnshackleParameter>>(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "params.json"))) ?? new List<UnshackleParameter>();
            var sb = new StringBuilder();
            sb.Append($"{_binaryName} run unshackle dl "); 

            foreach (var p in parameters)
            {
                if (profileSettings.TryGetValue(p.Name, out object val))
                {
                    // Bool parameters add only their flag, and only when the saved value is true.
                    if (p.Type == "Bool" && val is bool b && b) sb.Append($"{p.Flag} ");
                    else if (p.Type != "Bool" && val != null)
                    {
                        string valStr = val.ToString();
                        // Example: a non-Bool flag -q with value 1080 adds "-q 1080"; values "",
                        // "any" and "0" add nothing.
                        if (string.IsNullOrWhiteSpace(valStr) || valStr == "any" || valStr == "0") continue;
                        // Quoted so cmd.exe passes a value with spaces as one argument.
                        if (valStr.Contains(" ")) valStr = $"\"{valStr}\"";
                        sb.Append($"{p.Flag} {valStr} ");
                    }
                }
            }
            if (profileSettings.TryGetValue("Service", out object serviceVal)) sb.Append($"{serviceVal} ");

            // Example: "  'id 7'  " is trimmed to "'id 7'", loses its outer single quotes, and is
            // appended as "\"id 7\"". Inner double quotes are removed so they cannot end the
            // quoted argument early.
            var cleanUrl = job.Url.Trim();
            cleanUrl = cleanUrl.Trim('"');
            cleanUrl = cleanUrl.Trim('\'');

            sb.Append($"\"{cleanUrl.Replace("\"", "")}\"");
            return sb.ToString();
        }

        private void RunPostCommand(SchedulerJob job)
        {
            try { Process.Start(new ProcessStartInfo { FileName = "cmd.exe", Arguments = "/c " + job.PostRunCommand, UseShellExecute = true, CreateNoWindow = true }); } 
            catch (Exception ex) { AppendLog("[ERR] Post-Command failed: " + ex.Message); }
        }

        /// <summary>
        /// Output handlers call this from pool threads, so the text box is updated through
        /// BeginInvoke on the UI thread. The file write happens on the calling thread.
        /// </summary>
        private void AppendLog(string msg)
        {
            if (IsDisposed) return;
            string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string line = $"[{time}] {msg}";
            BeginInvoke(new Action(() => { if (txtLog != null && !txtLog.IsDisposed) txtLog.AppendText(line + Environment.NewLine); }));
            // A relative path, so scheduler.log is placed in the current working directory, unlike
            // jobs.json.
            try { File.AppendAllText("scheduler.log", line + Environment.NewLine); } catch { }
        }

        /// <summary>
        /// Wraps the process in a task that ends with its exit code and combined output, or with
        /// (-1, "") if it cannot start. The await in RunJob resumes on the UI thread, because it
        /// began there.
        /// </summary>
        private Task<(int exitCode, string output)> RunProcessAsync(string cmd, string workDir)
        {
            // Naudojamas 'System.Threading.Tasks.' prefiksas, kad būtų aiškiai, ką turime omenyje
            var tcs = new System.Threading.Tasks.TaskCompletionSource<(int, string)>();
            var outputBuilder = new StringBuilder();

            // chcp 65001 sets the console to UTF-8 to match the UTF-8 decoding of the redirected
            // streams; its own output line lands in the buffer too. With "&&" the command only
            // runs if chcp succeeds.
            var psi = new ProcessStartInfo { 
                FileName = "cmd.exe", 
                Arguments = "/c chcp 65001 && " + cmd, 
                WorkingDirectory = workDir, 
                UseShellExecute = false, 
                CreateNoWindow = true, 
                RedirectStandardOutput = true, 
                RedirectStandardError = true, 
                StandardOutputEncoding = Encoding.UTF8, 
                StandardErrorEncoding = Encoding.UTF8 
            };
            // These make a Python child write UTF-8 to its redirected streams.
            psi.EnvironmentVariables["PYTHONIOENCODING"] = "utf-8";
            psi.EnvironmentVariables["PYTHONUTF8"] = "1";

            // EnableRaisingEvents is needed for Exited to fire at all.
            var p = new Process { StartInfo = psi, EnableRaisingEvents = true };
            // stdout and stderr fill one buffer, so keywords printed to either stream count. Blank
            // lines are dropped. The two streams' handlers run on different threads, so the
            // buffer is locked.
            p.OutputDataReceived += (s, e) => { if (!string.IsNullOrWhiteSpace(e.Data)) { AppendLog($"[CMD]: {e.Data}"); lock (outputBuilder) outputBuilder.AppendLine(e.Data); } };
            p.ErrorDataReceived += (s, e) => { if (!string.IsNullOrWhiteSpace(e.Data)) { AppendLog($"[ERR]: {e.Data}"); lock (outputBuilder) outputBuilder.AppendLine(e.Data); } };
            // Exited can come before the last output lines; the wait lets both reads reach the end
            // of their streams, so the outcome is judged on the whole output.
            p.Exited += (s, e) => { p.WaitForExit(); tcs.SetResult((p.ExitCode, outputBuilder.ToString())); p.Dispose(); };
            // Reading must begin after Start, and both streams are read so neither pipe fills up
            // and blocks the child.
            try { p.Start(); p.BeginOutputReadLine(); p.BeginErrorReadLine(); } 
            catch (Exception ex) { AppendLog($"[FATAL] Start Error: {ex.Message}"); tcs.SetResult((-1, "")); }
            return tcs.Task;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Leidžiame uždaryti tik jei tai programos vidinis užklausimas (_forceClose)
            if (e.CloseReason == CloseReason.UserClosing && !_forceClose)
            {
                // The timer keeps running while the window is hidden, so jobs still run. Other
                // close reasons, or Shutdown, close the form normally.
                e.Cancel = true;
                this.Hide();
            }
            else
            {
                base.OnFormClosing(e);
            }
        }

        /// <summary>
        /// The components container owns the context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout only; all behaviour is attached later in InitializeCustomUI.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsCellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SchedulerForm));
            this.pnlToolbar = new Panel();
            this.btnToolNew = new Button();
            this.btnToolSave = new Button();
            this.btnToolDelete = new Button();
            this.btnToolRun = new Button();
            this.gridJobs = new DataGridView();
            this.contextMenu = new ContextMenuStrip(this.components);
            this.menuRun = new ToolStripMenuItem();
            this.menuDelete = new ToolStripMenuItem();
            this.grpDetails = new GroupBox();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblUrl = new Label();
            this.txtUrl = new TextBox();
            this.lblProfile = new Label();
            this.comboProfile = new ComboBox();
            this.grpTrigger = new GroupBox();
            this.rbOneTime = new RadioButton();
            this.rbDaily = new RadioButton();
            this.rbWeekly = new RadioButton();
            this.lblStartTime = new Label();
            this.dtPicker = new DateTimePicker();
            this.pnlWeekly = new Panel();
            this.chkMon = new CheckBox();
            this.chkTue = new CheckBox();
            this.chkWed = new CheckBox();
            this.chkThu = new CheckBox();
            this.chkFri = new CheckBox();
            this.chkSat = new CheckBox();
            this.chkSun = new CheckBox();
            this.lblRetries = new Label();
            this.numRetries = new NumericUpDown();
            this.lblRetryStatus = new Label();
            this.numRetryDelay = new NumericUpDown();
            this.lblRetryDelay = new Label();
            this.lblPostCmd = new Label();
            this.txtPostCmd = new TextBox();
            this.btnAddUpdate = new Button();
            this.txtLog = new TextBox();
            this.pnlToolbar.SuspendLayout();
            ((ISupportInitialize)this.gridJobs).BeginInit();
            this.contextMenu.SuspendLayout();
            this.grpDetails.SuspendLayout();
            this.grpTrigger.SuspendLayout();
            this.pnlWeekly.SuspendLayout();
            ((ISupportInitialize)this.numRetries).BeginInit();
            ((ISupportInitialize)this.numRetryDelay).BeginInit();
            this.SuspendLayout();
            // 
            // pnlToolbar
            // 
            this.pnlToolbar.BackColor = Color.FromArgb(45, 45, 48);
            this.pnlToolbar.Controls.Add(this.btnToolNew);
            this.pnlToolbar.Controls.Add(this.btnToolSave);
            this.pnlToolbar.Controls.Add(this.btnToolDelete);
            this.pnlToolbar.Controls.Add(this.btnToolRun);
            this.pnlToolbar.Dock = DockStyle.Top;
            this.pnlToolbar.Location = new Point(0, 0);
            this.pnlToolbar.Name = "pnlToolbar";
            this.pnlToolbar.Size = new Size(1181, 40);
            this.pnlToolbar.TabIndex = 1;
            // 
            // btnToolNew
            // 
            this.btnToolNew.BackColor = Color.Transparent;
            this.btnToolNew.Cursor = Cursors.Hand;
            this.btnToolNew.FlatAppearance.BorderSize = 0;
            this.btnToolNew.FlatStyle = FlatStyle.Flat;
            this.btnToolNew.ForeColor = Color.White;
            this.btnToolNew.Location = new Point(10, 5);
            this.btnToolNew.Name = "btnToolNew";
            this.btnToolNew.Size = new Size(110, 30);
            this.btnToolNew.TabIndex = 0;
            this.btnToolNew.Text = "➕ New Task";
            this.btnToolNew.TextAlign = ContentAlignment.MiddleLeft;
            this.btnToolNew.UseVisualStyleBackColor = false;
            // 
            // btnToolSave
            // 
            this.btnToolSave.BackColor = Color.Transparent;
            this.btnToolSave.Cursor = Cursors.Hand;
            this.btnToolSave.FlatAppearance.BorderSize = 0;
            this.btnToolSave.FlatStyle = FlatStyle.Flat;
            this.btnToolSave.ForeColor = Color.White;
            this.btnToolSave.Location = new Point(125, 5);
            this.btnToolSave.Name = "btnToolSave";
            this.btnToolSave.Size = new Size(110, 30);
            this.btnToolSave.TabIndex = 1;
            this.btnToolSave.Text = "💾 Save All";
            this.btnToolSave.TextAlign = ContentAlignment.MiddleLeft;
            this.btnToolSave.UseVisualStyleBackColor = false;
            // 
            // btnToolDelete
            // 
            this.btnToolDelete.BackColor = Color.Transparent;
            this.btnToolDelete.Cursor = Cursors.Hand;
            this.btnToolDelete.FlatAppearance.BorderSize = 0;
            this.btnToolDelete.FlatStyle = FlatStyle.Flat;
            this.btnToolDelete.ForeColor = Color.Salmon;
            this.btnToolDelete.Location = new Point(325, 5);
            this.btnToolDelete.Name = "btnToolDelete";
            this.btnToolDelete.Size = new Size(110, 30);
            this.btnToolDelete.TabIndex = 2;
            this.btnToolDelete.Text = "❌ Delete";
            this.btnToolDelete.TextAlign = ContentAlignment.MiddleLeft;
            this.btnToolDelete.UseVisualStyleBackColor = false;
            // 
            // btnToolRun
            // 
            this.btnToolRun.BackColor = Color.Transparent;
            this.btnToolRun.Cursor = Cursors.Hand;
            this.btnToolRun.FlatAppearance.BorderSize = 0;
            this.btnToolRun.FlatStyle = FlatStyle.Flat;
            this.btnToolRun.ForeColor = Color.LightGreen;
            this.btnToolRun.Location = new Point(240, 5);
            this.btnToolRun.Name = "btnToolRun";
            this.btnToolRun.Size = new Size(110, 30);
            this.btnToolRun.TabIndex = 3;
            this.btnToolRun.Text = "▶ Run Selected";
            this.btnToolRun.TextAlign = ContentAlignment.MiddleLeft;
            this.btnToolRun.UseVisualStyleBackColor = false;
            // 
            // gridJobs
            // 
            this.gridJobs.AllowUserToAddRows = false;
            this.gridJobs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridJobs.BackgroundColor = Color.FromArgb(30, 30, 30);
            this.gridJobs.BorderStyle = BorderStyle.None;
            this.gridJobs.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerCellStyle.BackColor = Color.FromArgb(45, 45, 48);
            headerCellStyle.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            headerCellStyle.ForeColor = Color.White;
            this.gridJobs.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.gridJobs.ColumnHeadersHeight = 29;
            this.gridJobs.ContextMenuStrip = this.contextMenu;
            this.gridJobs.EnableHeadersVisualStyles = false;
            this.gridJobs.Location = new Point(0, 41);
            this.gridJobs.MultiSelect = false;
            this.gridJobs.Name = "gridJobs";
            this.gridJobs.RowHeadersVisible = false;
            this.gridJobs.RowHeadersWidth = 51;
            rowsCellStyle.BackColor = Color.FromArgb(30, 30, 30);
            rowsCellStyle.ForeColor = Color.White;
            rowsCellStyle.SelectionBackColor = Color.DarkOrange;
            rowsCellStyle.SelectionForeColor = Color.Black;
            this.gridJobs.RowsDefaultCellStyle = rowsCellStyle;
            this.gridJobs.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridJobs.Size = new Size(1181, 451);
            this.gridJobs.TabIndex = 2;
            // 
            // contextMenu
            // 
            this.contextMenu.ImageScalingSize = new Size(20, 20);
            this.contextMenu.Items.AddRange(new ToolStripItem[] { this.menuRun, this.menuDelete });
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new Size(208, 52);
            // 
            // menuRun
            // 
            this.menuRun.Name = "menuRun";
            this.menuRun.Size = new Size(207, 24);
            this.menuRun.Text = "▶ Run Immediately";
            // 
            // menuDelete
            // 
            this.menuDelete.Name = "menuDelete";
            this.menuDelete.Size = new Size(207, 24);
            this.menuDelete.Text = "❌ Delete Task";
            // 
            // grpDetails
            // 
            this.grpDetails.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grpDetails.BackColor = Color.FromArgb(30, 30, 30);
            this.grpDetails.Controls.Add(this.lblName);
            this.grpDetails.Controls.Add(this.txtName);
            this.grpDetails.Controls.Add(this.lblUrl);
            this.grpDetails.Controls.Add(this.txtUrl);
            this.grpDetails.Controls.Add(this.lblProfile);
            this.grpDetails.Controls.Add(this.comboProfile);
            this.grpDetails.Controls.Add(this.grpTrigger);
            this.grpDetails.Controls.Add(this.lblPostCmd);
            this.grpDetails.Controls.Add(this.txtPostCmd);
            this.grpDetails.Controls.Add(this.btnAddUpdate);
            this.grpDetails.ForeColor = Color.White;
            this.grpDetails.Location = new Point(12, 498);
            this.grpDetails.Name = "grpDetails";
            this.grpDetails.Size = new Size(1157, 235);
            this.grpDetails.TabIndex = 3;
            this.grpDetails.TabStop = false;
            this.grpDetails.Text = "Task Details";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(20, 30);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(52, 20);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.BackColor = Color.FromArgb(45, 45, 48);
            this.txtName.BorderStyle = BorderStyle.FixedSingle;
            this.txtName.ForeColor = Color.White;
            this.txtName.Location = new Point(20, 50);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(200, 27);
            this.txtName.TabIndex = 1;
            // 
            // lblUrl
            // 
            this.lblUrl.AutoSize = true;
            this.lblUrl.Location = new Point(240, 30);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new Size(67, 20);
            this.lblUrl.TabIndex = 2;
            this.lblUrl.Text = "ID / URL:";
            // 
            // txtUrl
            // 
            this.txtUrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtUrl.BackColor = Color.FromArgb(45, 45, 48);
            this.txtUrl.BorderStyle = BorderStyle.FixedSingle;
            this.txtUrl.ForeColor = Color.White;
            this.txtUrl.Location = new Point(240, 50);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new Size(650, 27);
            this.txtUrl.TabIndex = 3;
            // 
            // lblProfile
            // 
            this.lblProfile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblProfile.AutoSize = true;
            this.lblProfile.Location = new Point(910, 30);
            this.lblProfile.Name = "lblProfile";
            this.lblProfile.Size = new Size(55, 20);
            this.lblProfile.TabIndex = 4;
            this.lblProfile.Text = "Profile:";
            // 
            // comboProfile
            // 
            this.comboProfile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.comboProfile.BackColor = Color.FromArgb(45, 45, 48);
            this.comboProfile.FlatStyle = FlatStyle.Flat;
            this.comboProfile.ForeColor = Color.White;
            this.comboProfile.Location = new Point(910, 50);
            this.comboProfile.Name = "comboProfile";
            this.comboProfile.Size = new Size(230, 28);
            this.comboProfile.TabIndex = 5;
            // 
            // grpTrigger
            // 
            this.grpTrigger.Controls.Add(this.rbOneTime);
            this.grpTrigger.Controls.Add(this.rbDaily);
            this.grpTrigger.Controls.Add(this.rbWeekly);
            this.grpTrigger.Controls.Add(this.lblStartTime);
            this.grpTrigger.Controls.Add(this.dtPicker);
            this.grpTrigger.Controls.Add(this.pnlWeekly);
            this.grpTrigger.Controls.Add(this.lblRetries);
            this.grpTrigger.Controls.Add(this.numRetries);
            this.grpTrigger.Controls.Add(this.lblRetryStatus);
            this.grpTrigger.Controls.Add(this.numRetryDelay);
            this.grpTrigger.Controls.Add(this.lblRetryDelay);
            this.grpTrigger.ForeColor = Color.LightGray;
            this.grpTrigger.Location = new Point(20, 90);
            this.grpTrigger.Name = "grpTrigger";
            this.grpTrigger.Size = new Size(550, 127);
            this.grpTrigger.TabIndex = 6;
            this.grpTrigger.TabStop = false;
            this.grpTrigger.Text = "Triggers";
            // 
            // rbOneTime
            // 
            this.rbOneTime.AutoSize = true;
            this.rbOneTime.Checked = true;
            this.rbOneTime.Location = new Point(15, 25);
            this.rbOneTime.Name = "rbOneTime";
            this.rbOneTime.Size = new Size(94, 24);
            this.rbOneTime.TabIndex = 0;
            this.rbOneTime.TabStop = true;
            this.rbOneTime.Text = "One Time";
            // 
            // rbDaily
            // 
            this.rbDaily.AutoSize = true;
            this.rbDaily.Location = new Point(115, 25);
            this.rbDaily.Name = "rbDaily";
            this.rbDaily.Size = new Size(64, 24);
            this.rbDaily.TabIndex = 1;
            this.rbDaily.Text = "Daily";
            // 
            // rbWeekly
            // 
            this.rbWeekly.AutoSize = true;
            this.rbWeekly.Location = new Point(184, 25);
            this.rbWeekly.Name = "rbWeekly";
            this.rbWeekly.Size = new Size(77, 24);
            this.rbWeekly.TabIndex = 2;
            this.rbWeekly.Text = "Weekly";
            // 
            // lblStartTime
            // 
            this.lblStartTime.AutoSize = true;
            this.lblStartTime.Location = new Point(15, 60);
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Size = new Size(62, 20);
            this.lblStartTime.TabIndex = 3;
            this.lblStartTime.Text = "Start At:";
            // 
            // dtPicker
            // 
            this.dtPicker.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtPicker.Format = DateTimePickerFormat.Custom;
            this.dtPicker.Location = new Point(83, 55);
            this.dtPicker.Name = "dtPicker";
            this.dtPicker.Size = new Size(164, 27);
            this.dtPicker.TabIndex = 4;
            // 
            // pnlWeekly
            // 
            this.pnlWeekly.Controls.Add(this.chkMon);
            this.pnlWeekly.Controls.Add(this.chkTue);
            this.pnlWeekly.Controls.Add(this.chkWed);
            this.pnlWeekly.Controls.Add(this.chkThu);
            this.pnlWeekly.Controls.Add(this.chkFri);
            this.pnlWeekly.Controls.Add(this.chkSat);
            this.pnlWeekly.Controls.Add(this.chkSun);
            this.pnlWeekly.Location = new Point(288, 20);
            this.pnlWeekly.Name = "pnlWeekly";
            this.pnlWeekly.Size = new Size(256, 60);
            this.pnlWeekly.TabIndex = 5;
            this.pnlWeekly.Visible = false;
            // 
            // chkMon
            // 
            this.chkMon.AutoSize = true;
            this.chkMon.Location = new Point(0, 0);
            this.chkMon.Name = "chkMon";
            this.chkMon.Size = new Size(61, 24);
            this.chkMon.TabIndex = 0;
            this.chkMon.Text = "Mon";
            // 
            // chkTue
            // 
            this.chkTue.AutoSize = true;
            this.chkTue.Location = new Point(60, 0);
            this.chkTue.Name = "chkTue";
            this.chkTue.Size = new Size(55, 24);
            this.chkTue.TabIndex = 1;
            this.chkTue.Text = "Tue";
            // 
            // chkWed
            // 
            this.chkWed.AutoSize = true;
            this.chkWed.Location = new Point(115, 0);
            this.chkWed.Name = "chkWed";
            this.chkWed.Size = new Size(61, 24);
            this.chkWed.TabIndex = 2;
            this.chkWed.Text = "Wed";
            // 
            // chkThu
            // 
            this.chkThu.AutoSize = true;
            this.chkThu.Location = new Point(177, 0);
            this.chkThu.Name = "chkThu";
            this.chkThu.Size = new Size(55, 24);
            this.chkThu.TabIndex = 3;
            this.chkThu.Text = "Thu";
            // 
            // chkFri
            // 
            this.chkFri.AutoSize = true;
            this.chkFri.Location = new Point(0, 30);
            this.chkFri.Name = "chkFri";
            this.chkFri.Size = new Size(47, 24);
            this.chkFri.TabIndex = 4;
            this.chkFri.Text = "Fri";
            // 
            // chkSat
            // 
            this.chkSat.AutoSize = true;
            this.chkSat.Location = new Point(60, 30);
            this.chkSat.Name = "chkSat";
            this.chkSat.Size = new Size(52, 24);
            this.chkSat.TabIndex = 5;
            this.chkSat.Text = "Sat";
            // 
            // chkSun
            // 
            this.chkSun.AutoSize = true;
            this.chkSun.Location = new Point(114, 30);
            this.chkSun.Name = "chkSun";
            this.chkSun.Size = new Size(55, 24);
            this.chkSun.TabIndex = 6;
            this.chkSun.Text = "Sun";
            // 
            // lblRetries
            // 
            this.lblRetries.AutoSize = true;
            this.lblRetries.Location = new Point(15, 92);
            this.lblRetries.Name = "lblRetries";
            this.lblRetries.Size = new Size(89, 20);
            this.lblRetries.TabIndex = 9;
            this.lblRetries.Text = "Max Retries:";
            // 
            // numRetries
            // 
            this.numRetries.BackColor = Color.FromArgb(45, 45, 48);
            this.numRetries.BorderStyle = BorderStyle.FixedSingle;
            this.numRetries.ForeColor = Color.White;
            this.numRetries.Location = new Point(110, 88);
            this.numRetries.Name = "numRetries";
            this.numRetries.Size = new Size(50, 27);
            this.numRetries.TabIndex = 10;
            // 
            // lblRetryStatus
            // 
            this.lblRetryStatus.AutoSize = true;
            this.lblRetryStatus.ForeColor = Color.Orange;
            this.lblRetryStatus.Location = new Point(166, 92);
            this.lblRetryStatus.Name = "lblRetryStatus";
            this.lblRetryStatus.Size = new Size(79, 20);
            this.lblRetryStatus.TabIndex = 13;
            this.lblRetryStatus.Text = "Attempt: 0";
            // 
            // numRetryDelay
            // 
            this.numRetryDelay.BackColor = Color.FromArgb(45, 45, 48);
            this.numRetryDelay.BorderStyle = BorderStyle.FixedSingle;
            this.numRetryDelay.ForeColor = Color.White;
            this.numRetryDelay.Location = new Point(373, 88);
            this.numRetryDelay.Name = "numRetryDelay";
            this.numRetryDelay.Size = new Size(60, 27);
            this.numRetryDelay.TabIndex = 12;
            this.numRetryDelay.Value = 15;
            // 
            // lblRetryDelay
            // 
            this.lblRetryDelay.AutoSize = true;
            this.lblRetryDelay.Location = new Point(290, 92);
            this.lblRetryDelay.Name = "lblRetryDelay";
            this.lblRetryDelay.Size = new Size(77, 20);
            this.lblRetryDelay.TabIndex = 11;
            this.lblRetryDelay.Text = "Delay (m):";
            // 
            // lblPostCmd
            // 
            this.lblPostCmd.AutoSize = true;
            this.lblPostCmd.Location = new Point(590, 90);
            this.lblPostCmd.Name = "lblPostCmd";
            this.lblPostCmd.Size = new Size(143, 20);
            this.lblPostCmd.TabIndex = 7;
            this.lblPostCmd.Text = "Post-Run Command:";
            // 
            // txtPostCmd
            // 
            this.txtPostCmd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPostCmd.BackColor = Color.FromArgb(45, 45, 48);
            this.txtPostCmd.BorderStyle = BorderStyle.FixedSingle;
            this.txtPostCmd.ForeColor = Color.White;
            this.txtPostCmd.Location = new Point(590, 110);
            this.txtPostCmd.Name = "txtPostCmd";
            this.txtPostCmd.Size = new Size(550, 27);
            this.txtPostCmd.TabIndex = 8;
            // 
            // btnAddUpdate
            // 
            this.btnAddUpdate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAddUpdate.BackColor = Color.FromArgb(60, 60, 60);
            this.btnAddUpdate.FlatAppearance.BorderColor = Color.Gray;
            this.btnAddUpdate.FlatStyle = FlatStyle.Flat;
            this.btnAddUpdate.ForeColor = Color.White;
            this.btnAddUpdate.Location = new Point(1020, 185);
            this.btnAddUpdate.Name = "btnAddUpdate";
            this.btnAddUpdate.Size = new Size(120, 30);
            this.btnAddUpdate.TabIndex = 14;
            this.btnAddUpdate.Text = "Add Task";
            this.btnAddUpdate.UseVisualStyleBackColor = false;
            // 
            // txtLog
            // 
            this.txtLog.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtLog.BackColor = Color.Black;
            this.txtLog.BorderStyle = BorderStyle.FixedSingle;
            this.txtLog.Font = new Font("Consolas", 9F);
            this.txtLog.ForeColor = Color.Lime;
            this.txtLog.Location = new Point(12, 739);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = ScrollBars.Vertical;
            this.txtLog.Size = new Size(1157, 160);
            this.txtLog.TabIndex = 4;
            // 
            // SchedulerForm
            // 
            this.BackColor = Color.FromArgb(30, 30, 30);
            this.ClientSize = new Size(1181, 910);
            this.Controls.Add(this.pnlToolbar);
            this.Controls.Add(this.gridJobs);
            this.Controls.Add(this.grpDetails);
            this.Controls.Add(this.txtLog);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "SchedulerForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Task Scheduler";
            this.pnlToolbar.ResumeLayout(false);
            ((ISupportInitialize)this.gridJobs).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.grpDetails.ResumeLayout(false);
            this.grpDetails.PerformLayout();
            this.grpTrigger.ResumeLayout(false);
            this.grpTrigger.PerformLayout();
            this.pnlWeekly.ResumeLayout(false);
            this.pnlWeekly.PerformLayout();
            ((ISupportInitialize)this.numRetries).EndInit();
            ((ISupportInitialize)this.numRetryDelay).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
