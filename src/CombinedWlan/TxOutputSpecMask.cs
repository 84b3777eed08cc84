/*
 * Builds the soft-key panels for Tx output spectrum setup. TxOutputSpecMaskPanelInfo holds an
 * On/Off rotary key and two branch keys: one opens TxOutputSpecTestRangePanelInfo, defined below,
 * and the other opens LimitsPanelInfo. The test-range panel holds From Burst and To Burst keys.
 * Each constructor first creates and configures its keys, then binds them to entries of the
 * IDataDictionary it was given, so binding always works on keys that already exist.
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
using Agilent.SA.InstInterfaces;
using Syncfusion.Windows.Forms;
using Keysight.SA.Addins;
using Agilent.SA.Physics;
using Keysight.SAI.Display.Graph;
using Keysight.SA.Utilities.SCPI;
using Agilent.SA.Application.Table;
//$ EXTERNALCONTENT START:SA_Main file:TraceTableControl/Source/TraceTableControl.cs#49
using ExtendableSampleUserAddinPC.Resources;
//$ EXTERNALCONTENT END:SA_Main file:TraceTableControl/Source/TraceTableControl.cs
using Agilent.SA.Vsa;
using Agilent.SA.Dsp;
using Keysight.SA.Data;

//$ EXTERNALCONTENT START:SA_Main file:UI/PresentationSource.Pc/FrameworkPresentationCommon/Source/AmplitudeYScalePanelInfo.cs#1
using Agilent.SA.Measurements.QpskEvm;
using Agilent.SA.Rs;
using Agilent.SA.Measurements.CombinedWlan;
//$ EXTERNALCONTENT END:SA_Main file:UI/PresentationSource.Pc/FrameworkPresentationCommon/Source/AmplitudeYScalePanelInfo.cs

namespace Agilent.SA.Measurements.CombinedWlan
{
	/// <summary>
	/// This class represents the panel info for the TxOutputSpecMask panel.
	/// </summary>
	public class TxOutputSpecMaskPanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// BindData binds this rotary key to the "FartherOffsetEnable" boolean. This key and the
        /// two branch keys are created only in InitializeMeasSetupPanel.
        /// </summary>
        private IRotarySoftKeyInfo m_fartherOffsetButton;
        private IBranchSoftKeyInfo m_testRangeButton;
		private IBranchSoftKeyInfo m_limitsButton;


        /// <summary>
        /// The dictionary is passed to the base class, and BindData reads it back through
        /// _dataDictionary.
        /// </summary>
        public TxOutputSpecMaskPanelInfo(IDataDictionary data)
            : base(data)
		{
            // This call must come before BindData, which dereferences the buttons it creates; in
            // the other order BindData would throw a NullReferenceException.
            InitializeMeasSetupPanel();
            BindData();
		}

		#region Public Methods
		#endregion
		#region Private Methods

		private void BindData()
		{
            // Because of the 'as' cast, an entry that is not an IBooleanParameter binds the key to
            // null instead of throwing.
            this.m_fartherOffsetButton.SelectedBooleanParameter = _dataDictionary["FartherOffsetEnable"] as IBooleanParameter;
		}

		#endregion//Private Methods

		#region Panel Initialization
		//**************************************************************
		//		Panel Initialization
		//**************************************************************
        private void InitializeMeasSetupPanel()
		{
            // The field is still null when it is passed in. The factory result replaces it after a
            // cast to the field's interface, and a result of any other type makes the cast throw
            // InvalidCastException.
            this.m_fartherOffsetButton = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(this.m_fartherOffsetButton);
            this.m_testRangeButton = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(this.m_testRangeButton);
			this.m_limitsButton = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(this.m_limitsButton);

            this.m_fartherOffsetButton.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Mode1;
            this.m_fartherOffsetButton.LabelText1 = "Farther Offset";
            this.m_fartherOffsetButton.Name = "m_fartherOffsetButton";
            this.m_fartherOffsetButton.UserEnabled = false;
            // The two labels are the rotary key's states for the boolean parameter that BindData
            // binds.
            this.m_fartherOffsetButton.AddElement("On", "Off");

            this.m_testRangeButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Mode1;
            this.m_testRangeButton.HelpContext = -1;
            this.m_testRangeButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.m_testRangeButton.Name = "m_testRangeButton";
            this.m_testRangeButton.LabelText1 = "Test Range";
            this.m_testRangeButton.UserEnabled = false;
            // The activation info carries only the panel type and no constructor arguments.
            // TxOutputSpecTestRangePanelInfo below takes just an IDataDictionary.
            this.m_testRangeButton.BranchContext = new SoftPanelActivationInfo(typeof(TxOutputSpecTestRangePanelInfo));

            this.m_limitsButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Mode1;
			this.m_limitsButton.HelpContext = -1;
			this.m_limitsButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.m_limitsButton.LabelText1 = "Offset/Limits";
			this.m_limitsButton.Name = "m_limitsButton";
			this.m_limitsButton.UserEnabled = false;
            this.m_limitsButton.BranchContext = new SoftPanelActivationInfo(typeof(LimitsPanelInfo));

            // Keys join the panel only here, after all of their properties are set.
            this.Add(this.m_fartherOffsetButton);
            this.Add(this.m_testRangeButton);
			this.Add(this.m_limitsButton);

            this.HelpContext = -1;
			this.Name = "TxOutputSpecMaskPanelInfo";
            this.Title = "Tx Output Spectrum Setup";
		}
		#endregion

		#region Events

		/// <summary>
		/// This adds nothing to the base behaviour. Any subscription added here needs a matching
		/// removal in DisconnectEvents.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
		}    
		#endregion

    } //class TxOutputSpecMaskPanelInfo

	/// <summary>
	/// This class represents the panel info for the TxOutputSpectrumMask-TestRange Branch panel.
	/// </summary>
    public class TxOutputSpecTestRangePanelInfo : SoftPanelInfo
	{
		#region Controls

        private IActiveFunctionSoftKeyInfo m_fromButton;
        private IActiveFunctionSoftKeyInfo m_toButton;
		#endregion

        public TxOutputSpecTestRangePanelInfo(IDataDictionary dic)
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
            // These are direct casts, unlike the 'as' in the main panel, so an entry that is not
            // an IIntParameter throws InvalidCastException.
            this.m_fromButton.SelectedDataParameter = (IIntParameter)_dataDictionary.SafeGet("TxOutputStartBurst");
            this.m_toButton.SelectedDataParameter = (IIntParameter)_dataDictionary.SafeGet("TxOutputToBurst");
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

			this.Name = "TxOutputSpecTestRangePanelInfo";
            this.Title = "Test Range";
		}

		#endregion
    } //class TxOutputSpecTestRangePanelInfo
} //namespace
