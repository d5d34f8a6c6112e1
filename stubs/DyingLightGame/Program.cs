// Stand-in for the game Dying Light, a host program that is not rebuilt here.
// It only tells that it started and which language the installer set, then exits.
using System;
using System.IO;
using Microsoft.Win32;

namespace DyingLightGame
{
    static class Program
    {
        static void Main()
        {
            string language;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Dying Light\Settings"))
            {
                language = key == null ? "" : key.GetValue("Language", "").ToString();
            }
            string line = $"Dying Light stand-in started; Language: {language}";
            Console.WriteLine(line);
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DyingLightGame.log");
            File.AppendAllText(log, line + Environment.NewLine);
        }
    }
}
