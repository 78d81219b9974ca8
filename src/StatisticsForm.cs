/*
 * Counts how many times each place name appears in the history rows picked on or after midnight of
 * today minus Days, and lists them with the highest count first and ties in name order. Setting
 * HistoryDS, IsUseCuisineTypes or the day count each rebuilds the whole list through
 * FillStatistics. While no dataset is set, the list stays empty.
 */
namespace Welvevio.Lunch_Picker
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Lists how often each place was picked in the last Days days, most picked first.
	/// </summary>
	public class StatisticsForm : System.Windows.Forms.Form
	{
		private MainDataset historyDS = null;
		private bool isUseCuisineTypes = true;
		private System.Windows.Forms.Label daysLabel;
		private System.Windows.Forms.NumericUpDown daysNumericUpDown;
		private System.Windows.Forms.ListView statisticsListView;
		private System.Windows.Forms.ColumnHeader nameColumnHeader;
		private System.Windows.Forms.ColumnHeader cuisineTypeColumnHeader;
		private System.Windows.Forms.ColumnHeader picksColumnHeader;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		public StatisticsForm()
		{
			InitializeComponent();
		}

		public MainDataset HistoryDS
		{
			set
			{
				historyDS = value;
				FillStatistics();
			}
		}

		public int Days
		{
			// The spin box allows 0 to 3650; a value set outside that range makes NumericUpDown
			// throw. Each change also raises ValueChanged, which refills the list.
			get { return (int)daysNumericUpDown.Value; }
			set { daysNumericUpDown.Value = value; }
		}

		public bool IsUseCuisineTypes
		{
			set
			{
				isUseCuisineTypes = value;
				// Once this column is gone, FillStatistics must skip the type subitem so that the
				// count stays under Picks.
				if (!value)
					statisticsListView.Columns.Remove(cuisineTypeColumnHeader);
				FillStatistics();
			}
		}

		private void FillStatistics()
		{
			statisticsListView.Items.Clear();
			if (historyDS == null)
				return;
			// With Days 30, a row picked 31 days ago at any hour falls before the cut-off and is
			// skipped, while one picked 30 days ago is counted; with Days 0 only today's rows
			// count.
			DateTime from = DateTime.Today.AddDays(-Days);
			Dictionary<string, int> picks = new Dictionary<string, int>();
			Dictionary<string, string> types = new Dictionary<string, string>();
			foreach (MainDataset.HistoryRow hr in historyDS.History)
			{
				if (hr.PickDate < from)
					continue;
				int count;
				picks.TryGetValue(hr.Name, out count);
				picks[hr.Name] = count + 1;
				// A name's type comes from its last matching row in table order.
				types[hr.Name] = hr.IsCuisineTypeNull() ? "" : hr.CuisineType;
			}
			List<string> names = new List<string>(picks.Keys);
			names.Sort(delegate(string a, string b)
			{
				// Comparing b with a sorts the counts in descending order, so a name with 2 picks
				// comes before one with 1; equal counts fall back to string.CompareTo on the
				// names.
				int byPicks = picks[b].CompareTo(picks[a]);
				return byPicks != 0 ? byPicks : a.CompareTo(b);
			});
			foreach (string name in names)
			{
				ListViewItem item = new ListViewItem(name);
				if (isUseCuisineTypes)
					item.SubItems.Add(types[name]);
				item.SubItems.Add(picks[name].ToString());
				statisticsListView.Items.Add(item);
			}
		}

		private void daysNumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			FillStatistics();
		}

		private void InitializeComponent()
		{
			this.daysLabel = new System.Windows.Forms.Label();
			this.daysNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.statisticsListView = new System.Windows.Forms.ListView();
			this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.cuisineTypeColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.picksColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.daysNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// daysLabel
			// 
			this.daysLabel.Location = new System.Drawing.Point(8, 10);
			this.daysLabel.Name = "daysLabel";
			this.daysLabel.Size = new System.Drawing.Size(120, 20);
			this.daysLabel.TabIndex = 0;
			this.daysLabel.Text = "Picks in the last days:";
			// 
			// daysNumericUpDown
			// 
			this.daysNumericUpDown.Location = new System.Drawing.Point(136, 8);
			this.daysNumericUpDown.Maximum = new decimal(3650);
			this.daysNumericUpDown.Name = "daysNumericUpDown";
			this.daysNumericUpDown.Size = new System.Drawing.Size(64, 20);
			this.daysNumericUpDown.TabIndex = 1;
			this.daysNumericUpDown.ValueChanged += new System.EventHandler(this.daysNumericUpDown_ValueChanged);
			// 
			// statisticsListView
			// 
			this.statisticsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.nameColumnHeader,
			this.cuisineTypeColumnHeader,
			this.picksColumnHeader});
			this.statisticsListView.FullRowSelect = true;
			this.statisticsListView.Location = new System.Drawing.Point(8, 36);
			this.statisticsListView.Name = "statisticsListView";
			this.statisticsListView.Size = new System.Drawing.Size(344, 200);
			this.statisticsListView.TabIndex = 2;
			this.statisticsListView.View = System.Windows.Forms.View.Details;
			// 
			// nameColumnHeader
			// 
			this.nameColumnHeader.Text = "Name";
			this.nameColumnHeader.Width = 160;
			// 
			// cuisineTypeColumnHeader
			// 
			this.cuisineTypeColumnHeader.Text = "Type";
			this.cuisineTypeColumnHeader.Width = 100;
			// 
			// picksColumnHeader
			// 
			this.picksColumnHeader.Text = "Picks";
			this.picksColumnHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.picksColumnHeader.Width = 60;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(184, 244);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 24);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "&OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(272, 244);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 24);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "&Cancel";
			// 
			// StatisticsForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(360, 276);
			this.Controls.Add(this.daysLabel);
			this.Controls.Add(this.daysNumericUpDown);
			this.Controls.Add(this.statisticsListView);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StatisticsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Statistics";
			((System.ComponentModel.ISupportInitialize)(this.daysNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
