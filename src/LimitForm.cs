/*
 * Dialog for the race limits. The caller sets CuisineTypes before SelCuisineTypes, because the
 * latter only checks items already in the list, and reads the selections back after OK.
 * IsUseCuisineTypes only enables or disables the type list; SelCuisineTypes still reports its
 * checks either way. The price spinner runs from 0 to 100000 with two decimals, and the days
 * spinner from 0 to 365.
 */
namespace Welvevio.Lunch_Picker
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Sets the limits on which places take part in the race.
	/// </summary>
	public class LimitForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label cuisineTypesLabel;
		private System.Windows.Forms.CheckedListBox cuisineTypesCheckedListBox;
		private System.Windows.Forms.Label maximumPriceLabel;
		private System.Windows.Forms.NumericUpDown maximumPriceNumericUpDown;
		private System.Windows.Forms.Label picksInTheLastDaysLabel;
		private System.Windows.Forms.NumericUpDown picksInTheLastDaysNumericUpDown;
		private System.Windows.Forms.Label paymentTypesLabel;
		private System.Windows.Forms.ComboBox paymentTypesComboBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		public LimitForm()
		{
			InitializeComponent();
		}

		public bool IsUseCuisineTypes
		{
			set { cuisineTypesCheckedListBox.Enabled = value; }
		}

		/// <summary>
		/// Every cuisine type, separated by ';'.
		/// </summary>
		public string CuisineTypes
		{
			set
			{
				cuisineTypesCheckedListBox.Items.Clear();
				cuisineTypesCheckedListBox.Items.AddRange(value.Split(';'));
			}
		}

		/// <summary>
		/// The checked cuisine types separated by ';', or "+" when every type is checked.
		/// </summary>
		public string SelCuisineTypes
		{
			get
			{
				// When every item is checked, including an empty list (0 == 0), the result is "+";
				// when none of several is checked, it is an empty string.
				if (cuisineTypesCheckedListBox.CheckedItems.Count == cuisineTypesCheckedListBox.Items.Count)
					return "+";
				string[] types = new string[cuisineTypesCheckedListBox.CheckedItems.Count];
				cuisineTypesCheckedListBox.CheckedItems.CopyTo(types, 0);
				return string.Join(";", types);
			}
			set
			{
				// For example, with items "Thai;Pizza;Sushi" and value "Thai;Sushi", the first and
				// third items are checked; "+" checks all of them. Any item not named in value is
				// unchecked.
				string[] types = value.Split(';');
				for (int i = 0; i < cuisineTypesCheckedListBox.Items.Count; i++)
				{
					cuisineTypesCheckedListBox.SetItemChecked(i,
						value == "+" || Array.IndexOf(types, cuisineTypesCheckedListBox.Items[i]) != -1);
				}
			}
		}

		/// <summary>
		/// 0 means no price limit.
		/// </summary>
		public decimal MaximumPrice
		{
			get { return maximumPriceNumericUpDown.Value; }
			set { maximumPriceNumericUpDown.Value = value; }
		}

		/// <summary>
		/// 0 means recent picks are not left out.
		/// </summary>
		public int PicksInTheLastDays
		{
			get { return (int)picksInTheLastDaysNumericUpDown.Value; }
			set { picksInTheLastDaysNumericUpDown.Value = value; }
		}

		/// <summary>
		/// The list holds "No limit" (0) and then the PaymentType members in the order of their values.
		/// </summary>
		public PaymentType PaymentTypes
		{
			// The list index is the enum value: index 0, "No limit", is 0, and index 3 is CorpOnly
			// (3). Setting a value above 5 throws.
			get { return (PaymentType)paymentTypesComboBox.SelectedIndex; }
			set { paymentTypesComboBox.SelectedIndex = (int)value; }
		}

		private void InitializeComponent()
		{
			this.cuisineTypesLabel = new System.Windows.Forms.Label();
			this.cuisineTypesCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.maximumPriceLabel = new System.Windows.Forms.Label();
			this.maximumPriceNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.picksInTheLastDaysLabel = new System.Windows.Forms.Label();
			this.picksInTheLastDaysNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.paymentTypesLabel = new System.Windows.Forms.Label();
			this.paymentTypesComboBox = new System.Windows.Forms.ComboBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.maximumPriceNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picksInTheLastDaysNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// cuisineTypesLabel
			// 
			this.cuisineTypesLabel.Location = new System.Drawing.Point(8, 8);
			this.cuisineTypesLabel.Name = "cuisineTypesLabel";
			this.cuisineTypesLabel.Size = new System.Drawing.Size(160, 20);
			this.cuisineTypesLabel.TabIndex = 0;
			this.cuisineTypesLabel.Text = "Cuisine types:";
			// 
			// cuisineTypesCheckedListBox
			// 
			this.cuisineTypesCheckedListBox.CheckOnClick = true;
			this.cuisineTypesCheckedListBox.Location = new System.Drawing.Point(8, 28);
			this.cuisineTypesCheckedListBox.Name = "cuisineTypesCheckedListBox";
			this.cuisineTypesCheckedListBox.Size = new System.Drawing.Size(304, 112);
			this.cuisineTypesCheckedListBox.TabIndex = 1;
			// 
			// maximumPriceLabel
			// 
			this.maximumPriceLabel.Location = new System.Drawing.Point(8, 150);
			this.maximumPriceLabel.Name = "maximumPriceLabel";
			this.maximumPriceLabel.Size = new System.Drawing.Size(176, 20);
			this.maximumPriceLabel.TabIndex = 2;
			this.maximumPriceLabel.Text = "Maximum price (0 = no limit):";
			// 
			// maximumPriceNumericUpDown
			// 
			this.maximumPriceNumericUpDown.DecimalPlaces = 2;
			this.maximumPriceNumericUpDown.Location = new System.Drawing.Point(192, 148);
			this.maximumPriceNumericUpDown.Maximum = new decimal(100000);
			this.maximumPriceNumericUpDown.Name = "maximumPriceNumericUpDown";
			this.maximumPriceNumericUpDown.Size = new System.Drawing.Size(120, 20);
			this.maximumPriceNumericUpDown.TabIndex = 3;
			// 
			// picksInTheLastDaysLabel
			// 
			this.picksInTheLastDaysLabel.Location = new System.Drawing.Point(8, 178);
			this.picksInTheLastDaysLabel.Name = "picksInTheLastDaysLabel";
			this.picksInTheLastDaysLabel.Size = new System.Drawing.Size(176, 20);
			this.picksInTheLastDaysLabel.TabIndex = 4;
			this.picksInTheLastDaysLabel.Text = "Skip picks of last days:";
			// 
			// picksInTheLastDaysNumericUpDown
			// 
			this.picksInTheLastDaysNumericUpDown.Location = new System.Drawing.Point(192, 176);
			this.picksInTheLastDaysNumericUpDown.Maximum = new decimal(365);
			this.picksInTheLastDaysNumericUpDown.Name = "picksInTheLastDaysNumericUpDown";
			this.picksInTheLastDaysNumericUpDown.Size = new System.Drawing.Size(120, 20);
			this.picksInTheLastDaysNumericUpDown.TabIndex = 5;
			// 
			// paymentTypesLabel
			// 
			this.paymentTypesLabel.Location = new System.Drawing.Point(8, 206);
			this.paymentTypesLabel.Name = "paymentTypesLabel";
			this.paymentTypesLabel.Size = new System.Drawing.Size(176, 20);
			this.paymentTypesLabel.TabIndex = 6;
			this.paymentTypesLabel.Text = "Payment:";
			// 
			// paymentTypesComboBox
			// 
			this.paymentTypesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.paymentTypesComboBox.Items.AddRange(new object[] {
			"No limit",
			"NoMoneyCorpOnly",
			"NoCorpOnly",
			"CorpOnly",
			"MoneyCorpOnly",
			"MoneyOnly"});
			this.paymentTypesComboBox.Location = new System.Drawing.Point(192, 204);
			this.paymentTypesComboBox.Name = "paymentTypesComboBox";
			this.paymentTypesComboBox.Size = new System.Drawing.Size(120, 21);
			this.paymentTypesComboBox.TabIndex = 7;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(144, 240);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 24);
			this.okButton.TabIndex = 8;
			this.okButton.Text = "&OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(232, 240);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 24);
			this.cancelButton.TabIndex = 9;
			this.cancelButton.Text = "&Cancel";
			// 
			// LimitForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(320, 272);
			this.Controls.Add(this.cuisineTypesLabel);
			this.Controls.Add(this.cuisineTypesCheckedListBox);
			this.Controls.Add(this.maximumPriceLabel);
			this.Controls.Add(this.maximumPriceNumericUpDown);
			this.Controls.Add(this.picksInTheLastDaysLabel);
			this.Controls.Add(this.picksInTheLastDaysNumericUpDown);
			this.Controls.Add(this.paymentTypesLabel);
			this.Controls.Add(this.paymentTypesComboBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LimitForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Limit Available Restaurants";
			((System.ComponentModel.ISupportInitialize)(this.maximumPriceNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picksInTheLastDaysNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
