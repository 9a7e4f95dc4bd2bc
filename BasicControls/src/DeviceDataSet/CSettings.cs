using System;
using System.Windows.Forms;
using System.IO;

namespace DeviceDataSet
{
	public class CSettings : Setpoint.CCollection<CStringCollection>
	{
		public string ID;
		public string SettingType;

		public CSettings():base()
		{
		}

		/// <summary>
		/// Returns the existing section, or adds an empty one, so the result is never null.
		/// </summary>
		public CStringCollection CreateSetting(string key)
		{
			CStringCollection obj = this[key];

			if(obj == null)
			{
				obj = Add(key, new CStringCollection());
			}

			return obj;
		}

        //If a settings file in the older naming format exists, move it to the current settings file location before loading.
        public bool LoadFromDefault()
		{
            string name = Application.ExecutablePath.ToString();
            name = name.Replace(Application.StartupPath, "");

            string iniPath = name.ToLower().Replace(".exe", "_7679.xml");
            iniPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + iniPath;

            string iniPath2 = ID == null?iniPath:(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + ID + "_7679.xml");



            // This value is overwritten on the next line, so the default folder does not depend on
            // the executable name.
            name = name.ToLower().Replace(".exe", "_ini.xml");
            name = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

			string dir = ID == null ? name : (Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + ID);

            // The legacy file is copied over any current settings and then deleted, so the move
            // happens only once. The ID folder is created first if it does not exist yet.
            if (File.Exists(iniPath2))
            {
                Directory.CreateDirectory(dir);
                File.Copy(iniPath2, dir + "\\settings_ini.xml", true);
                File.Delete(iniPath2);
            }

			dir += "\\settings_ini.xml";

			return CArchive.LoadSettings(dir, this);
		}
		public bool Load(string fileName)
		{
			return CArchive.LoadSettings(fileName, this);
		}

		public bool Save(string fileName)
		{
            return CArchive.SaveSettings(fileName, this);
		}
		public bool SaveToDefault()
		{
            string name = Application.ExecutablePath.ToString();
            name = name.Replace(Application.StartupPath, "");

            name = name.ToLower().Replace(".exe", "_ini.xml");
            name = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

			// Settings go to LocalApplicationData\<ID>\settings_ini.xml, or straight under
			// LocalApplicationData when ID is null. The folder is created if it is missing.
			string dir = ID == null ? name : (Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + ID);
			if(!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}

			dir += "\\settings_ini.xml";
			return CArchive.SaveSettings(dir, this);
		}
	}
}
