/*
 * Builds three soft-key panels for Tx power setup. TxPowerPanelInfo holds an Average On/Off rotary
 * key and two branch keys, which open TxPowerTestRangePanelInfo and TxPowerLimitsPanelInfo. The
 * limits panel holds a Limits On/Off key plus entry keys for total power and peak power spectral
 * density, and the test-range panel holds From Burst and To Burst keys. Every constructor creates
 * and configures its keys before BindData links them to entries of the IDataDictionary it was
 * given, because BindData writes into those keys.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.Application.Utility;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Archer.External;
using Agilent.SA.DataSource;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Utilities.SCPI;
using Keysight.SA.Data;
using Keysight.SA.Instrument;

//$ EXTERNALCONTENT START:SA_Main file:UI/PresentationSource.Pc/FrameworkPresentationCommon/Source/CommonPanelsProducer.cs#26
using Agilent.SA.Measurements.QpskEvm;
//$ EXTERNALCONTENT END:SA_Main file:UI/PresentationSource.Pc/FrameworkPresentationCommon/Source/CommonPanelsProducer.cs

namespace Agilent.SA.Measurements.CombinedWlan
{
	/// <summary>
	/// This class represents the panel info for the Tx Power panel.
	/// </summary>
	public class TxPowerPanelInfo : SoftPanelInfo
	{
		#region Controls
		/// <summary>
		/// BindData binds this key to the "TxPowerAverageState" boolean.
		/// </summary>
		private IRotarySoftKeyInfo m_averageButton;
		private IBranchSoftKeyInfo m_testRangeButton;
		private IBranchSoftKeyInfo m_limitsButton;
		#endregion

		/// <summary>
		/// The dictionary is handed to the base class, and BindData reads it back as
		/// _dataDictionary.
		/// </summary>
		public TxPowerPanelInfo(IDataDictionary data)
			: base(data)
		{
			// This creates the keys and must come before BindData, which would otherwise
			// dereference a null m_averageButton.
			InitializeLimitsPanel();
			BindData();
		}

		#region Panel Initialization
		//**************************************************************
		//		Panel Initialization
		//**************************************************************
        private void InitializeLimitsPanel()
		{
			// Each field is still null when it is passed in. The factory result replaces it after
			// a cast to the field's interface, and a result of any other type throws
			// InvalidCastException.
			this.m_averageButton = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(this.m_averageButton);
			this.m_testRangeButton = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(this.m_testRangeButton);
            this.m_limitsButton = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(this.m_limitsButton);

			this.m_averageButton.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Mode1;
            this.m_averageButton.LabelText1 = "Average";
            this.m_averageButton.Name = "m_averageButton";
            this.m_averageButton.UserEnabled = false;
            // The two labels are the rotary key's states for the boolean that BindData binds.
            this.m_averageButton.AddElement("On", "Off");

            this.m_testRangeButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Mode1;
            this.m_testRangeButton.HelpContext = -1;
            this.m_testRangeButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.m_testRangeButton.Name = "m_testRangeButton";
            this.m_testRangeButton.LabelText1 = "Test Range";
            this.m_testRangeButton.UserEnabled = false;
            // The activation info names only the panel type and passes no extra arguments. Both
            // branch target panels in this file take just an IDataDictionary.
            this.m_testRangeButton.BranchContext = new SoftPanelActivationInfo(typeof(TxPowerTestRangePanelInfo));

			this.m_limitsButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Mode1;
			this.m_limitsButton.HelpContext = -1;
            this.m_limitsButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
			this.m_limitsButton.LabelText1 = "Limits";
			this.m_limitsButton.Name = "m_limitsButton";
			this.m_limitsButton.UserEnabled = false;
            this.m_limitsButton.BranchContext = new SoftPanelActivationInfo(typeof(TxPowerLimitsPanelInfo));
            
            // Keys join the panel only after all of their properties are set.
            this.Add(this.m_averageButton);
            this.Add(this.m_testRangeButton);
            this.Add(this.m_limitsButton);

            this.HelpContext = -1;
			this.Name = "TxPowerPanelInfo";
			this.Title = "Tx Power Setting";
		}

        //Initialization - end
		#endregion
    
		#region Events
		protected override void ConnectEvents()
		{
			// Only the base behaviour runs. A subscription added here needs a matching removal in
			// DisconnectEvents.
			base.ConnectEvents();
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
		}
		#endregion

		private void BindData()
		{
            // Because of 'as', a dictionary entry of another type binds null instead of throwing.
            this.m_averageButton.SelectedBooleanParameter = _dataDictionary["TxPowerAverageState"] as IBooleanParameter;
		}
    } //class TxPowerPanelInfo

	/// <summary>
	/// This class represents the panel info for the Tx Power-Limits Branch panel.
	/// </summary>
	public class TxPowerLimitsPanelInfo : SoftPanelInfo
	{
		#region Controls
		/// <summary>
		/// This rotary On/Off key is bound to the "TxPowerLimitState" boolean in BindData.
		/// </summary>
		private IRotarySoftKeyInfo m_limitsButton;
		private IActiveFunctionSoftKeyInfo m_totalPowerButton;
        private IActiveFunctionSoftKeyInfo m_peakPSDButton;
		#endregion
        /// <summary>
        /// This panel is the target of the Limits branch key in TxPowerPanelInfo. Its keys are
        /// created before they are bound.
        /// </summary>
        public TxPowerLimitsPanelInfo(IDataDictionary dic)
            : base(dic)
		{
			InitializePanel();
			BindData();
		}

		private void BindData()
		{
            this.m_limitsButton.SelectedBooleanParameter = _dataDictionary["TxPowerLimitState"] as IBooleanParameter;
            // Total Power is bound to an amplitude parameter, while peak PSD uses a plain double.
            // Each direct cast throws InvalidCastException if its entry has another type.
            this.m_totalPowerButton.SelectedDataParameter = (Keysight.SA.Data.IAmplitudeParameter)_dataDictionary.SafeGet("TxTotalPowerLimit");
            this.m_peakPSDButton.SelectedDataParameter = (Keysight.SA.Data.IDoubleParameter)_dataDictionary.SafeGet("TxPowerPSDLimit");
		}

		#region Panel Initialization
		//**************************************************************
		//		Panel Initialization
		//**************************************************************
		private void InitializePanel()
		{
            this.m_limitsButton = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(this.m_limitsButton);
            this.m_totalPowerButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(this.m_totalPowerButton);
            this.m_peakPSDButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(this.m_peakPSDButton);

            this.m_limitsButton.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Mode1;
            this.m_limitsButton.LabelText1 = "Limits";
            this.m_limitsButton.Name = "m_limitsButton";
            this.m_limitsButton.UserEnabled = false;
            this.m_limitsButton.AddElement("On", "Off");

            this.m_totalPowerButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Mode1;
            this.m_totalPowerButton.LabelText1 = "Total Power";
            this.m_totalPowerButton.Name = "m_totalPowerButton";
            this.m_totalPowerButton.UserEnabled = false;
            this.m_totalPowerButton.HelpContext = -1;

            // The caption is split over LabelText1 and LabelText2 and reads "Peak Power Spectrum
            // Density". This key uses Mode2, while the other keys use Mode1.
            this.m_peakPSDButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Mode2;
            this.m_peakPSDButton.LabelText1 = "Peak Power";
            this.m_peakPSDButton.LabelText2 = "Spectrum Density";
            this.m_peakPSDButton.Name = "m_totalPowerButton";
            this.m_peakPSDButton.UserEnabled = false;
            this.m_peakPSDButton.HelpContext = -1;
            
            this.Add(this.m_limitsButton);
            this.Add(this.m_totalPowerButton);
            this.Add(this.m_peakPSDButton);

			this.Name = "TxPowerLimitsPanelInfo";
            this.Title = "Limits";
		}

		#endregion
	} //class TxPowerLimitsPanelInfo
    
	/// <summary>
	/// This class represents the panel info for the Tx Power-TestRange Branch panel.
	/// </summary>
	public class TxPowerTestRangePanelInfo : SoftPanelInfo
	{
		#region Controls

		private IActiveFunctionSoftKeyInfo m_fromButton;
		private IActiveFunctionSoftKeyInfo m_toButton;
		#endregion

        /// <summary>
        /// This panel is the target of the Test Range branch key in TxPowerPanelInfo. Its burst
        /// range comes from the "TxPowerStartBurst" and "TxPowerStopBurst" integers.
        /// </summary>
        public TxPowerTestRangePanelInfo(IDataDictionary dic)
            : base(dic)
		{
			// InitializePanel must run first, because BindData assigns parameters into the buttons
			// it creates.
			InitializePanel();
			BindData();
		}

		#region Public Methods
		#endregion
		#region Private Methods

		private void BindData()
		{
			// These direct casts throw InvalidCastException if either entry is not an
			// IIntParameter.
			this.m_fromButton.SelectedDataParameter = (IIntParameter)_dataDictionary.SafeGet("TxPowerStartBurst");
			this.m_toButton.SelectedDataParameter = (IIntParameter)_dataDictionary.SafeGet("TxPowerStopBurst");
		}
		#endregion//Private Methods

		#region Panel Initialization
		//**************************************************************
		//		Panel Initialization
		//**************************************************************
		private void InitializePanel()
		{
			this.m_fromButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(this.m_fromButton);			
			this.m_toButton = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(this.m_toButton);
		
			this.m_fromButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Mode1;
			this.m_fromButton.LabelText1 = "From Burst";
			this.m_fromButton.Name = "m_fromButton";
			this.m_fromButton.UserEnabled = false;
            this.m_fromButton.HelpContext = -1;

			this.m_toButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Mode1;
			this.m_toButton.LabelText1 = "To Burst";
			this.m_toButton.Name = "m_toButton";
			this.m_toButton.UserEnabled = false;
            this.m_toButton.HelpContext = -1;
			
            this.Add(this.m_fromButton);
			this.Add(this.m_toButton);

            this.Name = "TestRangePanelInfo";
            this.Title = "Test Range";
		}

		#endregion
    } //class TxPowerTestRangePanelInfo
} //namespace
