/*
 * Shows the chosen place and a month calendar of past picks. The caller must set HistoryDS and
 * Place before the form loads, because the Load handler reads both; IsUseCuisineTypes defaults to
 * true. Load bolds each pick date and shows the entry for the initially selected day. Each later
 * date change shows that day's entry.
 */
namespace Welvevio.Lunch_Picker
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Shows today's pick, and the history on a calendar with every pick date in bold.
	/// </summary>
	public class CalendarForm : System.Windows.Forms.Form
	{
		private MainDataset historyDS = null;
		private MainDataset.PlaceRow place = null;
		private bool isUseCuisineTypes = true;
		private System.Windows.Forms.Label pickLabel;
		private System.Windows.Forms.MonthCalendar historyMonthCalendar;
		private System.Windows.Forms.Label historyLabel;
		private System.Windows.Forms.Button closeButton;

		public CalendarForm()
		{
			InitializeComponent();
		}

		public MainDataset HistoryDS
		{
			set { historyDS = value; }
		}

		public MainDataset.PlaceRow Place
		{
			set { place = value; }
		}

		public bool IsUseCuisineTypes
		{
			set { isUseCuisineTypes = value; }
		}

		private string Describe(string name, decimal price, string cuisineType)
		{
			// Price formats like 12.5 → "$12.50" or 1234 → "$1,234.00"; the cuisine type is
			// appended only when types are in use.
			string text = string.Format("{0}, {1}", name, price.ToString("$#,##0.00"));
			return isUseCuisineTypes ? string.Format("{0}, {1}", text, cuisineType) : text;
		}

		private void CalendarForm_Load(object sender, System.EventArgs e)
		{
			pickLabel.Text = "Today's pick: " + Describe(place.Name, place.AveragePrice, place.CuisineType);
			foreach (MainDataset.HistoryRow hr in historyDS.History)
			{
				historyMonthCalendar.AddBoldedDate(hr.PickDate.Date);
			}
			// Dates added one by one are drawn bold only after this refresh.
			historyMonthCalendar.UpdateBoldedDates();
			ShowHistory(historyMonthCalendar.SelectionStart);
		}

		private void historyMonthCalendar_DateChanged(object sender, System.Windows.Forms.DateRangeEventArgs e)
		{
			ShowHistory(e.Start);
		}

		private void ShowHistory(DateTime date)
		{
			foreach (MainDataset.HistoryRow hr in historyDS.History)
			{
				// The time of day is dropped on both sides, and the first history row of that day
				// wins.
				if (hr.PickDate.Date == date.Date)
				{
					historyLabel.Text = string.Format("{0}: {1}", date.ToShortDateString(),
						Describe(hr.Name, hr.AveragePrice, hr.CuisineType));
					return;
				}
			}
			historyLabel.Text = string.Format("{0}: no pick", date.ToShortDateString());
		}

		private void InitializeComponent()
		{
			this.pickLabel = new System.Windows.Forms.Label();
			this.historyMonthCalendar = new System.Windows.Forms.MonthCalendar();
			this.historyLabel = new System.Windows.Forms.Label();
			this.closeButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pickLabel
			// 
			this.pickLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
			this.pickLabel.Location = new System.Drawing.Point(8, 8);
			this.pickLabel.Name = "pickLabel";
			this.pickLabel.Size = new System.Drawing.Size(304, 36);
			this.pickLabel.TabIndex = 0;
			// 
			// historyMonthCalendar
			// 
			this.historyMonthCalendar.Location = new System.Drawing.Point(8, 48);
			this.historyMonthCalendar.MaxSelectionCount = 1;
			this.historyMonthCalendar.Name = "historyMonthCalendar";
			this.historyMonthCalendar.TabIndex = 1;
			this.historyMonthCalendar.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.historyMonthCalendar_DateChanged);
			// 
			// historyLabel
			// 
			this.historyLabel.Location = new System.Drawing.Point(8, 216);
			this.historyLabel.Name = "historyLabel";
			this.historyLabel.Size = new System.Drawing.Size(304, 36);
			this.historyLabel.TabIndex = 2;
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(232, 256);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(80, 24);
			this.closeButton.TabIndex = 3;
			this.closeButton.Text = "&Close";
			// 
			// CalendarForm
			// 
			this.AcceptButton = this.closeButton;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(320, 288);
			this.Controls.Add(this.pickLabel);
			this.Controls.Add(this.historyMonthCalendar);
			this.Controls.Add(this.historyLabel);
			this.Controls.Add(this.closeButton);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CalendarForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Calendar";
			this.Load += new System.EventHandler(this.CalendarForm_Load);
			this.ResumeLayout(false);
		}
	}
}
