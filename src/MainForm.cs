/*
 * Builds a command line for the tool named in the binary box from options defined in params.json,
 * keeps those option values as named profiles in config.json, and runs the command from a WinForms
 * window. Startup reads the definitions and settings, binds the profile list, fills the service
 * list from folder names under the root path, and then creates the scheduler with the profile
 * names. The selected profile's values are copied into _propertyValues and shown in the property
 * grid. After each change, they are copied back into the profile and saved. UpdateCommandPreview
 * turns those values, the service and the URL into text. Run executes whatever the preview box
 * holds through cmd.exe on a pool thread and streams its output into the log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace UnshackleGUI
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Assigned by RunCli for each run so the Stop button can kill the running process.
        /// </summary>
        private Process? _currentProcess = null;
        /// <summary>
        /// Both JSON files sit beside the executable, not in the working directory.
        /// </summary>
        private string _configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.json");
        private string _paramsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "params.json");
        
        private AppSettings _appSettings = new AppSettings();
        /// <summary>
        /// Option schema from params.json; its order is the order in which flags appear in the
        /// command.
        /// </summary>
        private List<UnshackleParameter> _parameterDefinitions = new List<UnshackleParameter>();
        /// <summary>
        /// Working copy of the selected profile's values, keyed by parameter name; it is replaced,
        /// not edited, whenever the profile changes.
        /// </summary>
        private Dictionary<string, object> _propertyValues = new Dictionary<string, object>();
        /// <summary>
        /// Gets the profile names, root path and binary name once, at construction; this form does
        /// not pass it profiles that are added or removed later.
        /// </summary>
        private readonly SchedulerForm _scheduler;

        public MainForm()
        {
            InitializeComponent();
            ApplyDarkTheme();
            // Attached before the start's service list is filled, so the selected profile also
            // records the service shown at start; the scheduler runs its tasks with it.
            comboService.SelectedIndexChanged += (s, e) => {
                UpdateCommandPreview();
                if (comboProfiles.SelectedItem == null) return;
                // Indexing by the combo's text relies on the combo and the dictionary holding the
                // same keys; in this form both are rebuilt together wherever profiles change.
                _appSettings.Profiles[comboProfiles.SelectedItem.ToString()]["Service"] = comboService.Text;
                SaveConfig();
            };
            // Must run before the scheduler is built, because the scheduler reads the loaded
            // profile names and paths.
            LoadParamsAndConfig(); // Loads params.json dynamically at startup

            // The scheduler starts with the program and keeps running while hidden; closing the
            // main window ends it.
            _scheduler = new SchedulerForm(_appSettings.Profiles.Keys.ToList(), _appSettings.RootPath, _appSettings.BinaryName);
            Shown += (s, e) => _scheduler.Show();
            FormClosed += (s, e) => _scheduler.Shutdown();
            
            pgProfile.PropertyValueChanged += (s, e) => {
                UpdateCommandPreview();
                // Save current UI property values to selected profile in memory
                if (comboProfiles.SelectedItem != null)
                {
                    string profName = comboProfiles.SelectedItem.ToString();
                    // Stores a new dictionary copied from _propertyValues, so the saved profile
                    // and the working copy are separate instances.
                    _appSettings.Profiles[profName] = new Dictionary<string, object>(_propertyValues);
                    // The scheduler runs the profile's tasks with this service.
                    _appSettings.Profiles[profName]["Service"] = comboService.Text;
                }
                // Saves even with no profile selected, which still writes the root path and binary
                // name.
                SaveConfig();
            };
            // Text edits only refresh the preview; the root path and binary name reach disk at the
            // next SaveConfig.
            txtURL.TextChanged += (s, e) => UpdateCommandPreview();
            txtBinName.TextChanged += (s, e) => UpdateCommandPreview();
            
            btnRun.Click += btnRun_Click;
            btnStop.Click += btnStop_Click;
            btnBrowse.Click += btnBrowse_Click;
            btnOpenCookies.Click += btnOpenCookies_Click;
            btnEditServiceConfig.Click += btnEditServiceConfig_Click;
            btnClearLog.Click += btnClearLog_Click;
            btnEditYaml.Click += btnEditYaml_Click;
            
            btnAddProfile.Click += btnAddProfile_Click;
            btnRemoveProfile.Click += btnRemoveProfile_Click;
        }

        /// <summary>
        /// Falls back to a single Default profile, binds the profile and service lists, and leaves
        /// the grid showing the selected profile. Without params.json there are no definitions, so
        /// the grid is empty and the command carries no flags.
        /// </summary>
        private void LoadParamsAndConfig()
        {
            // Load parameter definitions (Dynamic schema from params.json)
            if (File.Exists(_paramsPath))
            {
                string jsonParams = File.ReadAllText(_paramsPath);
                // A file holding JSON null deserializes to null, and the fallback keeps the list
                // non-null.
                _parameterDefinitions = JsonConvert.DeserializeObject<List<UnshackleParameter>>(jsonParams) ?? new List<UnshackleParameter>();
                
                // Populate default properties dynamically
                foreach (var param in _parameterDefinitions)
                {
                    // _propertyValues is empty here, so every definition adds its default; a
                    // missing default becomes an empty string, which the preview never turns into
                    // a flag.
                    if (!_propertyValues.ContainsKey(param.Name))
                    {
                        _propertyValues[param.Name] = param.Default ?? "";
                    }
                }
            }

            // Without config.json the settings keep the defaults from the field initializer.
            if (File.Exists(_configPath))
            {
                string jsonConfig = File.ReadAllText(_configPath);
                _appSettings = JsonConvert.DeserializeObject<AppSettings>(jsonConfig) ?? new AppSettings();
            }
            txtRootPath.Text = _appSettings.RootPath;
            txtBinName.Text = _appSettings.BinaryName;

            // Ensure profile exists
            if (_appSettings.Profiles == null || _appSettings.Profiles.Count == 0)
            {
                // The Default profile starts as a copy of the params.json defaults and reaches
                // disk only at the next SaveConfig.
                _appSettings.Profiles = new Dictionary<string, Dictionary<string, object>>();
                _appSettings.Profiles["Default"] = new Dictionary<string, object>(_propertyValues);
            }

            // Initialize UI profile binding
            comboProfiles.DataSource = null;
            // A fresh list is bound because a copied key list does not tell the combo about later
            // changes; binding a non-empty list selects its first item.
            comboProfiles.DataSource = _appSettings.Profiles.Keys.ToList();
            
            // Attached after binding, so the initial selection does not fire it; the direct call
            // below loads that first profile.
            comboProfiles.SelectedIndexChanged += (s, e) => {
                if (comboProfiles.SelectedItem != null)
                {
                    string selected = comboProfiles.SelectedItem.ToString();
                    if (_appSettings.Profiles.TryGetValue(selected, out var val))
                    {
                        // The copy keeps the working values separate from the stored profile,
                        // which PropertyValueChanged replaces with a fresh copy.
                        _propertyValues = new Dictionary<string, object>(val);
                        pgProfile.SelectedObject = new DynamicObject(_propertyValues, _parameterDefinitions);
                        UpdateCommandPreview();
                    }
                }
            };

            // Bind PropertyGrid to the selected profile's values
            ComboProfiles_SelectedIndexChanged(null, EventArgs.Empty);
            
            // Runs after the profile is bound, so selecting the first service stores it in that
            // profile and saves the settings.
            RefreshFolders();
            UpdateCommandPreview();
        }

        /// <summary>
        /// Output order is binary, the fixed subcommand, one flag per defined option in definition
        /// order, the service, then the quoted URL. Profile keys with no definition, such as
        /// Service, are ignored. Example: a Bool option --foo set to true and an option -q set to
        /// 1080, with service SVC and no URL, give "uv run unshackle dl --foo -q 1080 SVC ".
        /// </summary>
        private void UpdateCommandPreview()
        {
            var args = new StringBuilder();
            args.Append($"{txtBinName.Text} run unshackle dl ");

            // Iterate through dynamically parsed JSON options sequentially
            foreach (var param in _parameterDefinitions)
            {
                // A definition missing from the profile adds nothing.
                if (_propertyValues.TryGetValue(param.Name, out object val))
                {
                    // Only a real bool true adds the flag; Json.NET reads JSON true and false into
                    // these object dictionaries as bool, while the string "true" adds nothing.
                    if (param.Type == "Bool" && val is bool b && b)
                    {
                        args.Append($"{param.Flag} ");
                    }
                    else if (param.Type != "Bool" && val != null)
                    {
                        string valStr = val.ToString();
                        // Blank values and the literal values any and 0 count as unset, so a
                        // number stored as 0 and a choice left at any add no flag.
                        if (!string.IsNullOrWhiteSpace(valStr) && valStr != "any" && valStr != "0")
                        {
                            // Example: the value a b is appended as "a b", so cmd.exe passes it as
                            // one argument.
                            if (valStr.Contains(" ")) valStr = $"\"{valStr}\""; // Wrap spaces in quotes
                            args.Append($"{param.Flag} {valStr} ");
                        }
                    }
                }
            }

            // Append positional arguments last. The URL is quoted, so cmd.exe takes an & in it as
            // text and not as the start of another command.
            args.Append($"{comboService.Text} {(txtURL.Text.Length > 0 ? $"\"{txtURL.Text}\"" : "")}");
            // Run executes this box's text, so hand edits there run as typed until the next change
            // rebuilds it.
            txtCommandPreview.Text = args.ToString();
        }

        /// <summary>
        /// Opens the selected service's config.yaml with the program Windows associates with that
        /// file type.
        /// </summary>
        private void btnEditServiceConfig_Click(object? sender, EventArgs e)
        {
            string configPath = Path.Combine(txtRootPath.Text, "unshackle", "services", comboService.Text, "config.yaml");
            if (File.Exists(configPath))
            {
                Process.Start(new ProcessStartInfo(configPath) { UseShellExecute = true });
            }
            else
            {
                MessageBox.Show($"No config.yaml found for {comboService.Text}");
            }
        }

        /// <summary>
        /// The process runs on a pool thread while this handler awaits, keeping the window
        /// responsive; the finally restores the buttons whether the run ends normally or throws,
        /// for example when cmd.exe fails to start.
        /// </summary>
        private async void btnRun_Click(object? sender, EventArgs e)
        {
            string finalCmd = txtCommandPreview.Text;
            // An empty preview means there is nothing to run, so the buttons are left untouched.
            if (string.IsNullOrWhiteSpace(finalCmd)) return;

            ToggleUI(true);
            txtLog.AppendText("> Executing: " + finalCmd + Environment.NewLine);
            
            try 
            { 
                await Task.Run(() => RunCli(finalCmd)); 
            }
            catch (Exception ex) 
            { 
                AppendLog("[ERROR]: " + ex.Message); 
            }
            finally 
            { 
                ToggleUI(false); 
            }
        }

        private void RunCli(string fullCmd)
        {
            // chcp 65001 switches cmd.exe to the UTF-8 code page, and && runs the command only if
            // chcp succeeds.
            var psi = new ProcessStartInfo 
            { 
                FileName = "cmd.exe", 
                Arguments = $"/c chcp 65001 && {fullCmd}", 
                WorkingDirectory = txtRootPath.Text, 
                RedirectStandardOutput = true, 
                RedirectStandardError = true, 
                UseShellExecute = false, 
                CreateNoWindow = true, 
                StandardOutputEncoding = Encoding.UTF8, 
                StandardErrorEncoding = Encoding.UTF8 
            };
            
            // Makes the Python tool write UTF-8 to the redirected pipes, matching
            // StandardOutputEncoding and StandardErrorEncoding.
            psi.EnvironmentVariables["PYTHONIOENCODING"] = "utf-8";
            
            using (_currentProcess = Process.Start(psi))
            {
                // Process.Start returns null when no new process is started; the run then simply
                // ends.
                if (_currentProcess == null) return;
                
                _currentProcess.OutputDataReceived += (s, e) => 
                {
                    // Drops the line chcp prints when it changes the code page, along with any
                    // other line containing that text.
                    if (!string.IsNullOrEmpty(e.Data) && !e.Data.Contains("Active code page")) 
                        AppendLog(e.Data); 
                };
                
                // Standard error lines pass through unfiltered, apart from AppendLog's empty
                // check.
                _currentProcess.ErrorDataReceived += (s, e) => AppendLog(e.Data);
                // Both streams are read asynchronously, so a full pipe on one cannot stall the
                // child while the other is being read.
                _currentProcess.BeginOutputReadLine();
                _currentProcess.BeginErrorReadLine();
                // With asynchronous readers running, the parameterless overload also waits for
                // both streams to reach their end, so every line is queued to the log before the
                // using block disposes the process.
                _currentProcess.WaitForExit(); 
            }
        }

        /// <summary>
        /// Callable from any thread: BeginInvoke posts each append to the UI thread without
        /// waiting, in call order. Null arrives at the end of each redirected stream and is
        /// dropped, as empty lines are.
        /// </summary>
        private void AppendLog(string? text) 
        { 
            if(string.IsNullOrEmpty(text)) return; 
            this.BeginInvoke(new Action(() => txtLog.AppendText(text + Environment.NewLine))); 
        }

        /// <summary>
        /// Called after InitializeComponent so every control exists; colours the form, then each
        /// control and its children recursively.
        /// </summary>
        private void ApplyDarkTheme()
        {
            this.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.ForeColor = System.Drawing.Color.White;
            
            foreach (Control c in this.Controls) 
            {
                UpdateControlTheme(c);
            }
        }

        /// <summary>
        /// Overwrites the colours of every control, including those the designer set, such as the
        /// log's lime on black and the Stop button's maroon.
        /// </summary>
        private void UpdateControlTheme(Control c)
        {
            c.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            c.ForeColor = System.Drawing.Color.White;
            
            if (c is TextBox tb) 
            {
                tb.BorderStyle = BorderStyle.FixedSingle;
            }
            
            if (c is Button btn) 
            { 
                btn.FlatStyle = FlatStyle.Flat; 
                btn.FlatAppearance.BorderColor = System.Drawing.Color.Gray; 
            }
            
            if (c is PropertyGrid pg) 
            {
                // Set after the generic colours above so the grid keeps its own shades.
                pg.BackColor = System.Drawing.Color.FromArgb(37, 37, 38);
                pg.ViewBackColor = System.Drawing.Color.FromArgb(37, 37, 38);
                pg.ViewForeColor = System.Drawing.Color.White;
                pg.LineColor = System.Drawing.Color.FromArgb(45, 45, 48);
            }
            
            foreach (Control child in c.Controls) 
            {
                UpdateControlTheme(child);
            }
        }

        /// <summary>
        /// Takes the root path and binary name from the text boxes at save time, so any save also
        /// stores unsaved edits to them.
        /// </summary>
        private void SaveConfig()
        {
            _appSettings.RootPath = txtRootPath.Text;
            _appSettings.BinaryName = txtBinName.Text;
            File.WriteAllText(_configPath, JsonConvert.SerializeObject(_appSettings, Formatting.Indented));
        }

        /// <summary>
        /// Lists the subfolder names of root/unshackle/services as services. Selecting the first
        /// one fires the service handler, which records it in the selected profile and saves; with
        /// no such folder the list stays empty and nothing is saved here.
        /// </summary>
        private void RefreshFolders()
        {
            comboService.Items.Clear();
            string svcPath = Path.Combine(txtRootPath.Text, "unshackle", "services");
            
            if (Directory.Exists(svcPath))
            {
                var dirs = Directory.GetDirectories(svcPath)
                    .Select(d => Path.GetFileName(d))
                    .ToArray();
                    
                comboService.Items.AddRange(dirs);
                if (comboService.Items.Count > 0) 
                {
                    comboService.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Loads the selected profile into a fresh working copy and grid object; called directly
        /// once at startup. The service combo keeps its current choice.
        /// </summary>
        private void ComboProfiles_SelectedIndexChanged(object? sender, EventArgs e)
        {
            if (comboProfiles.SelectedItem != null)
            {
                string selected = comboProfiles.SelectedItem.ToString();
                if (_appSettings.Profiles.TryGetValue(selected, out var val))
                {
                    _propertyValues = new Dictionary<string, object>(val);
                    pgProfile.SelectedObject = new DynamicObject(_propertyValues, _parameterDefinitions);
                    UpdateCommandPreview();
                }
            }
        }

        /// <summary>
        /// InputBox returns an empty string on Cancel, which the blank check catches. Names that
        /// differ only in case count as different profiles, and a new profile starts as a copy of
        /// the current working values.
        /// </summary>
        private void btnAddProfile_Click(object? sender, EventArgs e)
        {
            string? name = Microsoft.VisualBasic.Interaction.InputBox("Enter profile name:", "New Profile", "NewProfile");
            if (string.IsNullOrWhiteSpace(name)) return;
            
            if (_appSettings.Profiles.ContainsKey(name))
            {
                MessageBox.Show("Profile already exists.");
                return;
            }
            
            _appSettings.Profiles[name] = new Dictionary<string, object>(_propertyValues);
            // Rebinding to a new key list shows the added name; selecting it then loads it through
            // the selection handler.
            comboProfiles.DataSource = null;
            comboProfiles.DataSource = _appSettings.Profiles.Keys.ToList();
            comboProfiles.SelectedItem = name;
            SaveConfig();
        }

        /// <summary>
        /// Deletion is refused only for the name Default; after a removal the first remaining
        /// profile is selected and loaded.
        /// </summary>
        private void btnRemoveProfile_Click(object? sender, EventArgs e)
        {
            if (comboProfiles.SelectedItem == null) return;
            
            string name = comboProfiles.SelectedItem.ToString();
            if (name == "Default")
            {
                MessageBox.Show("Default profile cannot be deleted.");
                return;
            }
            
            if (_appSettings.Profiles.ContainsKey(name))
            {
                _appSettings.Profiles.Remove(name);
                comboProfiles.DataSource = null;
                comboProfiles.DataSource = _appSettings.Profiles.Keys.ToList();
                comboProfiles.SelectedIndex = 0;
                SaveConfig();
            }
        }

        /// <summary>
        /// Posted to the UI thread so any thread can call it. Stop shares Run's position and comes
        /// before it in Controls, so it lies above Run and covers it while visible.
        /// </summary>
        private void ToggleUI(bool running) 
        { 
            this.BeginInvoke(new Action(() => { 
                btnRun.Enabled = !running; 
                btnStop.Visible = running; 
            })); 
        }

        private void btnStop_Click(object? sender, EventArgs e) 
        { 
            // Kills cmd.exe alone (net48 has no tree kill): the tool ends too only when it runs in
            // that same process, as when cmd.exe hands itself over to it.
            _currentProcess?.Kill(); 
        }

        private void btnClearLog_Click(object? sender, EventArgs e) 
        { 
            txtLog.Clear(); 
        }

        /// <summary>
        /// A chosen folder is saved at once and the service list is rebuilt from it; Cancel changes
        /// nothing.
        /// </summary>
        private void btnBrowse_Click(object? sender, EventArgs e) 
        {
            using (var fbd = new FolderBrowserDialog()) 
            { 
                if (fbd.ShowDialog() == DialogResult.OK) 
                { 
                    txtRootPath.Text = fbd.SelectedPath; 
                    SaveConfig(); 
                    RefreshFolders(); 
                } 
            }
        }

        /// <summary>
        /// CreateDirectory does nothing when the folder exists, so Explorer has a folder to open;
        /// with no service selected, the base cookies folder opens.
        /// </summary>
        private void btnOpenCookies_Click(object? sender, EventArgs e) 
        { 
            string path = Path.Combine(txtRootPath.Text, "unshackle", "cookies", comboService.Text); 
            Directory.CreateDirectory(path); 
            Process.Start("explorer.exe", path); 
        }

        /// <summary>
        /// A missing unshackle.yaml is ignored without a message; Windows accepts the forward slash
        /// in the path.
        /// </summary>
        private void btnEditYaml_Click(object? sender, EventArgs e) 
        { 
            string path = Path.Combine(txtRootPath.Text, "unshackle/unshackle.yaml"); 
            if (File.Exists(path)) 
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true }); 
        }
    }
}
