namespace Welvevio.Lunch_Picker
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// A DataGrid that, while IsProgressing, draws the cells of its progress columns as bars
	/// of their value out of 100.
	/// </summary>
	public class DataGridEx : System.Windows.Forms.DataGrid
	{
		public enum EProgressDataGridStyle
		{
			eSolidBorder
		}

		private bool isProgressing = false;

		/// <summary>
		/// Set by each paint of the base grid; MainForm clears it while the form resizes.
		/// </summary>
		public bool IsBaseRedrew { get; set; }
		public Color ProgressColor { get; set; }
		public Color ProgressPercentageColor { get; set; }
		public bool ProgressShowPercentage { get; set; }
		public EProgressDataGridStyle ProgressStyle { get; set; }
		/// <summary>
		/// The table whose columns are drawn as bars.
		/// </summary>
		public string ProgressDataTableName { get; set; }
		/// <summary>
		/// The indexes, separated by ',', of the table's columns drawn as bars.
		/// </summary>
		public string ProgressDataTableColumns { get; set; }

		/// <summary>
		/// Repaints the grid, so that an Update() after setting it shows or hides the bars.
		/// </summary>
		public bool IsProgressing
		{
			get { return isProgressing; }
			set
			{
				isProgressing = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			IsBaseRedrew = true;
			if (!isProgressing)
				return;
			CurrencyManager cm = (CurrencyManager)BindingContext[DataSource, DataMember];
			foreach (int col in GetProgressGridColumns())
			{
				Color backColor = TableStyles[ProgressDataTableName].BackColor;
				for (int row = 0; row < cm.Count; row++)
				{
					DrawProgress(e.Graphics, backColor, GetCellBounds(row, col), Convert.ToInt32(this[row, col]));
				}
			}
		}

		/// <summary>
		/// Finds the progress columns in the current table style by their MappingName, as the
		/// style may not show every column of the table.
		/// </summary>
		private int[] GetProgressGridColumns()
		{
			DataGridTableStyle ts = TableStyles[ProgressDataTableName];
			DataSet ds = DataSource as DataSet;
			if (ts == null || ds == null || ds.Tables[ProgressDataTableName] == null)
				return new int[0];
			DataColumnCollection columns = ds.Tables[ProgressDataTableName].Columns;
			string[] indexes = ProgressDataTableColumns.Split(',');
			int[] gridColumns = new int[indexes.Length];
			for (int i = 0; i < indexes.Length; i++)
			{
				DataGridColumnStyle cs = ts.GridColumnStyles[columns[int.Parse(indexes[i])].ColumnName];
				gridColumns[i] = cs == null ? -1 : ts.GridColumnStyles.IndexOf(cs);
			}
			return Array.FindAll(gridColumns, delegate(int c) { return c >= 0; });
		}

		private void DrawProgress(Graphics g, Color backColor, Rectangle cell, int value)
		{
			using (SolidBrush back = new SolidBrush(backColor))
				g.FillRectangle(back, cell);
			Rectangle bar = new Rectangle(cell.X + 1, cell.Y + 1,
				(cell.Width - 3) * Math.Max(0, Math.Min(value, 100)) / 100, cell.Height - 3);
			using (SolidBrush fill = new SolidBrush(ProgressColor))
				g.FillRectangle(fill, bar);
			using (Pen border = new Pen(ControlPaint.Dark(ProgressColor)))
				g.DrawRectangle(border, bar);
			if (ProgressShowPercentage)
			{
				using (SolidBrush text = new SolidBrush(ProgressPercentageColor))
				using (StringFormat sf = new StringFormat())
				{
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Center;
					g.DrawString(value + "%", Font, text, cell, sf);
				}
			}
		}
	}
}
