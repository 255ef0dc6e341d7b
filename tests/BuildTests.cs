/*
 * Each test drives the main window end to end. Build writes a four-line script into a fresh
 * folder, sets up the window, clicks compile and checks the result. Run starts a program with both
 * output streams captured. The tests run the generated program under Mono, inspect a password
 * build's source, and list the resources of a build with an icon.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Win32;
using Xunit;

namespace ScarToExe.Tests
{
    public class BuildTests
    {
        /// <summary>
        /// The quoted string exercises the quote doubling in the generated source, and the password
        /// test searches for that doubled form.
        /// </summary>
        static readonly string[] Lines = { "program Hello;", "begin", "  WriteLn(\"hi there\");", "end." };

        // Builds the script through the window, in a new working folder that also holds the script, and returns that folder.
        static string Build(Action<MainWindow> setup, string script = "hello.scar")
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // CreateEXE works with bare file names, so the .txt source and the compiled .exe land
            // in the working folder set here.
            Environment.CurrentDirectory = dir;
            File.WriteAllLines(Path.Combine(dir, script), Lines);
            using (MainWindow window = new MainWindow())
            {
                window.Show();
                window.txtScript.Text = Path.Combine(dir, script);
                setup(window);
                // The click waits for the compiler and then runs the icon step, so the .exe is
                // complete when it returns.
                window.btnCompile.PerformClick();
            }
            Assert.True(File.Exists(Path.Combine(dir, Path.ChangeExtension(script, ".exe"))));
            Assert.False(File.Exists(Path.Combine(dir, Path.ChangeExtension(script, ".txt"))));
            Assert.Equal(Lines, File.ReadAllLines(Path.Combine(dir, script)));
            return dir;
        }

        static string Run(string file, string arguments, string temp = null)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            // The generated program writes script.scar to its temp folder, and setting TMPDIR here
            // points that folder at one the test chose, so the path can be predicted.
            if (temp != null) info.EnvironmentVariables["TMPDIR"] = temp;
            using (Process p = Process.Start(info))
            {
                // Both streams are drained before waiting, so a full pipe cannot stall the child.
                Task<string> output = p.StandardOutput.ReadToEndAsync();
                Task<string> error = p.StandardError.ReadToEndAsync();
                if (!p.WaitForExit(30000)) p.Kill();
                // Like Ctrl+C in the generated program: the SCAR stand-in can outlive it and hold the output open.
                foreach (Process scar in Process.GetProcessesByName("scar")) scar.Kill();
                Task.WaitAll(new Task[] { output, error }, 10000);
                return output.Result + error.Result;
            }
        }

        [Fact]
        public void GeneratedProgramStartsScarFromTheRegistryWithTheScriptInTheTempFolder()
        {
            string dir = Build(window => { });
            // The space in the folder name tests the quoting of the path passed after -open.
            string temp = Directory.CreateDirectory(Path.Combine(dir, "temp folder")).FullName;
            RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Classes\\SCARScript\\DefaultIcon");
            // The generated program strips the trailing ,1, leaving the bare path asserted below.
            key.SetValue("", "/usr/local/bin/scar,1");
            // Mono writes its registry to disk when the key is closed, and the generated program reads it there.
            key.Close();
            try
            {
                string output = Run("mono", Path.Combine(dir, "hello.exe"), temp);
                Assert.Contains("ScarToExe 0.1.0.0 by Rensadex", output);
                Assert.Contains("Scar Installpath:= /usr/local/bin/scar", output);
                Assert.Contains("scar -open " + Path.Combine(temp, "script.scar") + " -run", output);
                Assert.Contains(string.Join("\r\n", Lines), output);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE\\Classes\\SCARScript");
            }
        }

        [Fact]
        public void UpperCaseScriptExtensionIsBuiltWithoutOverwritingTheScript()
        {
            // ChangeExtension gives HELLO.txt as the source, a name different from HELLO.SCAR, and
            // the .exe name comes from replacing .txt.
            Build(window => { }, "HELLO.SCAR");
        }

        [Fact]
        public void PasswordBuildKeepsTheScriptOutOfTheGeneratedSource()
        {
            MainWindow built = null;
            // Checking the box clears the password box, so the password must be typed after it.
            Build(window => { window.chPassword.Checked = true; window.txtPassword.Text = "secret"; built = window; });
            string code = built.GenerateCode();
            Assert.Contains("This Script is password Protected, Enter the Password.", code);
            foreach (string line in Lines)
            {
                Assert.DoesNotContain(line.Replace("\"", "\"\""), code);
            }
        }

        [Fact]
        public void ChosenIconIsInjectedBesideTheCompilersResources()
        {
            // An .ico with two images of 8 and 12 bytes after its 6-byte header and two 16-byte entries.
            byte[] ico = new byte[38 + 20];
            ico[2] = 1; ico[4] = 2;
            // The first entry is 16x16 with 8 bytes at offset 38. The second is 32x32 with 12
            // bytes at 38 + 8 = 46, ending at 58, the array length.
            ico[6] = 16; ico[7] = 16; ico[14] = 8; ico[18] = 38;
            ico[22] = 32; ico[23] = 32; ico[30] = 12; ico[34] = 46;
            for (int i = 38; i < ico.Length; i++) ico[i] = (byte)i;

            // Build has made the working folder by the time it hands over the window.
            string dir = Build(window => { File.WriteAllBytes("hello.ico", ico); window.txtIcon.Text = Path.GetFullPath("hello.ico"); });
            string exe = Path.Combine(dir, "hello.exe");
            string list = Run("wrestool", "-l " + exe);
            // The list must hold two RT_ICON images and one group, plus the version and manifest
            // resources already in the compiled exe, which must survive the rewrite.
            foreach (string entry in new[] { "--type=3 --name=1 ", "--type=3 --name=2 ", "--type=14 --name=1 ", "--type=16 --name=1 ", "--type=24 --name=1 " })
            {
                Assert.Contains(entry, list);
            }
            Assert.Equal(5, list.Trim().Split('\n').Length);
            Run("wrestool", "-x -t14 -o " + dir + "/group.ico " + exe);
            byte[] group = File.ReadAllBytes(Path.Combine(dir, "group.ico"));
            // The extracted group file must begin with the original .ico bytes, images included.
            Assert.Equal(ico, new ArraySegment<byte>(group, 0, ico.Length));
            Assert.Equal("hello", AssemblyName.GetAssemblyName(exe).Name);
        }
    }
}
