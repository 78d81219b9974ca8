/*
 * Exercises the main window's race and grid: the starting list, a race run until its timer stops,
 * pause, resume and reset, score trimming and lead changes, one pick per day, saving and loading,
 * registration checks, and drawing. Private fields and handlers are reached through the base
 * fixture's reflection helpers. Drawing is checked by rendering the grid to a bitmap and reading
 * its pixels.
 */
namespace Welvevio.Lunch_Picker.Tests
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using NUnit.Framework;

	[TestFixture]
	public class MainFormTests : FormTestBase
	{
		/// <summary>
		/// The demo place names in table order, each followed by ';' as SelectedNames builds them.
		/// </summary>
		private const string ALL_PLACES =
			"Wendy’s;McDonald’s;Burger King;Red Lobster;Pizza Hut;Papa John’s;China Wok;Olive Garden;";

		private static void RunRace(MainForm f)
		{
			Click(f, "startButton_Click");
			Timer tmr = Get<Timer>(f, "tmr");
			// PumpUntil lets the real timer tick; the race is over once the form turns tmr off,
			// and the wait fails after 30 seconds.
			PumpUntil(delegate { return !tmr.Enabled; });
		}

		private static int SumOfColumnWidths(MainForm f)
		{
			int total = 0;
			foreach (DataGridColumnStyle cs in Get<DataGridTableStyle>(f, "placesDataGridTableStyle").GridColumnStyles)
				total += cs.Width;
			return total;
		}

		[Test]
		public void StartListsTheDemoPlacesAllChecked()
		{
			MainForm f = OpenMainForm();
			Assert.AreEqual(ALL_PLACES, SelectedNames(f));
			DataGrid grid = Get<DataGrid>(f, "placesDataGridEx");
			Assert.AreEqual(8, grid.VisibleRowCount);
			// Every place starts checked, so row 0's checkbox cell must hold as many dark pixels
			// as row 1's.
			Assert.AreEqual(DarkPixelsInCell(grid, 1, 0), DarkPixelsInCell(grid, 0, 0), "the first row is shown checked");
			string headers = "";
			foreach (DataGridColumnStyle cs in Get<DataGridTableStyle>(f, "placesDataGridTableStyle").GridColumnStyles)
				headers += cs.HeaderText + ";";
			// The first, unnamed column is the checkbox column.
			Assert.AreEqual(";Name;Price;Type;Score;", headers);
		}

		[Test]
		public void TheFirstPlaceAt100WinsAndIsRecorded()
		{
			MainForm f = OpenMainForm();
			RunRace(f);
			MainDataset.PlaceRow winner = Get<MainDataset.PlaceRow>(f, "pickedPlace");
			int total = 0;
			foreach (MainDataset.PlaceRow pr in Get<MainDataset>(f, "mainDataset").Place)
			{
				// The scores must add up to the total shown; only the winner reaches exactly 100.
				total += pr.Score;
				if (pr != winner)
					Assert.Less(pr.Score, 100);
			}
			Assert.AreEqual(100, winner.Score);
			Assert.AreEqual(total + " total points", Get<Label>(f, "totalPointsLabel").Text);
			Assert.IsFalse(Get<Button>(f, "startButton").Enabled);
			Assert.IsTrue(Get<Button>(f, "calendarButton").Enabled);
			MainDataset saved = new MainDataset();
			Assert.IsTrue(Data.Load(saved));
			Assert.AreEqual(1, saved.History.Count);
			Assert.AreEqual(winner.Name, saved.History[0].Name);
		}

		[Test]
		public void PauseStopsResumeGoesOnAndResetZeroes()
		{
			MainForm f = OpenMainForm();
			Timer tmr = Get<Timer>(f, "tmr");
			Click(f, "startButton_Click");
			Assert.IsTrue(tmr.Enabled);
			Assert.IsFalse(Get<Button>(f, "searchOptionsButton").Enabled, "no limits while the race runs");
			Click(f, "startButton_Click");
			Assert.IsFalse(tmr.Enabled);
			Assert.IsTrue(Get<Button>(f, "searchOptionsButton").Enabled);
			Assert.IsTrue(Get<Button>(f, "resumeButton").Visible);
			Click(f, "startButton_Click");
			Assert.IsTrue(tmr.Enabled);
			// The race must first gain points so that Reset has something to zero.
			PumpUntil(delegate { return Get<int>(f, "_totalPoints") > 0; });
			Click(f, "startButton_Click");
			Click(f, "resetButton_Click");
			foreach (MainDataset.PlaceRow pr in Get<MainDataset>(f, "mainDataset").Place)
				Assert.AreEqual(0, pr.Score);
			Assert.AreEqual("0 total points", Get<Label>(f, "totalPointsLabel").Text);
			Assert.AreEqual("0 lead changes", Get<Label>(f, "leadChangesLabel").Text);
			Assert.IsTrue(Get<Button>(f, "startButton").Enabled);
		}

		[Test]
		public void AClickOnACheckboxTogglesThatPlaceOnlyAlsoWhenSorted()
		{
			MainForm f = OpenMainForm();
			DataGrid grid = Get<DataGrid>(f, "placesDataGridEx");
			// Sorting by price moves rows, so the click must be mapped to the row under the cursor
			// and not to a table index. The mouse event carries (0,0), so the cell to hit is set
			// by moving the cursor to its centre.
			Get<System.Data.DataView>(f, "placesDataView").Sort = "AveragePrice";
			Rectangle cell = grid.GetCellBounds(2, 0);
			Cursor.Position = grid.PointToScreen(new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
			Call(f, "placesDataGridEx_MouseDown", grid, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
			Assert.AreEqual(ALL_PLACES.Replace("Papa John’s;", ""), SelectedNames(f));
			Click(f, "startButton_Click");
			// The same click while the race runs leaves the selection unchanged.
			Call(f, "placesDataGridEx_MouseDown", grid, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
			Assert.AreEqual(ALL_PLACES.Replace("Papa John’s;", ""), SelectedNames(f), "no toggle while the race runs");
		}

		[Test]
		public void StartWithNoPlaceCheckedAsksForOne()
		{
			MainForm f = OpenMainForm();
			foreach (MainDataset.PlaceRow pr in Get<MainDataset>(f, "mainDataset").Place)
				pr.Selected = false;
			string shown = null;
			Answer("MessageBoxForm", delegate(Form box)
			{
				shown = Get<string>(box, "msgbox_text");
				box.Close();
			});
			Click(f, "startButton_Click");
			Assert.AreEqual("You must select at least one restaurant to be in the race.", shown);
			Assert.IsFalse(Get<Timer>(f, "tmr").Enabled);
		}

		[Test]
		public void ExitClosesTheWindow()
		{
			MainForm f = OpenMainForm();
			Click(f, "exitButton_Click");
			Assert.IsTrue(f.IsDisposed);
		}

		[Test]
		public void ResizingRefitsTheColumns()
		{
			MainForm f = OpenMainForm();
			f.Width += 200;
			Application.DoEvents();
			// Column widths must fill the grid width less 55, within a tolerance of 4.
			Assert.AreEqual(Get<DataGrid>(f, "placesDataGridEx").Width - 55, SumOfColumnWidths(f), 4);
		}

		[Test]
		public void TheLastStepIsTrimmedToLandOn100()
		{
			MainForm f = OpenMainForm();
			Get<MainDataset>(f, "mainDataset").Place[0].Score = 98;
			// Adding 3 to 98 would give 101, so the step is cut to 2: the score stops at 100 and
			// the total grows by 2.
			Call(f, "UpdateScore", 0, 3);
			Assert.AreEqual(100, Get<MainDataset>(f, "mainDataset").Place[0].Score);
			Assert.AreEqual(2, Get<int>(f, "_totalPoints"));
		}

		[Test]
		public void TheLeadChangesOnlyWhenAnotherPlaceScoresStrictlyHigher()
		{
			MainForm f = OpenMainForm();
			// Place 0 moves first and takes the lead, which is the first change. Place 1 then ties
			// it at 5, which changes nothing, and moving to 6 makes the second change.
			Call(f, "UpdateScore", 0, 3);
			Call(f, "UpdateScore", 0, 2);
			Call(f, "UpdateScore", 1, 3);
			Call(f, "UpdateScore", 1, 2);
			Assert.AreEqual(1, Get<int>(f, "_leadChanges"));
			Call(f, "UpdateScore", 1, 1);
			Assert.AreEqual(2, Get<int>(f, "_leadChanges"));
			Click(f, "resetButton_Click");
			Call(f, "UpdateScore", 1, 1);
			Assert.AreEqual(1, Get<int>(f, "_leadChanges"), "the first move after Reset changes the lead");
		}

		[Test]
		public void ASecondPickOnTheSameDayReplacesTheFirst()
		{
			MainForm f = OpenMainForm();
			MainDataset ds = Get<MainDataset>(f, "mainDataset");
			// Both picks fall on the same day, so the second replaces the first and one row
			// remains.
			Call(f, "AddToHistory", ds.Place[0]);
			Call(f, "AddToHistory", ds.Place[1]);
			Assert.AreEqual(1, ds.History.Count);
			Assert.AreEqual(ds.Place[1].Name, ds.History[0].Name);
		}

		[Test]
		public void DataLoadsWhatWasSavedAndNothingWithoutAFile()
		{
			// Nothing has been saved yet, so Load returns false; after Save, the loaded data holds
			// the places and the changed price.
			Assert.IsFalse(Data.Load(new MainDataset()));
			MainDataset ds = MainForm.LoadDemoPlaces();
			ds.UserSettings[0].MaxPrice = 42;
			Data.Save(ds);
			MainDataset loaded = new MainDataset();
			Assert.IsTrue(Data.Load(loaded));
			Assert.AreEqual(8, loaded.Place.Count);
			Assert.AreEqual(42m, loaded.UserSettings[0].MaxPrice);
		}

		[Test]
		public void NoCodeAndAGarbageCodeAreNotRegistered()
		{
			MainForm f = new MainForm();
			Assert.IsFalse((bool)Call(f, "IsRegistered"));
			// Each code is written and checked in turn, and IsRegistered must stay false for both,
			// as it is before any code is written.
			foreach (string code in new string[] {"12345", "AAAAAAAAAAAAAAAAAAAAAA=="})
			{
				Data.WriteRegistrationData(code);
				Assert.IsFalse((bool)Call(f, "IsRegistered"), code);
			}
		}

		[Test]
		public void BarsAreDrawnInTheScoreColumnWithAndWithoutTheTypeColumn()
		{
			MainForm f = OpenMainForm();
			DataGridEx grid = Get<DataGridEx>(f, "placesDataGridEx");
			MainDataset ds = Get<MainDataset>(f, "mainDataset");
			ds.Place[0].Score = 50;
			// A score of 50 draws a bar that starts at the left of the Score cell, column 4. With
			// the Type column hidden, Score moves to column 3.
			grid.IsProgressing = true;
			Assert.AreEqual(grid.ProgressColor.ToArgb(), PixelInCell(grid, 4));
			ds.UserSettings[0].IsUseCuisineTypes = false;
			Call(f, "LimitAvailableRestaurants");
			Assert.AreEqual(grid.ProgressColor.ToArgb(), PixelInCell(grid, 3));
		}

		private static int DarkPixelsInCell(DataGrid grid, int row, int column)
		{
			Rectangle cell = grid.GetCellBounds(row, column);
			int dark = 0;
			using (Bitmap b = new Bitmap(grid.Width, grid.Height))
			{
				grid.DrawToBitmap(b, new Rectangle(0, 0, grid.Width, grid.Height));
				// The one-pixel border is skipped so that grid lines are not counted, and pixels
				// with a brightness below 0.3 count as dark.
				for (int x = cell.Left + 1; x < cell.Right - 1; x++)
					for (int y = cell.Top + 1; y < cell.Bottom - 1; y++)
						if (b.GetPixel(x, y).GetBrightness() < 0.3)
							dark++;
			}
			return dark;
		}

		private static int PixelInCell(DataGrid grid, int column)
		{
			Rectangle cell = grid.GetCellBounds(0, column);
			using (Bitmap b = new Bitmap(grid.Width, grid.Height))
			{
				grid.DrawToBitmap(b, new Rectangle(0, 0, grid.Width, grid.Height));
				// The pixel is sampled 5 pixels in from the cell's left edge at mid-height, inside
				// the bar of a half-filled score.
				return b.GetPixel(cell.X + 5, cell.Y + cell.Height / 2).ToArgb();
			}
		}
	}
}
