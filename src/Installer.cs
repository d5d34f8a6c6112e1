/*
 * Runs a three-screen installer form: a key panel, a path panel and a progress panel, all stacked
 * at the same spot with one visible at a time. On load it looks for the game folder, first in the
 * registry and then in a fixed list of folders, and the key check then reveals the path panel.
 * Pressing install hands InstallFiles to a BackgroundWorker. The worker unpacks the first embedded
 * .zip resource into detectedPath, writes two per-user registry values and makes a desktop
 * shortcut, reporting progress at 10, 80, 90 and 100. detectedPath and licenseAccepted are the
 * shared state that the install handler checks before it starts.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Microsoft.Win32;

namespace DyingLightPersianInstaller
{
    public class Form1 : Form
    {
        private Panel pnlLicense;
        private Label lblLicenseTitle;
        private Label lblLicenseDesc;
        private TextBox txtLicense;
        private Button btnVerifyLicense;
        private Panel pnlMain;
        private Label lblTitle;
        private Label lblStatus;
        private TextBox txtInstallPath;
        private Button btnBrowse;
        private Button btnInstall;
        private Button btnCancel;
        private Label lblInfo;
        private Panel pnlProgress;
        private ProgressBar progressBar1;
        private Label lblProgressStatus;
        private Label lblProgressTitle;
        private BackgroundWorker backgroundWorker1;

        /// <summary>
        /// Game folder, set by detection or by the browse dialog. Empty means none was found, which
        /// blocks btnInstall_Click and is also the folder the browse dialog starts in.
        /// </summary>
        private string detectedPath = "";
        /// <summary>
        /// Set only by a matching key in btnVerifyLicense_Click. btnInstall_Click refuses to start
        /// while it is false.
        /// </summary>
        private bool licenseAccepted = false;

        private Color neonPurple = Color.FromArgb(155, 0, 255);
        private Color neonBlue = Color.FromArgb(0, 150, 255);
        private Color neonDark = Color.FromArgb(10, 5, 20);
        /// <summary>
        /// Started in Form1_Load. Each 500 ms tick flips blinkState to alternate the title colors.
        /// </summary>
        private System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();
        private bool blinkState = false;
        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private IContainer components = null;

        public Form1()
        {
            // Must run first: it creates every panel and control used by the handlers and wires
            // Form1_Load, which runs detection.
            InitializeComponent();
            this.Text = "✨ فارسی‌ساز Dying Light 1 ✨";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            timer1.Interval = 500;
            timer1.Tick += new EventHandler(timer1_Tick);
            this.Paint += new PaintEventHandler(Form1_Paint);
        }

        /// <summary>
        /// Fills the client area with a translucent diagonal gradient at alpha 30, then draws 30
        /// dots at random spots. Each dot is 1 or 2 pixels wide, since Next(1,3) excludes 3. A new
        /// Random is made on each call, so the dots move on every repaint.
        /// </summary>
        private void Form1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = this.ClientRectangle;
            using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                rect,
                Color.FromArgb(30, neonPurple),
                Color.FromArgb(30, neonBlue),
                System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal))
            {
                g.FillRectangle(brush, rect);
            }
            var random = new Random();
            for (int i = 0; i < 30; i++)
            {
                int x = random.Next(0, this.Width);
                int y = random.Next(0, this.Height);
                int size = random.Next(1, 3);
                // Next(0,2) yields 0 or 1, so each dot has an even chance of either color.
                Color particleColor = random.Next(0, 2) == 0 ? neonPurple : neonBlue;
                using (var particleBrush = new SolidBrush(Color.FromArgb(100, particleColor)))
                {
                    g.FillEllipse(particleBrush, x, y, size, size);
                }
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            this.RightToLeft = RightToLeft.Yes;
            this.RightToLeftLayout = true;
            // Detection runs before the key page is shown, so pnlMain's status label, path box and
            // browse button already hold the result when that panel appears.
            CheckGameInstallation();
            LoadLicensePage();
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            this.blinkState = !this.blinkState;
            // Only the visible panel's title blinks. The progress title never changes color.
            if (pnlLicense.Visible)
            {
                lblLicenseTitle.ForeColor = this.blinkState ? this.neonPurple : this.neonBlue;
            }
            if (pnlMain.Visible)
            {
                lblTitle.ForeColor = this.blinkState ? this.neonPurple : this.neonBlue;
            }
        }

        /// <summary>
        /// Stops at the first source that yields an existing folder: the registry first, then each
        /// fixed path in order. On success the browse button is disabled. On failure it is enabled
        /// and the path box is cleared.
        /// </summary>
        private void CheckGameInstallation()
        {
            string[] possiblePaths = new string[]
            {
                @"C:\Program Files (x86)\Steam\steamapps\common\Dying Light",
                @"C:\Program Files\Steam\steamapps\common\Dying Light",
                @"D:\Steam\steamapps\common\Dying Light",
                @"E:\Steam\steamapps\common\Dying Light",
                Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\Steam\steamapps\common\Dying Light",
                Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\Steam\steamapps\common\Dying Light"
            };

            // The uninstall entry's DisplayIcon value holds a file path, so its directory is taken
            // as the game folder. A missing key, an empty value or a nonexistent directory all
            // fall through to the folder list.
            string registryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Steam App 239140";
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(registryKey))
            {
                if (key != null)
                {
                    // The "" default keeps ToString from running on null when the value is absent.
                    string installPath = key.GetValue("DisplayIcon", "").ToString();
                    if (!string.IsNullOrEmpty(installPath))
                    {
                        installPath = Path.GetDirectoryName(installPath);
                        if (Directory.Exists(installPath))
                        {
                            this.detectedPath = installPath;
                            lblStatus.Text = "✅ بازی پیدا شد! ⚡";
                            lblStatus.ForeColor = this.neonBlue;
                            txtInstallPath.Text = this.detectedPath;
                            btnBrowse.Enabled = false;
                            return;
                        }
                    }
                }
            }

            // Here only the folder's existence is checked, unlike btnBrowse_Click, which also
            // requires one of the game executables inside it.
            foreach (string path in possiblePaths)
            {
                if (Directory.Exists(path))
                {
                    this.detectedPath = path;
                    lblStatus.Text = "✅ بازی پیدا شد! ⚡";
                    lblStatus.ForeColor = this.neonBlue;
                    txtInstallPath.Text = this.detectedPath;
                    btnBrowse.Enabled = false;
                    return;
                }
            }

            lblStatus.Text = "⚠️ بازی پیدا نشد! مسیر را انتخاب کنید";
            lblStatus.ForeColor = Color.Orange;
            btnBrowse.Enabled = true;
            txtInstallPath.Text = "";
        }

        /// <summary>
        /// Shows only the key panel. The description text includes the same string that
        /// btnVerifyLicense_Click compares against.
        /// </summary>
        private void LoadLicensePage()
        {
            pnlLicense.Visible = true;
            pnlMain.Visible = false;
            pnlProgress.Visible = false;
            lblLicenseTitle.Text = "🔐 ورود لایسنس";
            lblLicenseDesc.Text = "✨ برای ادامه نصب، کد لایسنس را وارد کنید ✨\n\nکد لایسنس: PersianGames";
            txtLicense.Focus();
        }

        private void btnVerifyLicense_Click(object sender, EventArgs e)
        {
            // Trim tolerates surrounding spaces; otherwise the match is exact and case-sensitive.
            // On success the key panel is swapped for the path panel. On failure the box is
            // cleared and refocused.
            if (txtLicense.Text.Trim() == "PersianGames")
            {
                this.licenseAccepted = true;
                pnlLicense.Visible = false;
                pnlMain.Visible = true;
                MessageBox.Show("✅ لایسنس تأیید شد! ✨", "🎉 موفق",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("❌ لایسنس وارد شده نامعتبر است! ⚡\nلطفاً کد معتبر را وارد کنید.",
                    "⛔ خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtLicense.Clear();
                txtLicense.Focus();
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = "📍 مسیر نصب بازی Dying Light را انتخاب کنید";
                dialog.SelectedPath = this.detectedPath;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string selectedPath = dialog.SelectedPath;
                    // A folder is accepted if it holds either executable name. An invalid choice
                    // leaves detectedPath unchanged and marks the status red.
                    if (File.Exists(Path.Combine(selectedPath, "DyingLightGame.exe")) ||
                        File.Exists(Path.Combine(selectedPath, "DyingLightGame_x64.exe")))
                    {
                        this.detectedPath = selectedPath;
                        txtInstallPath.Text = this.detectedPath;
                        lblStatus.Text = "✅ مسیر معتبر است! ⚡";
                        lblStatus.ForeColor = Color.Green;
                    }
                    else
                    {
                        MessageBox.Show("❌ فایل اجرایی بازی در این مسیر پیدا نشد! ⚡\nلطفاً مسیر صحیح را انتخاب کنید.",
                            "⛔ خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        lblStatus.Text = "⚠️ مسیر نامعتبر!";
                        lblStatus.ForeColor = Color.Red;
                    }
                }
            }
        }

        private void btnInstall_Click(object sender, EventArgs e)
        {
            // The path is checked before the key flag, so when both are missing the user sees only
            // the path message.
            if (string.IsNullOrEmpty(detectedPath))
            {
                MessageBox.Show("❌ لطفاً ابتدا مسیر نصب بازی را انتخاب کنید. ⚡",
                    "⛔ خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!licenseAccepted)
            {
                MessageBox.Show("❌ لطفاً ابتدا لایسنس را وارد کنید. ⚡",
                    "⛔ خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Switching to the progress panel before RunWorkerAsync hides the install button. That
            // keeps a second click from calling RunWorkerAsync while the worker is busy, which
            // would throw.
            pnlMain.Visible = false;
            pnlProgress.Visible = true;
            progressBar1.Value = 0;
            lblProgressStatus.Text = "🔄 در حال آماده‌سازی...";
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a worker thread. Any exception from InstallFiles is left uncaught here, so
        /// BackgroundWorker hands it to RunWorkerCompleted as e.Error.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            InstallFiles();
        }

        /// <summary>
        /// Picks the first manifest resource whose name ends in .zip, ignoring case, and writes its
        /// entries under extractPath. If no such resource exists it throws, listing every resource
        /// name in the message.
        /// </summary>
        private void ExtractZipFromResources(string extractPath)
        {
            var assembly = Assembly.GetExecutingAssembly();
            string[] resources = assembly.GetManifestResourceNames();
            string zipResource = null;

            foreach (var res in resources)
            {
                if (res.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
                {
                    zipResource = res;
                    break;
                }
            }

            if (zipResource == null)
            {
                string resourcesList = "منابع موجود:\n" + string.Join("\n", resources);
                throw new Exception($"هیچ فایل Zip در منابع پیدا نشد!\n\n{resourcesList}");
            }

            using (var resourceStream = assembly.GetManifestResourceStream(zipResource))
            {
                if (resourceStream == null)
                    throw new Exception("خطا در خواندن فایل Zip!");
                using (var archive = new ZipArchive(resourceStream))
                {
                    foreach (var entry in archive.Entries)
                    {
                        string destinationPath = Path.Combine(extractPath, entry.FullName);
                        // An empty Name marks a directory entry, since its FullName ends in a
                        // slash, so only the folder is created. File entries get their parent
                        // folder created first, because ExtractToFile does not create directories.
                        if (entry.Name == "")
                        {
                            if (!Directory.Exists(destinationPath))
                            {
                                Directory.CreateDirectory(destinationPath);
                            }
                        }
                        else
                        {
                            string directory = Path.GetDirectoryName(destinationPath);
                            if (!Directory.Exists(directory))
                            {
                                Directory.CreateDirectory(directory);
                            }
                            // true overwrites files that already exist in the game folder.
                            entry.ExtractToFile(destinationPath, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called on the worker thread. It touches the UI only through ReportProgress, whose
        /// handler runs on the UI thread. Any failure is rethrown as a new exception that carries
        /// only the original message after an error prefix.
        /// </summary>
        private void InstallFiles()
        {
            try
            {
                backgroundWorker1.ReportProgress(10, "⚡ در حال استخراج فایل‌های فارسی‌سازی...");
                ExtractZipFromResources(this.detectedPath);
                backgroundWorker1.ReportProgress(80, "💎 در حال تنظیمات نهایی...");
                // CreateSubKey opens the per-user key, or creates it if absent, so the two values
                // can be written on a first run.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Dying Light\Settings"))
                {
                    if (key != null)
                    {
                        key.SetValue("Language", "Persian");
                        key.SetValue("TextLanguage", "Persian");
                    }
                }
                backgroundWorker1.ReportProgress(90, "🌟 در حال ایجاد میانبر...");
                string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                string shortcutPath = Path.Combine(desktopPath, "Dying Light - فارسی.lnk");
                // The shortcut always targets the x64 executable name. If that file is absent no
                // shortcut is made, even when browse accepted the folder through the other name.
                string exePath = Path.Combine(this.detectedPath, "DyingLightGame_x64.exe");
                if (File.Exists(exePath))
                {
                    CreateShortcut(shortcutPath, exePath);
                }
                backgroundWorker1.ReportProgress(100, "🎉 نصب کامل شد! ✨");
            }
            catch (Exception ex)
            {
                throw new Exception($"⛔ خطا در نصب: {ex.Message}");
            }
        }

        /// <summary>
        /// Late-binds the WScript.Shell COM object to write a .lnk. If any step throws, a .bat that
        /// starts the target is written instead. For example, a null type from GetTypeFromProgID
        /// makes CreateInstance throw and lands here.
        /// </summary>
        private void CreateShortcut(string shortcutPath, string targetPath)
        {
            try
            {
                Type t = Type.GetTypeFromProgID("WScript.Shell");
                dynamic shell = Activator.CreateInstance(t);
                dynamic lnk = shell.CreateShortcut(shortcutPath);
                lnk.TargetPath = targetPath;
                lnk.WorkingDirectory = Path.GetDirectoryName(targetPath);
                lnk.Description = "Dying Light - نسخه فارسی ⚡";
                lnk.Save();
            }
            catch
            {
                // The fixed shortcut name ends in .lnk, so this swaps the extension and puts the
                // batch file where the shortcut would have gone.
                string batPath = shortcutPath.Replace(".lnk", ".bat");
                File.WriteAllText(batPath, $"@echo off\nstart \"\" \"{targetPath}\"\nexit");
            }
        }

        /// <summary>
        /// Runs on the UI thread. Below 40 the bar is purple, 40 to 69 blue, and 70 and above
        /// cyan-green. The reported values 10, 80, 90 and 100 therefore give purple, then the third
        /// color. UserState is a string in every shown ReportProgress call.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
            lblProgressStatus.Text = e.UserState.ToString();
            if (e.ProgressPercentage < 40)
                progressBar1.ForeColor = this.neonPurple;
            else if (e.ProgressPercentage < 70)
                progressBar1.ForeColor = this.neonBlue;
            else
                progressBar1.ForeColor = Color.FromArgb(0, 255, 200);
        }

        /// <summary>
        /// On error it shows the message and returns to the path panel so the install can be
        /// retried. On success it offers to launch the x64 executable, then closes the form
        /// whatever the answer.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show($"❌ {e.Error.Message}", "⛔ خطا",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                pnlProgress.Visible = false;
                pnlMain.Visible = true;
            }
            else
            {
                DialogResult result = MessageBox.Show(
                    "🎉 نصب فارسی‌ساز با موفقیت انجام شد! ✨\n\nآیا می‌خواهید بازی را اجرا کنید؟ ⚡",
                    "🌟 نصب کامل شد 🌟",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    string exePath = Path.Combine(this.detectedPath, "DyingLightGame_x64.exe");
                    if (File.Exists(exePath))
                    {
                        System.Diagnostics.Process.Start(exePath);
                    }
                    else
                    {
                        MessageBox.Show("❌ فایل اجرایی بازی پیدا نشد! ⚡", "⛔ خطا",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // While the worker is busy, it confirms first, then calls CancelAsync, which sets
            // CancellationPending on the worker, and closes the form. When idle, it closes at
            // once.
            if (backgroundWorker1.IsBusy)
            {
                DialogResult result = MessageBox.Show(
                    "آیا مطمئن هستید که می‌خواهید نصب را لغو کنید؟ ⚡",
                    "لغو نصب",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    backgroundWorker1.CancelAsync();
                    Close();
                }
            }
            else
            {
                Close();
            }
        }

        private void txtLicense_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the key box runs the same check as the button, passing the
            // KeyPressEventArgs through as plain EventArgs.
            if (e.KeyChar == (char)Keys.Enter)
            {
                btnVerifyLicense_Click(sender, e);
            }
        }

        /// <summary>
        /// Disposes the components container before the base form releases its controls.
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
        /// Builds three 520×450 panels at the origin, each holding its own controls, adds all three
        /// to the form and wires every handler, including Load. Only pnlLicense starts visible. The
        /// worker is set to report progress and accept cancellation.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ClientSize = new System.Drawing.Size(520, 450);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "✨ فارسی‌ساز Dying Light 1 ✨";
            this.BackColor = this.neonDark;
            this.ForeColor = Color.FromArgb(220, 220, 255);

            pnlLicense = new Panel();
            pnlLicense.Location = new Point(0, 0);
            pnlLicense.Size = new Size(520, 450);
            pnlLicense.BackColor = this.neonDark;

            lblLicenseTitle = new Label();
            lblLicenseTitle.Location = new Point(50, 50);
            lblLicenseTitle.Size = new Size(420, 50);
            lblLicenseTitle.Font = new Font("Segoe UI", 20, FontStyle.Bold);
            lblLicenseTitle.ForeColor = this.neonPurple;
            lblLicenseTitle.Text = "🔐 ورود لایسنس";
            lblLicenseTitle.TextAlign = ContentAlignment.MiddleCenter;

            lblLicenseDesc = new Label();
            lblLicenseDesc.Location = new Point(50, 110);
            lblLicenseDesc.Size = new Size(420, 70);
            lblLicenseDesc.Font = new Font("Segoe UI", 11);
            lblLicenseDesc.ForeColor = Color.FromArgb(180, 180, 255);
            lblLicenseDesc.Text = "✨ برای ادامه نصب، کد لایسنس را وارد کنید ✨\n\nکد لایسنس: PersianGames";
            lblLicenseDesc.TextAlign = ContentAlignment.MiddleCenter;

            txtLicense = new TextBox();
            txtLicense.Location = new Point(85, 210);
            txtLicense.Size = new Size(350, 35);
            txtLicense.Font = new Font("Segoe UI", 14, FontStyle.Bold);
            txtLicense.TextAlign = HorizontalAlignment.Center;
            txtLicense.BackColor = Color.FromArgb(20, 10, 40);
            txtLicense.ForeColor = this.neonBlue;
            txtLicense.BorderStyle = BorderStyle.FixedSingle;
            txtLicense.KeyPress += new KeyPressEventHandler(txtLicense_KeyPress);

            btnVerifyLicense = new Button();
            btnVerifyLicense.Location = new Point(135, 270);
            btnVerifyLicense.Size = new Size(250, 45);
            btnVerifyLicense.Font = new Font("Segoe UI", 12, FontStyle.Bold);
            btnVerifyLicense.BackColor = this.neonPurple;
            btnVerifyLicense.ForeColor = Color.White;
            btnVerifyLicense.Text = "⚡ تأیید لایسنس ⚡";
            btnVerifyLicense.FlatStyle = FlatStyle.Flat;
            btnVerifyLicense.FlatAppearance.BorderSize = 0;
            btnVerifyLicense.Cursor = Cursors.Hand;
            btnVerifyLicense.Click += new EventHandler(btnVerifyLicense_Click);

            pnlLicense.Controls.Add(lblLicenseTitle);
            pnlLicense.Controls.Add(lblLicenseDesc);
            pnlLicense.Controls.Add(txtLicense);
            pnlLicense.Controls.Add(btnVerifyLicense);

            pnlMain = new Panel();
            pnlMain.Location = new Point(0, 0);
            pnlMain.Size = new Size(520, 450);
            pnlMain.Visible = false;
            pnlMain.BackColor = this.neonDark;

            lblTitle = new Label();
            lblTitle.Location = new Point(30, 20);
            lblTitle.Size = new Size(460, 60);
            lblTitle.Font = new Font("Segoe UI", 22, FontStyle.Bold);
            lblTitle.ForeColor = this.neonPurple;
            lblTitle.Text = "✨ فارسی‌ساز Dying Light 1 ✨";
            lblTitle.TextAlign = ContentAlignment.MiddleCenter;

            lblInfo = new Label();
            lblInfo.Location = new Point(30, 80);
            lblInfo.Size = new Size(460, 35);
            lblInfo.Font = new Font("Segoe UI", 10);
            lblInfo.ForeColor = Color.FromArgb(180, 180, 255);
            lblInfo.Text = "⚡ نصب خودکار فارسی‌ساز با تکنولوژی نئونی ⚡";
            lblInfo.TextAlign = ContentAlignment.MiddleCenter;

            lblStatus = new Label();
            lblStatus.Location = new Point(30, 130);
            lblStatus.Size = new Size(460, 30);
            lblStatus.Font = new Font("Segoe UI", 11);
            lblStatus.Text = "🔄 در حال جستجوی بازی...";
            lblStatus.TextAlign = ContentAlignment.MiddleCenter;
            lblStatus.ForeColor = this.neonBlue;

            txtInstallPath = new TextBox();
            txtInstallPath.Location = new Point(50, 180);
            txtInstallPath.Size = new Size(350, 30);
            txtInstallPath.Font = new Font("Segoe UI", 11);
            txtInstallPath.ReadOnly = true;
            txtInstallPath.BackColor = Color.FromArgb(20, 10, 40);
            txtInstallPath.ForeColor = Color.FromArgb(200, 200, 255);
            txtInstallPath.BorderStyle = BorderStyle.FixedSingle;

            btnBrowse = new Button();
            btnBrowse.Location = new Point(410, 178);
            btnBrowse.Size = new Size(50, 34);
            btnBrowse.Font = new Font("Segoe UI", 12, FontStyle.Bold);
            btnBrowse.Text = "📁";
            btnBrowse.BackColor = this.neonBlue;
            btnBrowse.ForeColor = Color.White;
            btnBrowse.FlatStyle = FlatStyle.Flat;
            btnBrowse.FlatAppearance.BorderSize = 0;
            btnBrowse.Cursor = Cursors.Hand;
            btnBrowse.Click += new EventHandler(btnBrowse_Click);

            btnInstall = new Button();
            btnInstall.Location = new Point(110, 240);
            btnInstall.Size = new Size(300, 50);
            btnInstall.Font = new Font("Segoe UI", 14, FontStyle.Bold);
            btnInstall.BackColor = this.neonPurple;
            btnInstall.ForeColor = Color.White;
            btnInstall.Text = "🚀 شروع نصب فارسی‌ساز 🚀";
            btnInstall.FlatStyle = FlatStyle.Flat;
            btnInstall.FlatAppearance.BorderSize = 0;
            btnInstall.Cursor = Cursors.Hand;
            btnInstall.Click += new EventHandler(btnInstall_Click);

            btnCancel = new Button();
            btnCancel.Location = new Point(185, 310);
            btnCancel.Size = new Size(150, 35);
            btnCancel.Font = new Font("Segoe UI", 10);
            btnCancel.BackColor = Color.FromArgb(40, 20, 60);
            btnCancel.ForeColor = Color.FromArgb(200, 200, 255);
            btnCancel.Text = "✖ انصراف";
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.FlatAppearance.BorderSize = 1;
            btnCancel.FlatAppearance.BorderColor = this.neonPurple;
            btnCancel.Cursor = Cursors.Hand;
            btnCancel.Click += new EventHandler(btnCancel_Click);

            pnlMain.Controls.Add(lblTitle);
            pnlMain.Controls.Add(lblInfo);
            pnlMain.Controls.Add(lblStatus);
            pnlMain.Controls.Add(txtInstallPath);
            pnlMain.Controls.Add(btnBrowse);
            pnlMain.Controls.Add(btnInstall);
            pnlMain.Controls.Add(btnCancel);

            pnlProgress = new Panel();
            pnlProgress.Location = new Point(0, 0);
            pnlProgress.Size = new Size(520, 450);
            pnlProgress.Visible = false;
            pnlProgress.BackColor = this.neonDark;

            lblProgressTitle = new Label();
            lblProgressTitle.Location = new Point(30, 50);
            lblProgressTitle.Size = new Size(460, 50);
            lblProgressTitle.Font = new Font("Segoe UI", 20, FontStyle.Bold);
            lblProgressTitle.ForeColor = this.neonBlue;
            lblProgressTitle.Text = "⚡ در حال نصب... ⚡";
            lblProgressTitle.TextAlign = ContentAlignment.MiddleCenter;

            lblProgressStatus = new Label();
            lblProgressStatus.Location = new Point(30, 110);
            lblProgressStatus.Size = new Size(460, 30);
            lblProgressStatus.Font = new Font("Segoe UI", 12);
            lblProgressStatus.ForeColor = Color.FromArgb(200, 200, 255);
            lblProgressStatus.Text = "🔄 در حال آماده‌سازی...";
            lblProgressStatus.TextAlign = ContentAlignment.MiddleCenter;

            progressBar1 = new ProgressBar();
            progressBar1.Location = new Point(50, 170);
            progressBar1.Size = new Size(420, 35);
            progressBar1.Style = ProgressBarStyle.Continuous;
            progressBar1.Value = 0;
            progressBar1.ForeColor = this.neonPurple;
            progressBar1.BackColor = Color.FromArgb(20, 10, 40);

            pnlProgress.Controls.Add(lblProgressTitle);
            pnlProgress.Controls.Add(lblProgressStatus);
            pnlProgress.Controls.Add(progressBar1);

            backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);

            this.Controls.Add(pnlLicense);
            this.Controls.Add(pnlMain);
            this.Controls.Add(pnlProgress);
            this.Load += new EventHandler(Form1_Load);
        }
    }
}
