/*
 * Saves the trimmed code as typed, without checking it, and closes with OK; Cancel closes without
 * writing anything.
 */
namespace Welvevio.Lunch_Picker
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Takes a registration code and stores it. Whether it is valid is judged by MainForm.
	/// </summary>
	public class RegisterForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label codeLabel;
		private System.Windows.Forms.TextBox codeTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		public RegisterForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.codeLabel = new System.Windows.Forms.Label();
			this.codeTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// codeLabel
			// 
			this.codeLabel.Location = new System.Drawing.Point(8, 8);
			this.codeLabel.Name = "codeLabel";
			this.codeLabel.Size = new System.Drawing.Size(320, 20);
			this.codeLabel.TabIndex = 0;
			this.codeLabel.Text = "Enter your registration code:";
			// 
			// codeTextBox
			// 
			this.codeTextBox.Location = new System.Drawing.Point(8, 32);
			this.codeTextBox.Name = "codeTextBox";
			this.codeTextBox.Size = new System.Drawing.Size(320, 23);
			this.codeTextBox.TabIndex = 1;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(160, 68);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 24);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "&OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(248, 68);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 24);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "&Cancel";
			// 
			// RegisterForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(336, 100);
			this.Controls.Add(this.codeLabel);
			this.Controls.Add(this.codeTextBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegisterForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Register Lunch Picker";
			this.ResumeLayout(false);
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			Data.WriteRegistrationData(codeTextBox.Text.Trim());
			// The OK button has no DialogResult of its own, so the result is set here, after the
			// code is written.
			this.DialogResult = DialogResult.OK;
		}
	}
}
