using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace UnshackleGUI.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Reads the config.json that the program writes beside the test binaries.
        /// </summary>
        private static JObject SavedConfig() => JObject.Parse(File.ReadAllText(Ui.AppFile("config.json")));

        private static string[] Items(MainForm form, string combo) =>
            Ui.Find<ComboBox>(form, combo).Items.Cast<object>().Select(i => i.ToString()).OrderBy(s => s).ToArray();

        [Fact]
        public void StartShowsSelectedProfileServicesAndPreview()
        {
            var root = Ui.MakeRoot("ALPHA", "BETA");
            // ListTitles is a Bool parameter, so true turns into the bare "--list" flag below.
            using var form = Ui.StartMain(root, "{ \"Default\": { \"Quality\": \"1080\", \"ListTitles\": true }, \"HD\": {} }");

            var grid = Ui.Find<PropertyGrid>(form, "pgProfile");
            var rows = TypeDescriptor.GetProperties(grid.SelectedObject).Cast<PropertyDescriptor>();
            // Rows follow params.json order, not alphabetical order.
            Assert.Equal(new[] { "Quality", "VideoCodec", "Language", "Workers", "SubtitlesOnly", "ListTitles" }, rows.Select(r => r.Name));
            Assert.Equal(typeof(bool), rows.Last().PropertyType);
            Assert.Equal("1080", rows.First().GetValue(grid.SelectedObject));
            Assert.Equal(root, Ui.Text(form, "txtRootPath"));
            Assert.Equal(new[] { "ALPHA", "BETA" }, Items(form, "comboService"));
            Assert.Equal(new[] { "Default", "HD" }, Items(form, "comboProfiles"));
            // With no URL the preview still ends in a space, e.g. "... --list ALPHA ".
            Assert.Equal($"uv run unshackle dl --quality 1080 --list {Ui.Text(form, "comboService")} ", Ui.Text(form, "txtCommandPreview"));
        }

        [Fact]
        public void FirstStartWithoutConfigUsesAppSettingsDefaults()
        {
            using var form = Ui.StartMain(null);
            Assert.Equal(new AppSettings().RootPath, Ui.Text(form, "txtRootPath"));
            // With no profile values, service or URL, the preview keeps both separating spaces
            // after "dl".
            Assert.Equal("uv run unshackle dl  ", Ui.Text(form, "txtCommandPreview"));
        }

        [Fact]
        public void PreviewFollowsItsRulesAndEveryEdit()
        {
            using var form = Ui.StartMain(Ui.MakeRoot("ALPHA"));
            Ui.EditGrid(form, "ListTitles", true);
            Ui.EditGrid(form, "Language", "en US");
            Ui.EditGrid(form, "Quality", "1080");
            // Workers "0" and a blank VideoCodec are expected to drop out of the preview.
            Ui.EditGrid(form, "Workers", "0");
            Ui.EditGrid(form, "VideoCodec", " ");
            Ui.Find<TextBox>(form, "txtURL").Text = "https://v.test/w?v=1&list=2";
            Ui.Find<TextBox>(form, "txtBinName").Text = "uvx";
            // A value with a space is quoted, the URL is always quoted and the binary name
            // replaces "uv".
            Assert.Equal("uvx run unshackle dl --quality 1080 --lang \"en US\" --list ALPHA \"https://v.test/w?v=1&list=2\"", Ui.Text(form, "txtCommandPreview"));

            Ui.EditGrid(form, "ListTitles", false);
            // "any" is dropped like an empty value, and a false Bool leaves its flag out.
            Ui.EditGrid(form, "Quality", "any");
            Assert.Equal("uvx run unshackle dl --lang \"en US\" ALPHA \"https://v.test/w?v=1&list=2\"", Ui.Text(form, "txtCommandPreview"));
        }

        [Fact]
        public void GridEditIsSavedAndComesBack()
        {
            var root = Ui.MakeRoot("ALPHA");
            // The checks run after the form is disposed, so the file must hold the edit by then.
            using (var form = Ui.StartMain(root))
                Ui.EditGrid(form, "Quality", "720");
            Assert.Equal("720", (string)SavedConfig()["Profiles"]["Default"]["Quality"]);
            // The selected service is saved inside the profile under "Service".
            Assert.Equal("ALPHA", (string)SavedConfig()["Profiles"]["Default"]["Service"]);
            Assert.Equal(root, (string)SavedConfig()["RootPath"]);

            using var restarted = Ui.Open();
            Assert.StartsWith("uv run unshackle dl --quality 720 ", Ui.Text(restarted, "txtCommandPreview"));
        }

        [Fact]
        public void ProfilesAddSwitchAndRemove()
        {
            using var form = Ui.StartMain(Ui.MakeRoot("ALPHA"));
            var profiles = Ui.Find<ComboBox>(form, "comboProfiles");
            var add = Ui.Find<Button>(form, "btnAddProfile");
            var remove = Ui.Find<Button>(form, "btnRemoveProfile");
            // Fills every text box of the input dialog with the profile name.
            void Type(Form d, string name) { foreach (var box in d.Controls.OfType<TextBox>()) box.Text = name; }

            Ui.Answering(add.PerformClick, "OK", d => Type(d, "HD"));
            Assert.Equal("HD", profiles.SelectedItem);
            Ui.EditGrid(form, "Quality", "2160");
            Assert.Contains("--quality 2160", Ui.Text(form, "txtCommandPreview"));

            // A duplicate name yields two dialogs: the prompt, recorded by its title, then the
            // refusal.
            Assert.Equal(new[] { "New Profile", "Profile already exists." }, Ui.Answering(add.PerformClick, "OK", d => Type(d, "HD")));
            // A blank name and a cancelled prompt must add no profile.
            Ui.Answering(add.PerformClick, "OK", d => Type(d, " "));
            Ui.Answering(add.PerformClick, "Cancel");
            Assert.Equal(new[] { "Default", "HD" }, Items(form, "comboProfiles"));

            profiles.SelectedItem = "Default";
            // Lets the window process the switch before the preview is read.
            Ui.Pump();
            Assert.DoesNotContain("--quality", Ui.Text(form, "txtCommandPreview"));
            Assert.Equal(new[] { "Default profile cannot be deleted." }, Ui.Answering(remove.PerformClick));

            profiles.SelectedItem = "HD";
            Ui.Answering(remove.PerformClick);
            Assert.Equal(new[] { "Default" }, Items(form, "comboProfiles"));
            // Removing a profile is saved to config.json at once.
            Assert.Equal(new[] { "Default" }, ((JObject)SavedConfig()["Profiles"]).Properties().Select(p => p.Name));
        }

        [Fact]
        public void BrowsePicksRootAndListsItsServices()
        {
            using var form = Ui.StartMain(Ui.MakeRoot("ALPHA"));
            var other = Ui.MakeRoot("GAMMA", "DELTA");
            Ui.Browse(form, other);
            Assert.Equal(other, Ui.Text(form, "txtRootPath"));
            // Picking a folder saves the new root straight away.
            Assert.Equal(other, (string)SavedConfig()["RootPath"]);
            Assert.Equal(new[] { "DELTA", "GAMMA" }, Items(form, "comboService"));
            Directory.Delete(other, true);
        }

        [Fact]
        public void RunStreamsOutputIntoTheLogAndClearEmptiesIt()
        {
            var root = Ui.MakeRoot("ALPHA");
            Ui.AddCookies(root, "ALPHA");
            using var form = Ui.StartMain(root);
            Ui.EditGrid(form, "Language", "en US");
            Ui.Find<TextBox>(form, "txtURL").Text = "show/1";
            var log = Ui.Find<TextBox>(form, "txtLog");

            Ui.Find<Button>(form, "btnRun").PerformClick();
            // Waits for both the output and Run being enabled again, since output can arrive
            // before the run is over.
            Ui.WaitFor(() => log.Text.Contains("Downloaded in") && Ui.Find<Button>(form, "btnRun").Enabled);
            Assert.Contains("> Executing: uv run unshackle dl --lang \"en US\" ALPHA \"show/1\"", log.Text);
            Assert.Contains("Options: --lang en US", log.Text);
            Assert.Contains("Downloading... 100%", log.Text);
            // The shell's code-page notice must not reach the log.
            Assert.DoesNotContain("Active code page", log.Text);
            // "/" in the URL is expected as "_" in the file name, e.g. "show/1" gives show_1.
            Assert.True(File.Exists(Path.Combine(root, "downloads", "ALPHA", "show_1")));

            Ui.Find<Button>(form, "btnClearLog").PerformClick();
            Assert.Equal("", log.Text);
        }

        [Fact]
        public void StopEndsTheRun()
        {
            var root = Ui.MakeRoot("ALPHA");
            Ui.AddCookies(root, "ALPHA");
            using var form = Ui.StartMain(root);
            Ui.Find<TextBox>(form, "txtURL").Text = "long";
            var log = Ui.Find<TextBox>(form, "txtLog");

            Ui.Find<Button>(form, "btnRun").PerformClick();
            // 25% shows the run is under way before Stop is pressed.
            Ui.WaitFor(() => log.Text.Contains("25%"));
            var stop = Ui.Find<Button>(form, "btnStop");
            var run = Ui.Find<Button>(form, "btnRun");
            // A click on the running button lands on Stop, which lies over Run.
            Assert.Same(stop, form.GetChildAtPoint(new System.Drawing.Point(run.Left + run.Width / 2, run.Top + run.Height / 2)));
            stop.PerformClick();
            Ui.WaitFor(() => Ui.Find<Button>(form, "btnRun").Enabled, 5000);
            // The extra 2.5 seconds show the stopped process neither prints nor writes any more.
            Ui.Pump(2500);
            Assert.DoesNotContain("100%", log.Text);
            Assert.False(Ui.Find<Button>(form, "btnStop").Visible);
            Assert.False(Directory.Exists(Path.Combine(root, "downloads")));
        }

        [Fact]
        public void CookiesCreatesTheServiceFolder()
        {
            var root = Ui.MakeRoot("ALPHA");
            using var form = Ui.StartMain(root);
            Ui.Find<Button>(form, "btnOpenCookies").PerformClick();
            // The cookies button creates the service folder when it does not exist yet.
            Assert.True(Directory.Exists(Path.Combine(root, "unshackle", "cookies", "ALPHA")));
        }

        [Fact]
        public void ServiceWithoutConfigYamlSaysSo()
        {
            using var form = Ui.StartMain(Ui.MakeRoot("BETA"));
            Assert.Equal(new[] { "No config.yaml found for BETA" }, Ui.Answering(Ui.Find<Button>(form, "btnEditServiceConfig").PerformClick));
            Assert.Empty(Ui.Answering(Ui.Find<Button>(form, "btnEditYaml").PerformClick));
        }
    }
}
