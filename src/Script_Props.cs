/*
 * Lays out a resizable property page with no Apply button, bound to the Dr.Script config page,
 * whose main group holds one Script_Panel.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace SolriRo
{
	/// <summary>
	///   The script page: holds the Script_Panel that opens, edits, saves and runs .drs scripts
	/// </summary>
	public class Script_Props : PropertyForm
	{
		private Script_Panel script_Panel;

		public Script_Props()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Script_Props));
			this.script_Panel = new Script_Panel();
			this.MainGroup.SuspendLayout();
			this.Content_Panel.SuspendLayout();
			this.Button_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainGroup
			// 
			resources.ApplyResources(this.MainGroup, "MainGroup");
			this.MainGroup.Controls.Add(this.script_Panel);
			// 
			// script_Panel
			// 
			resources.ApplyResources(this.script_Panel, "script_Panel");
			this.script_Panel.Name = "script_Panel";
			// 
			// Content_Panel
			// 
			resources.ApplyResources(this.Content_Panel, "Content_Panel");
			// 
			// Button_Panel
			// 
			resources.ApplyResources(this.Button_Panel, "Button_Panel");
			resources.ApplyResources(this.Help_Button, "Help_Button");
			resources.ApplyResources(this.Cancel_Button, "Cancel_Button");
			// 
			// Script_Props
			// 
			resources.ApplyResources(this, "$this");
			this.ConfigPage = "Dr.Script";
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.HasApplyButton = false;
			this.Name = "Script_Props";
			this.MainGroup.ResumeLayout(false);
			this.MainGroup.PerformLayout();
			this.Content_Panel.ResumeLayout(false);
			this.Button_Panel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
