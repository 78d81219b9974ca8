/*
 * A fixed-size About dialog; its OK button is both accept and cancel button, so Enter and Esc both
 * close it.
 */
namespace Welvevio.Lunch_Picker
{
	using System;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;

	public class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label versionLabel;
		private System.Windows.Forms.Label descriptionLabel;
		private System.Windows.Forms.Button okButton;

		public AboutForm()
		{
			InitializeComponent();
			// The running assembly's version fills this label, which the designer leaves blank.
			versionLabel.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
		}

		private void InitializeComponent()
		{
			this.nameLabel = new System.Windows.Forms.Label();
			this.versionLabel = new System.Windows.Forms.Label();
			this.descriptionLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// nameLabel
			// 
			this.nameLabel.Font = new System.Drawing.Font("Trebuchet MS", 15.75F, System.Drawing.FontStyle.Bold);
			this.nameLabel.Location = new System.Drawing.Point(8, 8);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(304, 28);
			this.nameLabel.TabIndex = 0;
			this.nameLabel.Text = "Lunch Picker";
			// 
			// versionLabel
			// 
			this.versionLabel.Location = new System.Drawing.Point(8, 40);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(304, 20);
			this.versionLabel.TabIndex = 1;
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.Location = new System.Drawing.Point(8, 64);
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.Size = new System.Drawing.Size(304, 20);
			this.descriptionLabel.TabIndex = 2;
			this.descriptionLabel.Text = "Randomly Find a Lunch Destination";
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(232, 92);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 24);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "&OK";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(320, 124);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.descriptionLabel);
			this.Controls.Add(this.okButton);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About Lunch Picker";
			this.ResumeLayout(false);
		}
	}
}
