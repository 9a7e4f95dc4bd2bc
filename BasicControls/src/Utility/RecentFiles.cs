using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Utility
{
	/// <summary>
	/// The list of recently used files, newest first, kept under a key of HKEY_CURRENT_USER as the
	/// values File1..FileN. Clicking an entry calls the handler with its position and file name.
	/// </summary>
	public abstract class RecentFiles
	{
		public delegate void ClickedHandler(int number, string filename);

		protected readonly List<string> m_files = new List<string>();
		protected readonly ClickedHandler m_clickedHandler;
		private readonly string m_registryKey;
		private readonly int m_maxEntries;

		protected RecentFiles(ClickedHandler clickedHandler, string registryKey, int maxEntries)
		{
			m_clickedHandler = clickedHandler;
			m_registryKey = registryKey;
			m_maxEntries = maxEntries;
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryKey))
			{
				for (int i = 1; key != null && i <= maxEntries; i++)
				{
					string file = key.GetValue("File" + i) as string;
					if (!string.IsNullOrEmpty(file))
						m_files.Add(file);
				}
			}
		}

		/// <summary>Puts the file at the top of the list; a file already listed moves there.</summary>
		public void AddFile(string filename)
		{
			m_files.RemoveAll(f => string.Equals(f, filename, StringComparison.OrdinalIgnoreCase));
			m_files.Insert(0, filename);
			if (m_files.Count > m_maxEntries)
				m_files.RemoveRange(m_maxEntries, m_files.Count - m_maxEntries);
			ShowEntries();
		}

		/// <summary>Removes the entry at the given position, as passed to the click handler.</summary>
		public void RemoveFile(int number)
		{
			if (number >= 0 && number < m_files.Count)
			{
				m_files.RemoveAt(number);
				ShowEntries();
			}
		}

		public void SaveToRegistry()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(m_registryKey))
			{
				for (int i = 1; i <= m_maxEntries; i++)
				{
					if (i <= m_files.Count)
						key.SetValue("File" + i, m_files[i - 1]);
					else
						key.DeleteValue("File" + i, false);
				}
			}
		}

		protected abstract void ShowEntries();
	}

	/// <summary>Shows the recent files as items of a menu, in place of its placeholder item.</summary>
	public class RecentFilesInline : RecentFiles
	{
		private readonly ToolStripMenuItem m_owner;
		private readonly ToolStripMenuItem m_placeholder;

		public RecentFilesInline(ToolStripMenuItem owner, ToolStripMenuItem placeholder, ClickedHandler clickedHandler, string registryKey, int maxEntries)
			: base(clickedHandler, registryKey, maxEntries)
		{
			m_owner = owner;
			m_placeholder = placeholder;
			ShowEntries();
		}

		protected override void ShowEntries()
		{
			m_owner.DropDownItems.Clear();
			m_placeholder.Enabled = false;
			if (m_files.Count == 0)
				m_owner.DropDownItems.Add(m_placeholder);
			for (int i = 0; i < m_files.Count; i++)
			{
				int number = i;
				string file = m_files[i];
				m_owner.DropDownItems.Add((i + 1) + " " + file, null, (sender, e) => m_clickedHandler(number, file));
			}
		}
	}
}
