/*
 * Settings dialog: the caller sets PlacesDS and the other properties, shows the form, and on OK
 * reads them back. The places grid is bound to the copy's "Place" table through a table style that
 * shows four columns. Every other property passes straight through to its control, so it returns
 * whatever the user left there. Cancel is the form's cancel button, but no AcceptButton is set, so
 * pressing Enter does not confirm the dialog.
 */
namespace Welvevio.Lunch_Picker
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Edits the places, the cuisine types and history clearing on its own copy of the data,
	/// so that Cancel leaves the caller's data untouched.
	/// </summary>
	public class ConfigForm : System.Windows.Forms.Form
	{
		private MainDataset placesDS = null;
		private System.Windows.Forms.DataGrid placesDataGrid;
		private System.Windows.Forms.DataGridTableStyle placesDataGridTableStyle;
		private System.Windows.Forms.DataGridTextBoxColumn nameDataGridTextBoxColumn;
		private System.Windows.Forms.DataGridTextBoxColumn averagePriceDataGridTextBoxColumn;
		private System.Windows.Forms.DataGridTextBoxColumn cuisineTypeDataGridTextBoxColumn;
		private System.Windows.Forms.DataGridTextBoxColumn paymentTypeDataGridTextBoxColumn;
		private System.Windows.Forms.CheckBox useCuisineTypesCheckBox;
		private System.Windows.Forms.Label cuisineTypesLabel;
		private System.Windows.Forms.TextBox cuisineTypesTextBox;
		private System.Windows.Forms.CheckBox clearHistoryCheckBox;
		private System.Windows.Forms.NumericUpDown clearHistoryDaysNumericUpDown;
		private System.Windows.Forms.Label daysLabel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		public ConfigForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Set: the form edits a copy of the dataset. Get: that copy, with the grid's pending
		/// edit ended and its changes accepted.
		/// </summary>
		public MainDataset PlacesDS
		{
			get
			{
				// Commits a cell still being edited in the grid, which could otherwise be left out
				// of the returned data; AcceptChanges then marks every row unchanged.
				BindingContext[placesDS, "Place"].EndCurrentEdit();
				placesDS.AcceptChanges();
				return placesDS;
			}
			set
			{
				// Copy duplicates structure and rows, so grid edits touch only this copy; value
				// must not be null.
				placesDS = (MainDataset)value.Copy();
				placesDataGrid.SetDataBinding(placesDS, "Place");
			}
		}

		public bool IsUseCuisineTypes
		{
			get { return useCuisineTypesCheckBox.Checked; }
			set { useCuisineTypesCheckBox.Checked = value; }
		}

		/// <summary>
		/// The cuisine types, separated by ';'.
		/// </summary>
		public string CuisineTypes
		{
			get { return cuisineTypesTextBox.Text; }
			set { cuisineTypesTextBox.Text = value; }
		}

		public bool ClearHistory
		{
			get { return clearHistoryCheckBox.Checked; }
			set { clearHistoryCheckBox.Checked = value; }
		}

		public int ClearHistoryDays
		{
			// The spinner runs from 0 to 3650, and setting a value outside that range throws.
			get { return (int)clearHistoryDaysNumericUpDown.Value; }
			set { clearHistoryDaysNumericUpDown.Value = value; }
		}

		private void InitializeComponent()
		{
			this.placesDataGrid = new System.Windows.Forms.DataGrid();
			this.placesDataGridTableStyle = new System.Windows.Forms.DataGridTableStyle();
			this.nameDataGridTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.averagePriceDataGridTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.cuisineTypeDataGridTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.paymentTypeDataGridTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.useCuisineTypesCheckBox = new System.Windows.Forms.CheckBox();
			this.cuisineTypesLabel = new System.Windows.Forms.Label();
			this.cuisineTypesTextBox = new System.Windows.Forms.TextBox();
			this.clearHistoryCheckBox = new System.Windows.Forms.CheckBox();
			this.clearHistoryDaysNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.daysLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.placesDataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clearHistoryDaysNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// placesDataGrid
			// 
			this.placesDataGrid.CaptionVisible = false;
			this.placesDataGrid.Location = new System.Drawing.Point(8, 8);
			this.placesDataGrid.Name = "placesDataGrid";
			this.placesDataGrid.Size = new System.Drawing.Size(464, 240);
			this.placesDataGrid.TabIndex = 0;
			this.placesDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
			this.placesDataGridTableStyle});
			// 
			// placesDataGridTableStyle
			// 
			this.placesDataGridTableStyle.DataGrid = this.placesDataGrid;
			this.placesDataGridTableStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
			this.nameDataGridTextBoxColumn,
			this.averagePriceDataGridTextBoxColumn,
			this.cuisineTypeDataGridTextBoxColumn,
			this.paymentTypeDataGridTextBoxColumn});
			this.placesDataGridTableStyle.MappingName = "Place";
			// 
			// nameDataGridTextBoxColumn
			// 
			this.nameDataGridTextBoxColumn.HeaderText = "Name";
			this.nameDataGridTextBoxColumn.MappingName = "Name";
			this.nameDataGridTextBoxColumn.Width = 150;
			// 
			// averagePriceDataGridTextBoxColumn
			// 
			this.averagePriceDataGridTextBoxColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.averagePriceDataGridTextBoxColumn.Format = "$#,##0.00";
			this.averagePriceDataGridTextBoxColumn.HeaderText = "Price";
			this.averagePriceDataGridTextBoxColumn.MappingName = "AveragePrice";
			this.averagePriceDataGridTextBoxColumn.Width = 75;
			// 
			// cuisineTypeDataGridTextBoxColumn
			// 
			this.cuisineTypeDataGridTextBoxColumn.HeaderText = "Type";
			this.cuisineTypeDataGridTextBoxColumn.MappingName = "CuisineType";
			this.cuisineTypeDataGridTextBoxColumn.Width = 110;
			// 
			// paymentTypeDataGridTextBoxColumn
			// 
			this.paymentTypeDataGridTextBoxColumn.HeaderText = "Payment";
			this.paymentTypeDataGridTextBoxColumn.MappingName = "PaymentType";
			this.paymentTypeDataGridTextBoxColumn.Width = 70;
			// 
			// useCuisineTypesCheckBox
			// 
			this.useCuisineTypesCheckBox.Location = new System.Drawing.Point(8, 256);
			this.useCuisineTypesCheckBox.Name = "useCuisineTypesCheckBox";
			this.useCuisineTypesCheckBox.Size = new System.Drawing.Size(160, 20);
			this.useCuisineTypesCheckBox.TabIndex = 1;
			this.useCuisineTypesCheckBox.Text = "&Use cuisine types";
			// 
			// cuisineTypesLabel
			// 
			this.cuisineTypesLabel.Location = new System.Drawing.Point(8, 282);
			this.cuisineTypesLabel.Name = "cuisineTypesLabel";
			this.cuisineTypesLabel.Size = new System.Drawing.Size(160, 20);
			this.cuisineTypesLabel.TabIndex = 2;
			this.cuisineTypesLabel.Text = "Cuisine types (a;b;c):";
			// 
			// cuisineTypesTextBox
			// 
			this.cuisineTypesTextBox.Location = new System.Drawing.Point(168, 280);
			this.cuisineTypesTextBox.Name = "cuisineTypesTextBox";
			this.cuisineTypesTextBox.Size = new System.Drawing.Size(304, 20);
			this.cuisineTypesTextBox.TabIndex = 3;
			// 
			// clearHistoryCheckBox
			// 
			this.clearHistoryCheckBox.Location = new System.Drawing.Point(8, 310);
			this.clearHistoryCheckBox.Name = "clearHistoryCheckBox";
			this.clearHistoryCheckBox.Size = new System.Drawing.Size(160, 20);
			this.clearHistoryCheckBox.TabIndex = 4;
			this.clearHistoryCheckBox.Text = "Clear &history older than";
			// 
			// clearHistoryDaysNumericUpDown
			// 
			this.clearHistoryDaysNumericUpDown.Location = new System.Drawing.Point(168, 310);
			this.clearHistoryDaysNumericUpDown.Maximum = new decimal(3650);
			this.clearHistoryDaysNumericUpDown.Name = "clearHistoryDaysNumericUpDown";
			this.clearHistoryDaysNumericUpDown.Size = new System.Drawing.Size(64, 20);
			this.clearHistoryDaysNumericUpDown.TabIndex = 5;
			// 
			// daysLabel
			// 
			this.daysLabel.Location = new System.Drawing.Point(240, 312);
			this.daysLabel.Name = "daysLabel";
			this.daysLabel.Size = new System.Drawing.Size(40, 20);
			this.daysLabel.TabIndex = 6;
			this.daysLabel.Text = "days";
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(304, 344);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 24);
			this.okButton.TabIndex = 7;
			this.okButton.Text = "&OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(392, 344);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 24);
			this.cancelButton.TabIndex = 8;
			this.cancelButton.Text = "&Cancel";
			// 
			// ConfigForm
			// 
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(480, 376);
			this.Controls.Add(this.placesDataGrid);
			this.Controls.Add(this.useCuisineTypesCheckBox);
			this.Controls.Add(this.cuisineTypesLabel);
			this.Controls.Add(this.cuisineTypesTextBox);
			this.Controls.Add(this.clearHistoryCheckBox);
			this.Controls.Add(this.clearHistoryDaysNumericUpDown);
			this.Controls.Add(this.daysLabel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Configure Lunch Picker";
			((System.ComponentModel.ISupportInitialize)(this.placesDataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clearHistoryDaysNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
