/*
 * Keeps one shared status window that callers fill with a message, optional prompt, caption and
 * system icon, then show from any thread. Each static Show overload writes its text onto the
 * lazily created instance, on the window's thread, and passes it to ShowForm. ShowForm centres the
 * window over a parent or the screen, and when called off the UI thread it posts the display to the
 * thread of CommandStation.Instance.SolriRo. UnShow closes the window by clearing the Instance
 * property, and OnClosed clears the shared field so the next call builds a fresh window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Media;
using System.Windows.Forms;

namespace SolriRo
{
    public class MessageForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Null until first use and again after the window closes.
        /// </summary>
        private static MessageForm _Instance;
        private static MessageForm Instance
        {
            // Reading creates the window on demand, so all static calls share one window until it
            // closes.
            get { return MessageForm._Instance ?? (_Instance = new MessageForm()); }
            set
            {
                // Assigning null closes the current window, marshalled to the SolriRo thread when
                // needed; any other value only replaces the field.
                if (value == null && _Instance != null)
                {
                    if(CommandStation.Instance.SolriRo.InvokeRequired)
                        CommandStation.Instance.SolriRo.Invoke(new MethodInvoker(() => { _Instance.Close(); }));
                    else
                        _Instance.Close();
                }
                _Instance = value;
            }
        }

        private System.Windows.Forms.PictureBox IconBox;
        private System.Windows.Forms.Label MessageLabel;
        private System.Windows.Forms.Panel PromptPanel;
        private System.Windows.Forms.Label PromptLabel;
        private System.Windows.Forms.ProgressBar PromptProgressBar;

        private System.ComponentModel.IContainer components = null;

        private MessageForm()
        {
            this.InitializeComponent();
            this.IconBox.Image = SystemIcons.Information.ToBitmap();
            // Default caption; only the caption overloads change it.
            this.Text = "IB 3";
        }
        protected override void OnClosed(EventArgs e)
        {
            // Clearing the field makes the next Instance read build a new window instead of
            // reusing this closed one.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() =>
                {
                    _Instance = null;
                    Visible = false;
                    base.OnClosed(e);
                }));
            }
            else
            {
                _Instance = null;
                Visible = false;
                base.OnClosed(e);
            }
        }

        private static void ShowForm(MessageForm form, System.Windows.Forms.Form parent = null)
        {
            // An already visible window only takes the new text; it is not shown twice.
            if (form.Visible)
                return;

            // Manual keeps the Location computed below; without a parent the system centres the
            // window on screen.
            form.StartPosition = (parent != null) ? FormStartPosition.Manual : FormStartPosition.CenterScreen;
            
            // Off the UI thread the window is shown modally on the SolriRo thread with its
            // control box enabled, so the user can close it. Visible is tested again inside the
            // posted call because an earlier posted call may already have shown it.
            if (CommandStation.Instance.SolriRo.InvokeRequired)
                CommandStation.Instance.SolriRo.BeginInvoke(new MethodInvoker(() =>
                    {
                        if (form.Visible)
                        {
                            return;
                        }
                        form.TopMost = false;
                        form.ControlBox = true;
                        if (parent != null)
                        {
                            // Centres over the parent with integer division, e.g. parent at (100,
                            // 50) sized 600×400 and form 313×153 gives (100 + 143, 50 + 123) =
                            // (243, 173).
                            form.Location = new Point(parent.Left + (parent.Width - form.Width) / 2, parent.Top + (parent.Height - form.Height) / 2);
                            form.ShowDialog(parent);
                        }
                        else
                            form.ShowDialog();
                        form.Dispose();
                    }));
            else
            {
                // On the UI thread the window is modeless, so the caller keeps running and the
                // window stays top-most without a control box.
                if(parent != null)
                {
                    form.Location = new Point(parent.Left + (parent.Width - form.Width) / 2, parent.Top + (parent.Height - form.Height) / 2);
                    form.Show(parent);
                }
                else
                    form.Show();
            }
        }
        /// <summary>
        /// Creates the window if none exists but never shows or hides it.
        /// </summary>
        public static void Progress(bool visible) { OnWindowThread(() => Instance.PromptProgressBar.Visible = visible); }

        public static System.Windows.Forms.Form Form { get { return Instance; } }

        /// <summary>
        /// Makes a change to the window on the SolriRo thread, where its handle lives.
        /// </summary>
        private static void OnWindowThread(MethodInvoker change)
        {
            if (CommandStation.Instance.SolriRo.InvokeRequired)
                CommandStation.Instance.SolriRo.Invoke(change);
            else
                change();
        }

        public static void UnShow() { Instance = null; }
        public static void Show(string text, System.Windows.Forms.Form parent = null)
        {
            OnWindowThread(() => Instance.MessageLabel.Text = text);
            ShowForm(Instance, parent);
        }
        /// <summary>
        /// Replaces the default information image; MessageBoxIcon.None leaves no image.
        /// </summary>
        public static void Show(string text, System.Windows.Forms.MessageBoxIcon icon, System.Windows.Forms.Form parent = null)
        {
            OnWindowThread(() =>
            {
                Instance.MessageLabel.Text = text;
                Instance.IconBox.Image = GetIcon(icon);
            });
            ShowForm(Instance, parent);
        }
        public static void Show(string text, string prompt, System.Windows.Forms.Form parent = null)
        {
            OnWindowThread(() =>
            {
                Instance.MessageLabel.Text = text;
                Instance.PromptLabel.Text = prompt;
            });
            ShowForm(Instance, parent);
        }
        public static void Show(string text, string prompt, System.Windows.Forms.MessageBoxIcon icon, System.Windows.Forms.Form parent = null)
        {
            OnWindowThread(() =>
            {
                Instance.MessageLabel.Text = text;
                Instance.PromptLabel.Text = prompt;
                Instance.IconBox.Image = GetIcon(icon);
            });
            ShowForm(Instance, parent);
        }
        public static void Show(string text, string prompt, string caption, System.Windows.Forms.Form parent = null)
        {
            OnWindowThread(() =>
            {
                Instance.MessageLabel.Text = text;
                Instance.PromptLabel.Text = prompt;
                Instance.Text = caption;
            });
            ShowForm(Instance, parent);
        }
        public static void Show(string text, string prompt, string caption, System.Windows.Forms.MessageBoxIcon icon, System.Windows.Forms.Form parent = null)
        {
            OnWindowThread(() =>
            {
                Instance.MessageLabel.Text = text;
                Instance.PromptLabel.Text = prompt;
                Instance.Text = caption;
                Instance.IconBox.Image = GetIcon(icon);
            });
            ShowForm(Instance, parent);
        }

        /// <summary>
        /// Also plays the matching system sound, so each icon overload makes a sound when called.
        /// </summary>
        internal static System.Drawing.Bitmap GetIcon(System.Windows.Forms.MessageBoxIcon icon)
        {
            switch (icon)
            {
                case System.Windows.Forms.MessageBoxIcon.None:
                    return null;
                case System.Windows.Forms.MessageBoxIcon.Hand:
                    System.Media.SystemSounds.Hand.Play();
                    return System.Drawing.SystemIcons.Hand.ToBitmap();
                case System.Windows.Forms.MessageBoxIcon.Question:
                    System.Media.SystemSounds.Question.Play();
                    return System.Drawing.SystemIcons.Question.ToBitmap();
                case System.Windows.Forms.MessageBoxIcon.Exclamation:
                    System.Media.SystemSounds.Exclamation.Play();
                    return System.Drawing.SystemIcons.Exclamation.ToBitmap();
                case System.Windows.Forms.MessageBoxIcon.Asterisk:
                    System.Media.SystemSounds.Asterisk.Play();
                    return System.Drawing.SystemIcons.Asterisk.ToBitmap();
             }
            // Values outside the listed cases give no image and no sound.
            return null;
        }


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
            this.IconBox = new System.Windows.Forms.PictureBox();
            this.MessageLabel = new System.Windows.Forms.Label();
            this.PromptPanel = new System.Windows.Forms.Panel();
            this.PromptLabel = new System.Windows.Forms.Label();
            this.PromptProgressBar = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.IconBox)).BeginInit();
            this.PromptPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // IconBox
            // 
            this.IconBox.Location = new System.Drawing.Point(30, 27);
            this.IconBox.Margin = new System.Windows.Forms.Padding(0);
            this.IconBox.MaximumSize = new System.Drawing.Size(48, 48);
            this.IconBox.MinimumSize = new System.Drawing.Size(32, 32);
            this.IconBox.Name = "IconBox";
            this.IconBox.Size = new System.Drawing.Size(38, 38);
            this.IconBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.IconBox.TabIndex = 0;
            this.IconBox.TabStop = false;
            // 
            // MessageLabel
            // 
            this.MessageLabel.AutoSize = true;
            this.MessageLabel.BackColor = System.Drawing.Color.White;
            this.MessageLabel.ForeColor = System.Drawing.Color.RoyalBlue;
            this.MessageLabel.Location = new System.Drawing.Point(90, 34);
            this.MessageLabel.Margin = new System.Windows.Forms.Padding(0, 0, 12, 90);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(0, 21);
            this.MessageLabel.TabIndex = 1;
            // 
            // PromptPanel
            // 
            this.PromptPanel.BackColor = System.Drawing.SystemColors.Control;
            this.PromptPanel.Controls.Add(this.PromptLabel);
            this.PromptPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PromptPanel.Location = new System.Drawing.Point(0, 109);
            this.PromptPanel.Margin = new System.Windows.Forms.Padding(0);
            this.PromptPanel.MinimumSize = new System.Drawing.Size(0, 44);
            this.PromptPanel.Name = "PromptPanel";
            this.PromptPanel.Size = new System.Drawing.Size(313, 44);
            this.PromptPanel.TabIndex = 2;
            // 
            // PromptLabel
            // 
            this.PromptLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PromptLabel.Font = new System.Drawing.Font("Tahoma", 16.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.PromptLabel.Location = new System.Drawing.Point(0, 0);
            this.PromptLabel.Margin = new System.Windows.Forms.Padding(3);
            this.PromptLabel.MinimumSize = new System.Drawing.Size(0, 44);
            this.PromptLabel.Name = "PromptLabel";
            this.PromptLabel.Size = new System.Drawing.Size(313, 44);
            this.PromptLabel.TabIndex = 0;
            this.PromptLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PromptProgressBar
            // 
            this.PromptProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PromptProgressBar.Location = new System.Drawing.Point(0, 94);
            this.PromptProgressBar.Name = "PromptProgressBar";
            this.PromptProgressBar.Size = new System.Drawing.Size(313, 15);
            this.PromptProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.PromptProgressBar.TabIndex = 1;
            this.PromptProgressBar.Visible = false;
            // 
            // MessageForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(313, 153);
            this.ControlBox = false;
            this.Controls.Add(this.PromptProgressBar);
            this.Controls.Add(this.PromptPanel);
            this.Controls.Add(this.IconBox);
            this.Controls.Add(this.MessageLabel);
            this.Font = new System.Drawing.Font("Tahoma", 16.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MessageForm";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.IconBox)).EndInit();
            this.PromptPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
