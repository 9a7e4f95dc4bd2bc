/*
 * Holds one shared context around the main form. CreateInstance builds the shared instance, sets a
 * default system font and derives AutoScaleFactor from the screen DPI. SwitchContextFromMain moves
 * another form's non-MDI controls onto the main form, hides the main form's own controls, and
 * binds that form's closing handlers found by reflection. SwitchContextToMain reverses this: it
 * closes child forms, runs the stored handlers, removes the borrowed controls and shows the
 * originals again. m_MainFormCollection and the two handler fields carry state between the two
 * calls, so SwitchContextToMain expects an earlier SwitchContextFromMain.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DeviceDataSet;
using Setpoint;
using System.IO;
using System.Xml;

namespace DeviceDataSet
{
	public class CDeviceContext
	{
		/// <summary>
		/// Stays null until CreateInstance runs.
		/// </summary>
		public static System.Drawing.Font m_SystemFont = null;
		/// <summary>
		/// Returned by DeviceContext; each call to CreateInstance replaces it.
		/// </summary>
		private static CDeviceContext m_Instance = null;
		public string[] CommandLineArgs = null;
		public string m_deviceType = null;

		/// <summary>
		/// Set by LoadDefaultWorkspace from the default workspace file; only the value "LastLayout"
		/// makes CloseAllChildFormsInMainForm save window positions. It stays "" if that file
		/// cannot be read.
		/// </summary>
		private string SavedFileLayout = "";
		public static System.Drawing.Font SystemFont
		{
			get
			{
				return m_SystemFont;
			}
        }

		public CDeviceContext(Form mainForm)
		{
			m_MainForm = mainForm;
			m_MainFormCollection = new CCollectionBase();
		}

		public static CDeviceContext DeviceContext
		{
			get
			{
				return m_Instance;
			}
		}

		/// <summary>
		/// Must run before DeviceContext or SystemFont is read, because both are null until then.
		/// </summary>
		public static void CreateInstance(Form mainForm)
		{
			m_Instance = new CDeviceContext(mainForm);

			m_SystemFont = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

			// Scaling is computed only when the form's AutoScaleDimensions width is above 1; for
			// example, 120 DPI gives 120 / 96 = 1.25. Otherwise the factor stays 1.0.
			if(mainForm.AutoScaleDimensions.Width > 1.0f)
			{
				Graphics g = mainForm.CreateGraphics();
				try
				{
					AutoScaleFactor = g.DpiX / 96.0f;
				}
				finally
				{
					// Disposing in finally releases the Graphics even if reading DpiX throws.
					g.Dispose();
				}
			}
		}

		protected Form m_MainForm;
		public Form MainForm
		{
			get
			{
				return m_MainForm;
			}
		}


		/// <summary>
		/// Holds the controls borrowed by SwitchContextFromMain, keyed by control name, until
		/// SwitchContextToMain removes them.
		/// </summary>
		protected CCollectionBase m_MainFormCollection;

		/// <summary>
		/// Bound to the source form's public methods named after its type plus "_FormClosing" or
		/// "_FormClosed", and run once by SwitchContextToMain.
		/// </summary>
		protected FormClosingEventHandler Form_FormClosing;
		protected FormClosedEventHandler Form_FormClosed;

		protected string m_MainFormTitle;
		public string MainFormTitle
		{
			get
			{
				return m_MainFormTitle;
			}

			set
			{
				m_MainFormTitle = value;
			}
		}
		public static float AutoScaleFactor = 1.0f;
		/// <summary>
		/// The order matters: owned forms close first, the layout setting is read again, and window
		/// positions are saved while the MDI children are still open. If the MDI children closed
		/// first, SaveMonitorLocation would find none to record.
		/// </summary>
		private void CloseAllChildFormsInMainForm()
		{
            foreach (Form ownedForm in m_MainForm.OwnedForms)
            {
                ownedForm.Close();
            }
            LoadDefaultWorkspace();
            if (SavedFileLayout == "LastLayout")
            { 
                SaveMonitorLocation(m_MainForm);
            }
            foreach (Form childForm in m_MainForm.MdiChildren)
            {
				childForm.Close();
			}

		}

		public MenuStrip MainManu
		{
			get
			{
				return m_MainForm.MainMenuStrip;
			}
		}

		/// <summary>
		/// Reads and writes the borrowed-control collection directly, keyed by control name.
		/// </summary>
		public Object this [string key]
		{
			get
			{
				return m_MainFormCollection[key];
			}

			set
			{
				m_MainFormCollection[key] = value;
			}
		}

		//dynamically create new main menu and controls under the context
		public virtual void SwitchContextFromMain(Form form)
		{
			// On any exception the remaining steps are skipped and the title gets an error suffix.
			try
			{
				MainForm.SuspendLayout();

				form.SuspendLayout();
				
				//hide current controls
				foreach(Control ctrl in MainForm.Controls)
				{
					// The MDI client is left visible so MDI children still show.
					if(!(ctrl is MdiClient))
					{
						ctrl.Visible = false;
					}
				}
				
				//Load new context controls
				foreach(Control ctrl in form.Controls)
				{
					//add all the controls except mdiclient
					if(!(ctrl is MdiClient))
					{
						// Controls are only collected here. Adding a control to the main form
						// removes it from form.Controls, so moving it while this loop runs would
						// change the collection being enumerated.
						m_MainFormCollection.Add(ctrl.Name, ctrl);
					}
				}

				//display new context controls under main
				foreach(Control obj in m_MainFormCollection)
				{
					// Adding the control to MainForm moves it off the source form. If there are
					// several MenuStrips, the last one becomes the main menu.
					MainForm.Controls.Add(obj);
					if(obj is MenuStrip)
					{
						MainForm.MainMenuStrip = (MenuStrip)obj;
					}
				}

				// Clearing first stops handlers left from an earlier switch from running if this
				// form has none.
				Form_FormClosing = null;
				Form_FormClosed = null;

				Type t = form.GetType();

				MethodInfo mi = null;
				MethodInfo mid= null;
				// GetMethod by name finds only public methods. For example, a form type named Foo
				// must expose Foo_FormClosing; if the signature does not fit the delegate,
				// CreateDelegate throws and the catch below handles it.
				mi = t.GetMethod(t.Name + "_FormClosing");
				mid = t.GetMethod(t.Name + "_FormClosed");
				
				if( mi != null)
				{
					Form_FormClosing = (FormClosingEventHandler)System.Delegate.CreateDelegate(typeof(FormClosingEventHandler), form, mi);
				}

				if( mid != null)
				{
					Form_FormClosed = (FormClosedEventHandler)System.Delegate.CreateDelegate(typeof(FormClosedEventHandler), form, mid);
				}

				MainForm.ResumeLayout();
				// The source form is closed only after its controls have been moved, so the moved
				// controls stay on the main form.
				form.Close();

				MainForm.Text = "IPScom";

			}
			catch
			{
				MainForm.Text = "IPScom (Error)";
			}
		}
	
		//restore the controls to main form
		public virtual void SwitchContextToMain(bool ethernetReconnect = false)
		{
			// Child forms close, and positions may be saved, before the borrowed form's handlers
			// run.
			CloseAllChildFormsInMainForm();
			
			MainForm.SuspendLayout();

			if(Form_FormClosing != null)
			{
				// The handlers receive a null sender and null arguments.
				Form_FormClosing(null, null);
				Form_FormClosing = null;
			}

			if(Form_FormClosed != null)
			{
				Form_FormClosed(null, null);
				Form_FormClosed = null;
			}

			//remove the added context controls
			foreach(Object obj in m_MainFormCollection)
			{
				// Controls are detached from the main form before the collection is cleared;
				// otherwise they would stay on the form.
				MainForm.Controls.Remove((Control)obj);
			}

			m_MainFormCollection.Clear();

			//restore the MdiForm control
			foreach(Control obj in MainForm.Controls)
			{
				obj.Visible = true;
				if(obj is MenuStrip)
				{
					MainForm.MainMenuStrip = (MenuStrip)obj;
				}
			}

			MainForm.Text = "IPScom";

			MainForm.ResumeLayout();
		}

        public void SaveMonitorLocation(Form mainForm)
        {
            try
            {
                // Nothing is saved when the data flow type is "LOCAL".
                if (CDataSet.DataSet.DataFlow.DataFlowType == "LOCAL")
                    return;
                else
                {
                    // The folder is local application data, then the system ID, then the firmware
                    // subfolder.
                    string ApplicationSettingPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + CDataSet.DataSet.SystemSettings.ID + "\\" + ContextStaticVaris.Firmware_Subfolder;
                    System.IO.FileStream fs = null;
                    XmlWriter w = CArchive.CreateEncryptWriter(ApplicationSettingPath + "\\Monitor_Forms.wks", "<encryption-key>", ref fs);
                    w.WriteStartElement("SETTING");
                    w.WriteAttributeString("ID", "Monitor");
                    // Each MDI child not titled "..." becomes an STR element holding its title and
                    // location; for example, a child "Meter" at (10, 20) gives ID="Meter" X="10"
                    // Y="20".
                    for (int i = 0; i < mainForm.MdiChildren.Length; i++)
                    {
                        System.Windows.Forms.Form frm = mainForm.MdiChildren[i];
                        if (frm.Text != "...")
                        {
                            w.WriteStartElement("STR");
                            w.WriteAttributeString("ID", frm.Text);
                            w.WriteAttributeString("X", frm.Location.X.ToString());
                            w.WriteAttributeString("Y", frm.Location.Y.ToString());

                            w.WriteEndElement();
                        }
                    }
                    w.WriteEndElement();
                    w.Flush();
                    w.Close();
                    // The stream is closed after the writer has flushed and closed.
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets SavedFileLayout to the first attribute of each child of the root element, so the
        /// last child wins. Any error is swallowed and leaves the earlier value.
        /// </summary>
        public void LoadDefaultWorkspace()
        {
            try
            {
                string ApplicationSettingPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + CDataSet.DataSet.SystemSettings.ID + "\\" + ContextStaticVaris.Firmware_Subfolder;
                System.IO.FileStream fs = null;
                XmlReader r = CArchive.CreateDecryptReader(ApplicationSettingPath + "\\Default_Workspace.xml", "<encryption-key>", ref fs);
                var xmlDoc1 = new XmlDocument();
                xmlDoc1.Load(r);
                XmlElement root = xmlDoc1.DocumentElement;
                string rootName = root.Name.Trim();
                foreach (XmlNode selectedItem in root.ChildNodes)
                {
                    SavedFileLayout = selectedItem.Attributes[0].Value.Trim();
                }
                r.Close();
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }
            catch
            {
            }
        }
    }

}
