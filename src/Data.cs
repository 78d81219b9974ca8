namespace Welvevio.Lunch_Picker
{
	using System;
	using System.IO;

	/// <summary>
	/// Keeps the places, the history and the settings as XML, and the registration code as
	/// text, in the folder "Lunch Picker" under the user's application data folder.
	/// </summary>
	public class Data
	{
		private const string DATA_FILE = "LunchPicker.xml";
		private const string REGISTRATION_FILE = "Registration.txt";

		private Data()
		{
		}

		private static string GetPath(string fileName)
		{
			string folder = Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Lunch Picker");
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, fileName);
		}

		/// <summary>
		/// Reads the saved data into the dataset. False when there is no file or it can't be read.
		/// </summary>
		public static bool Load(MainDataset ds)
		{
			string path = GetPath(DATA_FILE);
			if (!File.Exists(path))
				return false;
			try
			{
				ds.ReadXml(path);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public static void Save(MainDataset ds)
		{
			ds.WriteXml(GetPath(DATA_FILE));
		}

		public static string ReadRegistrationData()
		{
			string path = GetPath(REGISTRATION_FILE);
			return File.Exists(path) ? File.ReadAllText(path) : "";
		}

		public static void WriteRegistrationData(string code)
		{
			File.WriteAllText(GetPath(REGISTRATION_FILE), code);
		}
	}
}
