/*
 * Builds and runs the application's main window. At startup it reads command-line arguments for
 * mode flags, a startup device domain and a file to open, then loads the device and setting
 * definitions and builds the menus and toolbar. Menu handlers open communication dialogs, create,
 * open or import setpoint files for two relay types (type codes "347" and "339"), and launch
 * viewers and converters for files downloaded from a device. OpenFile and ImportFile leave the
 * open-file flag, device type and local data flow in shared static state, and FormClosing reads
 * that state. FormClosing compares the working files with their backups, may cancel the close, and
 * otherwise clears them. The registry holds the file associations and the recent-file list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;
using DeviceDataSet;
using S7679_Module;
using Setpoint;
using Microsoft.Win32;
using AuthorizationUtility;
using CArchive = DeviceDataSet.CArchive;
using CCollectionBase = Setpoint.CCollectionBase;

namespace Main
{
	public partial class FormMain : System.Windows.Forms.Form
	{
		#region  private windows componets  

		/// <summary>
		/// Recent-file menu helper, created at the end of the constructor; it is handed to the
		/// dialogs that can open files and is saved to the registry when the window closes.
		/// </summary>
		public Utility.RecentFiles mruMenu;
		/// <summary>
		/// We need to be able to specify what file we want to load on startup:
		/// </summary>
		static string m_strFileDrop = "";
		/// <summary>
		/// Path of a .spf file named on the command line; the constructor passes it straight to
		/// ImportFile.
		/// </summary>
		static string m_strFileImport = "";
		/// <summary>
		/// Set true by FormMain_Load and false when the title change in FormMain_TextChanged starts
		/// an Ethernet reconnect; other forms reach it through EthernetReconnect.
		/// </summary>
		static bool m_bAttemptEthernetReconncet = false;

		/// <summary>
		/// Holds the controls taken from context forms by contextSwitch; entries build up across
		/// calls and are re-added to this form each time.
		/// </summary>
		private CCollectionBase m_MainFormCollection;
		#endregion
		
		#region private windows components
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem communicationToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem uSBToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem comPortToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem modemToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem tCPIPToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.StatusStrip statusStrip1;
		public ToolStripStatusLabel _Status_Information;
		private System.Windows.Forms.ToolStripMenuItem utilityToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sOEViewerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ipsPlotToolStripMenuItem;
		private System.Windows.Forms.ToolStrip _ToolBar;
		private System.Windows.Forms.ToolStripMenuItem sDCardPasswordToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem manageAccountPermissionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem convertDownloadedDatalogToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem cBEMAEventViewerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewAuditLogToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m7679RecloserRelay;
		private System.Windows.Forms.ToolStripMenuItem m7651AFeederRelay;
		private System.Windows.Forms.ToolStripMenuItem sDCardDownloadConverterToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem datalogFilesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem oSCFilesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem compareToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem Freq60hzMenuItem;
		private System.Windows.Forms.ToolStripMenuItem Freq50hzMenuItem;
		/// <summary>
		/// Starts disabled in the designer; when enabled it imports a chosen .spf through
		/// ImportFile.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem importSpfFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem bannerSetupToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem controlFilesupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem legacyspfToolStripMenuItem;
        private ToolStripMenuItem faultRecorderEventViewerToolStripMenuItem;
        private ToolStripMenuItem recloseMonitorFileViewToolStripMenuItem;
        private ToolStripMenuItem recloseFileViewerToolStripMenuItem;
        private ToolStripMenuItem faultLocationToolStripMenuItem;
        private ToolStripMenuItem faultLocexcelToolToolStripMenuItem;
        private ToolStripMenuItem oSCFilesToolStripMenuItem1;
        private ToolStripMenuItem viewFirmwareUpdateLogToolStripMenuItem;
        private ToolStripMenuItem meteringCsvFileToolStripMenuItem;
        private ToolStripMenuItem dNPConfigurationEditorToolStripMenuItem;
        private ToolStripMenuItem m7679ToolStripMenuItem;
        private ToolStripMenuItem m7651DPACToolStripMenuItem;
        private ToolStripMenuItem recentFilesToolStripMenuItem;
        private ToolStripMenuItem recentListToolStripMenuItem;
        /// <summary>
        /// Hidden and disabled in the designer; the constructor shows and enables it only when
        /// "-factory" is on the command line.
        /// </summary>
        private ToolStripMenuItem factoryModeAuthorizationToolStripMenuItem;
        private ToolStripMenuItem fTPDownloadConverterToolStripMenuItem;
        private ToolStripMenuItem sOEFilesToolStripMenuItem;
        private ToolStripMenuItem fLTFilesToolStripMenuItem;
        private ToolStripMenuItem tSEFilesToolStripMenuItem;
        /// <summary>
        /// One-shot timer (25 ms interval) that the constructor enables when a .sup file was passed
        /// on the command line.
        /// </summary>
        private System.Windows.Forms.Timer timerFileDrop;
		#endregion
		#region  core work for this windows form - scence management
		/// <summary>
		/// Startup order matters: the singletons must exist before Devices.cfg is loaded into them,
		/// command-line flags are applied before the factory-only gating, SystemSettings.ID must be
		/// set before defaults load, and menus are built before any file is opened.
		/// </summary>
		public FormMain(string[] args)
		{
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// These three singletons are created first because every later step reads
			// CDeviceControl.DeviceControl, CDeviceContext.DeviceContext or CDataSet.DataSet.
			CDeviceControl.CreateInstance();
            CDeviceContext.CreateInstance(this);
			CDataSet.CreateInstance();

			// Loads the settings for the application, including the devices to select from when using this software
            if (!CArchive.LoadObjects(Application.StartupPath + "\\Devices.cfg", CDeviceControl.DeviceControl.AllDeviceDomains, "DEVICE", "DEVICEINFORMATION"))
            {
                // EncyptFile lets the user pick a device XML file and rewrites Devices.cfg from
                // it; the process then exits whether or not that worked, so the new file is read
                // only on the next launch.
                EncyptFile();
                Application.Exit();
                Environment.Exit(0);
            }
			
			// Must be created before contextSwitch runs, because it adds moved controls to this
			// collection.
			m_MainFormCollection = new CCollectionBase();

			DeviceDataSet.ContextStaticVaris.Clean();
			
			try
			{
				// figure out what the startup device group is
				string startupDomain = null;
			    bool import = false;
				bool import_super = false;

                // l holds the argument count; idx only counts the iterations of the scan below.
                int l = 0;
				int idx = 0;
			
				l = args.Length;
				System.Console.Write("Args", args);
				// The file scan is skipped when exactly six arguments are passed. Otherwise the
				// first argument containing ".spf" or ".sup" is taken, and i = l ends the loop.
				// Arguments are lower-cased first, so the stored path is lower case too.
				if (l != 6)
				{
					for (int i = 0; i < l; i++)
					{
						idx++;
						string  str = args[i].ToLower();
						if(str.Contains(".spf"))
						{
							m_strFileImport = str;
							import_super = true;
							i = l;
						}
						if(str.Contains(".sup"))
						{
							m_strFileDrop = str;
							import = true;
							i = l;
						}
					}
				}

                // Builds whose file build number is at or above this threshold get a distinct
                // warning look: colours and a tiled background image.
                if (System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileBuildPart >= (int)0x5A)
                {
                    this.BackColor = System.Drawing.Color.Aquamarine;
                    this.ForeColor = System.Drawing.Color.DarkRed;
                    this.BackgroundImage = S7651.Resources.Resources.donot;
                    this.BackgroundImageLayout = ImageLayout.Tile;
                }
                // The raw argument list is kept on the device context for other forms to read.
                CDeviceContext.DeviceContext.CommandLineArgs = args;
                if ((args != null) && (args.Length > 0))
                {

                    foreach (string arg in args)
                    {
                        // Factory mode needs both the "-factory" flag and a valid license from
                        // CFactoryAuthorization. A failed check only shows an error and leaves
                        // factory mode off.
                        if (arg == "-factory")
                        {
                            factoryModeAuthorizationToolStripMenuItem.Enabled=true;
                            factoryModeAuthorizationToolStripMenuItem.Visible = true;
                            CFactoryAuthorization fileAuthorization = new CFactoryAuthorization("M-76XX");
                            if (fileAuthorization.ValidateLicense())
                            {
                                FormPassword.FactoryModeEnabled = true;
                                ContextStaticVaris.manageusers = false;
                            }
                            else
                            {
                                FormPassword.FactoryModeEnabled = false;
                                CMessages.ShowErrorMessage("Factory mode has been entered in the command line but the computer is not authorized for factory mode!", "");
                            }
                        }
                        if (arg == "-synchro")
                        {
                            ContextStaticVaris.UseHiddenSynchro = true;
                        }
						if (arg == "-config")
						{
                            // "-config" and "-config1" set separate slots (0 and 1) of
                            // UseConfigMode; only "-config1" also checks whether the machine is on
                            // a recognised network.
                            ContextStaticVaris.UseConfigMode[0] = true;
						}
                        if (arg == "-config1")
                        {
                            ContextStaticVaris.UseConfigMode[1] = true;

                            // The local host name is resolved inside IsFactoryNetwork; a match
                            // turns on factory mode without a license check.
                            string currentServer = System.Net.Dns.GetHostName();
                            if (IsFactoryNetwork(currentServer))
                            {
                                FormPassword.FactoryModeEnabled = true;
                                ContextStaticVaris.manageusers = false;
                            }
                        }
                        // "-indset" turns on its own mode unconditionally, but enables factory
                        // mode only if the license validates.
                        if (arg == "-indset")
                        {
                            ContextStaticVaris.UseINDSETMode = true;
                            CFactoryAuthorization indsetAuthorization = new CFactoryAuthorization("M-76XX");
                            if (indsetAuthorization.ValidateLicense())
                            {
                                FormPassword.FactoryModeEnabled = true;
                                ContextStaticVaris.manageusers = false;
                            }
                        }
                        if (arg == "-commdebug")
                        {
                            ContextStaticVaris.CommDllDebugMode = true;
                        }
                    }

                    // The first argument is also tried as a device-domain key, even when it is a
                    // flag or a file path. Any name not found in AllDeviceDomains is blanked so
                    // the default below applies.
                    startupDomain = args[0].Trim();

                    if (CDeviceControl.DeviceControl.AllDeviceDomains[startupDomain] == null)
                    {
                        startupDomain = "";
                    }
                }

				// With no usable domain argument, the install folder name decides. A folder ending
				// in the lab suffix selects the lab domain and LabMode, which later swaps in the
				// lab-only background; any other folder selects "IPSCOM".
				if (String.IsNullOrEmpty(startupDomain))
				{
					if (Application.StartupPath.EndsWith(@"\IPScom S-7600 Lab"))
					{
	                    startupDomain = "IPSCOM_LAB";
                        ContextStaticVaris.LabMode = true;
                    }
                    else
                    {
                        startupDomain="IPSCOM";
                    }
                        
				}

                // Hidden synchro is only allowed in factory mode
                ContextStaticVaris.UseHiddenSynchro &= FormPassword.FactoryModeEnabled;

				// The device-control domain name is always "IPSCOM"; the chosen startupDomain only
				// goes into SystemSettings.ID, which also names the per-domain folder under local
				// application data used by ImportFile, CompareFiles and EncyptFile.
				CDeviceControl.DeviceControl.DomainName = "IPSCOM";
                // Enable this device group's functionality and settings
				CCollectionBase setting = (CCollectionBase)CDeviceControl.DeviceControl.Devices.GetCollection("SETTING");
				CDeviceControl.DeviceControl.DomainCaption = (String)setting["NAME"];
				this.Text = "IPScom";
                CDeviceContext.DeviceContext.MainFormTitle = "IPScom";

				int FileMode = 1;
				try
				{
					// Falls back to 1 when the setting is missing; a failed cast is swallowed and
					// also leaves 1.
					FileMode = (int)(setting["FILEMODE"] ?? 1);
				}
				catch
				{
				}

				
                //Initializiong setpoint with default values
				CDataSet.DataSet.SystemSettings.ID = startupDomain;
				// Needs SystemSettings.ID set first so the defaults of the right domain are
				// loaded.
				CDataSet.DataSet.SystemSettings.LoadFromDefault();

                try
                {
                    // Lab mode always shows the lab image. A custom background from the MY_IMAGE
                    // setting is tried only outside factory mode.
                    if(ContextStaticVaris.LabMode)
                    {
                        this.BackgroundImage = S7651.Resources.Resources.LabUseOnly;
                        this.BackgroundImageLayout = ImageLayout.Center;
                    }
                    else if (FormPassword.FactoryModeEnabled == false)
                    {
                        CStringCollection ScreenImage = CDataSet.DataSet.SystemSettings.CreateSetting("MY_IMAGE");
                        string strP = null;
                        string filename = "";
                        // Takes the first MY_IMAGE entry whose name contains ".jpg", in any letter
                        // case; if none matches, the existence check below fails and the designer
                        // background stays.
                        foreach (string str in ScreenImage)
                        {
                            strP = str.ToString();

                            if (strP.ToLower().Contains(".jpg"))
                            {
                                filename = strP;
                                break;
                            }
                        }
                        if (System.IO.File.Exists(filename))
                        {
                            Image pic = System.Drawing.Image.FromFile(filename);
                            this.BackgroundImage = pic;
                            // Width >> 1 is half the form width. With a form 1000 pixels wide the
                            // cutoff is 500, so a 600-pixel-wide image is centred and a
                            // 300-pixel-wide one is tiled.
                            if (pic.Width > (this.Width >> 1))
                            {
                                this.BackgroundImageLayout = ImageLayout.Center;
                            }
                            else
                            {
                                this.BackgroundImageLayout = ImageLayout.Tile;
                            }
                        }
                    }
                }
                catch
                {
                    // Any failure loading the image, such as an unreadable file, is reported only
                    // as a debug message, and startup continues.
                    CMessages.ShowDebugErrorMessage("My image initialisation failed!");
                }


				// This function call loads a textual setting definition
				CArchive.LoadSetpointsSetFromString(CDeviceControl.DeviceControl.SetpointsSet, S7651.Resources.Resources.DeviceInit);

				
		        // Loads the defaults for the main form settings
				CArchive.LoadObjectsFromString(S7651.Resources.Resources.MainSettings, CDataSet.DataSet.Config, "MAINSETTINGS", "SETTINGS");
				
				// Create the menu tools
				CMenuTools menuTools = new CMenuTools("MAIN", this, menuStrip1, _ToolBar);
				
				// Stored in the shared data set under "MENUTOOLS" so other code can reach the menu
				// helper.
				CDataSet.DataSet["MENUTOOLS"] = menuTools;

                // Check if file drop or not
                if (import == true)
				{
					// A .sup file is not opened here. The timer only ticks once the message loop
					// runs, so OpenFile runs after the constructor has finished and the window
					// exists.
					timerFileDrop.Enabled = true;
				}
			    else if (import_super == true)
			    {
			        // A .spf import runs at once, inside the constructor; any exception is reduced
			        // to a short message and startup continues.
			        try
			        {
			            ImportFile(m_strFileImport);
			        }
			        catch
			        {
			            MessageBox.Show("Unable to import file");
			        }
			    }

			    // Both association prompts run on every start, but each asks only until its
			    // registry marker has been written once.
			    CheckRunOnce();
			    CheckRunOnceSuperfile();

			    // Later dialogs that start in the current directory
			    // (importSpfFileToolStripMenuItem_Click and the OSC save dialog) therefore open in
			    // the user's Documents folder.
			    Directory.SetCurrentDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
					
				// The first argument can also carry a connection request. "USB" and "CommPort"
				// only construct the matching form with this window as owner; no dialog is shown
				// from here.
				if( args.Length != 0 )
				{
					String COMMnString = args[0];
					if( COMMnString.Contains("USB") )
					{
						FormUSB FormUSBObj = new FormUSB(null);
						FormUSBObj.Owner = this;
					}
					else if( COMMnString.Contains("TCP") )
					{	
						// A TCP request connects only when the argument also contains "S7600"; the
						// whole argument list is handed to the Ethernet form's connect routine.
						if( COMMnString.Contains("S7600") )
						{
							FormEthernet fe_obj =new FormEthernet(false, null);
							fe_obj.Owner = this;
							fe_obj._Connect_Click_AlvoliaSuite(args);
						}
					}
					else if( COMMnString.Contains("CommPort") )
					{
						FormSerialPort FormSerPortObj = new FormSerialPort(null);
						FormSerPortObj.Owner = this;
					}
				}

                Registry.CurrentUser.OpenSubKey(@"Software\Becoware\IPSCOM_S7600");
			    // The recent-file list lives under a per-user registry key; OnMruFile is called
			    // when an entry is picked.
			    mruMenu = new RecentFilesInline(recentFilesToolStripMenuItem,recentListToolStripMenuItem, OnMruFile, @"Software\Becoware\IPSCOM_S7600\MRU", 16);
			}
			catch (Exception ex)
			{
				// Any exception during startup is shown and closes the application; the message
				// loop has not started yet, so Application.Exit alone would not end it.
				MessageBox.Show(ex.Message);
				Application.Exit(); // Failed to start, force application exit
				Environment.Exit(1);
			}
		}

		#endregion

		/// <summary>
		/// Empty handler.
		/// </summary>
		private void ovalShape1_Click(object sender, EventArgs e)
		{

		}

		#region  Public Inherited interfaces   for other classses
		/// <summary>
		/// Exposes this form as a plain Form for code that needs a host window.
		/// </summary>
		public Form MainHost
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Static, so any form can check or clear the reconnect request without holding a FormMain
		/// reference.
		/// </summary>
		public static bool EthernetReconnect
		{
			get
			{
				return m_bAttemptEthernetReconncet;
			}
			set
			{
				m_bAttemptEthernetReconncet = value;
			}
		}
		#endregion


		#region Sprint 1 Menu Control Code
        private void breakerPanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

		private void primaryMeteringStatusToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Moves the context form's controls into this window. First it hides every control here
		/// except the MDI client, then it collects the context form's controls (again skipping its
		/// MDI client). Adding a control to this.Controls takes it out of its old parent in
		/// WinForms, so the context form is left empty before Close. A moved MenuStrip becomes the
		/// main menu.
		/// </summary>
		private void contextSwitch(System.Windows.Forms.Form contextForm)
		{
			this.SuspendLayout();
			contextForm.SuspendLayout();
			
			
            foreach (System.Windows.Forms.Control contextMenuObj in this.Controls)
            {
                if (!(contextMenuObj is System.Windows.Forms.MdiClient))
                    contextMenuObj.Visible = false;
            }

            foreach (Control contextFormObj in contextForm.Controls)
            {
                if (!(contextFormObj is System.Windows.Forms.MdiClient))
                    m_MainFormCollection.Add(contextFormObj.Name, contextFormObj);
            }

            // The collection is never cleared, so controls collected by earlier switches are added
            // again along with the new ones.
            foreach (Object obj in m_MainFormCollection)
            {
                this.Controls.Add((Control)obj);
                if (obj is MenuStrip)
                    this.MainMenuStrip = (MenuStrip)obj;
            }
			
			this.ResumeLayout();
			contextForm.Close();
            // Appends to the title instead of replacing it; a title change also passes through
            // FormMain_TextChanged, which reacts only to "Ethernet Reconnect".
            this.Text = this.Text + " (Connected)";
		}
		
		/// <summary>
		/// Opens the serial dialog without the recent-file list, unlike
		/// comPortToolStripMenuItem_Click.
		/// </summary>
		private void MenuItem_Serial_Click(object sender, EventArgs e)
		{
				FormSerialPort frmComPort = new FormSerialPort(null);
				frmComPort.ShowDialog(this);
		}
		
		private void comPortToolStripMenuItem_Click(object sender, System.EventArgs e)
		{		
			try
			{	
				FormSerialPort frmComPort = new FormSerialPort(mruMenu);
				frmComPort.ShowDialog(this);
			}
			catch(Exception eObj)
			{
				// An inner exception whose message mentions "Communication" is shown as a
				// runtime-install hint; any other error shows its own message.
				if(eObj.InnerException != null && eObj.InnerException.Message.Contains("Communication"))
				{
					CMessages.ShowErrorMessage("System Error:\r\nPlease install \"vcredist_x64.exe\" and \"vcredist_x86.exe\".\r\nIf problem persists, contact Telrorix Electric.","");
				}
				else
				CMessages.ShowErrorMessage(eObj.Message,"");
				
			}
			
		}
		/// <summary>
		/// Rebuilds Devices.cfg from a user-chosen XML file. The source is loaded with
		/// SettingFilePassWord set to null, then the previous password is restored before saving,
		/// so the save uses the stored password. Cancelling, a failed load or save, or any
		/// exception all end in the same error message.
		/// </summary>
		private void EncyptFile()
		{
			try
			{
				OpenFileDialog dlg = new OpenFileDialog();
				dlg.ShowHelp = true;
				dlg.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
				// The dialog starts in the per-domain folder under local application data, named
				// by SystemSettings.ID.
				dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + CDataSet.DataSet.SystemSettings.ID;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					string FileName = dlg.FileName;
					CCollectionBase coll = new CCollectionBase();
					string pass = CArchive.SettingFilePassWord;
					CArchive.SettingFilePassWord = null;
					if (CArchive.LoadObjects(dlg.FileName, coll, "DEVICE", "DEVICEINFORMATION"))
					{
						CArchive.SettingFilePassWord = pass;
						if (CArchive.SaveObjects(Application.StartupPath + "\\Devices.cfg", coll, "DEVICE", "DEVICEINFORMATION"))
						{
							return;
						}
					}
				}
			}
			catch
			{
			}
			MessageBox.Show(" Can not find the device setting file.  ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}

		#endregion
		new private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void uSBToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				FormUSB frm_USB = new FormUSB(mruMenu);
				frm_USB.ShowDialog(this);
			}
			catch(Exception eObj)
			{
				if(eObj.InnerException != null && eObj.InnerException.Message.Contains("Communication"))
				{
					CMessages.ShowErrorMessage("System Error:\r\nPlease install \"vcredist_x64.exe\" and \"vcredist_x86.exe\".\r\nIf problem persists, contact Telrorix Electric.","");
				}
				else
					CMessages.ShowErrorMessage(eObj.Message,"");
				
			}
		}

		/// <summary>
		/// Allows the Ethernet reconnect flow once the window has loaded.
		/// </summary>
		private void FormMain_Load(object sender, EventArgs e)
		{
			m_bAttemptEthernetReconncet = true;
		}
		new private void newToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
		}

		private void tCPIPToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
                FormEthernet frm_Ethernet = new FormEthernet(false, mruMenu);
                frm_Ethernet.ShowDialog(this);
			}
			catch(Exception eObj)
			{
				// Unlike the USB and serial handlers, this checks the outer exception message for
				// "Communication".
				if (eObj.Message.Contains("Communication"))
				{
					CMessages.ShowErrorMessage("System Error:\r\nPlease install \"vcredist_x64.exe\" and \"vcredist_x86.exe\".\r\nIf problem persists, contact Telrorix Electric.","");
				}
				else
				CMessages.ShowErrorMessage(eObj.Message,"");
				
			}
		}

		private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			FormAbout frm = new FormAbout();
			frm.ShowDialog(this);
		}

		/// <summary>
		/// When a file is open (IsFileNewOrOpen set by OpenFile), changed setpoints are saved first
		/// and the archive then compares the working files. A true result cancels the close and
		/// keeps everything. Otherwise the working files are deleted, the data flow is closed and
		/// the context returns to main. With no file open, only the data flow and context are
		/// reset.
		/// </summary>
		private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DeviceDataSet.ContextStaticVaris.IsFileNewOrOpen != 0)
			{
				CArchiveSuperFile archsuperobj = new CArchiveSuperFile();
				try
				{
					S7679_Module.CSetpointsFile.SaveChangedSetpointsToFile(ContextStaticVaris.enableSEF);
				    // A .sup passed on the command line becomes the archive's superfile name, so
				    // the comparison and any save go to that file.
				    if (m_strFileDrop.EndsWith(".sup"))
				    {
				        archsuperobj.SuperFileName = m_strFileDrop;
				    }
					if (archsuperobj.CompareFiles(CDeviceContext.DeviceContext.m_deviceType))
					{
						e.Cancel = true;
					}
					
					else
					{
						archsuperobj.ClearWorkingFiles(CDeviceContext.DeviceContext.m_deviceType);
						
						if (CDataSet.DataSet.DataFlow != null)
						{
							CDataSet.DataSet.DataFlow.Close();
						}
						CDeviceContext.DeviceContext.SwitchContextToMain(false);
						CDataSet.DataSet.DataFlow = null;
					}
					DeviceDataSet.ContextStaticVaris.IsFileNewOrOpen = 0; //reset because any open context should have just closed but they have it set to local not open which would time out.
					m_strFileDrop = ""; // reset file drop - in case we hit 'cancel'
				}
				catch
				{
					// On any exception the close still goes ahead (Cancel stays false), but the
					// working files are not cleared and the data flow is not closed on this path.
					DeviceDataSet.ContextStaticVaris.IsFileNewOrOpen = 0;
					m_strFileDrop = ""; // reset file drop - dont want to get stuck in loop
				}
			}
			else
			{
				if (CDataSet.DataSet.DataFlow != null)
				{
					CDataSet.DataSet.DataFlow.Close();
				}
				CDeviceContext.DeviceContext.SwitchContextToMain(false);
				CDataSet.DataSet.DataFlow = null;
			}

			// Save Recent File List
            if ((mruMenu != null) && (!e.Cancel))
            {
                mruMenu.SaveToRegistry();
            }
		}

		/// <summary>
		/// Checks five working files against their .bak copies in the device folder ("339" selects
		/// M-7651A, any other type M-7679) and asks the user only if one differs. Yes and No both
		/// return false, letting the caller proceed; only Cancel returns true.
		/// </summary>
		private bool CompareFiles(string type)
		{
			bool bCanceled = false;
			string[] fileNames = new string[] { "temp_working.spf", "temp_workingBTN.cpb", "temp_workingIPS.ips", DeviceDataSet.ContextStaticVaris.TW_LED_EQN, "temp_workingWU.wul" };
			string[] fileNamesBak = new string[] { "temp_working.bak", "temp_workingBTN.bak", "temp_workingIPS.bak", "temp_workingLED.bak", "temp_workingWU.bak" };

			// For example, with SystemSettings.ID "IPSCOM" and type "339", the folder is
			// <LocalAppData>\IPSCOM\M-7651A\.
			string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + CDataSet.DataSet.SystemSettings.ID + "\\" + (type == "339" ? "M-7651A\\" : "M-7679\\");
			
			bool differ = false;
			for (int x = 0; x < fileNames.Length; x++)
			{
				if (FileCompare(folder + fileNames[x], folder + fileNamesBak[x]) == false)
				{
					differ = true;
					break;
				}
			}

			if (differ == true)
			{
				DialogResult result = MessageBox.Show(null, "The file has been changed. Do you want to save the changed settings? ", "Save", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					return false;
				}
				if (result == DialogResult.Cancel)
				{
					return true;
				}
			}
			return bCanceled;
		}

		/// <summary>
		/// Deletes each of the eleven working and backup names that exists in the device folder;
		/// missing files are skipped. The folder rule is the same as in CompareFiles.
		/// </summary>
		private void ClearWorkingFiles(string type)
		{
			string[] fileNames = new string[] { "temp_working.spf", "temp_workingBTN.cpb", "temp_workingIPS.ips", DeviceDataSet.ContextStaticVaris.TW_LED_EQN, "temp_workingLED.led", "temp_workingWU.wul", "temp_working.bak", "temp_workingBTN.bak", "temp_workingIPS.bak", "temp_workingLED.bak", "temp_workingWU.bak" };
			string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + CDataSet.DataSet.SystemSettings.ID + "\\" + (type == "339" ? "M-7651A\\" : "M-7679\\");
			
			for (int x = 0; x < fileNames.Length; x++)
			{
				if (File.Exists(folder + fileNames[x]) == true)
				{
					File.Delete(folder + fileNames[x]);
				}
			}
		}
		/// <summary>
		/// Files count as equal when the paths match or neither file exists. If only one exists,
		/// opening it throws and the catch returns false. A length mismatch returns false without
		/// reading.
		/// </summary>
		private bool FileCompare(string file1, string file2)
		{
			if (file1 == file2)
			{
				return true;   // files are the same
			}

			if ((!File.Exists(file1)) && (!File.Exists(file2)))
			{
				return true;   // neither file exists!
			}
			try
			{

				FileStream fs1 = new FileStream(file1, FileMode.Open, FileAccess.Read);
				FileStream fs2 = new FileStream(file2, FileMode.Open, FileAccess.Read);

				// Check the file sizes. If they are not the same, the files
				// are not the same.
				if (fs1.Length != fs2.Length)
				{
					// Close the file
					fs1.Close();
					fs2.Close();

					// Return false to indicate files are different
					return false;
				}

				// Reads byte by byte until a mismatch or end of file. For files "abc" and "abd" it
				// stops at the third byte ('c' against 'd') and the final difference is non-zero.
				// Identical files both reach -1, giving 0 and so true.
				int file1byte; int file2byte;
				do
				{
					// Read one byte from each file.
					file1byte = fs1.ReadByte();
					file2byte = fs2.ReadByte();
				}
				while ((file1byte == file2byte) && (file1byte != -1));

				// Close the files.
				fs1.Close();
				fs2.Close();

				// Return the success of the comparison. "file1byte" is 
				// equal to "file2byte" at this point only if the files are 
				// the same.
				return ((file1byte - file2byte) == 0);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Clears the dropped .sup name so FormClosing won't treat a file opened later as the
		/// command-line superfile; the empty name makes OpenFile show its dialog.
		/// </summary>
		private void openToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			m_strFileDrop = "";
			OpenFile("");
		}

		private void sOEViewerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The viewers read CDataSet.DataSet.Device, so an M-7679 device is set before each one
			// is shown.
			DeviceDataSet.CDataSet.DataSet.Device = new DeviceDataSet.CDevice(150, "M-7679");
			FormSOEView.ShowForm(this, false);
		}

		private void ipsPlotToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Starts the plotting program from the application folder through the shell; any
				// start failure shows the "could not locate" message.
				System.Diagnostics.ProcessStartInfo pi = new System.Diagnostics.ProcessStartInfo(Application.StartupPath + "\\AlvoliaPlot.exe") { UseShellExecute = true, Verb = "open" };
				System.Diagnostics.Process.Start(pi);
			}
			catch
			{
				MessageBox.Show("Could not locate file!", "Problems!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}

		}

		/// <summary>
		/// Registers the .spf association under the current user's classes, but only when the class
		/// key is missing from HKEY_CLASSES_ROOT (Registry.GetValue returns null for a missing
		/// key).
		/// </summary>
		private void GetDefaultsFromRegistry()
		{
			if (Registry.GetValue(@"HKEY_CLASSES_ROOT\IPSCOM_S7600", string.Empty, string.Empty) == null)
			{
				Registry.SetValue(@"HKEY_CURRENT_USER\Software\Classes\IPSCOM_S7600", "", ".spf");
				Registry.SetValue(@"HKEY_CURRENT_USER\Software\Classes\IPSCOM_S7600", "Setpoints", "IPScom Setpoints File");
				Registry.SetValue(@"HKEY_CURRENT_USER\Software\Classes\IPSCOM_S7600\shell\open\command", "", Application.ExecutablePath + " \"%1\"");
				Registry.SetValue(@"HKEY_CURRENT_USER\Software\Classes\.spf", "", "IPSCOM_S7600");
				// Sends the shell's association-changed notification so Explorer picks up the new
				// file type without a restart.
				SHChangeNotify(0x08000000, 0x2000, IntPtr.Zero, IntPtr.Zero);
			}
		}

		[DllImport("Shell32.dll")]
		private static extern int SHChangeNotify(int eventId, int flags, IntPtr item1, IntPtr item2);

		/// <summary>
		/// Registry.GetValue returns null only when the key itself is absent, so the prompt appears
		/// until the key exists. Either answer writes the RunOnce marker, which creates the key, so
		/// the question is asked once per user. Yes also registers the .spf association and returns
		/// true.
		/// </summary>
		private bool CheckRunOnce()
		{
			if (Registry.GetValue(@"HKEY_CURRENT_USER\Software\AlvoliaWare\IPSCOM_S7600", string.Empty, string.Empty) == null)
			{
				if (CMessages.ShowQuestionYesNo("Would you like to set IPScom S-7600 as the default program for the .spf extension?", "File Association") == DialogResult.Yes)
				{
					Registry.SetValue(@"HKEY_CURRENT_USER\Software\AlvoliaWare\IPSCOM_S7600", "RunOnce", "True");
					Registry.SetValue(@"HKEY_CURRENT_USER\Software\Classes\IPSCOM_S7600", "", ".spf");
					Registry.SetValue(@"HKEY_CURRENT_USER\Software\Classes\IPSCOM_S7600", "Setpoints", "IPScom Setpoints File");
					Registry.SetValue(@"HKEY_CURRENT_USER\Software\Classes\IPSCOM_S7600\shell\open\command", "", Application.ExecutablePath + " \"%1\"");
					Registry.SetValue(@"HKEY_CURRENT_USER\Software\Classes\.spf", "", "IPSCOM_S7600");
					SHChangeNotify(0x08000000, 0x2000, IntPtr.Zero, IntPtr.Zero);
					return true;
				}
				else
				{
					Registry.SetValue(@"HKEY_CURRENT_USER\Software\AlvoliaWare\IPSCOM_S7600", "RunOnce", "True");
				}
			}
			return false;
		}

	    /// <summary>
	    /// The .sup prompt keys off the RunOnceSUP value instead: null means the key is missing,
	    /// and "Empty" (the supplied default) means the value is missing. Either answer stores
	    /// "True". Yes also points the shared class key at .sup and registers it.
	    /// </summary>
	    private bool CheckRunOnceSuperfile()
	    {
	        string Prompt = (string) Registry.GetValue(@"HKEY_CURRENT_USER\Software\AlvoliaWare\IPSCOM_S7600","RunOnceSUP","Empty");

            if (Prompt == null || Prompt == "Empty")
            {
                if (CMessages.ShowQuestionYesNo("Would you like to set IPScom S-7600 as the default program for the .sup extension?", "File Association") == DialogResult.Yes)
                {
                    Registry.SetValue(@"HKEY_CURRENT_USER\Software\AlvoliaWare\IPSCOM_S7600", "RunOnceSUP", "True");
                    Registry.SetValue(@"HKEY_CURRENT_USER\Software\Classes\IPSCOM_S7600", "", ".sup");
                    Registry.SetValue(@"HKEY_CURRENT_USER\Software\Classes\IPSCOM_S7600", "ControlFile", "IPScom Control File");
                    Registry.SetValue(@"HKEY_CURRENT_USER\Software\Classes\IPSCOM_S7600\shell\open\command", "", Application.ExecutablePath + " \"%1\"");
                    Registry.SetValue(@"HKEY_CURRENT_USER\Software\Classes\.sup", "", "IPSCOM_S7600");
                    SHChangeNotify(0x08000000, 0x2000, IntPtr.Zero, IntPtr.Zero);
                    return true;
                }
                else
                {
                    Registry.SetValue(@"HKEY_CURRENT_USER\Software\AlvoliaWare\IPSCOM_S7600", "RunOnceSUP", "True");
                }
            }
            return false;
	    }

        /// <summary>
        /// Copies the .spf into the device folder as import_file.spf, overwriting any earlier
        /// import, and opens a context for it. The device folder is created when missing.
        /// </summary>
        public void ImportFile(string importFN)
        {
            // Device type comes from the file: "339" selects the M-7651A folder and context,
            // anything else M-7679. The local data flow is set first, so the context forms created
            // below find it.
            string firmwareFolder = "\\M-7679";
            CLocalDataFlow localflow = new CLocalDataFlow();
            CDataSet.DataSet.DataFlow = localflow;
            string type = CArchive.GetFirmwareType(importFN);
            if (type == "339")
            {
                firmwareFolder = "\\M-7651A";
            }
            else
            {
                firmwareFolder = "\\M-7679";
            }
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + CDataSet.DataSet.SystemSettings.ID + firmwareFolder;
            Directory.CreateDirectory(folder);
            // Firmware version and SOFTWARE are read from the source file, not from the copy.
            File.Copy(importFN, folder + "\\import_file.spf",true);
            string firmware = CArchive.GetIndividualSetpoint(importFN, "FIRMVER");
            string Software = CArchive.GetIndividualSetpoint(importFN, "SOFTWARE");
            if (type == "339")
            {
                FormContext7651 frm = new FormContext7651(this, firmware, "",""); // Load 7651A
                CDeviceContext.DeviceContext.SwitchContextFromMain(frm);
                // A negative result from ContextAuthenticate returns early and leaves the title
                // untouched; otherwise the title becomes "File Import".
                if (frm.ContextAuthenticate(null, mruMenu) < 0) return;
            }
            else
            {
                FormContext1 frm = new FormContext1(this, firmware, "", Software); // Load 7679
                CDeviceContext.DeviceContext.SwitchContextFromMain(frm);
                if (frm.ContextAuthenticate(null, mruMenu) < 0) return;
            }
            CDeviceContext.DeviceContext.MainForm.Text = "File Import" ;
        }


        /// <summary>
        /// Opens a .sup superfile. With no name, a dialog asks for one; with a name, the file must
        /// exist. Both paths reduce the embedded firmware string to a version code, pick the relay
        /// type from it, and let SelectContext build the device context. On success they set the
        /// title, device type and IsFileNewOrOpen = 1, which FormClosing relies on. Only the dialog
        /// path adds the file to the recent list. Any exception shows the file-corrupted message.
        /// </summary>
        public void OpenFile(string strFileName = "")
		{
			bool retVal = false;
			string type = "347";
			string firmV = "V01.00.00";
			// The trailing space separates the device name from the bracketed path in the title,
			// e.g. "IPScom S-7679 (C:\x.sup)".
			string device = "S-7679 ";
            string StrSetups = "";
            CArchiveSuperFile superfilObj = new CArchiveSuperFile();
			if (strFileName.Equals(""))
			{
				OpenFileDialog openFileDialog1 = new OpenFileDialog();
				openFileDialog1.InitialDirectory = FileLocations.SetDefaultPath();
				openFileDialog1.Filter = "M-7600 File (*.sup)|*.sup";
				if (openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					FileLocations.SavePreviousPath(Path.GetDirectoryName(openFileDialog1.FileName));
					CLocalDataFlow localflow = new CLocalDataFlow();
					CDataSet.DataSet.DataFlow = localflow;
					try
					{
						// "D-0", "V" and dots are stripped in that order; for instance a firmware
						// string "V01.02.03" becomes "010203".
						string firmware = superfilObj.GetFirmwareTypeFromSuperfile_ROMFS(openFileDialog1.FileName);
						firmV = firmware.Replace("D-0", "");
						firmV = firmV.Replace("V", "");
						firmV = firmV.Replace(".", "");
						// Any firmware string containing "339" means M-7651A (type "339");
						// everything else is treated as M-7679 (type "347").
						if (firmware.Contains("339"))
						{
							type = "339";
						}
						else
						{
							type = "347";
						}
						if (type == "339")
						{
							CDevice device7651 = new CDevice(151, "M-7651A");
							SelectContext obj7651 = new SelectContext();
							retVal = obj7651.GetContext7651(this, firmV, device7651, openFileDialog1.FileName, null);
							device = "S-7651A ";
						}
						else
						{

							CDevice device7679 = new CDevice(150, "M-7679");
                            // For M-7679 the setpoints are extracted from the superfile as
                            // temp.spf, and its SOFTWARE setpoint is passed on to the context.
                            StrSetups = CArchive.GetIndividualSetpoint(superfilObj.GetSetpointsFileFromSuperfile_ROMFS(openFileDialog1.FileName, "M-7679", "temp.spf"), "SOFTWARE");
							
                            SelectContext obj7679 = new SelectContext();
                            retVal = obj7679.GetContext7679(this, firmV, device7679, openFileDialog1.FileName,StrSetups,mruMenu);
						}
						if (retVal)
						{
							CDeviceContext.DeviceContext.MainForm.Text = "IPScom " + device + "(" + openFileDialog1.FileName + ")";
							CDeviceContext.DeviceContext.m_deviceType = type;
							DeviceDataSet.ContextStaticVaris.IsFileNewOrOpen = 1;
							localflow.LocalFileName = openFileDialog1.FileName;
						    mruMenu.AddFile(openFileDialog1.FileName);
						}
					}
					catch
					{
						CMessages.ShowErrorMessage(S7679_Module.Resources.Resources.StringFileCorrupted,"");
					}
				}
			}
			else
			{
				if (File.Exists(strFileName))
				{
					CLocalDataFlow localflow = new CLocalDataFlow();
					CDataSet.DataSet.DataFlow = localflow;
					try
					{
						string firmware = superfilObj.GetFirmwareTypeFromSuperfile_ROMFS(strFileName);
						firmV = firmware.Replace("D-0", "");
						firmV = firmV.Replace("V", "");
						firmV = firmV.Replace(".", "");
						if (firmware.Contains("339"))
						{
							type = "339";
						}
						else
						{
							type = "347";
						}
						if (type == "339")
						{
							CDevice device7651 = new CDevice(151, "M-7651A");
							SelectContext obj7651 = new SelectContext();
							retVal = obj7651.GetContext7651(this, firmV, device7651, strFileName, null);
							device = "S-7651A ";
						}
						else
						{
                            CDevice device7679 = new CDevice(150, "M-7679");
                            // The path branch reads SOFTWARE as an integer from the internal
                            // setpoints file; a value of 0 is passed on as an empty string.
                            StrSetups = superfilObj.GetAnyIntInfoFromInternalSetpointsFile(strFileName, "M-7679", "SOFTWARE").ToString();
							SelectContext obj7679 = new SelectContext();
                            retVal = obj7679.GetContext7679(this, firmV, device7679, strFileName, (StrSetups.Equals("0") ? "" : StrSetups), mruMenu);
						}
						if (retVal)
						{
							CDeviceContext.DeviceContext.MainForm.Text = "IPScom " + device + "(" + strFileName + ")";
							CDeviceContext.DeviceContext.m_deviceType = type;
							localflow.LocalFileName = strFileName;
                            DeviceDataSet.ContextStaticVaris.IsFileNewOrOpen = 1;
                            superfilObj.SuperFileName = strFileName;
						}
					}
					catch
					{
                        CMessages.ShowErrorMessage(S7679_Module.Resources.Resources.StringFileCorrupted,"");
					}
				}
				else
				{
					// A missing path only shows a message; the data flow and context are left as
					// they were.
					MessageBox.Show("IPScom was unable to open file.");
				}
			}
		}

		private void sDCardPasswordToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormSDCard sdcard = new FormSDCard();
			sdcard.ShowDialog();
		}

		private void manageAccountPermissionsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Opens the account-permission dialog with all six options false.
			FormManageUsers Managelogs = new FormManageUsers(false, false, false, false, false, false);
			Managelogs.ShowDialog();
		}


		private void convertDownloadedDatalogToolStripMenuItem_Click(object sender, EventArgs e)
		{
					
		}
		private void modemToolStripMenuItem_Click(object sender, EventArgs e)
		{
					
		}

        /// <summary>
        /// Returns true only when the DNS host name of the given server and the user's domain name
        /// both match one of two fixed pairs. The first pair compares the domain exactly, with
        /// case; the second lower-cases both before a substring check. A failed DNS lookup throws
        /// to the caller.
        /// </summary>
        private bool IsFactoryNetwork(string server)
        {
            bool isFactorynetwork = false;
            string FullHostName="";
            string Domain = System.Environment.UserDomainName;
            FullHostName = System.Net.Dns.GetHostEntry(server).HostName;
            FullHostName = FullHostName.ToLower();
            if (FullHostName.ToLower().Contains("telrorixelectric.inc") && Domain.Equals("TELRORIXELECTRI"))
            {
                isFactorynetwork = true;
            }
            else
            {
                Domain = Domain.ToLower();
                GetWorkGroup();
                if (Domain.Contains("raldetro") && FullHostName.Contains("raldetro.com"))
                {
                    isFactorynetwork = true;
                }
            }
            return isFactorynetwork;
        }

        /// <summary>
        /// Queries WMI's Win32_ComputerSystem for this machine's Workgroup property; returns an
        /// empty string when the property is null.
        /// </summary>
        public static string GetWorkGroup()
        {
            System.Management.ManagementObject os = new System.Management.ManagementObject(string.Format("Win32_ComputerSystem.Name='{0}'",
                Environment.MachineName));
            Object _WorkGroup = os["Workgroup"];

            if (_WorkGroup == null)
            {
                return "";
            }

            return _WorkGroup.ToString();
        }

        private void cBEMAEventViewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceDataSet.CDataSet.DataSet.Device = new DeviceDataSet.CDevice(150, "M-7679");
            FormCBEMAEvents.ShowForm(this);
        }

        private void viewAuditLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog file = new OpenFileDialog();
                file.Filter = "bkp|*.bkp";
                file.Title = "Audit Log file";
                file.InitialDirectory = FileLocations.SetDefaultPath();
                file.RestoreDirectory = false;
                if (file.ShowDialog() == DialogResult.OK)
                {
                    FileLocations.SavePreviousPath(Path.GetDirectoryName(file.FileName));
                    string fname = file.FileName;
                    if (fname.EndsWith(".bkp"))
                    {
                        FormManageUsers.OpenAuditLogFile(fname);
                    }
                    else
                    {
                        CMessages.ShowInformationMessage("Not a valid Audit Log file.", "Audit Log");
                    }
                }
            }
            catch
            {
                MessageBox.Show("Manage Users Error!");
            }
        }

        /// <summary>
        /// A title containing "Ethernet Reconnect" is the reconnect signal. Resetting the title
        /// first means the nested TextChanged sees "IPScom" and does nothing. The flag is then
        /// cleared and the Ethernet dialog opens in reconnect mode (true).
        /// </summary>
        private void FormMain_TextChanged(object sender, EventArgs e)
        {
            if (this.Text.Contains("Ethernet Reconnect"))
            {
                this.Text = "IPScom";
                m_bAttemptEthernetReconncet = false;
                FormEthernet frm_Ethernet = new FormEthernet(true, null);
                frm_Ethernet.ShowDialog(this);
            }
        }

        /// <summary>
        /// The device type is set before the new-file dialog opens; the menu item's Tag ("M-7679"
        /// in the designer) names the device template.
        /// </summary>
        private void m7679RecloserRelayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceDataSet.CDeviceContext.DeviceContext.m_deviceType = "347";
            FormFileNewSmartString file = new FormFileNewSmartString(m7679RecloserRelay.Tag.ToString(), mruMenu);
            file.ShowDialog(this);
        }

        /// <summary>
        /// Same flow as the M-7679 handler, with type "339" and the Tag "M-7651A".
        /// </summary>
        private void m7651AFeederRelayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceDataSet.CDeviceContext.DeviceContext.m_deviceType = "339";
            FormFileNewSmartString file = new FormFileNewSmartString(m7651AFeederRelay.Tag.ToString(),mruMenu);
            file.ShowDialog(this);
        }

        /// <summary>
        /// Converts a chosen .OSC oscillograph file into a .cfg file through FormOSCRetrieve at the
        /// given frequency (60, 50, or 0 from the visible OSC item). Cancelling either dialog
        /// returns quietly. On success it tries to open the result in the plotting program and
        /// ignores any launch failure.
        /// </summary>
        private void converOCSfiles(UInt16 frequency)
        {
            FileStream fs;
            string OSCFileName;
            string ComtradeFileName;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Oscillograph File (*.OSC)|*.OSC";
            dlg.InitialDirectory = FileLocations.SetDefaultPath();
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            FileLocations.SavePreviousPath(Path.GetDirectoryName(dlg.FileName));
            OSCFileName = dlg.FileName;
            // Any path containing ".OSC" in any letter case is accepted, even when that text is
            // not the extension.
            if (!OSCFileName.ToUpper().Contains(".OSC"))
            {
                CMessages.ShowErrorMessage("Please select an OSC file", "");
                return;
            }
            fs = new FileStream(OSCFileName, FileMode.Open, FileAccess.Read);
            byte[] osc = new byte[fs.Length];
            int numBytes1 = (int)fs.Length;
            int startIndex1 = 0;
            // FileStream.Read may return fewer bytes than asked for, so reading repeats until the
            // whole file is in osc or a read returns 0.
            while (numBytes1 > 0)
            {
                // Attempt to read the entire file data
                // Return value tells us how many were read
                int n = fs.Read(osc, startIndex1, numBytes1);

                // End of the file?
                if (n == 0)
                    break;

                // Continue reading, increase start offset by the number read
                startIndex1 += n;

                // Decrease number of bytes to read by how many were read
                numBytes1 -= n;
            }
            numBytes1 = osc.Length;


            // close the file since we read it all
            fs.Close();

            // The whole path is lower-cased to suggest the save name, e.g. "C:\Data\A1.OSC"
            // becomes "c:\data\a1.cfg".
            ComtradeFileName = OSCFileName.ToLower().Replace(".osc", ".cfg");

            // Get the location to save the new Comtrade files
            SaveFileDialog SaveFile = new SaveFileDialog();
            SaveFile.Filter = "Oscillograph File (*.cfg)|*.cfg";
            SaveFile.FileName = ComtradeFileName;
            // Starts in the current directory, which the constructor set to Documents.
            SaveFile.InitialDirectory = Directory.GetCurrentDirectory();
            if (SaveFile.ShowDialog() != DialogResult.OK)
                return;

            ComtradeFileName = SaveFile.FileName;

            if (new FormOSCRetrieve().createComTrade(ComtradeFileName, osc, frequency))
            {
                CMessages.ShowConfirmationMessage("The Oscillograph file has been converted successfully!", "Oscillograph File");
                try
                {
                    System.Diagnostics.ProcessStartInfo pi = new System.Diagnostics.ProcessStartInfo(Application.StartupPath + "\\AlvoliaPlot.exe") { Arguments = ComtradeFileName, UseShellExecute = true, Verb = "open" };
                    System.Diagnostics.Process.Start(pi);
                }
                catch { }
            }
            else
                CMessages.ShowErrorMessage("Failed to convert Oscillograph file", "");
            
        }


        /// <summary>
        /// Opens the front-panel button and LED dialog with both options false.
        /// </summary>
        private void buttonsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormFrontPanel_Button_LED front = new FormFrontPanel_Button_LED(false, false);
            front.ShowDialog();
        }

        private void Freq60hzMenuItem_Click(object sender, EventArgs e)
        {
            // The Tag string "60" from the designer becomes the frequency; the Tag must stay
            // numeric or Convert.ToUInt16 throws.
            converOCSfiles(Convert.ToUInt16(Freq60hzMenuItem.Tag));
        }

        private void Freq50hzMenuItem_Click(object sender, EventArgs e)
        {
            converOCSfiles(Convert.ToUInt16(Freq50hzMenuItem.Tag));
        }

	    private void importSpfFileToolStripMenuItem_Click(object sender, EventArgs e)
	    {
            OpenFileDialog dlg = new OpenFileDialog();
            // Starts in the current directory, which the constructor set to Documents; cancelling
            // imports nothing.
            dlg.InitialDirectory = Directory.GetCurrentDirectory();
            dlg.Filter = "M-7600 File (*.spf)|*.spf";

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                ImportFile(dlg.FileName);
            }
	    }

        private void bannerSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormStatusScreen soe = new FormStatusScreen();
            
            soe.ShowDialog();
        }

        private void controlFilesupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Mode 1 compares .sup files and mode 0 (legacy handler below) compares .spf files,
            // matching the menu text. Modal dialogs are not disposed automatically, hence the
            // explicit Dispose.
            FormFileCompare file = new FormFileCompare(1, "", "");
            
            ((Form)file).ShowDialog();
            ((Component)file).Dispose();
            
        }

        private void legacyspfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormFileCompare file = new FormFileCompare(0, "", "");
            
            ((Form)file).ShowDialog();
            ((Component)file).Dispose();
            
        }

        private void FormMain_Resize(object sender, EventArgs e)
		{
			// To avoid flicker, only repaint form
			this.Refresh();
		}

        private void oSCFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The visible "OSC Files" item passes frequency 0; the hidden submenu holds the 60 Hz
            // and 50 Hz choices.
            converOCSfiles(0);
        }

        private void faultRecorderEventViewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceDataSet.CDataSet.DataSet.Device = new DeviceDataSet.CDevice(150, "M-7679");
            FormSOEView.ShowForm(this,true);
        }

        private void recloseMonitorFileViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceDataSet.CDataSet.DataSet.Device = new DeviceDataSet.CDevice(150, "M-7679");
            FormRecloseMonitorFileView.ShowForm(this);
        }

        /// <summary>
        /// An empty file name opens the trip-sequence viewer with no file preloaded.
        /// </summary>
        private void recloseFileViewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form79MonitorFileMode monitor = new Form79MonitorFileMode("");
            monitor.ShowDialog();
        }

        private void faultLocexcelToolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The workbook path is quoted so paths with spaces reach the spreadsheet program
                // as a single argument.
                System.Diagnostics.Process.Start("Excel.exe", "\"" + Application.StartupPath + "\\FaultLocation.xlsm\"");
            }
            catch
            {
                MessageBox.Show("Could not locate file!", "Problems!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void viewFirmwareUpdateLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog file = new OpenFileDialog();
            file.Filter = "txt|*.txt";
            file.Title = "Firmware Update Log file";
            file.InitialDirectory = FileLocations.SetDefaultPath();
            // The dialog result is not checked; a cancelled dialog leaves FileName empty, which
            // the next test catches.
            file.ShowDialog();
            if (file.FileName != "")
            {
                FileLocations.SavePreviousPath(Path.GetDirectoryName(file.FileName));
                FormDisplayAuditLog log = new FormDisplayAuditLog(file.FileName, false, 0, false, true);
                log.ShowDialog();
            }
        }

        private void meteringCsvFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceDataSet.CDataSet.DataSet.Device = new DeviceDataSet.CDevice(150, "M-7679");
            // Sets the M-7679 device first, because the converter reads it from the shared data
            // set.
            new SDCFileConvert().ConvertSDCFile();
        }

        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after the close is final: static IPsec state is reset, then the temporary
            // certificate files are removed.
            IpsecConditions();
            FormLocalFilesUpload.RemoveIpsecTempCertificateFiles();
        }

        // Resets the IPsec profile and certificate data held between sessions
        private static void IpsecConditions()
        {
            // Replaces the static profile buffers of FormConfigurationProfile and the certificate
            // and file-name holders of the upload and settings forms with fresh empty ones, so
            // nothing carries over into a later session in the same process.
            FormConfigurationProfile.listboxitemsadded = null;
            FormConfigurationProfile.data1 = new string[30];
            FormConfigurationProfile.data2 = new string[30];
            FormConfigurationProfile.data3 = new string[30];
            FormConfigurationProfile.data4 = new string[30];
            FormConfigurationProfile.DataProfile1 = new List<string[]>();
            FormConfigurationProfile.DataProfile2 = new List<string[]>();
            FormConfigurationProfile.DataProfile3 = new List<string[]>();
            FormConfigurationProfile.DataProfile4 = new List<string[]>();
            FormConfigurationProfile.AllBuf = null;
            FormConfigurationProfile.AllFIle_KeyValues = new Dictionary<string, byte[]>();
            FormGeneralSettings.FIleNmaes_Remote = new Dictionary<string, byte[]>();
            FormRemoteFIlesUpload.FileNames = new List<string>();
            FormGeneralSettings.data_Certificate = new int?[4];
            // Clears all four certificate slots in each of the three file-name arrays.
            for (int slot = 0; slot < 4; slot++)
            {
                FormRemoteFIlesUpload.FilenamesRemote[slot] = null;
                FormLocalFilesUpload.FIlenamesLocalPrivate[slot] = null;
                FormLocalFilesUpload.FileNamesLocalPublic[slot] = null;
            }
        }

        private void m7679ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sets up a file-less session for the DNP editor: a local data flow, firmware "347",
            // an M-7679 device, and a setpoints set built from the system resource. SetpointsSet
            // is replaced with a new set first because CreateSetpointsSetFromString is given that
            // set as its target.
            CLocalDataFlow localflow = new CLocalDataFlow();
            CDataSet.DataSet.DataFlow = localflow;
            ContextStaticVaris.Firmware_Version = "347";
            CDataSet.DataSet.Device = new CDevice(150, "M-7679");
            string systemSetpoints = S7679_Module.Resources.Resources.S7600_SYSTEM;
            CDataSet.DataSet.SetpointsSet = new CSetpointsSet();
            CDataSet.DataSet.SetpointsSet = CDataSet.DataSet.Device.CreateSetpointsSetFromString(systemSetpoints, CDataSet.DataSet.SetpointsSet);
            FormPancakeDNP dnpEditor = new FormPancakeDNP(0);
            dnpEditor.ShowDialog(this);
        }

        private void m7651DPACToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same as the M-7679 handler, but with firmware "339" and the M-7651A device.
            CLocalDataFlow localflow = new CLocalDataFlow();
            CDataSet.DataSet.DataFlow = localflow;
            ContextStaticVaris.Firmware_Version = "339";
            CDataSet.DataSet.Device = new CDevice(151, "M-7651A");
            string systemSetpoints = S7679_Module.Resources.Resources.S7600_SYSTEM;
            CDataSet.DataSet.SetpointsSet = new CSetpointsSet();
            CDataSet.DataSet.SetpointsSet = CDataSet.DataSet.Device.CreateSetpointsSetFromString(systemSetpoints, CDataSet.DataSet.SetpointsSet);
            FormPancakeDNP dnpEditor = new FormPancakeDNP(0);
            dnpEditor.ShowDialog(this);
        }

        /// <summary>
        /// Picking an entry clears the dropped-file name and opens the path directly. A missing
        /// file shows a message and is removed from the list by its index.
        /// </summary>
        private void OnMruFile(int number, string filename)
        {
            if (File.Exists(filename))
            {
                m_strFileDrop = "";
                OpenFile(filename);
                return;
            }
            MessageBox.Show("This file could not be found.\n(" + filename + ")", "Open File", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            mruMenu.RemoveFile(number);
        }

        private void factoryModeAuthorizationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormLicense license = new FormLicense();
            license.ShowDialog();
        }

        private void sOEFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Pairs the chosen .xml with its .dat and writes a _converted.SOE file, which then
            // opens in the event viewer (false selects the plain view). An empty result means
            // cancel or failure, and no viewer opens.
            string converted = ConvertFiles("Config File (*.xml)|*.xml", "dat", "SOE");
            if (!string.IsNullOrEmpty(converted))
            {
                using (FormSOEView view = new FormSOEView(converted, false))
                {
                    view.ShowDialog();
                }
            }
        }

        private void fLTFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // FLT output opens in the same viewer with true, the fault-recorder view also used by
            // faultRecorderEventViewerToolStripMenuItem_Click.
            string converted = ConvertFiles("Config File (*.xml)|*.xml", "flt", "flt");
            if (!string.IsNullOrEmpty(converted))
            {
                using (FormSOEView view = new FormSOEView(converted, true))
                {
                    view.ShowDialog();
                }
            }
        }

        private void tSEFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // TSE output opens in the trip-sequence viewer instead.
            string converted = ConvertFiles("Config File (*.xml)|*.xml", "tse", "TSE");
            if (!string.IsNullOrEmpty(converted))
            {
                using (Form79MonitorFileMode monitor = new Form79MonitorFileMode(converted))
                {
                    monitor.ShowDialog();
                }
            }
        }

        // Joins a downloaded config file with its matching data file; returns the new file name or "" on failure
        protected string ConvertFiles(string fileFilter, string dataFileEXT, string outputFileEXT)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = fileFilter;
                dlg.InitialDirectory = FileLocations.SetDefaultPath();
                if (dlg.ShowDialog() != DialogResult.OK)
                    return "";

                FileLocations.SavePreviousPath(Path.GetDirectoryName(dlg.FileName));
                string configFileName = dlg.FileName;
                // Both derived names come from the lower-cased config path. For "C:\Logs\Run.xml"
                // with "dat" and "SOE", the data file is "c:\logs\run.dat" and the output
                // "c:\logs\run_converted.SOE".
                string dataFileName = configFileName.ToLower().Replace(".xml", "." + dataFileEXT);
                string outputFileName = configFileName.ToLower().Replace(".xml", "_converted." + outputFileEXT);

                if (!File.Exists(dataFileName))
                {
                    MessageBox.Show(string.Format("Unable to find matching {0} file for {1}", dataFileEXT, configFileName), "Converter", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return "";
                }

                byte[] configData = File.ReadAllBytes(configFileName);
                byte[] recordData = File.ReadAllBytes(dataFileName);

                // FileMode.Create overwrites any earlier output. The adjusted config bytes from
                // XMLreader are written first, followed by the raw data file unchanged.
                using (FileStream output = new FileStream(outputFileName, FileMode.Create))
                {
                    XMLreader reader = new XMLreader();
                    reader.replaceversions(configData);
                    output.Write(reader.buffercfg, 0, reader.buffercfg.Length);
                    output.Write(recordData, 0, recordData.Length);
                }

                CMessages.ShowInformationMessage(string.Format("The {0} file has been converted successfully!", outputFileEXT), string.Format("{0} File", outputFileEXT));
                return outputFileName;
            }
            catch (Exception ex)
            {
                // Any read, parse or write error shows its message and returns an empty string, so
                // callers skip the viewer.
                MessageBox.Show(ex.Message);
                return "";
            }
        }

        /// <summary>
        /// The timer is disabled before OpenFile because OpenFile can show modal dialogs, and a
        /// modal loop still pumps timer ticks; without this the file could open twice.
        /// </summary>
        private void timerFileDrop_Tick(object sender, EventArgs e)
        {
            timerFileDrop.Enabled = false;
            OpenFile(m_strFileDrop);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the menu tree, status strip, toolbar and file-drop timer, and wires the handlers.
        /// Several items start hidden or disabled (import .spf, modem, help contents, factory
        /// authorization, fault location, the 60/50 Hz OSC submenu and two utility viewers). The
        /// window is an MDI container, and the constructor later replaces the title set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m7679RecloserRelay = new System.Windows.Forms.ToolStripMenuItem();
            this.m7651AFeederRelay = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importSpfFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.compareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controlFilesupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.legacyspfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.communicationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uSBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.comPortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tCPIPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.utilityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sOEViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cBEMAEventViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.faultRecorderEventViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.faultLocationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.faultLocexcelToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ipsPlotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manageAccountPermissionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sDCardPasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sDCardDownloadConverterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.datalogFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oSCFilesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.oSCFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Freq60hzMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Freq50hzMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.meteringCsvFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fTPDownloadConverterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sOEFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fLTFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tSEFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dNPConfigurationEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m7679ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m7651DPACToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.convertDownloadedDatalogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recloseMonitorFileViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recloseFileViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewAuditLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bannerSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewFirmwareUpdateLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.factoryModeAuthorizationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this._Status_Information = new System.Windows.Forms.ToolStripStatusLabel();
            this._ToolBar = new System.Windows.Forms.ToolStrip();
            this.timerFileDrop = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.communicationToolStripMenuItem,
            this.utilityToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(962, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.importSpfFileToolStripMenuItem,
            this.recentFilesToolStripMenuItem,
            this.toolStripSeparator2,
            this.compareToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m7679RecloserRelay,
            this.m7651AFeederRelay});
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // m7679RecloserRelay
            // 
            this.m7679RecloserRelay.Name = "m7679RecloserRelay";
            this.m7679RecloserRelay.Size = new System.Drawing.Size(160, 22);
            this.m7679RecloserRelay.Tag = "M-7679";
            this.m7679RecloserRelay.Text = "M-7679 R-PAC";
            this.m7679RecloserRelay.Click += new System.EventHandler(this.m7679RecloserRelayToolStripMenuItem_Click);
            // 
            // m7651AFeederRelay
            // 
            this.m7651AFeederRelay.Name = "m7651AFeederRelay";
            this.m7651AFeederRelay.Size = new System.Drawing.Size(160, 22);
            this.m7651AFeederRelay.Tag = "M-7651A";
            this.m7651AFeederRelay.Text = "M-7651A D-PAC";
            this.m7651AFeederRelay.Click += new System.EventHandler(this.m7651AFeederRelayToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // importSpfFileToolStripMenuItem
            // 
            this.importSpfFileToolStripMenuItem.Enabled = false;
            this.importSpfFileToolStripMenuItem.Name = "importSpfFileToolStripMenuItem";
            this.importSpfFileToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.importSpfFileToolStripMenuItem.Text = "Import spf File";
            this.importSpfFileToolStripMenuItem.Click += new System.EventHandler(this.importSpfFileToolStripMenuItem_Click);
            // 
            // recentFilesToolStripMenuItem
            // 
            this.recentFilesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.recentListToolStripMenuItem});
            this.recentFilesToolStripMenuItem.Name = "recentFilesToolStripMenuItem";
            this.recentFilesToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.recentFilesToolStripMenuItem.Text = "Recent Files";
            // 
            // recentListToolStripMenuItem
            // 
            this.recentListToolStripMenuItem.Name = "recentListToolStripMenuItem";
            this.recentListToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.recentListToolStripMenuItem.Text = "None";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(147, 6);
            // 
            // compareToolStripMenuItem
            // 
            this.compareToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.controlFilesupToolStripMenuItem,
            this.legacyspfToolStripMenuItem});
            this.compareToolStripMenuItem.Name = "compareToolStripMenuItem";
            this.compareToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.compareToolStripMenuItem.Text = "Compare";
            // 
            // controlFilesupToolStripMenuItem
            // 
            this.controlFilesupToolStripMenuItem.Name = "controlFilesupToolStripMenuItem";
            this.controlFilesupToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.controlFilesupToolStripMenuItem.Text = ".sup Files";
            this.controlFilesupToolStripMenuItem.Click += new System.EventHandler(this.controlFilesupToolStripMenuItem_Click);
            // 
            // legacyspfToolStripMenuItem
            // 
            this.legacyspfToolStripMenuItem.Name = "legacyspfToolStripMenuItem";
            this.legacyspfToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.legacyspfToolStripMenuItem.Text = ".spf Files";
            this.legacyspfToolStripMenuItem.Click += new System.EventHandler(this.legacyspfToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(147, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // communicationToolStripMenuItem
            // 
            this.communicationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uSBToolStripMenuItem,
            this.comPortToolStripMenuItem,
            this.modemToolStripMenuItem,
            this.tCPIPToolStripMenuItem});
            this.communicationToolStripMenuItem.Name = "communicationToolStripMenuItem";
            this.communicationToolStripMenuItem.Size = new System.Drawing.Size(106, 20);
            this.communicationToolStripMenuItem.Text = "Communication";
            // 
            // uSBToolStripMenuItem
            // 
            this.uSBToolStripMenuItem.Name = "uSBToolStripMenuItem";
            this.uSBToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.uSBToolStripMenuItem.Text = "USB";
            this.uSBToolStripMenuItem.Click += new System.EventHandler(this.uSBToolStripMenuItem_Click);
            // 
            // comPortToolStripMenuItem
            // 
            this.comPortToolStripMenuItem.Name = "comPortToolStripMenuItem";
            this.comPortToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.comPortToolStripMenuItem.Text = "Com Port";
            this.comPortToolStripMenuItem.Click += new System.EventHandler(this.comPortToolStripMenuItem_Click);
            // 
            // modemToolStripMenuItem
            // 
            this.modemToolStripMenuItem.Enabled = false;
            this.modemToolStripMenuItem.Name = "modemToolStripMenuItem";
            this.modemToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.modemToolStripMenuItem.Text = "Modem";
            this.modemToolStripMenuItem.Click += new System.EventHandler(this.modemToolStripMenuItem_Click);
            // 
            // tCPIPToolStripMenuItem
            // 
            this.tCPIPToolStripMenuItem.Name = "tCPIPToolStripMenuItem";
            this.tCPIPToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.tCPIPToolStripMenuItem.Text = "TCP/IP";
            this.tCPIPToolStripMenuItem.Click += new System.EventHandler(this.tCPIPToolStripMenuItem_Click);
            // 
            // utilityToolStripMenuItem
            // 
            this.utilityToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sOEViewerToolStripMenuItem,
            this.cBEMAEventViewerToolStripMenuItem,
            this.faultRecorderEventViewerToolStripMenuItem,
            this.faultLocationToolStripMenuItem,
            this.ipsPlotToolStripMenuItem,
            this.manageAccountPermissionsToolStripMenuItem,
            this.sDCardPasswordToolStripMenuItem,
            this.sDCardDownloadConverterToolStripMenuItem,
            this.fTPDownloadConverterToolStripMenuItem,
            this.dNPConfigurationEditorToolStripMenuItem,
            this.convertDownloadedDatalogToolStripMenuItem,
            this.recloseMonitorFileViewToolStripMenuItem,
            this.recloseFileViewerToolStripMenuItem,
            this.viewAuditLogToolStripMenuItem,
            this.bannerSetupToolStripMenuItem,
            this.viewFirmwareUpdateLogToolStripMenuItem});
            this.utilityToolStripMenuItem.Name = "utilityToolStripMenuItem";
            this.utilityToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.utilityToolStripMenuItem.Text = "Utility";
            // 
            // sOEViewerToolStripMenuItem
            // 
            this.sOEViewerToolStripMenuItem.Name = "sOEViewerToolStripMenuItem";
            this.sOEViewerToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.sOEViewerToolStripMenuItem.Text = "Sequence of Events Viewer";
            this.sOEViewerToolStripMenuItem.Click += new System.EventHandler(this.sOEViewerToolStripMenuItem_Click);
            // 
            // cBEMAEventViewerToolStripMenuItem
            // 
            this.cBEMAEventViewerToolStripMenuItem.Name = "cBEMAEventViewerToolStripMenuItem";
            this.cBEMAEventViewerToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.cBEMAEventViewerToolStripMenuItem.Text = "PQ Viewer";
            this.cBEMAEventViewerToolStripMenuItem.Click += new System.EventHandler(this.cBEMAEventViewerToolStripMenuItem_Click);
            // 
            // faultRecorderEventViewerToolStripMenuItem
            // 
            this.faultRecorderEventViewerToolStripMenuItem.Name = "faultRecorderEventViewerToolStripMenuItem";
            this.faultRecorderEventViewerToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.faultRecorderEventViewerToolStripMenuItem.Text = "Fault Recorder Event Viewer";
            this.faultRecorderEventViewerToolStripMenuItem.Click += new System.EventHandler(this.faultRecorderEventViewerToolStripMenuItem_Click);
            // 
            // faultLocationToolStripMenuItem
            // 
            this.faultLocationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.faultLocexcelToolToolStripMenuItem});
            this.faultLocationToolStripMenuItem.Name = "faultLocationToolStripMenuItem";
            this.faultLocationToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.faultLocationToolStripMenuItem.Text = "Fault Location";
            this.faultLocationToolStripMenuItem.Visible = false;
            // 
            // faultLocexcelToolToolStripMenuItem
            // 
            this.faultLocexcelToolToolStripMenuItem.Name = "faultLocexcelToolToolStripMenuItem";
            this.faultLocexcelToolToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.faultLocexcelToolToolStripMenuItem.Text = "Excel Tool";
            this.faultLocexcelToolToolStripMenuItem.Click += new System.EventHandler(this.faultLocexcelToolToolStripMenuItem_Click);
            // 
            // ipsPlotToolStripMenuItem
            // 
            this.ipsPlotToolStripMenuItem.Name = "ipsPlotToolStripMenuItem";
            this.ipsPlotToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.ipsPlotToolStripMenuItem.Text = "AlvoliaPlot";
            this.ipsPlotToolStripMenuItem.Click += new System.EventHandler(this.ipsPlotToolStripMenuItem_Click);
            // 
            // manageAccountPermissionsToolStripMenuItem
            // 
            this.manageAccountPermissionsToolStripMenuItem.Name = "manageAccountPermissionsToolStripMenuItem";
            this.manageAccountPermissionsToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.manageAccountPermissionsToolStripMenuItem.Text = "Manage Access Permissions";
            this.manageAccountPermissionsToolStripMenuItem.Click += new System.EventHandler(this.manageAccountPermissionsToolStripMenuItem_Click);
            // 
            // sDCardPasswordToolStripMenuItem
            // 
            this.sDCardPasswordToolStripMenuItem.Name = "sDCardPasswordToolStripMenuItem";
            this.sDCardPasswordToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.sDCardPasswordToolStripMenuItem.Text = "SD Card Key Generator";
            this.sDCardPasswordToolStripMenuItem.Click += new System.EventHandler(this.sDCardPasswordToolStripMenuItem_Click);
            // 
            // sDCardDownloadConverterToolStripMenuItem
            // 
            this.sDCardDownloadConverterToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.datalogFilesToolStripMenuItem,
            this.oSCFilesToolStripMenuItem1,
            this.oSCFilesToolStripMenuItem,
            this.meteringCsvFileToolStripMenuItem});
            this.sDCardDownloadConverterToolStripMenuItem.Name = "sDCardDownloadConverterToolStripMenuItem";
            this.sDCardDownloadConverterToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.sDCardDownloadConverterToolStripMenuItem.Text = "SD Card Download Converter";
            // 
            // datalogFilesToolStripMenuItem
            // 
            this.datalogFilesToolStripMenuItem.Name = "datalogFilesToolStripMenuItem";
            this.datalogFilesToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.datalogFilesToolStripMenuItem.Text = "Datalog Files";
            this.datalogFilesToolStripMenuItem.Click += new System.EventHandler(this.datalogFilesToolStripMenuItem_Click);
            // 
            // oSCFilesToolStripMenuItem1
            // 
            this.oSCFilesToolStripMenuItem1.Name = "oSCFilesToolStripMenuItem1";
            this.oSCFilesToolStripMenuItem1.Size = new System.Drawing.Size(163, 22);
            this.oSCFilesToolStripMenuItem1.Text = "OSC Files";
            this.oSCFilesToolStripMenuItem1.Click += new System.EventHandler(this.oSCFilesToolStripMenuItem_Click);
            // 
            // oSCFilesToolStripMenuItem
            // 
            this.oSCFilesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Freq60hzMenuItem,
            this.Freq50hzMenuItem});
            this.oSCFilesToolStripMenuItem.Name = "oSCFilesToolStripMenuItem";
            this.oSCFilesToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.oSCFilesToolStripMenuItem.Text = "OSC Files";
            this.oSCFilesToolStripMenuItem.Visible = false;
            this.oSCFilesToolStripMenuItem.Click += new System.EventHandler(this.oSCFilesToolStripMenuItem_Click);
            // 
            // Freq60hzMenuItem
            // 
            this.Freq60hzMenuItem.Name = "Freq60hzMenuItem";
            this.Freq60hzMenuItem.Size = new System.Drawing.Size(103, 22);
            this.Freq60hzMenuItem.Tag = "60";
            this.Freq60hzMenuItem.Text = "60 Hz";
            this.Freq60hzMenuItem.Click += new System.EventHandler(this.Freq60hzMenuItem_Click);
            // 
            // Freq50hzMenuItem
            // 
            this.Freq50hzMenuItem.Name = "Freq50hzMenuItem";
            this.Freq50hzMenuItem.Size = new System.Drawing.Size(103, 22);
            this.Freq50hzMenuItem.Tag = "50";
            this.Freq50hzMenuItem.Text = "50 Hz";
            this.Freq50hzMenuItem.Click += new System.EventHandler(this.Freq50hzMenuItem_Click);
            // 
            // meteringCsvFileToolStripMenuItem
            // 
            this.meteringCsvFileToolStripMenuItem.Name = "meteringCsvFileToolStripMenuItem";
            this.meteringCsvFileToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.meteringCsvFileToolStripMenuItem.Text = "Metering csv File";
            this.meteringCsvFileToolStripMenuItem.Click += new System.EventHandler(this.meteringCsvFileToolStripMenuItem_Click);
            // 
            // fTPDownloadConverterToolStripMenuItem
            // 
            this.fTPDownloadConverterToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sOEFilesToolStripMenuItem,
            this.fLTFilesToolStripMenuItem,
            this.tSEFilesToolStripMenuItem});
            this.fTPDownloadConverterToolStripMenuItem.Name = "fTPDownloadConverterToolStripMenuItem";
            this.fTPDownloadConverterToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.fTPDownloadConverterToolStripMenuItem.Text = "FTP Download Converter";
            // 
            // sOEFilesToolStripMenuItem
            // 
            this.sOEFilesToolStripMenuItem.Name = "sOEFilesToolStripMenuItem";
            this.sOEFilesToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.sOEFilesToolStripMenuItem.Text = "SOE Files";
            this.sOEFilesToolStripMenuItem.Click += new System.EventHandler(this.sOEFilesToolStripMenuItem_Click);
            // 
            // fLTFilesToolStripMenuItem
            // 
            this.fLTFilesToolStripMenuItem.Name = "fLTFilesToolStripMenuItem";
            this.fLTFilesToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.fLTFilesToolStripMenuItem.Text = "FLT Files";
            this.fLTFilesToolStripMenuItem.Click += new System.EventHandler(this.fLTFilesToolStripMenuItem_Click);
            // 
            // tSEFilesToolStripMenuItem
            // 
            this.tSEFilesToolStripMenuItem.Name = "tSEFilesToolStripMenuItem";
            this.tSEFilesToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.tSEFilesToolStripMenuItem.Text = "TSE Files";
            this.tSEFilesToolStripMenuItem.Click += new System.EventHandler(this.tSEFilesToolStripMenuItem_Click);
            // 
            // dNPConfigurationEditorToolStripMenuItem
            // 
            this.dNPConfigurationEditorToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m7679ToolStripMenuItem,
            this.m7651DPACToolStripMenuItem});
            this.dNPConfigurationEditorToolStripMenuItem.Name = "dNPConfigurationEditorToolStripMenuItem";
            this.dNPConfigurationEditorToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.dNPConfigurationEditorToolStripMenuItem.Text = "DNP Configuration Editor";
            // 
            // m7679ToolStripMenuItem
            // 
            this.m7679ToolStripMenuItem.Name = "m7679ToolStripMenuItem";
            this.m7679ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.m7679ToolStripMenuItem.Text = "M-7679 R-PAC";
            this.m7679ToolStripMenuItem.Click += new System.EventHandler(this.m7679ToolStripMenuItem_Click);
            // 
            // m7651DPACToolStripMenuItem
            // 
            this.m7651DPACToolStripMenuItem.Name = "m7651DPACToolStripMenuItem";
            this.m7651DPACToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.m7651DPACToolStripMenuItem.Text = "M-7651A D-PAC";
            this.m7651DPACToolStripMenuItem.Click += new System.EventHandler(this.m7651DPACToolStripMenuItem_Click);
            // 
            // convertDownloadedDatalogToolStripMenuItem
            // 
            this.convertDownloadedDatalogToolStripMenuItem.Name = "convertDownloadedDatalogToolStripMenuItem";
            this.convertDownloadedDatalogToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.convertDownloadedDatalogToolStripMenuItem.Text = "Convert Downloaded Datalog";
            this.convertDownloadedDatalogToolStripMenuItem.Visible = false;
            this.convertDownloadedDatalogToolStripMenuItem.Click += new System.EventHandler(this.convertDownloadedDatalogToolStripMenuItem_Click);
            // 
            // recloseMonitorFileViewToolStripMenuItem
            // 
            this.recloseMonitorFileViewToolStripMenuItem.Name = "recloseMonitorFileViewToolStripMenuItem";
            this.recloseMonitorFileViewToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.recloseMonitorFileViewToolStripMenuItem.Text = "Reclose Monitor File View";
            this.recloseMonitorFileViewToolStripMenuItem.Visible = false;
            this.recloseMonitorFileViewToolStripMenuItem.Click += new System.EventHandler(this.recloseMonitorFileViewToolStripMenuItem_Click);
            // 
            // recloseFileViewerToolStripMenuItem
            // 
            this.recloseFileViewerToolStripMenuItem.Name = "recloseFileViewerToolStripMenuItem";
            this.recloseFileViewerToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.recloseFileViewerToolStripMenuItem.Text = "Trip Sequence Viewer";
            this.recloseFileViewerToolStripMenuItem.Click += new System.EventHandler(this.recloseFileViewerToolStripMenuItem_Click);
            // 
            // viewAuditLogToolStripMenuItem
            // 
            this.viewAuditLogToolStripMenuItem.Name = "viewAuditLogToolStripMenuItem";
            this.viewAuditLogToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.viewAuditLogToolStripMenuItem.Text = "View Audit Log";
            this.viewAuditLogToolStripMenuItem.Click += new System.EventHandler(this.viewAuditLogToolStripMenuItem_Click);
            // 
            // bannerSetupToolStripMenuItem
            // 
            this.bannerSetupToolStripMenuItem.Name = "bannerSetupToolStripMenuItem";
            this.bannerSetupToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.bannerSetupToolStripMenuItem.Text = "Banner Setup";
            this.bannerSetupToolStripMenuItem.Click += new System.EventHandler(this.bannerSetupToolStripMenuItem_Click);
            // 
            // viewFirmwareUpdateLogToolStripMenuItem
            // 
            this.viewFirmwareUpdateLogToolStripMenuItem.Name = "viewFirmwareUpdateLogToolStripMenuItem";
            this.viewFirmwareUpdateLogToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.viewFirmwareUpdateLogToolStripMenuItem.Text = "View Firmware Update Log";
            this.viewFirmwareUpdateLogToolStripMenuItem.Click += new System.EventHandler(this.viewFirmwareUpdateLogToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem,
            this.factoryModeAuthorizationToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Enabled = false;
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            this.contentsToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.contentsToolStripMenuItem.Text = "Contents";
            this.contentsToolStripMenuItem.Visible = false;
            // 
            // factoryModeAuthorizationToolStripMenuItem
            // 
            this.factoryModeAuthorizationToolStripMenuItem.Enabled = false;
            this.factoryModeAuthorizationToolStripMenuItem.Name = "factoryModeAuthorizationToolStripMenuItem";
            this.factoryModeAuthorizationToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.factoryModeAuthorizationToolStripMenuItem.Text = "Factory Mode Authorization";
            this.factoryModeAuthorizationToolStripMenuItem.Visible = false;
            this.factoryModeAuthorizationToolStripMenuItem.Click += new System.EventHandler(this.factoryModeAuthorizationToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Status_Information});
            this.statusStrip1.Location = new System.Drawing.Point(0, 524);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(962, 24);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // _Status_Information
            // 
            this._Status_Information.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this._Status_Information.Name = "_Status_Information";
            this._Status_Information.Size = new System.Drawing.Size(947, 19);
            this._Status_Information.Spring = true;
            this._Status_Information.Text = "Ready";
            this._Status_Information.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _ToolBar
            // 
            this._ToolBar.Location = new System.Drawing.Point(0, 24);
            this._ToolBar.Name = "_ToolBar";
            this._ToolBar.Size = new System.Drawing.Size(962, 25);
            this._ToolBar.TabIndex = 3;
            this._ToolBar.Text = "toolStrip1";
            // 
            // timerFileDrop
            // 
            this.timerFileDrop.Interval = 25;
            this.timerFileDrop.Tick += new System.EventHandler(this.timerFileDrop_Tick);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(962, 548);
            this.Controls.Add(this._ToolBar);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormMain";
            this.Text = "IPScom M-76xx Series (S-76xx)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.TextChanged += new System.EventHandler(this.FormMain_TextChanged);
            this.Resize += new System.EventHandler(this.FormMain_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
	}
}
