/*
 * Runs a lunch-picking race. The places grid shows each restaurant's score, and a timer repeatedly
 * adds a small random increment to a randomly chosen selected row until one reaches the final
 * score. That row becomes the pick, is written to history and saved. On load the dataset comes
 * from Data.Load when registration succeeds, otherwise from built-in demo places;
 * LimitAvailableRestaurants then sets each place's Selected flag from the single user settings
 * row. The config, limit, statistics and calendar dialogs read and write that same settings row
 * and shared dataset, while race state (leader, high score, lead changes, total points) lives in
 * fields that ResetRace clears.
 */
namespace Welvevio.Lunch_Picker
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;

	using Welvevio.CryptIO;

	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Exclusive upper bound passed to Random.Next, so each tick adds 0, 1, 2 or 3 points.
		/// </summary>
		private const int MAX_SCORE_INCREMENT = 4;
		/// <summary>
		/// Scores are clamped to this value, and the first row to reach it wins the race.
		/// </summary>
		private const int FINAL_SCORE = 100;
		/// <summary>
		/// Null until MainForm_Load fetches it from the binding context; its List is the DataView
		/// the grid displays.
		/// </summary>
		private System.Windows.Forms.CurrencyManager placesCurrencyManager = null;
		private System.Data.DataView placesDataView = null;
		/// <summary>
		/// Counters shown by UpdateStatus; ResetRace zeroes both.
		/// </summary>
		private Int32 _leadChanges = 0;
		private Int32 _totalPoints = 0;
		private System.Windows.Forms.Timer tmr;
		private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.Label leadChangesLabel;
		private System.Windows.Forms.Label totalPointsLabel;
		internal System.Windows.Forms.PictureBox logoPictureBox;
		internal System.Windows.Forms.Panel pnlGradient;
		internal System.Windows.Forms.Label headingLabel;
		internal System.Windows.Forms.Label titleLabel;
		internal System.Windows.Forms.Label informationLabel;
		internal System.Windows.Forms.Button resumeButton;
		internal System.Windows.Forms.Button resetButton;
		internal System.Windows.Forms.Button startButton;
		internal System.Windows.Forms.Button pauseButton;
		internal System.Windows.Forms.Button exitButton;
		internal System.Windows.Forms.Button configButton;
		internal System.Windows.Forms.Button aboutButton;
		internal System.Windows.Forms.Button searchOptionsButton;

		private System.Windows.Forms.DataGridTableStyle placesDataGridTableStyle;
		private System.Windows.Forms.DataGridTextBoxColumn nameDataGridTextBoxColumn;
		private System.Windows.Forms.DataGridTextBoxColumn averagePriceDataGridTextBoxColumn;
		private System.Windows.Forms.DataGridTextBoxColumn cuisineTypeDataGridTextBoxColumn;
		private System.Windows.Forms.DataGridTextBoxColumn scoreDataGridTextBoxColumn;
		private System.Windows.Forms.DataGridBoolColumn selectedDataGridBoolColumn;
		private System.ComponentModel.IContainer components;
		private Random _rnd = new Random();
		/// <summary>
		/// _currentLeader is an index into placesDataView, -1 meaning no leader; _highScore is the
		/// best score in the current race and is set to 0 by ResetRace.
		/// </summary>
		private Int32  _currentLeader = -1;
		private Int32  _highScore = -1;

		private System.Drawing.Color MAIN_COLOR = System.Drawing.Color.FromArgb(147, 193, 242);

		private System.Windows.Forms.ImageList imageList;
		/// <summary>
		/// Winning row of the last finished race, handed to CalendarForm; null until a race
		/// finishes.
		/// </summary>
		private MainDataset.PlaceRow pickedPlace = null;
		private DataGridEx placesDataGridEx;
		private MainDataset mainDataset;
		private bool _isRegistered = false;

		/// <summary>
		/// Always the first row of the UserSettings table; it is reassigned after any Clear/Merge,
		/// because the old reference then points at a removed row.
		/// </summary>
		private MainDataset.UserSettingsRow userSettingsRow = null;
		internal System.Windows.Forms.Button statisticsButton;
		internal System.Windows.Forms.Button calendarButton;
		/// <summary>
		/// True only while FitGridColumnsWidth sets widths, so dcs_WidthChanged ignores those
		/// changes.
		/// </summary>
		private bool isGridResizing = false;

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.DoEvents();
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Registration counts as valid only when the stored string is non-empty and decrypts to
		/// text that Int64.Parse accepts; any exception from decrypting or parsing yields false.
		/// </summary>
		static bool IsRegistered()
		{
			string hastString = Data.ReadRegistrationData();
			if (hastString.Length > 0)
			{
				try
				{
					Int64.Parse( 
						EncryptedIO.Decrypt(EncryptedIO.StringBytes(hastString)));
					return true;
				}
				catch
				{
					return false;
				}
			}
			else 
				return false;
		}
		/// <summary>
		/// Only builds the controls; data, the currency manager and the filters are set up later in
		/// MainForm_Load.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();

		
		}

		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// Uses the same DataSource/DataMember pair as the grid, so position changes made here
			// move the grid's current row.
			placesCurrencyManager = 
				(CurrencyManager)this.BindingContext[placesDataGridEx.DataSource, placesDataGridEx.DataMember];
			placesDataView = (System.Data.DataView)placesCurrencyManager.List;
			// Stops the view from adding rows through the grid, so every view row is an existing
			// place.
			placesDataView.AllowNew = false;
			// Mono's DataGrid repaints nothing when a row changes, and its DataGridBoolColumn shows
			// and commits the value it read when the edit began, so the edit is dropped instead.
			placesDataView.ListChanged += delegate
			{
				placesDataGridEx.EndEdit(selectedDataGridBoolColumn, placesDataGridEx.CurrentRowIndex, true);
				placesDataGridEx.Invalidate();
			};
			// Unregistered use, or a failed load, replaces everything with the demo places, which
			// also supply the one settings row the rest of the form needs.
			_isRegistered = IsRegistered();
			if (!_isRegistered  || !Data.Load(mainDataset))
			{
				mainDataset.Clear();
				mainDataset.Merge(LoadDemoPlaces());		
			}
			// Startup zeroes scores first; LimitAvailableRestaurants then sets the Selected flags
			// that the race depends on.
			Startup();
			placesDataGridEx.ProgressColor = MAIN_COLOR;
			LimitAvailableRestaurants();
		}

	
		/// <summary>
		/// Designer-style control setup. Start, Pause and Resume share one location and one
		/// handler, startButton_Click, so only their visibility tells the states apart. The timer
		/// ticks every millisecond, and the table style maps Place with the checkbox column first,
		/// which the width handlers and the MouseDown hit test rely on.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources =
				new System.Resources.ResourceManager(typeof(MainForm));
			this.tmr = new System.Windows.Forms.Timer(this.components);
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.searchOptionsButton = new System.Windows.Forms.Button();
			this.imageList = new System.Windows.Forms.ImageList(components);
			this.aboutButton = new System.Windows.Forms.Button();
			this.resetButton = new System.Windows.Forms.Button();
			this.pauseButton = new System.Windows.Forms.Button();
			this.exitButton = new System.Windows.Forms.Button();
			this.leadChangesLabel = new System.Windows.Forms.Label();
			this.totalPointsLabel = new System.Windows.Forms.Label();
			this.configButton = new System.Windows.Forms.Button();
			this.resumeButton = new System.Windows.Forms.Button();
			this.startButton = new System.Windows.Forms.Button();
			this.logoPictureBox = new System.Windows.Forms.PictureBox();
			this.pnlGradient = new System.Windows.Forms.Panel();
			this.headingLabel = new System.Windows.Forms.Label();
			this.titleLabel = new System.Windows.Forms.Label();
			this.informationLabel = new System.Windows.Forms.Label();
			this.placesDataGridEx = new Welvevio.Lunch_Picker.DataGridEx();
			this.mainDataset = new Welvevio.Lunch_Picker.MainDataset();
			this.placesDataGridTableStyle = new System.Windows.Forms.DataGridTableStyle();
			this.selectedDataGridBoolColumn = new System.Windows.Forms.DataGridBoolColumn();
			this.nameDataGridTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.averagePriceDataGridTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.cuisineTypeDataGridTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.scoreDataGridTextBoxColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.statisticsButton = new System.Windows.Forms.Button();
			this.calendarButton = new System.Windows.Forms.Button();
			this.bottomPanel.SuspendLayout();
			this.pnlGradient.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.placesDataGridEx)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mainDataset)).BeginInit();
			this.SuspendLayout();
			// 
			// tmr
			// 
			this.tmr.Interval = 1;
			this.tmr.Tick += new System.EventHandler(this.tmr_Tick);
			// 
			// bottomPanel
			// 
			this.bottomPanel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
			this.bottomPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.bottomPanel.Controls.Add(this.searchOptionsButton);
			this.bottomPanel.Controls.Add(this.aboutButton);
			this.bottomPanel.Controls.Add(this.resetButton);
			this.bottomPanel.Controls.Add(this.pauseButton);
			this.bottomPanel.Controls.Add(this.exitButton);
			this.bottomPanel.Controls.Add(this.leadChangesLabel);
			this.bottomPanel.Controls.Add(this.totalPointsLabel);
			this.bottomPanel.Controls.Add(this.configButton);
			this.bottomPanel.Controls.Add(this.resumeButton);
			this.bottomPanel.Controls.Add(this.startButton);
			this.bottomPanel.Location = new System.Drawing.Point(0, 448);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(680, 88);
			this.bottomPanel.TabIndex = 0;
			// 
			// searchOptionsButton
			// 
			this.searchOptionsButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.searchOptionsButton.BackColor = System.Drawing.Color.Transparent;
			this.searchOptionsButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("searchOptionsButton.BackgroundImage")));
			this.searchOptionsButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.searchOptionsButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.searchOptionsButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.searchOptionsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.searchOptionsButton.ImageIndex = 6;
			this.searchOptionsButton.ImageList = this.imageList;
			this.searchOptionsButton.Location = new System.Drawing.Point(8, 48);
			this.searchOptionsButton.Name = "searchOptionsButton";
			this.searchOptionsButton.Size = new System.Drawing.Size(168, 24);
			this.searchOptionsButton.TabIndex = 94;
			this.searchOptionsButton.Text = "&Limit Available Restaurants";
			this.searchOptionsButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.searchOptionsButton.Click += new System.EventHandler(this.searchOptionsButton_Click);
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// aboutButton
			// 
			this.aboutButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.aboutButton.BackColor = System.Drawing.Color.Transparent;
			this.aboutButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("aboutButton.BackgroundImage")));
			this.aboutButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.aboutButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.aboutButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.aboutButton.Image = ((System.Drawing.Image)(resources.GetObject("aboutButton.Image")));
			this.aboutButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.aboutButton.Location = new System.Drawing.Point(504, 48);
			this.aboutButton.Name = "aboutButton";
			this.aboutButton.Size = new System.Drawing.Size(80, 24);
			this.aboutButton.TabIndex = 93;
			this.aboutButton.Text = "&About";
			this.aboutButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.aboutButton.Click += new System.EventHandler(this.aboutButton_Click);
			// 
			// resetButton
			// 
			this.resetButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.resetButton.BackColor = System.Drawing.Color.Transparent;
			this.resetButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resetButton.BackgroundImage")));
			this.resetButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.resetButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.resetButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.resetButton.Image = ((System.Drawing.Image)(resources.GetObject("resetButton.Image")));
			this.resetButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.resetButton.Location = new System.Drawing.Point(328, 48);
			this.resetButton.Name = "resetButton";
			this.resetButton.Size = new System.Drawing.Size(80, 24);
			this.resetButton.TabIndex = 3;
			this.resetButton.Text = "&Reset";
			this.resetButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
			// 
			// pauseButton
			// 
			this.pauseButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.pauseButton.BackColor = System.Drawing.Color.Transparent;
			this.pauseButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pauseButton.BackgroundImage")));
			this.pauseButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pauseButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.pauseButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.pauseButton.Image = ((System.Drawing.Image)(resources.GetObject("pauseButton.Image")));
			this.pauseButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.pauseButton.Location = new System.Drawing.Point(240, 48);
			this.pauseButton.Name = "pauseButton";
			this.pauseButton.Size = new System.Drawing.Size(80, 24);
			this.pauseButton.TabIndex = 1;
			this.pauseButton.Text = "Pau&se";
			this.pauseButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.pauseButton.Visible = false;
			this.pauseButton.Click += new System.EventHandler(this.startButton_Click);
			// 
			// exitButton
			// 
			this.exitButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.exitButton.BackColor = System.Drawing.Color.Transparent;
			this.exitButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("exitButton.BackgroundImage")));
			this.exitButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.exitButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.exitButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.exitButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.exitButton.ImageIndex = 5;
			this.exitButton.ImageList = this.imageList;
			this.exitButton.Location = new System.Drawing.Point(592, 48);
			this.exitButton.Name = "exitButton";
			this.exitButton.Size = new System.Drawing.Size(80, 24);
			this.exitButton.TabIndex = 5;
			this.exitButton.Text = "E&xit";
			this.exitButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
			// 
			// leadChangesLabel
			// 
			this.leadChangesLabel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.leadChangesLabel.BackColor = System.Drawing.Color.Black;
			this.leadChangesLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.leadChangesLabel.Font = new System.Drawing.Font("Trebuchet MS", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.leadChangesLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(147)), ((System.Byte)(193)), ((System.Byte)(242)));
			this.leadChangesLabel.Location = new System.Drawing.Point(408, 8);
			this.leadChangesLabel.Name = "leadChangesLabel";
			this.leadChangesLabel.Size = new System.Drawing.Size(128, 28);
			this.leadChangesLabel.TabIndex = 92;
			this.leadChangesLabel.Text = "199 Lead Changes";
			this.leadChangesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// totalPointsLabel
			// 
			this.totalPointsLabel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.totalPointsLabel.BackColor = System.Drawing.Color.Black;
			this.totalPointsLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.totalPointsLabel.Font = new System.Drawing.Font("Trebuchet MS", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.totalPointsLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(147)), ((System.Byte)(193)), ((System.Byte)(242)));
			this.totalPointsLabel.Location = new System.Drawing.Point(544, 8);
			this.totalPointsLabel.Name = "totalPointsLabel";
			this.totalPointsLabel.Size = new System.Drawing.Size(128, 28);
			this.totalPointsLabel.TabIndex = 91;
			this.totalPointsLabel.Text = "1999 Total Points";
			this.totalPointsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// configButton
			// 
			this.configButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.configButton.BackColor = System.Drawing.Color.Transparent;
			this.configButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("configButton.BackgroundImage")));
			this.configButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.configButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.configButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.configButton.Image = ((System.Drawing.Image)(resources.GetObject("configButton.Image")));
			this.configButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.configButton.Location = new System.Drawing.Point(416, 48);
			this.configButton.Name = "configButton";
			this.configButton.Size = new System.Drawing.Size(80, 24);
			this.configButton.TabIndex = 4;
			this.configButton.Text = "&Config";
			this.configButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.configButton.Click += new System.EventHandler(this.configButton_Click);
			// 
			// resumeButton
			// 
			this.resumeButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.resumeButton.BackColor = System.Drawing.Color.Transparent;
			this.resumeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resumeButton.BackgroundImage")));
			this.resumeButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.resumeButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.resumeButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.resumeButton.Image = ((System.Drawing.Image)(resources.GetObject("resumeButton.Image")));
			this.resumeButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.resumeButton.Location = new System.Drawing.Point(240, 48);
			this.resumeButton.Name = "resumeButton";
			this.resumeButton.Size = new System.Drawing.Size(80, 24);
			this.resumeButton.TabIndex = 2;
			this.resumeButton.Text = "Re&sume";
			this.resumeButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.resumeButton.Visible = false;
			this.resumeButton.Click += new System.EventHandler(this.startButton_Click);
			// 
			// startButton
			// 
			this.startButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.startButton.BackColor = System.Drawing.Color.Transparent;
			this.startButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("startButton.BackgroundImage")));
			this.startButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.startButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.startButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.startButton.Image = ((System.Drawing.Image)(resources.GetObject("startButton.Image")));
			this.startButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.startButton.Location = new System.Drawing.Point(240, 48);
			this.startButton.Name = "startButton";
			this.startButton.Size = new System.Drawing.Size(80, 24);
			this.startButton.TabIndex = 0;
			this.startButton.Text = "&Start";
			this.startButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.startButton.Click += new System.EventHandler(this.startButton_Click);
			// 
			// logoPictureBox
			// 
			this.logoPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.logoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("logoPictureBox.Image")));
			this.logoPictureBox.Location = new System.Drawing.Point(16, 4);
			this.logoPictureBox.Name = "logoPictureBox";
			this.logoPictureBox.Size = new System.Drawing.Size(100, 64);
			this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.logoPictureBox.TabIndex = 90;
			this.logoPictureBox.TabStop = false;
			// 
			// pnlGradient
			// 
			this.pnlGradient.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this.pnlGradient.BackColor = System.Drawing.Color.WhiteSmoke;
			this.pnlGradient.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlGradient.BackgroundImage")));
			this.pnlGradient.Controls.Add(this.headingLabel);
			this.pnlGradient.Controls.Add(this.titleLabel);
			this.pnlGradient.Controls.Add(this.informationLabel);
			this.pnlGradient.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.pnlGradient.Location = new System.Drawing.Point(7, 22);
			this.pnlGradient.Name = "pnlGradient";
			this.pnlGradient.Size = new System.Drawing.Size(667, 32);
			this.pnlGradient.TabIndex = 91;
			// 
			// headingLabel
			// 
			this.headingLabel.BackColor = System.Drawing.Color.Transparent;
			this.headingLabel.Font = new System.Drawing.Font("Trebuchet MS", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.headingLabel.Location = new System.Drawing.Point(120, 4);
			this.headingLabel.Name = "headingLabel";
			this.headingLabel.Size = new System.Drawing.Size(512, 24);
			this.headingLabel.TabIndex = 82;
			this.headingLabel.Text = "Randomly Find a Lunch Destination";
			this.headingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.Color.Transparent;
			this.titleLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.titleLabel.Location = new System.Drawing.Point(80, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(424, 32);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// informationLabel
			// 
			this.informationLabel.BackColor = System.Drawing.Color.Transparent;
			this.informationLabel.Location = new System.Drawing.Point(200, 8);
			this.informationLabel.Name = "informationLabel";
			this.informationLabel.Size = new System.Drawing.Size(168, 16);
			this.informationLabel.TabIndex = 81;
			this.informationLabel.Text = "Hardware and Software Information for PC";
			// 
			// placesDataGridEx
			// 
			this.placesDataGridEx.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.placesDataGridEx.BackgroundColor = System.Drawing.Color.WhiteSmoke;
			this.placesDataGridEx.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.placesDataGridEx.CaptionVisible = false;
			this.placesDataGridEx.DataMember = "Place";
			this.placesDataGridEx.DataSource = this.mainDataset;
			this.placesDataGridEx.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.placesDataGridEx.IsBaseRedrew = true;
			this.placesDataGridEx.IsProgressing = false;
			this.placesDataGridEx.Location = new System.Drawing.Point(3, 70);
			this.placesDataGridEx.Name = "placesDataGridEx";
			this.placesDataGridEx.ProgressColor = System.Drawing.SystemColors.ActiveCaption;
			this.placesDataGridEx.ProgressDataTableColumns = "3";
			this.placesDataGridEx.ProgressDataTableName = "Place";
			this.placesDataGridEx.ProgressPercentageColor = System.Drawing.Color.Black;
			this.placesDataGridEx.ProgressShowPercentage = true;
			this.placesDataGridEx.ProgressStyle = Welvevio.Lunch_Picker.DataGridEx.EProgressDataGridStyle.eSolidBorder;
			this.placesDataGridEx.RowHeadersVisible = false;
			this.placesDataGridEx.Size = new System.Drawing.Size(671, 344);
			this.placesDataGridEx.TabIndex = 2;
			this.placesDataGridEx.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
			this.placesDataGridTableStyle});
			this.placesDataGridEx.Resize += new System.EventHandler(this.placesDataGridEx_Resize);
			this.placesDataGridEx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.placesDataGridEx_MouseDown);
			// 
			// mainDataset
			// 
			this.mainDataset.DataSetName = "MainDataset";
			this.mainDataset.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// placesDataGridTableStyle
			// 
			this.placesDataGridTableStyle.BackColor = System.Drawing.Color.WhiteSmoke;
			this.placesDataGridTableStyle.DataGrid = this.placesDataGridEx;
			this.placesDataGridTableStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
			this.selectedDataGridBoolColumn,
			this.nameDataGridTextBoxColumn,
			this.averagePriceDataGridTextBoxColumn,
			this.cuisineTypeDataGridTextBoxColumn,
			this.scoreDataGridTextBoxColumn});
			this.placesDataGridTableStyle.GridLineColor = System.Drawing.Color.Silver;
			this.placesDataGridTableStyle.HeaderBackColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(220)), ((System.Byte)(252)));
			this.placesDataGridTableStyle.HeaderForeColor = System.Drawing.Color.Blue;
			this.placesDataGridTableStyle.MappingName = "Place";
			this.placesDataGridTableStyle.PreferredColumnWidth = 100;
			// 
			// selectedDataGridBoolColumn
			// 
			this.selectedDataGridBoolColumn.AllowNull = false;
			this.selectedDataGridBoolColumn.FalseValue = false;
			this.selectedDataGridBoolColumn.MappingName = "Selected";
			this.selectedDataGridBoolColumn.NullValue = ((object)(resources.GetObject("selectedDataGridBoolColumn.NullValue")));
			this.selectedDataGridBoolColumn.TrueValue = true;
			this.selectedDataGridBoolColumn.Width = 30;
			// 
			// nameDataGridTextBoxColumn
			// 
			this.nameDataGridTextBoxColumn.Format = "";
			this.nameDataGridTextBoxColumn.FormatInfo = null;
			this.nameDataGridTextBoxColumn.HeaderText = "Name";
			this.nameDataGridTextBoxColumn.MappingName = "Name";
			this.nameDataGridTextBoxColumn.ReadOnly = true;
			this.nameDataGridTextBoxColumn.Width = 125;
			// 
			// averagePriceDataGridTextBoxColumn
			// 
			this.averagePriceDataGridTextBoxColumn.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.averagePriceDataGridTextBoxColumn.Format = "$#,##0.00";
			this.averagePriceDataGridTextBoxColumn.FormatInfo = null;
			this.averagePriceDataGridTextBoxColumn.HeaderText = "Price";
			this.averagePriceDataGridTextBoxColumn.MappingName = "AveragePrice";
			this.averagePriceDataGridTextBoxColumn.ReadOnly = true;
			this.averagePriceDataGridTextBoxColumn.Width = 75;
			// 
			// cuisineTypeDataGridTextBoxColumn
			// 
			this.cuisineTypeDataGridTextBoxColumn.Format = "";
			this.cuisineTypeDataGridTextBoxColumn.FormatInfo = null;
			this.cuisineTypeDataGridTextBoxColumn.HeaderText = "Type";
			this.cuisineTypeDataGridTextBoxColumn.MappingName = "CuisineType";
			this.cuisineTypeDataGridTextBoxColumn.ReadOnly = true;
			this.cuisineTypeDataGridTextBoxColumn.Width = 75;
			// 
			// scoreDataGridTextBoxColumn
			// 
			this.scoreDataGridTextBoxColumn.Format = "";
			this.scoreDataGridTextBoxColumn.FormatInfo = null;
			this.scoreDataGridTextBoxColumn.HeaderText = "Score";
			this.scoreDataGridTextBoxColumn.MappingName = "Score";
			this.scoreDataGridTextBoxColumn.ReadOnly = true;
			this.scoreDataGridTextBoxColumn.Width = 330;
			// 
			// statisticsButton
			// 
			this.statisticsButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.statisticsButton.BackColor = System.Drawing.Color.Transparent;
			this.statisticsButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("statisticsButton.BackgroundImage")));
			this.statisticsButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.statisticsButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.statisticsButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.statisticsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.statisticsButton.ImageIndex = 2;
			this.statisticsButton.ImageList = this.imageList;
			this.statisticsButton.Location = new System.Drawing.Point(592, 419);
			this.statisticsButton.Name = "statisticsButton";
			this.statisticsButton.Size = new System.Drawing.Size(80, 24);
			this.statisticsButton.TabIndex = 95;
			this.statisticsButton.Text = "S&tatistics";
			this.statisticsButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.statisticsButton.Click += new System.EventHandler(this.statisticsButton_Click);
			// 
			// calendarButton
			// 
			this.calendarButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.calendarButton.BackColor = System.Drawing.Color.Transparent;
			this.calendarButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("calendarButton.BackgroundImage")));
			this.calendarButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.calendarButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.calendarButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.calendarButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.calendarButton.ImageIndex = 4;
			this.calendarButton.ImageList = this.imageList;
			this.calendarButton.Location = new System.Drawing.Point(504, 419);
			this.calendarButton.Name = "calendarButton";
			this.calendarButton.Size = new System.Drawing.Size(80, 24);
			this.calendarButton.TabIndex = 96;
			this.calendarButton.Text = "Calen&dar";
			this.calendarButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.calendarButton.Click += new System.EventHandler(this.calendarButton_Click);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(7, 16);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(680, 534);
			this.Controls.Add(this.calendarButton);
			this.Controls.Add(this.logoPictureBox);
			this.Controls.Add(this.placesDataGridEx);
			this.Controls.Add(this.bottomPanel);
			this.Controls.Add(this.pnlGradient);
			this.Controls.Add(this.statisticsButton);
			this.Font = new System.Drawing.Font("Trebuchet MS", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(630, 350);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Lunch Picker";
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.bottomPanel.ResumeLayout(false);
			this.pnlGradient.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.placesDataGridEx)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainDataset)).EndInit();
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// When history clearing is enabled, removes every history row dated on or before
		/// ClearHistoryDays days ago; for example, 7 removes rows at or before the day a week back.
		/// The dataset is saved only if at least one row was removed.
		/// </summary>
		private void ClearHistory()
		{
			if (userSettingsRow.ClearHistory)
			{
				System.DateTime compDT = System.DateTime.Now.AddDays(-1 * userSettingsRow.ClearHistoryDays);
				MainDataset.HistoryRow[] drs = 
					(MainDataset.HistoryRow[])mainDataset.History.Select(
					string.Format("PickDate <= '{0}'", compDT.ToShortDateString()));
				if (drs.Length > 0)
				{
					foreach (MainDataset.HistoryRow hr in drs)
					{
						mainDataset.History.RemoveHistoryRow(hr);
					}
					Data.Save(mainDataset);
				}
			}
		}


		/// <summary>
		/// Applies the settings row to the grid in a fixed order: show or hide the cuisine column,
		/// rewire the width handlers, pick the starting Selected state by cuisine, then uncheck
		/// recent picks, pricey places and payment mismatches. The later filters include "Selected
		/// = True" or only uncheck, so they narrow the set and never re-add a row.
		/// </summary>
		private void LimitAvailableRestaurants()
		{
			userSettingsRow = mainDataset.UserSettings[0];
			ClearHistory();
			if (!userSettingsRow.IsUseCuisineTypes)
			{
				if (placesDataGridTableStyle.GridColumnStyles.IndexOf(
					cuisineTypeDataGridTextBoxColumn) != -1)
				{
					// The column is detached from its handler before removal, so a hidden column
					// no longer drives width corrections.
					cuisineTypeDataGridTextBoxColumn.WidthChanged -= new EventHandler(dcs_WidthChanged);
					placesDataGridTableStyle.GridColumnStyles.Remove(cuisineTypeDataGridTextBoxColumn);
				}
			}
			else
			{
				if (placesDataGridTableStyle.GridColumnStyles.IndexOf(
					cuisineTypeDataGridTextBoxColumn) == -1)
				{
					// Score is removed and re-added after the cuisine column so it stays last;
					// dcs_WidthChanged treats it as the column that absorbs overflow.
					placesDataGridTableStyle.GridColumnStyles.Remove(scoreDataGridTextBoxColumn);
					placesDataGridTableStyle.GridColumnStyles.Add(cuisineTypeDataGridTextBoxColumn);
					placesDataGridTableStyle.GridColumnStyles.Add(scoreDataGridTextBoxColumn);
				}
			}

			foreach (DataGridColumnStyle dcs in placesDataGridTableStyle.GridColumnStyles)
			{
				// Removing before adding leaves exactly one handler per column however often this
				// runs, since equal delegates are removed.
				dcs.WidthChanged -= new EventHandler(dcs_WidthChanged);
				dcs.WidthChanged += new EventHandler(dcs_WidthChanged);
			}
			placesDataGridEx.PerformLayout();
			//Selecting
			if (userSettingsRow.IsUseCuisineTypes)
			{
				string sct = userSettingsRow.SelCuisineTypes;
				string[] cts = null;
				// With cuisine types on, every place starts unchecked and only rows of the listed
				// types are checked.
				SetCheckStateForGridRows("",false);
				// "+" stands for all known cuisine types rather than a saved selection.
				if (sct == "+")
					cts = userSettingsRow.CuisineTypes.Split(';');
				else
					cts = sct.Split(';');
				foreach (string ct in cts)
				{
					// Single quotes are doubled so names containing an apostrophe stay a valid
					// filter literal.
					SetCheckStateForGridRows(
						string.Format("CuisineType = '{0}'", ct.Replace("'", "''")),true);
				}
			}
			else
			{
				SetCheckStateForGridRows("",true);
			}

			int daysFromLast = userSettingsRow.PickInTheLastDays;
			// Zero disables the recent-picks filter.
			if (daysFromLast != 0)
			{
				ArrayList frequentlyPickedRestaurants = GetRestaurantsFromHistory(daysFromLast);
				foreach (string rt in frequentlyPickedRestaurants)
				{
					SetCheckStateForGridRows(
						string.Format("Selected = {0} AND Name = '{1}'", true, rt.Replace("'", "''")),false);
				}
			}
			decimal maxPrice = userSettingsRow.MaxPrice;
			if (maxPrice > 0)
			{
				// The comparison is >=, so a place priced exactly at the maximum is also
				// unchecked; with MaxPrice 50, places at 50 and 75 are dropped.
				SetCheckStateForGridRows(
					string.Format("Selected = {0} AND AveragePrice >= '{1}'", true, maxPrice), false);
			}
			int paymentTypes = userSettingsRow.PaymentTypes;
			if (paymentTypes > 0)
			{
				string pt = string.Empty;
				// Values with no case leave pt empty, and then nothing is unchecked.
				switch (paymentTypes)
				{
					case (int)PaymentType.NoMoneyCorpOnly:
						pt = "Selected = TRUE AND PaymentType = 2 OR PaymentType = 4 OR PaymentType = 6";
						break;
					case (int)PaymentType.NoCorpOnly:
						pt = "Selected = TRUE AND PaymentType = 1 OR PaymentType = 5 OR PaymentType = 4";
						break;
					case (int)PaymentType.CorpOnly:
						pt = "Selected = TRUE AND PaymentType = 4";
						break;
					case (int)PaymentType.MoneyCorpOnly:
						pt = "Selected = TRUE AND PaymentType >= 1 AND PaymentType <= 3";
						break;
					case (int)PaymentType.MoneyOnly:
						pt = "Selected = TRUE AND PaymentType = 1";
						break;
				}
				if (pt.Length > 0)
					SetCheckStateForGridRows(pt, false);
			}
		}


		/// <summary>
		/// An empty filter selects every place. Each assignment raises ListChanged on the view,
		/// which ends the grid edit and repaints.
		/// </summary>
		private void SetCheckStateForGridRows(string filter, bool val)
		{
			MainDataset.PlaceRow[] prs =
				(MainDataset.PlaceRow[])mainDataset.Place.Select(filter);
			foreach (MainDataset.PlaceRow pr in prs)
			{
				pr.Selected = val;
			}
		}

		/// <summary>
		/// Re-reads registration, refreshes the currency manager so the grid rebinds to rows that
		/// may have been replaced, then resets the race.
		/// </summary>
		private void Startup()
		{
			_isRegistered = IsRegistered();
			placesCurrencyManager.Refresh();
			ResetRace();
		}
		/// <summary>
		/// Handles Start, Pause and Resume. A running timer means pause: progress drawing stops and
		/// Resume appears. Otherwise the race starts or resumes, keeping current scores, but only
		/// if some row is selected.
		/// </summary>
		private void startButton_Click(object sender, System.EventArgs e)
		{

			if (tmr.Enabled)
			{
				placesDataGridEx.IsProgressing = false;
				placesDataGridEx.Update();
				GoThroughAll();
				tmr.Enabled = false;
				resetButton.Enabled = true;
				startButton.Visible = false;
				pauseButton.Visible = false;
				resumeButton.Visible = true;
				// Config stays disabled while paused; only ResetRace or a finished race enables it
				// again.
				configButton.Enabled = false;
				searchOptionsButton.Enabled = true;
			}
			else
			{
				if (ValidateCheckBoxes())
				{
					GoThroughAll();
					placesDataGridEx.Update();
					placesDataGridEx.IsProgressing = true;
					tmr.Enabled = true;
					resetButton.Enabled = false;
					startButton.Visible = false;
					pauseButton.Visible = true;
					configButton.Enabled = false;
					searchOptionsButton.Enabled = false;
					resumeButton.Visible = false;
				}
				else
				{
					MessageBox.Show("You must select at least one restaurant to be in the race.");				
				}
			}
		}
		/// <summary>
		/// Returns true at the first selected row and false for an empty view; this is the
		/// guarantee PickNextMover's loop depends on.
		/// </summary>
		private bool ValidateCheckBoxes()
		{
			foreach (DataRowView dr in placesDataView)
			{
				if ((bool)dr["Selected"] == true)
					return true;
			}
			return false;
		}
		private void exitButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Loops until it lands on a selected row, so at least one row must be selected.
		/// startButton_Click checks this with ValidateCheckBoxes before it enables the timer, and
		/// Selected is never changed while the race runs.
		/// </summary>
		private int PickNextMover()
		{
			int row;
			do
			{
				// Random.Next excludes its upper bound, so row falls in 0..Count-1.
				row = _rnd.Next(0, placesDataView.Count);
			} while ((bool)placesDataView[row]["Selected"] == false);
			return row;
		}
		/// <summary>
		/// A result of zero means the chosen place does not move on this tick.
		/// </summary>
		private int PickNextIncrement()
		{
			return _rnd.Next(0, MAX_SCORE_INCREMENT);
		}
		/// <summary>
		/// Stepping the position over every row makes the grid visit each row, and it always ends
		/// on row 0, also when the list is empty.
		/// </summary>
		private void GoThroughAll()
		{
			//this is done to switch rows in the datagrid;
			for (int i = 0; i < placesCurrencyManager.Count; i++)
			{
				placesCurrencyManager.Position = i;
			}
			placesCurrencyManager.Position = 0;
		}
		/// <summary>
		/// Keeps one history row per day, keyed by the short date string: a second pick on the same
		/// day overwrites that row's fields instead of adding a new one.
		/// </summary>
		private void AddToHistory(MainDataset.PlaceRow pRow)
		{
			MainDataset.HistoryRow hRow = null;
			MainDataset.HistoryRow[] hrs = (MainDataset.HistoryRow[])
				mainDataset.History.Select(string.Format("StrPickDate = '{0}'", System.DateTime.Now.ToShortDateString()));
			if (hrs.Length > 0)
			{
				hRow = hrs[0];
			}
			else
			{
				hRow = mainDataset.History.NewHistoryRow();
			}
			hRow.StrPickDate = System.DateTime.Now.ToShortDateString();
			hRow.PickDate = System.DateTime.Now;
			Console.WriteLine(hRow.PickDate);
			hRow.Name = pRow.Name;
			hRow.CuisineType = pRow.CuisineType;
			hRow.AveragePrice = pRow.AveragePrice;
			// A newly created row is detached until it is added here; a reused row is already in
			// the table.
			if (hRow.RowState == DataRowState.Detached)
				mainDataset.History.AddHistoryRow(hRow);
		}
		/// <summary>
		/// Each tick turns progress drawing back on once the grid reports a finished base redraw
		/// after MainForm_Resize, then moves one random selected place. On a win the pick is
		/// recorded and saved, and the timer stops. Start stays visible but disabled, so only
		/// ResetRace can start a new race.
		/// </summary>
		private void tmr_Tick(object sender, System.EventArgs e)
		{
			if(!placesDataGridEx.IsProgressing)
			{
				if (placesDataGridEx.IsBaseRedrew)
					placesDataGridEx.IsProgressing = true;
			}
			Int32 moveRow = PickNextMover();
			Int32 increment = PickNextIncrement();
			UpdateScore(moveRow, increment);
			MainDataset.PlaceRow pRow = (MainDataset.PlaceRow)placesDataView[moveRow].Row;
			if (pRow.Score >= FINAL_SCORE)
			{
				pickedPlace = pRow;
				calendarButton.Enabled = true;
				AddToHistory(pRow);
				Data.Save(mainDataset);
				placesDataGridEx.IsProgressing = false;
				placesDataGridEx.Update();
				GoThroughAll();
				tmr.Enabled = false;
				resetButton.Enabled = true;
				startButton.Visible = true;
				resumeButton.Visible = false;
				pauseButton.Visible = false;
				startButton.Enabled = false;
				this.configButton.Enabled = true;
				searchOptionsButton.Enabled = true;
			}
		}
		/// <summary>
		/// The increment is lowered until the score fits, so the winner lands exactly on
		/// FINAL_SCORE; for example, 98 + 3 becomes 98 + 2 = 100. The lead changes only when the
		/// new score strictly beats the high score from a different row, so ties keep the old
		/// leader.
		/// </summary>
		private void UpdateScore(Int32 row, Int32 increment)
		{
			MainDataset.PlaceRow pRow = 
				(MainDataset.PlaceRow)placesDataView[row].Row;
			while (pRow.Score + increment > FINAL_SCORE)
				increment--;
			_totalPoints += increment;
			Int32 newScore = pRow.Score + increment;
			pRow.Score = newScore;
			if (newScore > _highScore)
			{
				_highScore = newScore;
				if (row != _currentLeader)
				{
					_currentLeader = row;
					_leadChanges++;
				}
			}
			UpdateStatus();
		}
		private void resetButton_Click(object sender, System.EventArgs e)
		{
			ResetRace();
		}
		/// <summary>
		/// Stops the timer, zeroes every score and resets the counters. _highScore starts at 0, so
		/// a zero increment never creates a leader but the first point scored does.
		/// </summary>
		private void ResetRace()
		{
			tmr.Enabled = false;
			startButton.Enabled =true;
			startButton.Visible = true;
			pauseButton.Visible = false;
			resumeButton.Visible = false;
			this.configButton.Enabled = true;
			calendarButton.Enabled = false;
			_highScore = 0;
			_currentLeader = -1;
			foreach (DataRowView dr in placesDataView)
			{
				dr["Score"] = 0;
			}
			GoThroughAll();
			_leadChanges = 0;
			_totalPoints = 0;
			UpdateStatus();
		}
		private void UpdateStatus()
		{
			this.totalPointsLabel.Text = string.Format("{0} total points", _totalPoints);
			this.leadChangesLabel.Text = string.Format("{0} lead changes", _leadChanges);
		}

		/// <summary>
		/// An unregistered user sees the registration dialog first. If the code is still invalid,
		/// demo data is loaded; if it is valid, saved data is loaded, falling back to demo. The
		/// config dialog opens only for registered users, and every path ends in Startup, which
		/// resets the race.
		/// </summary>
		private void configButton_Click(object sender, System.EventArgs e)
		{
			if (!_isRegistered)
			{
				RegisterForm rf = new RegisterForm();
				rf.ShowDialog(); 
				_isRegistered = IsRegistered();
				if (!_isRegistered)
				{
					MessageBox.Show("Invalid Registration Code.");
					mainDataset.Clear();
					mainDataset.Merge(LoadDemoPlaces());
				}
				else
				{
					mainDataset.Clear();
					if (!Data.Load(mainDataset))
					{
						mainDataset.Clear();
						mainDataset.Merge(LoadDemoPlaces());		
					}
				}
				userSettingsRow = mainDataset.UserSettings[0];
			}
			if (_isRegistered)
			{
				ConfigForm cf = new ConfigForm();
				cf.PlacesDS = mainDataset;
				cf.IsUseCuisineTypes = userSettingsRow.IsUseCuisineTypes;
				cf.CuisineTypes = userSettingsRow.CuisineTypes;
				cf.ClearHistory = userSettingsRow.ClearHistory;
				cf.ClearHistoryDays = userSettingsRow.ClearHistoryDays;
				
				cf.Tag = mainDataset;
				
				if (cf.ShowDialog() == DialogResult.OK)
				{
					mainDataset.Clear();
					mainDataset.Merge(cf.PlacesDS);
					// Re-fetched because Clear and Merge replaced the previous settings row.
					userSettingsRow = mainDataset.UserSettings[0];
					userSettingsRow.IsUseCuisineTypes = cf.IsUseCuisineTypes;
					userSettingsRow.CuisineTypes = cf.CuisineTypes;
					userSettingsRow.ClearHistory = cf.ClearHistory;
					userSettingsRow.ClearHistoryDays= cf.ClearHistoryDays;
					
					Data.Save(mainDataset);
					// Column set and widths may have changed, so filters and column fitting run
					// again.
					LimitAvailableRestaurants();
					FitGridColumnsWidth();
				}
			}
			Startup();
		}
		
		/// <summary>
		/// Builds a new dataset of fixed sample places plus one default settings row; it is static,
		/// so it needs no form state.
		/// </summary>
		public static MainDataset LoadDemoPlaces()
		{
			MainDataset ds = new MainDataset();
			ds.Place.Clear();
			
			#region Demo Data
			MainDataset.PlaceRow drow;
			drow = ds.Place.NewPlaceRow();
			drow.Name = "Wendy’s";
			drow.PaymentType = 0;
			drow.AveragePrice = 45;
			drow.CuisineType = "Fast Food";
			ds.Place.AddPlaceRow(drow);
			drow = ds.Place.NewPlaceRow();
			drow.Name = "McDonald’s";
			drow.PaymentType = 1;
			drow.AveragePrice = 25;
			drow.CuisineType = "Fast Food";
			ds.Place.AddPlaceRow(drow);
			drow = ds.Place.NewPlaceRow();
			drow.Name = "Burger King";
			drow.PaymentType = 3;
			drow.AveragePrice = 50;
			drow.CuisineType = "Fast Food";
			ds.Place.AddPlaceRow(drow);
			drow = ds.Place.NewPlaceRow();
			drow.Name = "Red Lobster";
			drow.PaymentType = 7;
			drow.AveragePrice = 25;
			drow.CuisineType = "Seafood";
			ds.Place.AddPlaceRow(drow);
			drow = ds.Place.NewPlaceRow();
			drow.Name = "Pizza Hut";
			drow.PaymentType = 7;
			drow.AveragePrice = 75;
			drow.CuisineType = "Pizza";
			ds.Place.AddPlaceRow(drow);
			drow = ds.Place.NewPlaceRow();
			drow.Name = "Papa John’s";
			drow.PaymentType = 7;
			drow.AveragePrice = 35;
			drow.CuisineType = "Pizza";
			ds.Place.AddPlaceRow(drow);
			drow = ds.Place.NewPlaceRow();
			drow.Name = "China Wok";
			drow.PaymentType = 7;
			drow.AveragePrice = 60;
			drow.CuisineType = "Chinese";
			ds.Place.AddPlaceRow(drow);
			drow = ds.Place.NewPlaceRow();
			drow.Name = "Olive Garden";
			drow.PaymentType = 7;
			drow.AveragePrice = 80;
			drow.CuisineType = "Italian";
			ds.Place.AddPlaceRow(drow);
			#endregion
			// A settings row with column defaults; code elsewhere reads UserSettings[0] and
			// requires it to exist.
			MainDataset.UserSettingsRow usr = ds.UserSettings.NewUserSettingsRow();
			ds.UserSettings.AddUserSettingsRow(usr);
			return ds;
		}
		private void aboutButton_Click(object sender, System.EventArgs e)
		{
			AboutForm af = new AboutForm();
			af.ShowDialog();
		}

		/// <summary>
		/// Edits only the limit fields of the settings row. On OK it saves, reapplies the filters
		/// and steps through the rows so the grid shows the new checkboxes.
		/// </summary>
		private void searchOptionsButton_Click(object sender, System.EventArgs e)
		{
			LimitForm lf = new LimitForm();
			lf.IsUseCuisineTypes = userSettingsRow.IsUseCuisineTypes;
			lf.CuisineTypes = userSettingsRow.CuisineTypes;
			lf.SelCuisineTypes = userSettingsRow.SelCuisineTypes;
			lf.MaximumPrice = userSettingsRow.MaxPrice;
			lf.PicksInTheLastDays = userSettingsRow.PickInTheLastDays;
			lf.PaymentTypes = (PaymentType)userSettingsRow.PaymentTypes;
			if (lf.ShowDialog() == DialogResult.OK)
			{
				userSettingsRow.SelCuisineTypes = lf.SelCuisineTypes;
				userSettingsRow.MaxPrice = lf.MaximumPrice;
				userSettingsRow.PickInTheLastDays = lf.PicksInTheLastDays;
				userSettingsRow.PaymentTypes = (int)lf.PaymentTypes;

				Data.Save(mainDataset);
				
				LimitAvailableRestaurants();
				GoThroughAll();
			}
		}

		/// <summary>
		/// Turns progress drawing off during a resize; tmr_Tick turns it back on once the grid sets
		/// IsBaseRedrew, which happens only while the timer runs.
		/// </summary>
		private void MainForm_Resize(object sender, System.EventArgs e)
		{
			placesDataGridEx.IsBaseRedrew = false;
			placesDataGridEx.IsProgressing = false;			
			placesDataGridEx.Update();
		}

		/// <summary>
		/// Looks at each of the last days days, excluding today (i starts at 1): days = 3 checks
		/// yesterday, two days ago and three days ago. It adds the name stored for each date found,
		/// so a place picked twice appears twice.
		/// </summary>
		private ArrayList GetRestaurantsFromHistory(int days)
		{
			MainDataset.HistoryRow[] hrs = null;
			string[] dts;
			ArrayList rts = new ArrayList();
			
			dts = new string[days];
			for (int i = 0; i < dts.Length; i++)
			{
				dts[i] = (System.DateTime.Now.AddDays(-1 * (i + 1))).ToShortDateString();
				hrs = (MainDataset.HistoryRow[])
					mainDataset.History.Select(string.Format("StrPickDate = '{0}'",dts[i]));
				
				if (hrs.Length > 0)
					rts.Add(hrs[0].Name);
			}
			return rts;
		}

		private void statisticsButton_Click(object sender, System.EventArgs e)
		{
			StatisticsForm sf = new StatisticsForm();
			sf.HistoryDS = mainDataset;
			sf.Days = userSettingsRow.StatisticsDays;
			sf.IsUseCuisineTypes = userSettingsRow.IsUseCuisineTypes;
			if (sf.ShowDialog() == DialogResult.OK)
			{
				userSettingsRow.StatisticsDays = sf.Days;
				Data.Save(mainDataset);
			}
		}

		private void calendarButton_Click(object sender, System.EventArgs e)
		{
			CalendarForm cf = new CalendarForm();
			cf.HistoryDS = mainDataset;
			// Null until a race finishes; the button is disabled by ResetRace and enabled on a
			// win.
			cf.Place = pickedPlace;
			cf.IsUseCuisineTypes = userSettingsRow.IsUseCuisineTypes;
			cf.ShowDialog();
		}
		
		/// <summary>
		/// Keeps any user-resized column at least 50 wide. If the columns then exceed the grid
		/// width minus 55, the score column shrinks first. For example, with 600 available and
		/// widths 30+125+75+75+330 = 635, score drops by 35 to 295. If score would fall below 50,
		/// it is pinned at 50 and the changed column gives up the rest.
		/// </summary>
		private void dcs_WidthChanged(object sender, EventArgs e)
		{
			if (!isGridResizing)
			{
				DataGridColumnStyle dgc = sender as DataGridColumnStyle;
				if (dgc.Width < 50)
					dgc.Width = 50;
				int myGridWidth = placesDataGridEx.Width - 55;
				int totStylesWidth = 0;
				foreach (DataGridColumnStyle dcs in placesDataGridTableStyle.GridColumnStyles)
				{
					totStylesWidth += dcs.Width;
				}
				if (myGridWidth < totStylesWidth)
				{
					int newWidth = scoreDataGridTextBoxColumn.Width - (totStylesWidth - myGridWidth);
					if (newWidth >= 50)
					{
						scoreDataGridTextBoxColumn.Width = newWidth;
					}
					else
					{
						totStylesWidth -= scoreDataGridTextBoxColumn.Width;
						totStylesWidth += 50;
						dgc.Width -= totStylesWidth - myGridWidth;
						scoreDataGridTextBoxColumn.Width = 50;
					}
				}
			}
		}
		
		/// <summary>
		/// Spreads the grid width minus 55 over every column except the checkbox column. Extra room
		/// is shared equally, with the integer division remainder left unused. Otherwise each other
		/// column gets an equal share of what remains after the first: (600 − 30) / 4 = 142. There
		/// are always four or five columns, so cnt − 1 is never zero.
		/// </summary>
		private void FitGridColumnsWidth()
		{
			isGridResizing = true;
			int myGridWidth = placesDataGridEx.Width - 55;
				
			int totalStylesWidth = 0;
			int cnt = placesDataGridTableStyle.GridColumnStyles.Count;
			foreach (DataGridColumnStyle dcs in placesDataGridTableStyle.GridColumnStyles)
			{
				totalStylesWidth += dcs.Width;
			}
			if (myGridWidth > totalStylesWidth)
			{
				int extraWidth = (myGridWidth - totalStylesWidth) / (cnt - 1);
				for (int i = 0; i < placesDataGridTableStyle.GridColumnStyles.Count; i++)
				{
					if (i != 0)
						placesDataGridTableStyle.GridColumnStyles[i].Width += extraWidth;
				}
			}
			else
			{
				int newWidth = (myGridWidth - placesDataGridTableStyle.GridColumnStyles[0].Width) / (cnt - 1);
				for (int i = 0; i < placesDataGridTableStyle.GridColumnStyles.Count; i++)
				{
					if (i != 0)
					{
						placesDataGridTableStyle.GridColumnStyles[i].Width = newWidth;
					}
				}
			}
			isGridResizing = false;
		}

		private void placesDataGridEx_Resize(object sender, EventArgs e)
		{
			FitGridColumnsWidth();
		}

		private void placesDataGridEx_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				DataGrid grid = (DataGrid)sender;
				// The hit test uses the current cursor position converted to grid coordinates.
				System.Drawing.Point pt = grid.PointToClient(Cursor.Position);
				DataGrid.HitTestInfo htInfo = grid.HitTest(pt.X, pt.Y);
				// Only a left click on the checkbox column of an existing place row toggles
				// selection, and not while the race runs. Rows with no price are not toggled.
				if (htInfo.Type == DataGrid.HitTestType.Cell && !tmr.Enabled &&
					htInfo.Row < mainDataset.Place.Rows.Count && htInfo.Column == 0)
				{
					// htInfo.Row indexes the view; the check above keeps it below the Place row
					// count.
					MainDataset.PlaceRow pr = (MainDataset.PlaceRow)placesDataView[htInfo.Row].Row;
					if (!pr.IsAveragePriceNull())
						pr.Selected = !pr.Selected;
				}
			}
		}
	}
}
