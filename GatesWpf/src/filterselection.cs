/*
 * A WPF dialog lets the user pick status-bit descriptions from a list narrowed by function
 * checkboxes. The constructor maps each checkbox to name prefixes or suffixes, switches on
 * disabled checkboxes whose patterns match a status bit name from the supplied converter, and
 * fills the list once the window has loaded. Every checkbox click rebuilds the list through
 * FilterList. The OK button copies the selected lines into FilterString and FilterOutput and
 * closes, and selecting a line shows help text looked up in a static dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GatesWpf
{
	/// <summary>
	/// Interaction logic for filterselection.xaml
	/// </summary>
	public partial class filterselection : Window
	{
		/// <summary>
		/// Set by button1_Click to the selected lines, each followed by CRLF, and also writable
		/// through FilterString.
		/// </summary>
		private string m_strList;
		/// <summary>
		/// Supplies the status bit names and their display descriptions; when null, no checkbox is
		/// enabled here and the list is not filled on load.
		/// </summary>
		private ClassStatusBitsConversion sbc;
		/// <summary>
		/// Checkbox to name prefixes tested with StartsWith; in FilterList a prefix beginning with
		/// "=" also matches a name equal to the rest of it.
		/// </summary>
		private Dictionary<CheckBox, List<string>> functionFilters = new Dictionary<CheckBox, List<string>>();
		/// <summary>
		/// Checkbox to name suffixes tested with EndsWith; FilterList applies these after the
		/// prefix filters.
		/// </summary>
		private Dictionary<CheckBox, List<string>> functionEndsWith = new Dictionary<CheckBox, List<string>>();
		/// <summary>
		/// Filled by button1_Click with each selected line, in addition to the joined FilterString.
		/// </summary>
		private List<string> m_outputList = new List<string>();

		public string FilterString
		{
			get { return m_strList; }
			set { m_strList = value; }
		}
		public List<string> FilterOutput
		{
			get { return m_outputList; }
		}
		
		public filterselection( ClassStatusBitsConversion sbc )
		{
			// Must run first so the checkbox fields exist before initCheckBoxDict uses them as
			// dictionary keys.
			InitializeComponent();
			

			this.sbc = sbc;
			initCheckBoxDict();
			// Depends on the dictionaries being filled by the previous call.
			disableNotUsedFilters();
			
			if( sbc != null )
            {
                // Filling waits for Loaded so the list view is ready before items are added.
                this.Loaded += (sender, e) =>
                {
                    FillListView();
                };
            }
		}

		/// <summary>
		/// For each named status bit, enables at most one still-disabled checkbox per dictionary,
		/// the first in enumeration order whose pattern matches. Example: if F27 and F27 3-phase
		/// are both disabled, a name starting "F27_1_3" enables only F27, because it also starts
		/// with "F27_1_"; a later matching name finds F27 enabled and enables the 3-phase box.
		/// Checkboxes are never disabled here.
		/// </summary>
		private void disableNotUsedFilters()
		{
			if( sbc == null )
			{
				return;
			}

			ObservableCollection<IPSLogicCmn.Statusbits> listStatus = sbc.getStatusBitsList();

			foreach( IPSLogicCmn.Statusbits sbItem in listStatus )
			{
				if( !string.IsNullOrEmpty( sbItem.nameSB))
				{
					foreach( KeyValuePair< CheckBox, List<string>> pairs in functionEndsWith )
					{

						if( pairs.Key.IsEnabled == false && pairs.Value.Any( pref =>sbItem.nameSB.EndsWith( pref ) ) )
						{
							pairs.Key.IsEnabled = true;
							break;
						}
					}

					foreach( KeyValuePair< CheckBox, List<string>> pairs in functionFilters )
					{

						if( pairs.Key.IsEnabled == false && pairs.Value.Any( suff=>sbItem.nameSB.StartsWith( suff ) ) )
						{
							pairs.Key.IsEnabled = true;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Each checkbox can be added only once, since Dictionary.Add throws on a duplicate key.
		/// Patterns use the default culture-sensitive StartsWith and EndsWith.
		/// </summary>
		private void initCheckBoxDict()
		{
			functionEndsWith.Add( checkBoxTrip, new List<string>{"_T" } );
			functionEndsWith.Add( checkBoxPickup, new List<string>{"_P" } );

			functionFilters.Add( checkBoxF25, new List<string>{"F25_" } );

			// The "F27_n_" entries also match three-phase names such as "F27_1_3...", so those
			// pass this checkbox as well as the 3-phase one.
			functionFilters.Add( checkBoxF27, new List<string>{"F27_1A" ,
																"F27_1B" ,
																"F27_1C" ,
																"F27_2A" ,
																"F27_2B" ,
																"F27_2C" ,
																"F27_3A" ,
																"F27_3B" ,
																"F27_3C" ,
																"F27_4A" ,
																"F27_4B" ,
																"F27_4C" ,
																"F27PP_" ,
																"F27VX_",
																"ANY_F27",
																"F27_1_",
																"F27_2_",
																"F27_3_",
																"F27_4_"} );

			functionFilters.Add( checkBoxF27_3PH, new List<string>{"F27_1_3",
																		"F27_2_3",
																		"F27_3_3",
																		"F27_4_3",
																		"F27_5_3",
																		"F27_6_3",
																		"F27_7_3",
																		"F27_8_3"} );

			functionFilters.Add( checkBoxF32, new List<string>{"F32_" } );

			functionFilters.Add( checkBoxF50P, new List<string>{"F50_",
																"F50G_",
																"F50N_",
																"F50Q_",
																"F50BF_",
																"ANY_F50"} );

			functionFilters.Add( checkBoxF51P, new List<string>{"F51_",
																"F51G_",
																"F51N_",
																"F51Q_",
																"ANY_F51"} );

			functionFilters.Add( checkBoxF59, new List<string>{"F59_1A",
																"F59_1B",
																"F59_1C",
																"F59_2A",
																"F59_2B",
																"F59_2C",
																"F59_3A",
																"F59_3B",
																"F59_3C",
																"F59_4A",
																"F59_4B",
																"F59_4C",
																"F59PP_",
																"F59N_",
																"F59G_",
																"F59Q_",
																"F59VX_",
																"F59I_",
																"ANY_F59",
																"EXTRA_F59",
																"EXTRA_F59_P",
																"EXTRA_F59_T",
																"F59_1_",
																"F59_2_",
																"F59_3_",
																"F59_4_"} );
			functionFilters.Add( checkBoxF59_3PH, new List<string>{"F59_1_3",
																	"F59_2_3",
																	"F59_3_3",
																	"F59_4_3",
																	"F59_5_3",
																	"F59_6_3",
																	"F59_7_3",
																	"F59_8_3"} );

			functionFilters.Add( checkBoxF67, new List<string>{"F67_",
																"F67N_",
																"F67G_",
																"F67Q_"} );

			functionFilters.Add( checkBoxF74, new List<string>{"F74TC_",
																"F74CC_"} );

			functionFilters.Add( checkBoxF81, new List<string>{"F81_" ,
																"F81R_",
																"ANY_F81"} );


			functionFilters.Add( checkBoxTHD, new List<string>{"FTHD_" } );

			// A bare prefix matches any name starting with these letters, not only a whole word.
			functionFilters.Add( checkBoxIn, new List<string>{"IN" } );
			functionFilters.Add( checkBoxOut, new List<string>{"OUT" } );
			functionFilters.Add( checkBoxButton, new List<string>{"Button" } );
			// "OKLED" and "BLINKLED" need their own entries because matching is by prefix, not by
			// substring.
			functionFilters.Add( checkBoxLED, new List<string>{"LED", "OKLED", "BLINKLED" } );
			functionFilters.Add( checkBoxRemoteIn, new List<string>{"REMOTEIN" } );


			functionFilters.Add( checkBox46, new List<string>{"F46DT_",
																"F46IT_",
																"ANY_F46"} );

			functionFilters.Add( checkBox47, new List<string>{"F47_" } );
			functionFilters.Add( checkBoxAR, new List<string>{"FAR_" } );

			functionFilters.Add( checkBoxIPS, new List<string>{"FIPS_" } );

			functionFilters.Add( checkBoxCL, new List<string>{"FCL_",
																"FCLP_"} );

			functionFilters.Add( checkBoxPSM, new List<string>{"DCM_"} );
			functionFilters.Add( checkBox60FL, new List<string>{"F60FL_" } );

			functionFilters.Add( checkBoxTrip2, new List<string>{"TRIP" } );

			// "=CLOSEB" matches only the exact name "CLOSEB" in FilterList, while
			// disableNotUsedFilters tests it with plain StartsWith.
			functionFilters.Add( checkBoxClose2, new List<string>{"CLOSE_BR",
																	"CLOSE_T",
																	"CLOSEOUT",
																	"CLOSEA" ,
																	"=CLOSEB",
																	"CLOSEC"} );

			functionFilters.Add( checkBoxSect, new List<string>{"SECT_",
																"FSECTION_"} );

			functionFilters.Add( checkBoxLS, new List<string>{"LS_",
																"LOOPSCHEME_"} );

			functionFilters.Add( checkBoxCLBL, new List<string>{"CLOSEBLOCK",
																"CLOSE_BLK_"} );

			functionFilters.Add( checkBoxHLT, new List<string>{"FHLT",
																"ANY_HLT_"} );

			functionFilters.Add( checkBoxCM_IPS, new List<string>{"FCIPS_"} );

			functionFilters.Add( checkBoxPT, new List<string>{ "POWER_TARGETS_"
															,"POWER_TARGET_"} );
															
															
		functionFilters.Add( checkBox46BC, new List<string>{"F46BC_" } );
		
		functionFilters.Add( checkBoxBATT, new List<string>{"BATT" } );
		functionFilters.Add( checkBoxVout_IPS, new List<string>{"IPSVOUT" } );
		functionFilters.Add( checkBoxVout_CSIPS, new List<string>{"CIPSVOUT" } );
		
		}

		/// <summary>
		/// Rebuilds the list from scratch, showing the description of each status bit whose name
		/// passes FilterList. If sbc is null or any step throws, the catch shows "Filter Error" and
		/// the list keeps the items added before the failure.
		/// </summary>
		private void FillListView()
		{
			List<string> RemoteInstrings = new List<string>();
			int startIndex = 0;
			listView1.Items.Clear();
			try
			{
				ObservableCollection<IPSLogicCmn.Statusbits> listStatus = sbc.getStatusBitsList();
				foreach( IPSLogicCmn.Statusbits sbItem in listStatus )
				{
					if( !string.IsNullOrEmpty( sbItem.nameSB ) && FilterList( sbItem.nameSB ) )
					{
						if( sbItem.nameSB.Equals("REMOTEIN1") )
						{
							// Records how many items were added before REMOTEIN1, which sets where
							// the remote-in block goes; if REMOTEIN1 does not pass the filter, the
							// block goes to the top.
							startIndex = listView1.Items.Count;
						}

						// Non-volatile remote-in entries are held back and kept together, while
						// names containing VOLATILE stay in source order.
						if( sbItem.nameSB.Contains("REMOTEIN") && !sbItem.nameSB.Contains("VOLATILE") )
						{
							RemoteInstrings.Add( sbc.GetDescriptionFromFunction( sbItem.nameSB ) );
						}
						else
						{
							listView1.Items.Add( sbc.GetDescriptionFromFunction( sbItem.nameSB ) );
						}
					}
				}
				//complicated remote in stuff
				if( RemoteInstrings.Count > 0 )
				{
					for( int i = 0; i < RemoteInstrings.Count; i++ )
					{
						
						// Example: with 5 items added before REMOTEIN1 and 3 held-back entries,
						// these land at positions 5, 6 and 7, and later items shift down.
						listView1.Items.Insert( startIndex + i, RemoteInstrings[i] );
					}
				}
			}
			catch
			{
				MessageBox.Show( "Filter Error" );
			}
		}

		/// <summary>
		/// Returns whether a status bit name is shown. With no checkbox ticked, every name passes.
		/// Otherwise the name must match a ticked prefix checkbox if any is ticked, and a ticked
		/// suffix checkbox if any is ticked. Example: with F50 and Trip ticked, a name like
		/// "F50_X_T" passes and "F50_X_P" fails.
		/// </summary>
		private bool FilterList( string strcheck )
		{
			bool ret = true;
			bool isFound = false;
			// When checkBoxOther is ticked, every pattern list counts as ticked and the result is
			// negated, so only names matching no pattern at all are shown.
			bool filterInvert = checkBoxOther.IsChecked == true;

			if( strcheck.Contains("SmartFuncState") )
			{
				// Lets these names match the "Button" prefix.
				strcheck = "Button_"+strcheck;
			}

			// Names starting ANY_ or EXTRA_F are hidden unless checkBoxAny is ticked; an
			// indeterminate checkbox does not hide them.
			if( checkBoxAny.IsChecked == false )
			{
				if( strcheck.StartsWith("ANY_") ||
					strcheck.StartsWith("EXTRA_F")	)
				{
					return false;
				}
			}

			
			foreach( KeyValuePair< CheckBox, List<string>> pairs in functionFilters )
			{
				// ret is reset for each considered checkbox but the loop breaks on the first
				// match, so afterwards ret is true only if some considered list matched, or stays
				// true if none was considered.
				if( pairs.Key.IsChecked == true || filterInvert )
				{
					isFound = true;
					ret = false;

					if( pairs.Value.Any(templ =>strcheck.StartsWith( templ ) 
												|| (templ.StartsWith("=") 
														&& strcheck == templ.Substring(1)))) 
					{
						ret = true;
						break;
					}
				}
			}

			// The suffix pass runs when inverting and no prefix matched, when a ticked prefix
			// matched, or when no prefix list was considered; a failed prefix match skips it and
			// returns false.
			if( (filterInvert && !ret) || (!filterInvert && isFound && ret) || !isFound )
			{
				foreach( KeyValuePair< CheckBox, List<string>> pairs in functionEndsWith )
				{
					if( pairs.Key.IsChecked == true || filterInvert )
					{
						// If no suffix checkbox is considered, ret keeps the prefix result.
						ret = false;
				
						if( pairs.Value.Any(temp =>strcheck.EndsWith( temp ) ) ) 
						{
							ret = true;
							break;
						}
					}
				}
			}

			if(filterInvert)
			{
				// In invert mode, ret true means the name matched some prefix or suffix, so it is
				// hidden.
				return !ret;
			}

			return ret;
		}

		/// <summary>
		/// Joins the selected lines with a CRLF after each one, stores them in both outputs and
		/// closes the dialog.
		/// </summary>
		void button1_Click(object sender, RoutedEventArgs e)
		{
			string strtmp = "";

			foreach( string str in listView1.SelectedItems )
			{
				strtmp = strtmp + str +"\r\n";
				m_outputList.Add( str );
			}

			m_strList = strtmp;

			Close();
		}

		/// <summary>
		/// Any checkbox click refills the whole list with the current filter state.
		/// </summary>
		void Function_Checkbox_Clicked( object sender, RoutedEventArgs e )
		{
			FillListView();
		}

		/// <summary>
		/// Shows help text for the selected line; when the selection is cleared, SelectedItem is
		/// null and the exception is swallowed, leaving the previous text.
		/// </summary>
		private void listView1_SelectionChanged( object sender, SelectionChangedEventArgs e )
		{
			try
			{
				var item = listView1.SelectedItem.ToString();
				textBox1.Text = FindDisplayStringFromFile(item);
			}
			catch
			{
				//Do nothing
			}
		}

		/// <summary>
		/// Keys must equal the list line text exactly, including case and the trailing space in the
		/// first key; unmatched lines get no help text.
		/// </summary>
		public static Dictionary<string, string> StatusBit_Labels_Dictionary = new Dictionary<string, string>
		{
			{"LED_OK ", "LED_OK : This signal is active if there is no any active alarm."},
			{"Three_Phase_Breaker", "Three_Phase_Breaker: Active if the breaker type is three phase"},
			{"Single_Phase_Breaker", "Single_Phase_Breaker: Active if the breaker type is single phase"},
			{"TRIP_A", "TRIP_A: Active if Phase A is in Trip state"},
			{"TRIP_B", "TRIP_B: Active if Phase B is in Trip state"},
			{"TRIP_C", "TRIP_C: Active if Phase C is in Trip state"},
			{"CLOSE_A", "CLOSE_A: Active if Phase A is in Close State"},
			{"CLOSE_B", "CLOSE_B: Active if Phase B is in Close state"},
			{"CLOSE_C", "CLOSE_C: Active if Phase C is in close state"},
			{"Ground_Disable", "Ground_Disable: Active if Ground disable command is activated through smart functions."},
			{"Reclose_Disable", "Reclose_Disable: Active if Ground disable command is activated through smart functions or hotline tag is enabled"},
			{"Lock_Enable","Lock_Enable: Active if Lock command is activated through smart functions"},
			{"Remote_Disable", "Remote_Disable: Active if Remote Enable command is activated through smart functions/button"},
			{"Hot_Line_Tag", "Hot_Line_Tag: Active if Hot Line Tag command is activated through smart functions/button"},
			{"HLT/MM", "HLT/MM: Active if Hot Line Tag/Maintenance Mode command is activated through smart functions/button"},
			{"TRIPOUT", "TRIPOUT: Active if Trip output is set"},
			{"CLOSEOUT", "CLOSEOUT: Active if Close output is set"},
			{"IRIG_B", "IRIG_B: Active if IRIG_B signal is  synchronized"},
			{"Protection_Enable", "Protection_Enable:  Active if ‘Any Protection Function Block’ is activated through smart functions/button"},
			{"RESET", "RESET: Active if Reset command is activated through smart functions/button"},
			{"Battery_OK", "Battery_OK: Active if there is no battery issue (no battery load failure and battery is properly detected)"},
			{"79_LOCKOUT", "79_LOCKOUT: Active if the relay is in 79 lockout state (three phase)"},
			{"Blink_LED", "Blink_LED: It is possible to add blinking feature for LEDs"},
			{"Profile_Switch", "Profile_Switch: Active if there is profile switch"},
			{"SF6_Input_OK", "SF6_Input_OK: Active if no Gas pressure error or Gas pressure is not less than the lower limit"},
			{"Write_Activity", "Write_Activity: Active (fast blinking) if EEPROM/Flash/MMC write activity is taking place"},
			{"Close_Timing", "Close_Timing: Active if it is timing for close (Three phase)"},
			{"Reset_From_Lockout", "Reset_From_Lockout: Active for the until Reset from lockout timer expires"},
			{"Battery_Not_Charging", "Battery_Not_Charging: Active if there is battery charging issue"},
			{"Battery_Load_Test_Fail", "Battery_Load_Test_Fail: Active if there is battery load test failure"},
			{"Battery_Not_Present", "Battery_Not_Present: Active if battery is not detected with detection algorithm"},
			{"AC_Power_Error", "AC_Power_Error: Active if there is an issue with the AC input power"},
			{"Power_Supply_OK", "Power_Supply_OK: Active if there is no high/low DC voltage alarm reported from DSP"},
			{"79_LOCKOUT_A","79_LOCKOUT_A: Active if phase A is in 79 lockout state"},
			{"79_LOCKOUT_B","79_LOCKOUT_B: Active if phase B is in 79 lockout state"},
			{"79_LOCKOUT_C","79_LOCKOUT_C: Active if phase C is in 79 lockout state"},
			{"SELECTPHASES_ABC","SELECTPHASES_ABC: Active if  Select Phase is activated through smart functions/button and three phase is selected"},
			{"SELECTPHASE_A","SELECTPHASE_A: Active if  Select Phase is activated through smart functions/button and phase A is selected"},
			{"SELECTPHASE_B","SELECTPHASE_B: Active if  Select Phase is activated through smart functions/button and phase B is selected"},
			{"SELECTPHASE_C","SELECTPHASE_C: Active if  Select Phase is activated through smart functions/button and phase C is selected"},
			{"SELECT_NONE","SELECT_NONE: This item is not assigned (used)"},
			{"CLOSE_TIMINGA","CLOSE_TIMINGA: Active if it is timing for close phase A"},
			{"CLOSE_TIMINGB","CLOSE_TIMINGB: Active if it is timing for close phase B"},
			{"CLOSE_TIMINGC","CLOSE_TIMINGC: Active if it is timing for close phase C"}
		};

        /// <summary>
        /// Returns the help text for an exact key, or an empty string when the key is absent, which
        /// clears the text box.
        /// </summary>
        public string FindDisplayStringFromFile(string fileKey)
        {
            if (StatusBit_Labels_Dictionary.ContainsKey(fileKey))
            {
                return StatusBit_Labels_Dictionary[fileKey];
            }
            return "";
        }
    }
}
