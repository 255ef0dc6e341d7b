/*
 * Packages a SCAR script as a standalone console executable. The form collects a script path, an
 * optional icon and an optional password. On compile, btnCompile_Click stores the path in script,
 * and CreateEXE sets scriptname. GenerateCode then emits VB.NET source that embeds the script,
 * either as a string literal or as AES ciphertext. CompileCode writes that source beside the
 * working directory and builds it with vbc.exe, and the icon is injected into the resulting exe.
 * The generated program writes the script to the temp folder, finds SCAR through the registry or a
 * prompt, runs it hidden and deletes the temp file when SCAR exits.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;

namespace ScarToExe
{
    public partial class MainWindow
    {
        public MainWindow()
        {
            // Load is raised when the form is first shown, which is after InitializeComponent has
            // created txtPassword, so MainWindow_Load can disable it.
            Load += MainWindow_Load;
            InitializeComponent();
        }

        /// <summary>
        /// Set only in btnCompile_Click, and read by GenerateCode and CreateEXE, so those two must
        /// not run before a compile click.
        /// </summary>
        string script;
        string scriptname = "";
        /// <summary>
        /// Mirrors the checkbox and decides whether GenerateCode emits an encrypted payload or a
        /// plain string literal.
        /// </summary>
        bool usePassword = false;

        private void btnCompile_Click(object sender, EventArgs e)
        {
            // An empty text box fails File.Exists and shows the message instead of compiling.
            script = this.txtScript.Text;
            if(File.Exists(script))
            {
                CreateEXE();
            }
            else
            {
                MessageBox.Show("File: " + script + Environment.NewLine + "does not Exists.", "File not Found.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Builds the source in a fixed order: the Win32 declarations, then the optional decryption
        /// block, then the code that writes, locates and launches the script. Every path leaves a
        /// variable named scriptcode declared before the WriteAllText line uses it.
        /// </summary>
        public string GenerateCode()
        {
            string returnagben = "";

            returnagben += "Module ExeRun" + "\r\n" + "\r\n";
             returnagben += "\r\n";
            returnagben += "Private Declare Function FindWindow Lib \"user32.dll\" Alias \"FindWindowA\" (ByVal lpClassName As String, ByVal lpWindowName As String) As IntPtr" + "\r\n" + "\r\n";
            returnagben += "Declare Function ShowWindow Lib \"user32.dll\" (ByVal hwnd As IntPtr, ByVal nCmdShow As Int32) As Int32" + "\r\n";
            returnagben += "Public Const SW_HIDE As Int32 = 0 'Versteckt das Fenster" + "\r\n";
            returnagben += "Public Const SW_MAXIMIZE As Int32 = 3 'Maximiert das Fenster" + "\r\n";
            returnagben += "Public Const SW_MINIMIZE As Int32 = 6 'Minmiert das Fenster" + "\r\n";
            returnagben += "Public Const SW_NORMAL As Int32 = 1 'Aktiviert das Fenster" + "\r\n";
            returnagben += "Sub Main()" + "\r\n";
            if (usePassword)
            {
                string plain = "";
                // The lines are rejoined with CRLF, so the encrypted plaintext always ends with a
                // line break.
                foreach (string scar in File.ReadAllLines(script))
                {
                    plain += scar + "\r\n";
                }
                string salt, check;
                string cipher = EncryptScript(plain, txtPassword.Text, out salt, out check);
                returnagben += "Console.WriteLine(\"This Script is password Protected, Enter the Password.\")" + "\r\n";
                returnagben += "Dim scriptcode As String = \"\"" + "\r\n";
                returnagben += "passw: Dim pass As String = InputBox(\"Password\")" + "\r\n";
                // Repeats EncryptScript's derivation, using the same base64 salt, 10000 iterations
                // and 64 output bytes, so a matching password yields the same key, IV and check.
                returnagben += "Dim kdf As New System.Security.Cryptography.Rfc2898DeriveBytes(pass, Convert.FromBase64String(\"" + salt + "\"), 10000)" + "\r\n";
                returnagben += "Dim keymat As Byte() = kdf.GetBytes(64)" + "\r\n";
                // Bytes 48 to 63 are compared against the stored check, and a mismatch jumps back
                // to the passw label to ask again.
                returnagben += "if not Convert.ToBase64String(keymat, 48, 16) = \"" + check + "\" then goto passw" + "\r\n";
                returnagben += "Dim rkey(31) As Byte" + "\r\n";
                returnagben += "Dim riv(15) As Byte" + "\r\n";
                returnagben += "Array.Copy(keymat, 0, rkey, 0, 32)" + "\r\n";
                returnagben += "Array.Copy(keymat, 32, riv, 0, 16)" + "\r\n";
                returnagben += "Dim rij As New System.Security.Cryptography.RijndaelManaged()" + "\r\n";
                returnagben += "Dim enc As Byte() = Convert.FromBase64String(\"" + cipher + "\")" + "\r\n";
                returnagben += "scriptcode = System.Text.Encoding.UTF8.GetString(rij.CreateDecryptor(rkey, riv).TransformFinalBlock(enc, 0, enc.Length))" + "\r\n";
            }
            
             string scriptcode = "";
            foreach(string scar in File.ReadAllLines(script))
            {
                scriptcode += scar.Replace("\"", "\"\"") + "\" & vbNewLine & \"";
            }

            returnagben += "AddHandler Console.CancelKeyPress, AddressOf Console_CancelKeyPress" + "\r\n";
            returnagben += "Console.Title = \"" + scriptname.Replace(".txt", ".scar") + "\"" + "\r\n";
            returnagben += "Console.WriteLine(\"ScarToExe 0.1.0.0 by Rensadex\")" + "\r\n";
            if (!usePassword)
            {
                // Only emitted without a password, because in password mode scriptcode is already
                // declared and filled by the decryption block.
                returnagben += "Dim scriptcode As String = \"" + scriptcode + "\"" + "\r\n";
            }
            returnagben += "System.IO.File.WriteAllText(System.IO.Path.Combine(My.Computer.FileSystem.SpecialDirectories.Temp, \"script.scar\"), scriptcode)" + "\r\n";
             returnagben += "Console.Writeline(\"Press CTRL+C to Stop the Scar Script ONLY!\")" + "\r\n";
             returnagben += "Dim scarpath as String =\"\"" + "\r\n";
            returnagben += "Dim key As Microsoft.Win32.RegistryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(\"SOFTWARE\\Classes\\SCARScript\\DefaultIcon\")" + "\r\n";
            returnagben += "try" + "\r\n";
            // The DefaultIcon value is expected to hold the exe path followed by ",1", and that
            // suffix is stripped. If the key is missing, key is Nothing and the catch reports it.
            returnagben += "Dim installpath As String = key.GetValue(\"\").ToString.Replace(\",1\", \"\")" + "\r\n";
            returnagben += "Console.WriteLine(\"Scar Installpath:= \" & installpath)" + "\r\n";
            returnagben += "scarpath = installpath" + "\r\n";
            returnagben += "catch" + "\r\n";
            returnagben += "Console.WriteLine(\"Can't find Scar need to type it.\")" + "\r\n";
            returnagben += "end try" + "\r\n";
            // Falls back to asking the user when the registry lookup left scarpath empty.
            returnagben += "if scarpath = \"\" then" + "\r\n";
            returnagben += "input: Dim scarexe As String = InputBox(\"Path to Scar:\")" + "\r\n";
            returnagben += "scarpath = scarexe" + "\r\n";
            returnagben += "End if" + "\r\n";
            returnagben += "Dim runner as new System.Diagnostics.Process" + "\r\n";
            returnagben += "runner.StartInfo.FileName = scarpath" + "\r\n";
            // The doubled quotes in VB produce the argument -open "<temp>\script.scar" -run.
            returnagben += "runner.StartInfo.Arguments = \"-open \"\"\" & IO.Path.Combine(My.Computer.FileSystem.SpecialDirectories.Temp, \"script.scar\") & \"\"\" -run\"" + "\r\n";
            returnagben += "runner.StartInfo.RedirectStandardInput = True" + "\r\n";
            returnagben += "runner.StartInfo.RedirectStandardOutput = True" + "\r\n";
            returnagben += "runner.StartInfo.UseShellExecute = False" + "\r\n";
            returnagben += "runner.Start()" + "\r\n";
            // Waits one second so the SCAR window can appear before it is looked up by the title
            // "SCAR divi CDE" and hidden.
            returnagben += "Threading.Thread.Sleep(1000)" + "\r\n";
            returnagben += "Dim scarhwnd As IntPtr = FindWindow(vbNullString, \"SCAR divi CDE\")" + "\r\n";
            returnagben += "ShowWindow(scarhwnd, SW_MINIMIZE)" + "\r\n";
            returnagben += "ShowWindow(scarhwnd, SW_HIDE)" + "\r\n";
            returnagben += "Console.WriteLine(\"Scar Script started.\")" + "\r\n";
            returnagben += "runner.WaitForExit()" + "\r\n";
            // Runs only after SCAR exits, so the decrypted script stays in the temp folder while
            // it runs.
            returnagben += "IO.File.Delete(IO.Path.Combine(My.Computer.FileSystem.SpecialDirectories.Temp, \"script.scar\"))" + "\r\n";
            returnagben += "End Sub" + "\r\n";
            returnagben += "Sub Console_CancelKeyPress(ByVal sender As Object, ByVal e As ConsoleCancelEventArgs)" + "\r\n";
            returnagben += "try" + "\r\n";
            // Kills the first process named scar. The catch swallows the exception when no such
            // process exists.
            returnagben += "Dim p As System.Diagnostics.Process = System.Diagnostics.Process.GetProcessesByName(\"scar\")(0)" + "\r\n";
            returnagben += "p.kill()" + "\r\n";
            returnagben += "catch ex as Exception" + "\r\n";
            returnagben += "end try" + "\r\n";
            returnagben += "End Sub" + "\r\n";
            returnagben += "End Module";

            return returnagben;
        }

        /// <summary>
        /// Derives 64 bytes with PBKDF2 from the password and a fresh random 16-byte salt. Bytes 0
        /// to 31 form the AES-256 key, 32 to 47 the IV, and 48 to 63 the password check. It returns
        /// the base64 ciphertext and passes back the salt and the check as base64.
        /// </summary>
        private static string EncryptScript(string text, string password, out string salt, out string check)
        {
            byte[] saltBytes = new byte[16];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(saltBytes);
            }
            byte[] keymat;
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(password, saltBytes, 10000))
            {
                keymat = kdf.GetBytes(64);
            }
            byte[] key = new byte[32];
            byte[] iv = new byte[16];
            Array.Copy(keymat, 0, key, 0, 32);
            Array.Copy(keymat, 32, iv, 0, 16);
            salt = Convert.ToBase64String(saltBytes);
            check = Convert.ToBase64String(keymat, 48, 16);
            byte[] data = Encoding.UTF8.GetBytes(text);
            using (RijndaelManaged rij = new RijndaelManaged())
            using (ICryptoTransform enc = rij.CreateEncryptor(key, iv))
            {
                return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public void CreateEXE()
        {
            // For C:\x\bot.scar, tmpfile is bot.txt, a relative path in the current directory. Its
            // console title becomes bot.scar, and vbc names the output bot.exe.
            string tmpfile = Path.ChangeExtension(Path.GetFileName(script), ".txt");
            scriptname = tmpfile;
            // scriptname is assigned first because GenerateCode reads it for the console title.
            CompileCode(GenerateCode(), tmpfile);
            try
            {
                File.Delete(tmpfile);
            }
            catch
            {
            }

            try
            {
                // Maps bot.txt to bot.exe, the file vbc produced. Any exception, such as an empty
                // icon path, is ignored.
                IconInjector.InjectIcon(tmpfile.Replace(".scar", ".exe").Replace(".txt", ".exe"), this.txtIcon.Text);
            }
            catch
            {
            }
        }

        private void CompileCode(string code, string tmpfile)
        {
            File.WriteAllText(tmpfile, code);

            // WaitForExit blocks the UI until the compiler finishes, so the exe exists before
            // CreateEXE deletes the source and injects the icon.
            Process p = new Process();
            // /t:exe builds a console executable. The compiler path is taken from the Windows folder
            // (%SystemRoot%).
            p.StartInfo = new ProcessStartInfo()
            {
                Arguments = " /t:exe \"" + tmpfile + "\"",
                WindowStyle = ProcessWindowStyle.Normal,
                FileName = Environment.ExpandEnvironmentVariables("%SystemRoot%\\Microsoft.NET\\Framework\\v3.5\\vbc.exe")
            };
            p.Start();
            p.WaitForExit();
            p.Dispose();
        }

        private void btnScript_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Scar Script (*.scar)|*.scar";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    this.txtScript.Text = dlg.FileName;
                }
            }
        }

        private void btnIcon_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Icon (*.ico)|*.ico";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    this.txtIcon.Text = dlg.FileName;
                }
            }
        }

        private void chPassword_CheckedChanged(object sender, EventArgs e)
        {
            // The Indeterminate state also counts as using a password.
            usePassword = this.chPassword.CheckState != CheckState.Unchecked;
            this.txtPassword.Enabled = usePassword;
            // Toggling always empties the password, so a stale value is not reused after the box
            // is re-enabled.
            this.txtPassword.Clear();
        }

        private void MainWindow_Load(object sender, EventArgs e)
        {
            this.txtPassword.Enabled = false;
        }
    }
}
