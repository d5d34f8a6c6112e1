/*
 * Tests the installer window in-process, with xUnit creating a fresh instance, and so a fresh
 * temporary game folder, for each test. Ui reaches Form1's private controls by reflection, and
 * Dialogs answers modal dialogs by caption from a timer while PerformClick blocks. Each test sets
 * up its own conditions: the Steam uninstall key, the game executable, or a blocking file. The
 * constructor clears the Steam key before Form1 looks for the game. Dispose removes the registry
 * keys, the desktop shortcut and the folder.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DyingLightPersianInstaller;
using Microsoft.Win32;
using Xunit;

// One test a job of ../shared/JOBS.md, then the branches they rest on; Form1 is driven as the program runs it.
public class JobTests : IDisposable
{
    /// <summary>
    /// SetSteamKey puts gameExe in DisplayIcon here, and the tests expect the window to take that
    /// file's folder as the install path.
    /// </summary>
    const string SteamKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Steam App 239140";
    /// <summary>
    /// Dialogs matches these against each dialog's Text exactly; a caption that does not match is
    /// still recorded in Seen, but that dialog is closed instead of answered.
    /// </summary>
    const string Success = "🎉 موفق", Error = "⛔ خطا", Done = "🌟 نصب کامل شد 🌟", Browse = "Browse For Folder";
    static readonly string Desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
    static readonly string Shortcut = Path.Combine(Desktop, "Dying Light - فارسی.bat");

    /// <summary>
    /// The GUID in "N" format has no hyphens, so each test instance gets its own folder and no test
    /// sees another's files.
    /// </summary>
    readonly string game = Path.Combine(Path.GetTempPath(), "DyingLight-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// This is only a path: the file exists only after CopyGame, so tests that skip CopyGame see a
    /// folder without the game.
    /// </summary>
    readonly string gameExe;
    Form1 form;

    public JobTests()
    {
        // CreateDirectory does nothing when the folder exists; creating Desktop gives the shortcut
        // somewhere to be written.
        Directory.CreateDirectory(game);
        Directory.CreateDirectory(Desktop);
        gameExe = Path.Combine(game, "DyingLightGame_x64.exe");
        // Passing false avoids an exception when the key is absent, so detection starts with no
        // key.
        Registry.LocalMachine.DeleteSubKeyTree(SteamKey, false);
    }

    public void Dispose()
    {
        // Install completion and Cancel may already have disposed the form; form stays null in
        // tests that never open it.
        if (form != null && !form.IsDisposed) form.Dispose();
        Registry.LocalMachine.DeleteSubKeyTree(SteamKey, false);
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\Dying Light", false);
        File.Delete(Shortcut);
        // The recursive delete also removes the unpacked DW tree, the copied executable and its
        // log.
        Directory.Delete(game, true);
    }

    T Get<T>(string field) => Ui.Get<T>(form, field);

    /// <summary>
    /// File.Copy throws if gameExe already exists, so each test calls this at most once.
    /// </summary>
    void CopyGame() => File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DyingLightGame_x64.exe"), gameExe);

    void SetSteamKey()
    {
        using (var key = Registry.LocalMachine.CreateSubKey(SteamKey))
            key.SetValue("DisplayIcon", gameExe);
    }

    // Opens the window and enters the code it shows: the main page.
    void OpenMainPage()
    {
        form = Ui.Open();
        // Both captions are answered so that a modal message box cannot leave PerformClick
        // blocked.
        using (new Dialogs { [Success] = "OK", [Error] = "OK" })
        {
            Get<TextBox>("txtLicense").Text = "PersianGames";
            Get<Button>("btnVerifyLicense").PerformClick();
        }
    }

    // Installs into the detected game folder and answers the completion question; returns the captions seen.
    System.Collections.Generic.List<string> Install(string answer)
    {
        OpenMainPage();
        using (var dialogs = new Dialogs { [Done] = answer, [Error] = "OK" })
        {
            Get<Button>("btnInstall").PerformClick();
            // Pump waits up to 20 seconds until the form is disposed after finishing, or the main
            // page is visible again after an error.
            Ui.Pump(() => form.IsDisposed || Get<Panel>("pnlMain").Visible);
            return dialogs.Seen;
        }
    }

    [Fact]
    public void Start_OpensOnTheLicencePage()
    {
        form = Ui.Open();
        Assert.True(Get<Panel>("pnlLicense").Visible);
        Assert.False(Get<Panel>("pnlMain").Visible);
        Assert.False(Get<Panel>("pnlProgress").Visible);
        Assert.True(Get<System.Windows.Forms.Timer>("timer1").Enabled);
    }

    [Fact]
    public void Licence_ShownCodeWithEnterOpensMainPage_WrongCodeStays()
    {
        form = Ui.Open();
        var field = Get<TextBox>("txtLicense");
        using (var dialogs = new Dialogs { [Error] = "OK" })
        {
            field.Text = "wrong";
            Get<Button>("btnVerifyLicense").PerformClick();
            Assert.Equal(new[] { Error }, dialogs.Seen);
        }
        Assert.Equal("", field.Text);
        Assert.True(Get<Panel>("pnlLicense").Visible);

        using (var dialogs = new Dialogs { [Success] = "OK" })
        {
            field.Text = "  PersianGames  ";
            // OnKeyPress is protected, so reflection raises KeyPress with Enter ('\r'). The padded
            // text shows that surrounding spaces are ignored.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(field, new object[] { new KeyPressEventArgs('\r') });
            Assert.Equal(new[] { Success }, dialogs.Seen);
        }
        Assert.True(Get<Panel>("pnlMain").Visible);
        Assert.False(Get<Panel>("pnlLicense").Visible);
    }

    [Fact]
    public void FindGame_SteamKeyGivesTheFolder()
    {
        SetSteamKey();
        form = Ui.Open();
        // Here the folder is the parent of the DisplayIcon path, and Browse is disabled because a
        // folder was found.
        Assert.Equal(game, Get<TextBox>("txtInstallPath").Text);
        Assert.False(Get<Button>("btnBrowse").Enabled);
    }

    [Fact]
    public void FindGame_NoneFound_WarnsAndEnablesBrowse()
    {
        form = Ui.Open();
        Assert.StartsWith("⚠️ بازی پیدا نشد", Get<Label>("lblStatus").Text);
        Assert.Equal("", Get<TextBox>("txtInstallPath").Text);
        Assert.True(Get<Button>("btnBrowse").Enabled);
    }

    [Fact]
    public void Browse_FolderWithTheGameBecomesThePath_OtherFolderIsInvalid()
    {
        OpenMainPage();
        using (var dialogs = new Dialogs { [Browse] = "OK", [Error] = "OK" })
        {
            // The browse dialog is answered OK without choosing a folder, so the folder it returns
            // comes from detectedPath.
            typeof(Form1).GetField("detectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, game);
            Get<Button>("btnBrowse").PerformClick();
            // Validity rests only on DyingLightGame_x64.exe: the first browse fails, and the same
            // browse passes once CopyGame has run.
            Assert.Equal(new[] { Browse, Error }, dialogs.Seen);
            Assert.Equal("⚠️ مسیر نامعتبر!", Get<Label>("lblStatus").Text);

            CopyGame();
            Get<Button>("btnBrowse").PerformClick();
            Assert.Equal(new[] { Browse, Error, Browse }, dialogs.Seen);
        }
        Assert.Equal(game, Get<TextBox>("txtInstallPath").Text);
        Assert.Equal("✅ مسیر معتبر است! ⚡", Get<Label>("lblStatus").Text);
    }

    [Fact]
    public void Install_UnpacksTheArchive_SetsPersian_MakesTheShortcut()
    {
        CopyGame();
        SetSteamKey();
        // Answering No skips starting the game, so the completion dialog is the only one seen.
        Assert.Equal(new[] { Done }, Install("No"));
        Assert.True(form.IsDisposed);
        Assert.True(File.Exists(Path.Combine(game, "DW", "Persian", "Placeholder.txt")));
        using (var key = Registry.CurrentUser.OpenSubKey(@"Software\Dying Light\Settings"))
        {
            Assert.Equal("Persian", key.GetValue("Language"));
            Assert.Equal("Persian", key.GetValue("TextLanguage"));
        }
        Assert.Contains(gameExe, File.ReadAllText(Shortcut));
    }

    [Fact]
    public void Install_WithoutPath_ShowsTheErrorAndStays()
    {
        OpenMainPage();
        using (var dialogs = new Dialogs { [Error] = "OK" })
        {
            Get<Button>("btnInstall").PerformClick();
            Assert.Equal(new[] { Error }, dialogs.Seen);
        }
        Assert.False(Get<Panel>("pnlProgress").Visible);
        Assert.True(Get<Panel>("pnlMain").Visible);
    }

    [Fact]
    public void Install_FailingToUnpack_ShowsTheErrorAndReturnsToMainPage()
    {
        // A file named DW stands where the archive needs a folder, so unpacking fails and the
        // window stays open.
        File.WriteAllText(Path.Combine(game, "DW"), "a file where the archive has a folder");
        SetSteamKey();
        Assert.Equal(new[] { Error }, Install("No"));
        Assert.False(form.IsDisposed);
        Assert.False(Get<Panel>("pnlProgress").Visible);
    }

    [Fact]
    public void Finish_YesStartsTheGameAndCloses()
    {
        CopyGame();
        SetSteamKey();
        Assert.Equal(new[] { Done }, Install("Yes"));
        Assert.True(form.IsDisposed);
        string log = Path.Combine(game, "DyingLightGame.log");
        // The game writes its log after it starts, so the loop waits up to 200 × 100 ms = 20 s.
        // Its Language line shows that the registry was set before launch.
        for (int i = 0; i < 200 && !File.Exists(log); i++) Thread.Sleep(100);
        Assert.Contains("Language: Persian", File.ReadAllText(log));
    }

    [Fact]
    public void Finish_YesWithoutTheGame_ShowsTheError()
    {
        SetSteamKey();
        // Without the executable, starting it fails after the completion question, but the form
        // still closes.
        Assert.Equal(new[] { Done, Error }, Install("Yes"));
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void Cancel_WhenIdle_ClosesTheWindow()
    {
        OpenMainPage();
        Get<Button>("btnCancel").PerformClick();
        Assert.True(form.IsDisposed);
    }
}
