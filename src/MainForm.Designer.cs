using System.Drawing;
using System.Windows.Forms;

namespace UnshackleGUI
{
    public partial class MainForm
    {
        private System.ComponentModel.IContainer components = null!;
        private TextBox txtRootPath = null!, txtBinName = null!;
        private ComboBox comboProfiles = null!;
        private Button btnAddProfile = null!, btnRemoveProfile = null!;
        private ComboBox comboService = null!;
        private TextBox txtURL = null!, txtCommandPreview = null!;
        private Button btnRun = null!, btnStop = null!;
        private Button btnOpenCookies = null!, btnEditServiceConfig = null!, btnEditYaml = null!, btnBrowse = null!, btnClearLog = null!;
        private TextBox txtLog = null!;
        private PropertyGrid pgProfile = null!;
        private Label lblPath = null!;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.txtRootPath = new TextBox();
            this.txtBinName = new TextBox();
            this.comboProfiles = new ComboBox();
            this.btnAddProfile = new Button();
            this.btnRemoveProfile = new Button();
            this.comboService = new ComboBox();
            this.txtURL = new TextBox();
            this.txtCommandPreview = new TextBox();
            this.btnRun = new Button();
            this.btnStop = new Button();
            this.btnOpenCookies = new Button();
            this.btnEditServiceConfig = new Button();
            this.btnEditYaml = new Button();
            this.btnBrowse = new Button();
            this.btnClearLog = new Button();
            this.txtLog = new TextBox();
            this.pgProfile = new PropertyGrid();
            this.lblPath = new Label();
            this.SuspendLayout();

            this.txtRootPath.Location = new Point(12, 35); this.txtRootPath.Size = new Size(280, 27);
            this.txtRootPath.Name = "txtRootPath"; this.txtRootPath.TabIndex = 0;
            
            this.txtBinName.Location = new Point(340, 35); this.txtBinName.Size = new Size(60, 27);
            this.txtBinName.Name = "txtBinName"; this.txtBinName.TabIndex = 2;
            
            this.comboProfiles.Location = new Point(1177, 35); this.comboProfiles.Size = new Size(240, 28);
            this.comboProfiles.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.comboProfiles.Name = "comboProfiles"; this.comboProfiles.TabIndex = 4;
            
            this.btnAddProfile.Location = new Point(1422, 34); this.btnAddProfile.Size = new Size(35, 29);
            this.btnAddProfile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAddProfile.Text = "+";
            this.btnAddProfile.Name = "btnAddProfile"; this.btnAddProfile.TabIndex = 5;
            
            this.btnRemoveProfile.Location = new Point(1462, 34); this.btnRemoveProfile.Size = new Size(35, 29);
            this.btnRemoveProfile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRemoveProfile.Text = "-";
            this.btnRemoveProfile.Name = "btnRemoveProfile"; this.btnRemoveProfile.TabIndex = 6;
            
            this.comboService.Location = new Point(12, 80); this.comboService.Size = new Size(100, 28);
            this.comboService.Name = "comboService"; this.comboService.TabIndex = 7;
            
            this.txtURL.Location = new Point(115, 80); this.txtURL.Size = new Size(801, 27);
            this.txtURL.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtURL.Name = "txtURL"; this.txtURL.TabIndex = 8;
            
            this.txtCommandPreview.Location = new Point(12, 115); this.txtCommandPreview.Size = new Size(1130, 27);
            this.txtCommandPreview.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtCommandPreview.Font = new Font("Consolas", 10F, FontStyle.Bold);
            this.txtCommandPreview.ForeColor = Color.Cyan;
            this.txtCommandPreview.BackColor = Color.FromArgb(20, 20, 20);
            this.txtCommandPreview.Name = "txtCommandPreview"; this.txtCommandPreview.TabIndex = 9;
            
            this.btnRun.Location = new Point(12, 150); this.btnRun.Size = new Size(1130, 45);
            this.btnRun.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.btnRun.Text = "RUN";
            this.btnRun.Name = "btnRun"; this.btnRun.TabIndex = 10;
            
            this.btnStop.Location = new Point(12, 150); this.btnStop.Size = new Size(1130, 45);
            this.btnStop.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.btnStop.Text = "STOP";
            this.btnStop.BackColor = Color.Maroon;
            this.btnStop.UseVisualStyleBackColor = false;
            this.btnStop.Visible = false;
            this.btnStop.Name = "btnStop"; this.btnStop.TabIndex = 11;
            
            this.btnOpenCookies.Location = new Point(922, 79); this.btnOpenCookies.Size = new Size(115, 30);
            this.btnOpenCookies.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOpenCookies.Text = "🍪 Cookies";
            this.btnOpenCookies.Name = "btnOpenCookies"; this.btnOpenCookies.TabIndex = 12;
            
            this.btnEditServiceConfig.Location = new Point(1043, 79); this.btnEditServiceConfig.Size = new Size(99, 30);
            this.btnEditServiceConfig.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnEditServiceConfig.Text = "⚙️ Service";
            this.btnEditServiceConfig.Name = "btnEditServiceConfig"; this.btnEditServiceConfig.TabIndex = 13;

            this.btnEditYaml.Location = new Point(410, 34); this.btnEditYaml.Size = new Size(144, 29);
            this.btnEditYaml.Text = "📝 Main Config";
            this.btnEditYaml.Name = "btnEditYaml"; this.btnEditYaml.TabIndex = 3;
            
            this.btnBrowse.Location = new Point(295, 34); this.btnBrowse.Size = new Size(35, 29);
            this.btnBrowse.Text = "📂";
            this.btnBrowse.Name = "btnBrowse"; this.btnBrowse.TabIndex = 1;
            
            this.btnClearLog.Location = new Point(1022, 201); this.btnClearLog.Size = new Size(120, 36);
            this.btnClearLog.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClearLog.Text = "Clear Log";
            this.btnClearLog.Name = "btnClearLog"; this.btnClearLog.TabIndex = 14;
            
            this.txtLog.Location = new Point(12, 243); this.txtLog.Size = new Size(1130, 550);
            this.txtLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtLog.Multiline = true;
            this.txtLog.ScrollBars = ScrollBars.Vertical;
            this.txtLog.Font = new Font("Consolas", 9F);
            this.txtLog.ForeColor = Color.Lime;
            this.txtLog.BackColor = Color.Black;
            this.txtLog.Name = "txtLog"; this.txtLog.TabIndex = 15;
            
            this.pgProfile.Location = new Point(1177, 80); this.pgProfile.Size = new Size(320, 713);
            this.pgProfile.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.pgProfile.CategoryForeColor = SystemColors.ActiveCaption;
            this.pgProfile.Name = "pgProfile"; this.pgProfile.TabIndex = 16;
            
            this.lblPath.Location = new Point(12, 12); this.lblPath.Size = new Size(150, 23);
            this.lblPath.Text = "Root Path & Binary:";
            this.lblPath.Name = "lblPath"; this.lblPath.TabIndex = 17;
            
            this.ClientSize = new Size(1519, 808);
            this.Controls.AddRange(new Control[]{
                this.txtRootPath, this.btnBrowse, this.txtBinName, this.btnEditYaml, 
                this.comboProfiles, this.btnAddProfile, this.btnRemoveProfile,
                this.comboService, this.txtURL, this.txtCommandPreview, this.btnStop, this.btnRun,
                this.btnOpenCookies, this.btnEditServiceConfig, this.btnClearLog, this.txtLog, this.pgProfile, this.lblPath
            });
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "Unshackle Master GUI";
            this.MinimumSize = new Size(960, 680);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
