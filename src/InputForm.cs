/*
 * Asks the user for one line of text: a message, an optional system icon, a caption and a box
 * that starts with a default. Show may be called from any thread; off the UI thread it runs on the
 * thread of CommandStation.Instance.SolriRo and returns what the user typed when OK is pressed or
 * the window is closed. UnShow closes a window that is still open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolriRo
{
    public class InputForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the dialog that is open; UnShow sets it to null, so a Show whose window UnShow
        /// closed returns string.Empty rather than the typed text.
        /// </summary>
        private static InputForm _Instance;

        private System.Windows.Forms.PictureBox IconBox;
        private System.Windows.Forms.Label MessageLabel;
        private System.Windows.Forms.Panel InputPanel;
        private System.Windows.Forms.TextBox InputBox;
        private System.Windows.Forms.Button OkButton;

        private InputForm()
        {
            this.InitializeComponent();
        }

        public static string Show(string text, string defaultText, string caption, System.Windows.Forms.MessageBoxIcon icon)
        {
            // Invoke blocks until the UI thread's call returns. On that thread InvokeRequired is
            // false, so the repeated call takes the path below.
            if (CommandStation.Instance.SolriRo.InvokeRequired)
                return (string)CommandStation.Instance.SolriRo.Invoke(new Func<string>(() => Show(text, defaultText, caption, icon)));

            _Instance = new InputForm();
            _Instance.MessageLabel.Text = text;
            _Instance.InputBox.Text = defaultText;
            _Instance.Text = caption;
            _Instance.IconBox.Image = MessageForm.GetIcon(icon);
            _Instance.ShowDialog(CommandStation.Instance.SolriRo);
            return _Instance != null ? _Instance.InputBox.Text : string.Empty;
        }

        public static void UnShow()
        {
            if (CommandStation.Instance.SolriRo.InvokeRequired)
                CommandStation.Instance.SolriRo.Invoke(new MethodInvoker(UnShow));
            else if (_Instance != null)
            {
                // Close ends the ShowDialog call in Show. Setting the field to null afterwards is
                // what makes Show return string.Empty.
                _Instance.Close();
                _Instance.Dispose();
                _Instance = null;
            }
        }

        /// <summary>
        /// OkButton's DialogResult of OK ends ShowDialog, and AcceptButton lets Enter press it.
        /// InputBox fills the bottom panel beside the right-docked button.
        /// </summary>
        private void InitializeComponent()
        {
            this.IconBox = new System.Windows.Forms.PictureBox();
            this.MessageLabel = new System.Windows.Forms.Label();
            this.InputPanel = new System.Windows.Forms.Panel();
            this.InputBox = new System.Windows.Forms.TextBox();
            this.OkButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.IconBox)).BeginInit();
            this.InputPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // IconBox
            // 
            this.IconBox.Location = new System.Drawing.Point(30, 41);
            this.IconBox.Name = "IconBox";
            this.IconBox.Size = new System.Drawing.Size(38, 38);
            this.IconBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.IconBox.TabStop = false;
            // 
            // MessageLabel
            // 
            this.MessageLabel.ForeColor = System.Drawing.Color.RoyalBlue;
            this.MessageLabel.Location = new System.Drawing.Point(90, 20);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(258, 80);
            this.MessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // InputPanel
            // 
            this.InputPanel.BackColor = System.Drawing.SystemColors.Control;
            this.InputPanel.Controls.Add(this.InputBox);
            this.InputPanel.Controls.Add(this.OkButton);
            this.InputPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.InputPanel.Name = "InputPanel";
            this.InputPanel.Padding = new System.Windows.Forms.Padding(8);
            this.InputPanel.Size = new System.Drawing.Size(360, 44);
            // 
            // InputBox
            // 
            this.InputBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InputBox.Name = "InputBox";
            this.InputBox.TabIndex = 0;
            // 
            // OkButton
            // 
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(80, 28);
            this.OkButton.TabIndex = 1;
            this.OkButton.Text = "OK";
            // 
            // InputForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(360, 150);
            this.Controls.Add(this.InputPanel);
            this.Controls.Add(this.IconBox);
            this.Controls.Add(this.MessageLabel);
            this.Font = new System.Drawing.Font("Tahoma", 16.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.IconBox)).EndInit();
            this.InputPanel.ResumeLayout(false);
            this.InputPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
