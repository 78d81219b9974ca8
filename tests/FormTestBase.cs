namespace Welvevio.Lunch_Picker.Tests
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	using NUnit.Framework;

	/// <summary>
	/// Gives each test a data folder of its own, and reaches the forms' private members and
	/// their modal dialogs.
	/// </summary>
	public class FormTestBase
	{
		private string dataFolder;

		[SetUp]
		public void UseNewDataFolder()
		{
			dataFolder = Path.Combine(Path.GetTempPath(), "lunch-picker-test-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dataFolder);
		}

		[TearDown]
		public void CloseForms()
		{
			for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
				Application.OpenForms[i].Dispose();
			if (Directory.Exists(dataFolder))
				Directory.Delete(dataFolder, true);
		}

		protected static MainForm OpenMainForm()
		{
			MainForm f = new MainForm();
			f.Show();
			Application.DoEvents();
			return f;
		}

		protected static T Get<T>(object o, string field)
		{
			return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		protected static object Call(object o, string method, params object[] args)
		{
			return o.GetType().GetMethod(method,
				BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(o, args);
		}

		protected static void Click(object o, string handler)
		{
			Call(o, handler, null, EventArgs.Empty);
		}

		protected static void ClickButton(Form f, string button)
		{
			Get<Button>(f, button).PerformClick();
		}

		/// <summary>
		/// Runs act, from inside its modal loop, on the next shown form whose type has this name.
		/// </summary>
		protected static void Answer(string typeName, Action<Form> act)
		{
			Timer t = new Timer();
			t.Interval = 50;
			t.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.GetType().Name == typeName && form.Visible)
					{
						t.Dispose();
						act(form);
						return;
					}
				}
			};
			t.Start();
		}

		/// <summary>
		/// Pumps the message loop until done, and fails after 30 seconds.
		/// </summary>
		protected static void PumpUntil(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(30);
			while (!done())
			{
				Assert.Less(DateTime.Now, end, "timed out");
				Application.DoEvents();
			}
		}

		protected static string SelectedNames(MainForm f)
		{
			string names = "";
			foreach (MainDataset.PlaceRow pr in Get<MainDataset>(f, "mainDataset").Place)
			{
				if (pr.Selected)
					names += pr.Name + ";";
			}
			return names;
		}

		protected static void AddHistory(MainDataset ds, string name, int daysAgo)
		{
			DateTime date = DateTime.Now.AddDays(-daysAgo);
			ds.History.AddHistoryRow(date.ToShortDateString(), date, name, "", 10);
		}
	}
}
