/*
 * A user control that loads, edits, saves and runs scripts and prints text labels for them.
 * Settings under Program.ModuleKey fill the printer, auto-start, debug and file name at
 * construction, and the handlers write them back when they change. Run builds a ScriptEngine from
 * the editor lines and subscribes to its events: line events are queued under a lock and drained
 * one per idle pass to highlight the current line, and state events switch the buttons through
 * Invoke. A print request from the engine stores a font and text in fields that the PrintPage
 * handler then reads.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SolriRo
{
    public partial class Script_Panel : UserControl
    {
        /// <summary>
        /// Set only by OnLoad; the print and termination handlers check it so they do nothing to
        /// the control before it has loaded.
        /// </summary>
        public bool Loaded
        {
            set;
            get;
        }

        public Script_Panel()
        {
            InitializeComponent();
            if (!DesignMode && Program.ModuleKey != null)
            {
                // A panel-specific printer name wins; otherwise the shared LabelPrinter value is
                // used, and if both are empty the default printer settings apply.
                string printerName = Program.ModuleKey.GetValue("Script/LabelPrinter", null) as string;
                if (String.IsNullOrEmpty(printerName)) printerName = Program.ModuleKey.GetValue("LabelPrinter", null) as string;
                PrintDialog.PrinterSettings = String.IsNullOrEmpty(printerName) ? new PrinterSettings() : new PrinterSettings() { PrinterName = printerName };
                // The values are stored as "True"/"False" by the CheckedChanged handlers, and
                // "False" is the default when nothing is stored.
                AutoStartCheckBox.Checked = bool.Parse(Program.ModuleKey.GetValue("Script/AutoStart", "False") as string);
                DebugCheckBox.Checked = bool.Parse(Program.ModuleKey.GetValue("Script/Debug", "False") as string);
                string fileName = Program.ModuleKey.GetValue("Script/FileName", null) as string;
                // A non-empty stored name changes the text and fires FileName_TextChanged, so the
                // script is loaded, and auto-started if that box is checked, during construction.
                FileName.Text = fileName ?? String.Empty;
                Application.Idle += Application_Idle;
                Application.ApplicationExit += Application_ApplicationExit;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Loaded = true;
        }

        /// <summary>
        /// Set when the application exits, so that Engine_Terminated only drops the engine and does
        /// not touch the closing UI.
        /// </summary>
        bool terminating = false;

        void Application_ApplicationExit(object sender, EventArgs e)
        {
            terminating = true;
            if (engine != null) engine.Stop();
        }

        ScriptEngine engine = null;
        IAsyncResult invokeResult = null;

        /// <summary>
        /// Opens the folder and name of the current file, or the current directory and a fixed name
        /// when there is none.
        /// </summary>
        private void FileBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog.InitialDirectory = String.IsNullOrEmpty(FileName.Text) ? "." : System.IO.Path.GetDirectoryName(FileName.Text);
            OpenFileDialog.FileName = String.IsNullOrEmpty(FileName.Text) ? "IB 3.drs" : System.IO.Path.GetFileName(FileName.Text);
            if (OpenFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    // Choosing the same file would not change the text and so would not fire
                    // TextChanged; calling the handler directly reloads the file anyway.
                    if (FileName.Text != OpenFileDialog.FileName) FileName.Text = OpenFileDialog.FileName;
                    else FileName_TextChanged(this, EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Reads the named file into the editor, marks it unmodified, stores the name and
        /// optionally starts the run; a failure to open or read is ignored and leaves the editor as
        /// it was.
        /// </summary>
        private void FileName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // An empty name is stored here, after which StreamReader rejects the empty path
                // and the catch skips the rest.
                if (String.IsNullOrEmpty(FileName.Text)) Program.ModuleKey.SetValue("Script/FileName", FileName.Text);
                TextReader reader = new StreamReader(FileName.Text);
                try
                {
                    ScriptText.Text = reader.ReadToEnd();
                }
                finally
                {
                    reader.Close();
                    reader.Dispose();
                }
                ScriptText.ReadOnly = false;
                ScriptText.Modified = false;
                SaveButton.Enabled = false;
                Program.ModuleKey.SetValue("Script/FileName", FileName.Text);
                if (AutoStartCheckBox.Checked)
                    RunButton_Click(this, EventArgs.Empty);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// An engine that has not yet terminated is reused, so a click after a pause calls Run on
        /// the same instance; a new engine takes the current editor lines and debug flag.
        /// </summary>
        private void RunButton_Click(object sender, EventArgs e)
        {
            if (engine == null)
            {
                engine = new ScriptEngine(ScriptText.Lines, DebugCheckBox.Checked);
                engine.ExecuteLine += Engine_ExecuteLine;
                engine.Started += Engine_Started;
                engine.Paused += Engine_Paused;
                engine.Resumed += Engine_Resumed;
                engine.Terminated += Engine_Terminated;
                engine.PrintLabel += Engine_PrintLabel;
            }
            engine.Run();
        }

        int prevLine = -1;
        Queue<int> invokeQueue = new Queue<int>();

        /// <summary>
        /// Drains at most one queued line per idle pass, and only after the previous highlight has
        /// finished, so a fast engine cannot flood the UI with BeginInvoke calls.
        /// </summary>
        void Application_Idle(object sender, EventArgs e)
        {
            int line = -1;
            lock (invokeQueue)
            {
                if (!Visible)
                {
                    // While hidden, every entry but the newest is dropped, so the highlight
                    // resumes at the latest line once the control is shown again.
                    while (invokeQueue.Count > 1)
                        invokeQueue.Dequeue();
                    return;
                }
                if (invokeQueue.Count == 0) return;
                if (invokeResult != null && !invokeResult.IsCompleted) return;
                line = invokeQueue.Dequeue();
            }
            if (line == -1 || line == prevLine) return;
            prevLine = line;
            invokeResult = BeginInvoke(new MethodInvoker(delegate
            {
                // Selecting an empty range first and scrolling to it brings the line into view;
                // the second Select then highlights the whole line.
                int charIndex = ScriptText.GetFirstCharIndexFromLine(line);

                ScriptText.Select(charIndex, 0);
                ScriptText.ScrollToCaret();
                ScriptText.Select(charIndex, ScriptText.Lines[line].Length);
            }));
        }

        /// <summary>
        /// Only enqueues under the lock; Application_Idle does the UI work.
        /// </summary>
        void Engine_ExecuteLine(int line, string command)
        {
            lock (invokeQueue)
                invokeQueue.Enqueue(line);
        }

        private void PauseButton_Click(object sender, EventArgs e)
        {
            if (engine != null) engine.Pause(-1);
        }

        private void StopButton_Click(object sender, EventArgs e)
        {
            if (engine != null) engine.Stop();
        }

        /// <summary>
        /// StreamWriter truncates an existing file, so the editor text replaces the file's
        /// contents.
        /// </summary>
        void SaveFile(string fileName)
        {
            TextWriter writer = new StreamWriter(fileName);
            try
            {
                writer.Write(ScriptText.Text);
            }
            finally
            {
                writer.Close();
                writer.Dispose();
            }
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            SaveFileDialog.InitialDirectory = String.IsNullOrEmpty(FileName.Text) ? "." : System.IO.Path.GetDirectoryName(FileName.Text);
            SaveFileDialog.FileName = String.IsNullOrEmpty(FileName.Text) ? "IB 3.drs" : System.IO.Path.GetFileName(FileName.Text);
            if (SaveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    SaveFile(SaveFileDialog.FileName);
                    FileName.Text = SaveFileDialog.FileName;
                    ScriptText.Modified = false;
                    SaveButton.Enabled = false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        void Engine_Resumed()
        {
            Invoke(new MethodInvoker(delegate
            {
                RunButton.Enabled = false;
                PauseButton.Enabled = true;
                StopButton.Enabled = true;
            }));
        }

        /// <summary>
        /// Trims the queue down to its newest line so that the highlight ends on the line where the
        /// engine paused.
        /// </summary>
        void Engine_Paused()
        {
            lock (invokeQueue)
                while (invokeQueue.Count > 1)
                    invokeQueue.Dequeue();

            // Invoke runs the button update on the control's thread and waits for it to finish.
            Invoke(new MethodInvoker(delegate
            {
                RunButton.Enabled = true;
                PauseButton.Enabled = false;
                StopButton.Enabled = true;
            }));
        }

        void Engine_Started()
        {
            Invoke(new MethodInvoker(delegate
            {
                RunButton.Enabled = false;
                PauseButton.Enabled = true;
                StopButton.Enabled = true;
                ScriptText.ReadOnly = true;
            }));
        }

        /// <summary>
        /// Unhooks every handler attached in RunButton_Click and clears the engine, so the next Run
        /// builds a fresh one from the current text.
        /// </summary>
        void Engine_Terminated()
        {
            if (terminating)
            {
                engine = null;
                return;
            }

            lock (invokeQueue)
                while (invokeQueue.Count > 1)
                    invokeQueue.Dequeue();
            engine.PrintLabel -= Engine_PrintLabel;
            engine.Terminated -= Engine_Terminated;
            engine.Resumed -= Engine_Resumed;
            engine.Paused -= Engine_Paused;
            engine.Started -= Engine_Started;
            engine.ExecuteLine -= Engine_ExecuteLine;
            engine = null;
            // Invoke is used only once the control has loaded; otherwise the engine is cleared and
            // the buttons are left as they are.
            if (Loaded) Invoke(new MethodInvoker(delegate
            {
                RunButton.Enabled = true;
                PauseButton.Enabled = false;
                StopButton.Enabled = false;
                ScriptText.ReadOnly = false;
            }));
        }

        private void ScriptText_TextChanged(object sender, EventArgs e)
        {
            RunButton.Enabled = ScriptText.Lines.Length > 0;
            SaveButton.Enabled = ScriptText.Modified;
        }

        /// <summary>
        /// Ctrl+S saves straight to the current file only when there are changes and the name ends
        /// in .drs; otherwise the key is left unhandled.
        /// </summary>
        private void ScriptText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.A && (e.Modifiers & Keys.Control) != 0)
            {
                ScriptText.SelectAll();
                e.Handled = true;
            }
            if (e.KeyCode == Keys.S && (e.Modifiers & Keys.Control) != 0)
            {
                if (SaveButton.Enabled && !String.IsNullOrEmpty(FileName.Text) && FileName.Text.EndsWith(".drs", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        SaveFile(FileName.Text);
                        ScriptText.Modified = false;
                        SaveButton.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// The spec is "name:size:styles", e.g. "Arial:12:Bold Italic" gives Arial at 12 points,
        /// Bold|Italic; an empty or missing size takes the control's font size.
        /// </summary>
        private Font ParseFont(string parms)
        {
            string[] fontParts = parms.Split(':');

            float size = fontParts.Length > 1 && !String.IsNullOrEmpty(fontParts[1]) ? float.Parse(fontParts[1]) : Font.SizeInPoints;
            FontStyle style = FontStyle.Regular;
            if (fontParts.Length > 2 && !String.IsNullOrEmpty(fontParts[2]))
            {
                string[] styleParts = fontParts[2].Split(new char[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string stylePart in styleParts)
                {
                    // Enum.Parse ignores case but throws on a name that is not a FontStyle, which
                    // fails the whole print.
                    FontStyle? partStyle = Enum.Parse(typeof(FontStyle), stylePart, true) as FontStyle?;
                    if (partStyle != null) style = style | (FontStyle)partStyle;
                }
            }
            return new Font(fontParts[0], size, style);
        }

        /// <summary>
        /// Replaces each %EAN(...) with EAN of its contents and then each %BAR(...) with BAR of its
        /// contents; e.g. "No %EAN(123)" becomes "No 123". Each opener needs a ')' after it, or
        /// Substring throws.
        /// </summary>
        string ParseLine(string line)
        {
            int startIndex = line.IndexOf("%EAN(");
            int endIndex = 0;
            while (startIndex != -1)
            {
                endIndex = line.IndexOf(')', startIndex);
                line = line.Substring(0, startIndex) + EAN(line.Substring(startIndex + 5, endIndex - startIndex - 5)) + line.Substring(endIndex + 1);
                startIndex = line.IndexOf("%EAN(");
            }
            startIndex = line.IndexOf("%BAR(");
            endIndex = 0;
            while (startIndex != -1)
            {
                endIndex = line.IndexOf(')', startIndex);
                line = line.Substring(0, startIndex) + BAR(line.Substring(startIndex + 5, endIndex - startIndex - 5)) + line.Substring(endIndex + 1);
                startIndex = line.IndexOf("%BAR(");
            }
            return line;
        }

        string EAN(string number)
        {
            return number;
        }

        /// <summary>
        /// Expects exactly five digit characters: the sum reads indexes 0 to 4, and the loop
        /// indexes the five-character widths string.
        /// </summary>
        string BAR(string number)
        {
            string bar = ":";
            string widths;
            // For "12345": x = 1+3+5 = 9, y = (2+4)*3 = 18, then (9+18)*3 = 81, and 81 % 10 = 1
            // selects "21211".
            int x = number[0] - '0' + number[2] - '0' + number[4] - '0';
            int y = (number[1] - '0' + number[3] - '0') * 3;
            y = (x + y) * 3;
            x = y % 10;
            switch (x)
            {
                case 0:
                    widths = "22111";
                    break;

                case 1:
                    widths = "21211";
                    break;

                case 2:
                    widths = "21121";
                    break;

                case 3:
                    widths = "21112";
                    break;

                case 4:
                    widths = "12211";
                    break;

                case 5:
                    widths = "11221";
                    break;

                case 6:
                    widths = "11122";
                    break;

                case 7:
                    widths = "12121";
                    break;

                case 8:
                    widths = "12112";
                    break;

                case 9:
                    widths = "11212";
                    break;

                default:
                    widths = "11111";
                    break;
            }
            // Each digit's character code is shifted by one of three constants, chosen by its
            // width and by whether it is at most '4', and the characters are joined by ';' after
            // the leading ':'.
            for (int i = 0; i != number.Length; i++)
            {
                x = number[i];
                if (widths[i] == '1') bar = bar + (char)(x + '<');
                else if (x <= '4')
                    bar = bar + (char)(x + '&');
                else
                    bar = bar + (char)(x + 'A');
                if (i < number.Length - 1)
                    bar += ';';
            }
            return bar;
        }

        string labelText = null;
        Font labelFont = null;

        /// <summary>
        /// Returns "True" or "False" as text. parms is a font spec for ParseFont, empty meaning the
        /// control's font, and args is the label text.
        /// </summary>
        string Engine_PrintLabel(string parms, string args)
        {
            if (!Loaded) return false.ToString();
            try
            {
                if (String.IsNullOrEmpty(parms))
                {
                    labelFont = new Font(Font, Font.Style);
                }
                else
                {
                    labelFont = ParseFont(parms);
                }
                labelText = args;
                LabelPrintDocument.PrinterSettings = PrintDialog.PrinterSettings;
                // Print raises PrintPage, which reads labelText and labelFont and may replace the
                // font, so the font disposed afterwards is the last one used.
                LabelPrintDocument.Print();
                labelFont.Dispose();
                return true.ToString();
            }
            catch (Exception) { }
            return false.ToString();
        }

        private void SSID_Settings_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            System.Windows.Forms.Application.DoEvents();
        }

        private void PrintSelectButton_Click(object sender, EventArgs e)
        {
            if (PrintDialog.ShowDialog(this) == DialogResult.OK)
                Program.ModuleKey.SetValue("Script/LabelPrinter", PrintDialog.PrinterSettings.PrinterName);
        }

        private void LabelPrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Lines are split on the two characters backslash and n, e.g. "FONT(Arial:10)\nHello"
            // switches the font and then draws "Hello" at y = 0.
            string[] lines = !String.IsNullOrEmpty(labelText) ? Regex.Split(labelText, @"\\n") : new string[0];
            int y = 0;
            for (int i = 0; i != lines.Length; i++)
            {
                if (lines[i].StartsWith("FONT(") && lines[i].EndsWith(")"))
                {
                    labelFont.Dispose();
                    labelFont = ParseFont(lines[i].Substring(5, lines[i].Length - 6));
                }
                else
                {
                    string ntext = ParseLine(lines[i]);
                    e.Graphics.DrawString(ntext, labelFont, Brushes.Black, 0, y);
                    // Each drawn line moves the next one down by the current font's height, so a
                    // FONT line changes the spacing of the lines after it.
                    y += labelFont.Height;
                }
            }
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            Utils.ShowPDF("Dr.Script.pdf");
        }

        /// <summary>
        /// Stored as "True"/"False" for the constructor's bool.Parse.
        /// </summary>
        private void AutoStartCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Program.ModuleKey.SetValue("Script/AutoStart", AutoStartCheckBox.Checked.ToString());
        }

        private void DebugCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Program.ModuleKey.SetValue("Script/Debug", DebugCheckBox.Checked.ToString());
        }
    }
}
