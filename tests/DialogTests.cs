/*
 * Drives the dialogs through their private members, and through timer callbacks that answer modal
 * windows from inside their loops. Each test then checks what the dialogs leave behind: the stored
 * registration code, the saved settings, which places are checked, the statistics rows and the
 * calendar text.
 */
namespace Welvevio.Lunch_Picker.Tests
{
	using System;
	using System.Data;
	using System.Windows.Forms;
	using NUnit.Framework;

	[TestFixture]
	public class DialogTests : FormTestBase
	{
		[Test]
		public void RegisterFormStoresTheTrimmedCode()
		{
			RegisterForm rf = new RegisterForm();
			rf.Show();
			// The spaces around the code check that only the trimmed text is stored.
			Get<TextBox>(rf, "codeTextBox").Text = " 12345 ";
			ClickButton(rf, "okButton");
			Assert.AreEqual("12345", Data.ReadRegistrationData());
		}

		[Test]
		public void AnInvalidCodeFromConfigKeepsTheDemoPlaces()
		{
			MainForm f = OpenMainForm();
			// Answer is queued before the click because the click blocks until the modal dialog
			// closes, and the queued callback fills in and confirms the dialog from inside that
			// loop.
			Answer("RegisterForm", delegate(Form rf)
			{
				Get<TextBox>(rf, "codeTextBox").Text = "12345";
				ClickButton(rf, "okButton");
			});
			string shown = null;
			// The rejected code leads to a message box, which this second callback reads and
			// closes.
			Answer("MessageBoxForm", delegate(Form box)
			{
				shown = Get<string>(box, "msgbox_text");
				box.Close();
			});
			Click(f, "configButton_Click");
			Assert.AreEqual("Invalid Registration Code.", shown);
			Assert.IsFalse(Get<bool>(f, "_isRegistered"));
			// The eight demo places stay in place when the code is rejected.
			Assert.AreEqual(8, Get<MainDataset>(f, "mainDataset").Place.Count);
		}

		[Test]
		public void ConfigFormEditsACopyAndGivesItBackWithTheEdits()
		{
			MainDataset demo = MainForm.LoadDemoPlaces();
			ConfigForm cf = new ConfigForm();
			cf.PlacesDS = demo;
			cf.Show();
			// Asking the form's BindingContext for the grid's source with the "Place" member
			// returns the same CurrencyManager the grid uses, so AddNew and RemoveAt act as edits
			// in the grid would.
			CurrencyManager cm = (CurrencyManager)cf.BindingContext[Get<DataGrid>(cf, "placesDataGrid").DataSource, "Place"];
			cm.AddNew();
			DataRowView added = (DataRowView)cm.Current;
			added["Name"] = "Taco Bell";
			added["AveragePrice"] = 30m;
			added["CuisineType"] = "Mexican";
			cm.EndCurrentEdit();
			// After the add there are 9 rows, and index 7 is the last of the eight demo places, so
			// 8 rows remain.
			cm.RemoveAt(7);
			MainDataset result = cf.PlacesDS;
			Assert.AreEqual(8, result.Place.Count);
			Assert.AreEqual(1, result.Place.Select("Name = 'Taco Bell'").Length);
			Assert.AreEqual(0, result.Place.Select("Name = 'Olive Garden'").Length);
			// The returned dataset has its edits accepted, and the dataset that was passed in
			// keeps its original rows.
			Assert.IsFalse(result.HasChanges());
			Assert.AreEqual(1, demo.Place.Select("Name = 'Olive Garden'").Length);
			Assert.AreEqual(0, demo.Place.Select("Name = 'Taco Bell'").Length);
		}

		[Test]
		public void ClearHistoryRemovesOlderRowsOnlyWhenTicked()
		{
			MainForm f = OpenMainForm();
			MainDataset ds = Get<MainDataset>(f, "mainDataset");
			// The rows are 5 and 20 days old against a 10-day limit. The first call, made while
			// ClearHistory is unset, keeps both rows; once it is set, only the 20-day row is
			// removed.
			AddHistory(ds, "Pizza Hut", 5);
			AddHistory(ds, "China Wok", 20);
			ds.UserSettings[0].ClearHistoryDays = 10;
			Call(f, "ClearHistory");
			Assert.AreEqual(2, ds.History.Count);
			ds.UserSettings[0].ClearHistory = true;
			Call(f, "ClearHistory");
			Assert.AreEqual(1, ds.History.Count);
			Assert.AreEqual("Pizza Hut", ds.History[0].Name);
		}

		[Test]
		public void SelCuisineTypesIsPlusWhenAllAreCheckedElseTheList()
		{
			LimitForm lf = new LimitForm();
			lf.CuisineTypes = "Fast Food;Pizza;Chinese";
			// "+" stands for all three types checked, while a subset reads back as the list of the
			// checked types.
			lf.SelCuisineTypes = "+";
			Assert.AreEqual("+", lf.SelCuisineTypes);
			lf.SelCuisineTypes = "Fast Food;Chinese";
			Assert.AreEqual("Fast Food;Chinese", lf.SelCuisineTypes);
		}

		[Test]
		public void LimitWithAMaximumPriceUnchecksTheDearerPlaces()
		{
			MainForm f = OpenMainForm();
			Answer("LimitForm", delegate(Form lf)
			{
				((LimitForm)lf).MaximumPrice = 50;
				ClickButton(lf, "okButton");
			});
			Click(f, "searchOptionsButton_Click");
			// A 50 limit leaves four of the eight places checked, in table order, and the limit is
			// also saved with the settings.
			Assert.AreEqual("Wendy’s;McDonald’s;Red Lobster;Papa John’s;", SelectedNames(f));
			MainDataset saved = new MainDataset();
			Data.Load(saved);
			Assert.AreEqual(50m, saved.UserSettings[0].MaxPrice);
		}

		[Test]
		public void LimitsUncheckByCuisineRecentPicksAndPayment()
		{
			MainForm f = OpenMainForm();
			MainDataset ds = Get<MainDataset>(f, "mainDataset");
			MainDataset.UserSettingsRow us = ds.UserSettings[0];
			// Each block sets one limit and clears the previous one first: four cuisine types
			// leave six places, a pick one day ago within a one-day window unchecks that place,
			// and MoneyOnly unchecks one place.
			us.SelCuisineTypes = "Fast Food;Seafood;Chinese;Italian";
			Call(f, "LimitAvailableRestaurants");
			Assert.AreEqual("Wendy’s;McDonald’s;Burger King;Red Lobster;China Wok;Olive Garden;", SelectedNames(f));
			us.SelCuisineTypes = "+";
			AddHistory(ds, "Red Lobster", 1);
			us.PickInTheLastDays = 1;
			Call(f, "LimitAvailableRestaurants");
			Assert.AreEqual("Wendy’s;McDonald’s;Burger King;Pizza Hut;Papa John’s;China Wok;Olive Garden;", SelectedNames(f));
			us.PickInTheLastDays = 0;
			us.PaymentTypes = (int)PaymentType.MoneyOnly;
			Call(f, "LimitAvailableRestaurants");
			Assert.AreEqual("Wendy’s;Burger King;Red Lobster;Pizza Hut;Papa John’s;China Wok;Olive Garden;", SelectedNames(f));
		}

		[Test]
		public void StatisticsCountThePicksOfTheLastDays()
		{
			MainDataset ds = MainForm.LoadDemoPlaces();
			// Picks 1, 2 and 3 days old fall inside 30 days, so one name counts 2 and another 1;
			// the 40-day row only appears at 60.
			AddHistory(ds, "Pizza Hut", 1);
			AddHistory(ds, "China Wok", 2);
			AddHistory(ds, "Pizza Hut", 3);
			AddHistory(ds, "Wendy’s", 40);
			StatisticsForm sf = new StatisticsForm();
			sf.HistoryDS = ds;
			sf.Days = 30;
			Assert.AreEqual("Pizza Hut 2;China Wok 1;", Listed(sf));
			sf.Days = 60;
			Assert.AreEqual("Pizza Hut 2;China Wok 1;Wendy’s 1;", Listed(sf));
		}

		private static string Listed(StatisticsForm sf)
		{
			string listed = "";
			foreach (ListViewItem item in Get<ListView>(sf, "statisticsListView").Items)
				listed += item.Text + " " + item.SubItems[item.SubItems.Count - 1].Text + ";";
			return listed;
		}

		[Test]
		public void StatisticsOkStoresTheDays()
		{
			MainForm f = OpenMainForm();
			Answer("StatisticsForm", delegate(Form sf)
			{
				((StatisticsForm)sf).Days = 60;
				ClickButton(sf, "okButton");
			});
			// Confirming with OK stores the dialog's Days as StatisticsDays in the saved settings.
			Click(f, "statisticsButton_Click");
			MainDataset saved = new MainDataset();
			Data.Load(saved);
			Assert.AreEqual(60, saved.UserSettings[0].StatisticsDays);
		}

		[Test]
		public void CalendarShowsTheHistoryOfTheChosenDate()
		{
			MainDataset ds = MainForm.LoadDemoPlaces();
			AddHistory(ds, "China Wok", 3);
			CalendarForm cf = new CalendarForm();
			cf.HistoryDS = ds;
			cf.Place = ds.Place[0];
			cf.Show();
			MonthCalendar calendar = Get<MonthCalendar>(cf, "historyMonthCalendar");
			// Each SetDate updates the label: the date 3 days back shows the recorded pick, and
			// the date 4 days back ends with "no pick".
			calendar.SetDate(DateTime.Today.AddDays(-3));
			StringAssert.Contains("China Wok", Get<Label>(cf, "historyLabel").Text);
			calendar.SetDate(DateTime.Today.AddDays(-4));
			StringAssert.EndsWith("no pick", Get<Label>(cf, "historyLabel").Text);
		}

		[Test]
		public void CalendarShowsTheWinnerOfTheRace()
		{
			MainForm f = OpenMainForm();
			Timer tmr = Get<Timer>(f, "tmr");
			Click(f, "startButton_Click");
			// Calling the tick handler directly finishes the race without waiting on the timer;
			// the 10000-call bound ends the loop even if the timer stays on.
			for (int i = 0; i < 10000 && tmr.Enabled; i++)
				Click(f, "tmr_Tick");
			string pick = null;
			Answer("CalendarForm", delegate(Form cf)
			{
				pick = Get<Label>(cf, "pickLabel").Text;
				ClickButton(cf, "closeButton");
			});
			Click(f, "calendarButton_Click");
			StringAssert.Contains(Get<MainDataset.PlaceRow>(f, "pickedPlace").Name, pick);
		}

		[Test]
		public void AboutShowsTheNameTheVersionAndTheLine()
		{
			MainForm f = OpenMainForm();
			string text = "";
			Answer("AboutForm", delegate(Form af)
			{
				foreach (Control c in af.Controls)
					text += c.Text + ";";
				ClickButton(af, "okButton");
			});
			Click(f, "aboutButton_Click");
			// The expected text lists the About dialog's controls in collection order.
			Assert.AreEqual("Lunch Picker;Version 1.0.0.0;Randomly Find a Lunch Destination;&OK;", text);
		}
	}
}
