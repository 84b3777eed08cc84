/*
 * Builds the frequency soft-key panel for a digital video measurement: center frequency, its step,
 * channel number, channel number step, and a branch into the channel table menu. The constructor
 * creates and configures the keys first, then reads the standard name from the dictionary's parent
 * to choose help ids, which needs the keys to exist. Value changes on the channel number and
 * center frequency parameters, and activation of the panel, all lead to UpdateKeyState.
 * UpdateKeyState looks up the plan table to decide whether the channel key shows a number or
 * "---", and it fills the channel table readback.
 */
using System;
using System.Resources;
using System.Windows.Forms;

using Keysight.SA.Data;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.FrameworkCore;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.GraphUtilities;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasurementCore;
using Agilent.SA.Physics;
using Agilent.SA.Plot;
using Agilent.SA.PluginLoader;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Agilent.SA.Utils;


namespace Agilent.SA.Measurements
{
	public class DVBFreqPanelInfo : SoftPanelInfo
	{
		#region data members

		protected IActiveFunctionSoftKeyInfo _CenterFreq;
		protected IActiveFunctionSoftKeyInfo _CFStep;
		protected IActiveFunctionSoftKeyInfo _ChanNum;
		protected IActiveFunctionSoftKeyInfo _ChanNumStep;
		protected IOneOfNBranchSoftKeyInfo _ChanTable;
		protected IRotarySoftKeyInfo _Units;
		/// <summary>
		/// Supplies the plan table that UpdateKeyState searches for channel ranges and per-channel
		/// center frequencies.
		/// </summary>
		DVBUtilities m_DVBUtilities;
		IDoubleParameter m_ChanNum; //for event connect use
		IFrequencyParameter m_CF;	//for event connect use

		/// <summary>
		/// Name of the data dictionary's parent save/recall object; AddHelpMapID switches on it.
		/// </summary>
		string m_dtvStd;
		#endregion 

		#region constructors and overrides

		public DVBFreqPanelInfo(IDataDictionary dic)
			: this(dic, null)
		{

		}

		public DVBFreqPanelInfo(IDataDictionary dic, object[] constructorArgs)
			: base(dic, constructorArgs)
		{
			// Read here so the AddHelpMapID call at the end of the constructor can switch on it.
			m_dtvStd = ((ISaveRecallable)dic.Parent).Name;
			// Must come before the lines that use the key fields, because the key fields get their
			// instances only inside InitializePanel.
			InitializePanel();

			// UpdateKeyState also reads both of these; ConnectEvents and DisconnectEvents skip
			// either one when it is null.
			m_ChanNum = _dataDictionary.SafeGet<IDoubleParameter>("DVB Channel Number") as IDoubleParameter;
			m_CF = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency") as IFrequencyParameter;

            m_DVBUtilities = new DVBUtilities();

			// Has to follow InitializePanel, since it sets HelpContext on every key field.
			AddHelpMapID();
		}

		#endregion

		#region implementation

		private void InitializePanel()
		{
			// Each key must be created by the factory before any of its properties below can be
			// set.
			_CenterFreq = SoftKeyInfoFactory.CreateInstance(_CenterFreq);
			_CFStep = SoftKeyInfoFactory.CreateInstance(_CFStep);
			_ChanTable = SoftKeyInfoFactory.CreateInstance(_ChanTable);
			_ChanNum = SoftKeyInfoFactory.CreateInstance(_ChanNum);
			_ChanNumStep = SoftKeyInfoFactory.CreateInstance(_ChanNumStep);
			
			ResourceManager res;
			
			// Label, readback and title strings for this panel come from the resources tied to
			// this type.
			res = new ResourceManager(typeof(DVBFreqPanelInfo));
			
			#region Init _CenterFreq
			//
			// _CenterFreq
			//
			_CenterFreq.ButtonStyle = ActiveFunctionStyle.Data;
			_CenterFreq.LabelText1 = res.GetString("CFLabelText1");
			_CenterFreq.Enabled = true;
			_CFStep.HelpContext = 3059;
			_CenterFreq.KeyState = SoftKeyStates.Normal;
			_CenterFreq.Name = "_CenterFreq";
			_CenterFreq.UserEnabled = false;
			_CenterFreq.Visible = true;
			
			// Uses the same parameter name that m_CF is fetched under, so edits made through this
			// key reach OnCFValueChanged once events are connected.
			_CenterFreq.SelectedDataParameter =	_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
			
			_CenterFreq.Position = 1;
			#endregion
			#region Init _CFStep
			//
			// _CFStep
			//
			_CFStep.ButtonStyle = ActiveFunctionStyle.Binary;
			_CFStep.LabelText1 = res.GetString("CFStepLabelText1");
			_CFStep.BinaryLeftText = res.GetString("CFStepBinaryLeftText");
			_CFStep.BinaryRightText = res.GetString("CFStepBinaryRightText");
			_CFStep.Enabled = true;
			_CFStep.HelpContext = 3062;
			_CFStep.KeyState = SoftKeyStates.Normal;
			_CFStep.Name = "_CFStep";
			_CFStep.UserEnabled = false;
			_CFStep.Visible = true;
			
			_CFStep.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
			// Binary style: the key carries both the step value and a boolean state parameter,
			// with BinaryLeftText and BinaryRightText as the labels of its two states.
			_CFStep.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
			
			_CFStep.Position = 4;
			#endregion

			#region Init _ChanTable
			//
			// _ChanTable
			//
			_ChanTable.ButtonStyle = OneOfNBranchStyle.Data;
			_ChanTable.LabelText1 = res.GetString("ChanTableLableText1");
			_ChanTable.UserEnabled = true;
			_ChanTable.SelectedEnumParameter =	_dataDictionary.SafeGet<IEnumParameter>("DVB Channel Table");
			// Pressing this key opens the DVBChannelTablePanelInfo menu; UpdateKeyState later
			// shows the chosen table in this key's readbacks.
			_ChanTable.BranchContext = new SoftPanelActivationInfo(typeof(DVBChannelTablePanelInfo));
			_ChanTable.Position = 5;
			#endregion

			#region Init _ChanNum
			//
			// _ChanNum
			//
			_ChanNum.ButtonStyle = ActiveFunctionStyle.Data;
			_ChanNum.LabelText1 = res.GetString("ChanNumLableText1");
			_ChanNum.UserEnabled = true;
			_ChanNum.Enabled = true;
			_ChanNum.KeyState = SoftKeyStates.Normal;
			_ChanNum.Name = "_ChanNum";
			_ChanNum.Visible = true;
			_ChanNum.Position = 0;
			#endregion
			#region Init _ChanNumStep
			//
			// _ChanNumStep
			//
			_ChanNumStep.ButtonStyle = ActiveFunctionStyle.Data;
			_ChanNumStep.LabelText1 = res.GetString("ChanNumStepLableText1");
			_ChanNumStep.UserEnabled = true;
			_ChanNumStep.Enabled = true;
			_ChanNumStep.KeyState = SoftKeyStates.Normal;
			_ChanNumStep.Name = "_CenterFreq";
			_ChanNumStep.Visible = true;
			_ChanNumStep.SelectedDataParameter =	_dataDictionary.SafeGet<IIntParameter>("DVB Channel Number Step");
			_ChanNumStep.Position = 3;
			#endregion


			//Add KeyInfo
			Add(_CenterFreq);
			Add(_CFStep);
			Add(_ChanTable);
			Add(_ChanNum);
			Add(_ChanNumStep);

			Name = "FreqPanel";
			Title = res.GetString("Title");
			// Center frequency is the active function of this panel, and OnActiveContext refreshes
			// the channel and table displays whenever the panel context activates.
			ActiveFunction = _CenterFreq;
			ActiveContext = OnActiveContext;
		}
		
		private void AddHelpMapID()
		{
			// Picks the panel and per-key help ids by standard name; a name matching none of the
			// five cases leaves every help context as InitializePanel set it.
			switch(m_dtvStd)
			{
				#region DigitalVideo
				case ("DigitalVideo"):
					HelpContext = 31073;
					_ChanNum.HelpContext = 31074;
					_CenterFreq.HelpContext = 31075;
					_ChanNumStep.HelpContext = 31076;
					_CFStep.HelpContext = 31077;
					_ChanTable.HelpContext = 31078;
					break;
				#endregion
				#region DTMB
				case ("DTMB"):
					HelpContext = 30868;
					_ChanNum.HelpContext = 30869;
					_CenterFreq.HelpContext = 30870;
					_ChanNumStep.HelpContext = 30871;
					_CFStep.HelpContext = 30872;
					_ChanTable.HelpContext = 30873;
					break;		
				#endregion
				#region ISDB-T
				case ("ISDB-T"):
					HelpContext = 40276;
					_ChanNum.HelpContext = 40277;
					_CenterFreq.HelpContext = 40278;
					_ChanNumStep.HelpContext = 40279;
					_CFStep.HelpContext = 40280;
					_ChanTable.HelpContext = 40281;
					break;		
				#endregion
				#region CMMB
				case ("CMMB"):
					HelpContext = 40063;
					_ChanNum.HelpContext = 40064;
					_CenterFreq.HelpContext = 40065;
					_ChanNumStep.HelpContext = 40066;
					_CFStep.HelpContext = 40067;
					_ChanTable.HelpContext = 40068;
					break;		
				#endregion
				#region DigitalCATV
				case ("DigitalCATV"):
					HelpContext = 41906;
					_ChanNum.HelpContext = 41907;
					_CenterFreq.HelpContext = 41908;
					_ChanNumStep.HelpContext = 41911;
					_CFStep.HelpContext = 41912;
					_ChanTable.HelpContext = 41913;
					break;
				#endregion
			}
		}


		/// <summary>
		/// DisconnectEvents removes exactly these two handlers, so the two methods must stay paired
		/// when a parameter is added or removed.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			if(m_ChanNum != null)
				m_ChanNum.AfterValueChanged += OnChanNumValueChanged;
			if(m_CF != null)
				m_CF.AfterValueChanged += OnCFValueChanged;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			if(m_ChanNum != null)
				m_ChanNum.AfterValueChanged -= OnChanNumValueChanged;
			if(m_CF != null)
				m_CF.AfterValueChanged -= OnCFValueChanged;
		}

		private void OnActiveContext(System.Object sender, EventArgs e)
		{
			UpdateKeyState();
		}

		/// <summary>
		/// Both handlers refresh the channel key, because its text depends on the channel number
		/// and on whether the center frequency equals that channel's table frequency.
		/// </summary>
		private void OnChanNumValueChanged(object sender, EventArgs e)
		{
			// The refresh is queued through ControlsHelper.SafeBeginInvoke against ParentControl
			// instead of running inside the event; Invalidate then repaints the key with the new
			// DataText.
			ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate()
				{
					UpdateKeyState();
					((Control)_ChanNum.SoftKey).Invalidate();
				}));
		}

		private void OnCFValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate()
				{
					UpdateKeyState();
					((Control)_ChanNum.SoftKey).Invalidate();
				}));
		}

		/// <summary>
		/// Recomputes the enable state of the channel keys, the channel number text, and the
		/// channel table readback from the current parameters; it does nothing without a data
		/// dictionary.
		/// </summary>
		private void UpdateKeyState()
		{
			if (_dataDictionary != null)
			{
				IEnumParameter enumTableData = _dataDictionary.SafeGet<IEnumParameter>("DVB Channel Table");
				IEnumParameter enumSubTableDataNTSCM = _dataDictionary.SafeGet<IEnumParameter>("DVB NTSC-M Table");
				IEnumParameter enumSubTableDataNTSCJ = _dataDictionary.SafeGet<IEnumParameter>("DVB NTSC-J Table");
				IEnumParameter enumSubTableDataNTSCB = _dataDictionary.SafeGet<IEnumParameter>("DVB NTSC-B Table");
				IEnumParameter enumSubTableDataPalM = _dataDictionary.SafeGet<IEnumParameter>("DVB Pal-M Table");
				IEnumParameter enumSubTableDataPalI = _dataDictionary.SafeGet<IEnumParameter>("DVB Pal-I Table");
				IEnumParameter enumSubTableDataPalBG = _dataDictionary.SafeGet<IEnumParameter>("DVB Pal-B/G Table");
				IEnumParameter enumSubTableDataPalDK = _dataDictionary.SafeGet<IEnumParameter>("DVB Pal-D/K Table");
				IEnumParameter inputPort = _dataDictionary.SafeGet<IEnumParameter>("Input Port");

				#region/* Current chan detect*/
				// Channel keys are enabled only for the RF input; any other port, or no "Input
				// Port" parameter at all, disables all three and shows "---".
				if (inputPort != null && (SignalInput)inputPort.Value == SignalInput.RF)
				{
					_ChanNum.Enabled = true;
					_ChanNumStep.Enabled = true;
					_ChanTable.Enabled = true;

					if (m_ChanNum != null)
					{
						// Binding here means the channel key edits m_ChanNum only while RF is
						// selected.
						_ChanNum.SoftKey.SelectedDataParameter = m_ChanNum;

						System.Collections.Hashtable hshPlanTable = new System.Collections.Hashtable();
						string id = "";
						// GetPlanTable fills the hashtable and the id prefix for the current
						// table; every lookup key below is the id followed by "." and a field name
						// or channel number.
						m_DVBUtilities.GetPlanTable(_dataDictionary, ref hshPlanTable, ref id);
						// Ceiling moves a fractional channel up to the next whole one, e.g. 5.2
						// becomes 6, while 6.0 stays 6.
						int chanNtmp = (int)Math.Ceiling(m_ChanNum.Value);
						if (hshPlanTable.Contains(id + "." + DVBUtilities.Name_StartChan) && hshPlanTable.Contains(id + "." + DVBUtilities.Name_ChanNum))
						{
							int minStartChan = (int)hshPlanTable[id + "." + DVBUtilities.Name_StartChan];
							// The accepted range runs from start to start plus count, both ends
							// included: start 2 with count 12 accepts 2 through 14. Outside it, or
							// if either key is missing, DataText keeps its previous text.
							int maxStartChan = (int)hshPlanTable[id + "." + DVBUtilities.Name_StartChan] + (int)hshPlanTable[id + "." + DVBUtilities.Name_ChanNum];

							if (chanNtmp >= minStartChan && chanNtmp <= maxStartChan)
							{
								// Each channel entry is itself a hashtable, keyed by id, channel
								// and the Name_ChanCF field name joined with dots.
								System.Collections.Hashtable hshPlan = (System.Collections.Hashtable)hshPlanTable[id + "." + chanNtmp.ToString()];
								string IdCFinHS=id + "." + chanNtmp.ToString()+ "." + DVBUtilities.Name_ChanCF;
								if (hshPlan.Contains(id + "." + chanNtmp.ToString() + "." + DVBUtilities.Name_ChanCF))
								{
									// Compared with ==, so the number shows only when the center
									// frequency equals the table value for that channel exactly;
									// any offset, however small, shows "---".
									if (m_CF.Value == (double)hshPlan[IdCFinHS])
									{
										_ChanNum.SoftKey.DataText = chanNtmp.ToString();
									}
									else
									{
										_ChanNum.SoftKey.DataText = "---";
									}
								}
								else
								{
									_ChanNum.SoftKey.DataText = "---";
								}
							}
						}
					}
				}
				else
				{
					_ChanNum.SoftKey.DataText = "---";
					_ChanNum.Enabled = false;
					_ChanNumStep.Enabled = false;
					_ChanTable.Enabled = false;
				}
				#endregion
				// The readback is filled only when the main table parameter and all seven
				// sub-table parameters exist; otherwise both readbacks keep their previous text.
				if (enumTableData != null &&
					enumSubTableDataNTSCM != null &&
					enumSubTableDataNTSCJ != null &&
					enumSubTableDataNTSCB != null &&
					enumSubTableDataPalM != null &&
					enumSubTableDataPalI != null &&
					enumSubTableDataPalBG != null &&
					enumSubTableDataPalDK != null) 
				{

					// Readback1 names the chosen table and Readback2 shows the value of that
					// table's own sub-table parameter, e.g. NTSM_J gives "NTSC-J" plus the NTSC-J
					// sub-table value; any other value leaves both readbacks as they were.
					switch((DVBCommonStateFactory.enumChannelTable)enumTableData.Value)
					{
						#region case enumTable.NTSM_M:
						case DVBCommonStateFactory.enumChannelTable.NTSM_M:
							_ChanTable.Readback1 = "NTSC-M";
							_ChanTable.Readback2 = enumSubTableDataNTSCM.Value.ToString();
							break;
						#endregion
						#region case enumTable.NTSM_J:
						case DVBCommonStateFactory.enumChannelTable.NTSM_J:
							_ChanTable.Readback1 = "NTSC-J";
							_ChanTable.Readback2 = enumSubTableDataNTSCJ.Value.ToString();
							break;
						#endregion
						#region case enumTable.NTSM_B:
						case DVBCommonStateFactory.enumChannelTable.NTSM_B:
							_ChanTable.Readback1 = "NTSC-B";
							_ChanTable.Readback2 = enumSubTableDataNTSCB.Value.ToString();
							break;
						#endregion
						#region case enumTable.Pal_M:
						case DVBCommonStateFactory.enumChannelTable.Pal_M:
							_ChanTable.Readback1 = "PAL-M";
							_ChanTable.Readback2 = enumSubTableDataPalM.Value.ToString();
							break;
						#endregion
						#region case enumTable.Pal_I:
						case DVBCommonStateFactory.enumChannelTable.Pal_I:
							_ChanTable.Readback1 = "PAL-I";
							_ChanTable.Readback2 = enumSubTableDataPalI.Value.ToString();
							break;
						#endregion
						#region case enumTable.Pal_B:
						case DVBCommonStateFactory.enumChannelTable.Pal_B:
							_ChanTable.Readback1 = "PAL-B/G";
							_ChanTable.Readback2 = enumSubTableDataPalBG.Value.ToString();
							break;
						#endregion
						#region case enumTable.Pal_D:
						case DVBCommonStateFactory.enumChannelTable.Pal_D:
							_ChanTable.Readback1 = "PAL-D/K";
							_ChanTable.Readback2 = enumSubTableDataPalDK.Value.ToString();
							break;
						#endregion
					}
				}
			}
		}
		#endregion

		#region properties

	
		public IActiveFunctionSoftKeyInfo CenterFreq
		{
			get { return _CenterFreq; }
		}

		public IActiveFunctionSoftKeyInfo CFStep
		{
			get { return _CFStep; }
		}

		public IActiveFunctionSoftKeyInfo ChanNum
		{
			get { return _ChanNum; }
		}
		public IActiveFunctionSoftKeyInfo ChanNumStep
		{
			get { return _ChanNumStep; }
		}

		public IRotarySoftKeyInfo FreqChanUnit
		{
			get { return _Units; }
		}
		#endregion


	}
}
