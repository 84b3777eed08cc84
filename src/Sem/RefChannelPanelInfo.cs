/// File RefChannelPanelInfo.cs
/// 
/// 
/// This file includes information used to configure the Reference Setup softkeys
/// 
///
namespace Agilent.SA.Measurements.Sem
{
    using System;
    using Agilent.SA.Utils;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.AppCommon;
	using Keysight.SA.Data;
	using Agilent.SA.InstInterfaces;

    /// <summary>
    /// Reference Channel soft panel info
    /// </summary>    
    public class RefChannelPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Each button field starts as null and is replaced in Initialize by the instance
        /// SoftKeyInfoFactory.CreateInstance returns; BindData later points each one at one element
        /// of a per-channel parameter array.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _integBwButton;           // Integration Bandwidth
        protected IActiveFunctionSoftKeyInfo _spanButton;              // Span
        protected IActiveFunctionSoftKeyInfo _sweepTimeButton;         // Sweep Time
        protected IAutoOneOfNSoftKeyInfo _sweepTypeBranch;             // Sweep Type
        protected IActiveFunctionSoftKeyInfo _resBwButton;             // Resolution Bandwidth	
        protected IActiveFunctionSoftKeyInfo _videoBwButton;           // Video Bandwidth
        protected IActiveFunctionSoftKeyInfo _vbwRbwRatioButton;       // VBW/RBW Ratio
		protected IBranchSoftKeyInfo _powerRefButton;		           // Power Reference
        /// <summary>
        /// Set in the constructor to a wrapper over PowerRefPanelInfo's static members, so
        /// GetLocalStates and GetPowerRefStrings are bound by name at run time rather than at
        /// compile time.
        /// </summary>
        protected dynamic _dynamicType;
        /// <summary>
        /// The whole Sweep Type array, kept so that BindData and OnSweepTypeChanged can pick the
        /// element for the current radio device index.
        /// </summary>
        protected IEnumParameterArray m_sweepType;

        /// <summary>
        /// Constructor.
        /// </summary>
        public RefChannelPanelInfo(IDataDictionary data)
            : this(data, null)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        public RefChannelPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Must be set before Initialize, which calls GetLocalStates through this wrapper while
            // it subscribes to events.
            _dynamicType = new StaticMembersDynamicWrapper(typeof(PowerRefPanelInfo));
            Initialize();
            // BindData runs after Initialize because it writes to the softkeys Initialize creates
            // and indexes m_sweepType, which Initialize assigns.
            BindData();
        }

        /// <summary>
        /// Creates and configures every softkey, adds them in display order, and subscribes to the
        /// change events that rebind the keys or refresh their text.
        /// </summary>
        protected void Initialize()
        {
            //
            // Create the softkeys
            //
            _integBwButton = SoftKeyInfoFactory.CreateInstance(_integBwButton);
            _spanButton = SoftKeyInfoFactory.CreateInstance(_spanButton);
            _sweepTimeButton = SoftKeyInfoFactory.CreateInstance(_sweepTimeButton);
            _resBwButton = SoftKeyInfoFactory.CreateInstance(_resBwButton);
            _videoBwButton = SoftKeyInfoFactory.CreateInstance(_videoBwButton);
            _vbwRbwRatioButton = SoftKeyInfoFactory.CreateInstance(_vbwRbwRatioButton);
            _powerRefButton = SoftKeyInfoFactory.CreateInstance(_powerRefButton);

            //
            // Integration BW
            //
            _integBwButton.KeyState = SoftKeyStates.Default;
            _integBwButton.SetMultilineLabels(SoftpanelResources.IntegBw);
            _integBwButton.UserEnabled = false;  // don't allow user to change
            _integBwButton.HelpContext = 9014;

            //
            // Span
            //
            _spanButton.KeyState = SoftKeyStates.Default;
            _spanButton.SetMultilineLabels(SoftpanelResources.Span);
            _spanButton.UserEnabled = false;  // don't allow user to change
            _spanButton.HelpContext = 9015;

            //
            // Sweep Time
            //
            _sweepTimeButton.BinaryLeftText = SoftpanelResources.Auto;
            _sweepTimeButton.BinaryRightText = SoftpanelResources.Man;
            _sweepTimeButton.ButtonStyle = ActiveFunctionStyle.Value_Manual_Auto;
            _sweepTimeButton.KeyState = SoftKeyStates.Default;
            _sweepTimeButton.SetMultilineLabels(SoftpanelResources.SweepTime);
            _sweepTimeButton.UserEnabled = false;  // don't allow user to change
            _sweepTimeButton.HelpContext = 9016;


            //
            // Sweep Type button
            //
            _sweepTypeBranch = SoftKeyInfoFactory.CreateInstance(_sweepTypeBranch);
            // Starting readback for the Sweep Type key; BindData then ties the key to the
            // sweep-type parameter and its auto flag.
            _sweepTypeBranch.Readback1 = SoftpanelResources.Swept;
            _sweepTypeBranch.SetMultilineLabels(SoftpanelResources.SweepType);
            _sweepTypeBranch.KeyState = SoftKeyStates.Default;
            _sweepTypeBranch.UserEnabled = false;
            _sweepTypeBranch.HelpContext = 9111;

            //
            // Resolution BW
            //
            _resBwButton.BinaryLeftText = SoftpanelResources.Auto;
            _resBwButton.BinaryRightText = SoftpanelResources.Man;
            _resBwButton.ButtonStyle = ActiveFunctionStyle.Value_Manual_Auto;
            _resBwButton.KeyState = SoftKeyStates.Default;
            _resBwButton.SetMultilineLabels(SoftpanelResources.ResBw);
            _resBwButton.Name = "ResBWButton";
            _resBwButton.UserEnabled = false;  // don't allow user to change
            _resBwButton.HelpContext = 9017;

            //
            // Video BW
            //
            _videoBwButton.BinaryLeftText = SoftpanelResources.Auto;
            _videoBwButton.BinaryRightText = SoftpanelResources.Man;
            _videoBwButton.ButtonStyle = ActiveFunctionStyle.Value_Manual_Auto;
            _videoBwButton.KeyState = SoftKeyStates.Default;
            _videoBwButton.SetMultilineLabels(SoftpanelResources.VideoBw);
            _videoBwButton.UserEnabled = false;  // don't allow user to change
            _videoBwButton.HelpContext = 9007;

            //
            // VBW / RBW Ratio
            //
            _vbwRbwRatioButton.BinaryLeftText = SoftpanelResources.Auto;
            _vbwRbwRatioButton.BinaryRightText = SoftpanelResources.Man;
            _vbwRbwRatioButton.ButtonStyle = ActiveFunctionStyle.Value_Manual_Auto;
            _vbwRbwRatioButton.KeyState = SoftKeyStates.Default;
            _vbwRbwRatioButton.SetMultilineLabels(SoftpanelResources.VbwRbwRatio);
            _vbwRbwRatioButton.UserEnabled = false;  // don't allow user to change
            _vbwRbwRatioButton.HelpContext = 9009;

			//
			// Power Reference
			//
			_powerRefButton.ButtonStyle = BranchStyle.Popup;            
            _powerRefButton.HelpContext = 9040;
            _powerRefButton.KeyState = SoftKeyStates.Default;
			_powerRefButton.SetMultilineLabels(SoftpanelResources.PowerRef);
            _powerRefButton.SelectedKeyState = false;
            _powerRefButton.SetMultilineSupplemental(SoftpanelResources.TotalPower + System.Environment.NewLine + "-12.34 dBm"); // this is just a placeholder to establish a minimum width for the control.
            _powerRefButton.UserEnabled = false;
            // Pressing Power Reference opens the PowerRefPanelInfo panel, as a popup given the
            // branch style set above.
            _powerRefButton.BranchContext = new SoftPanelActivationInfo(typeof(PowerRefPanelInfo));

            //
            // Add the softkeys
            //
            Add(_integBwButton);
            Add(_spanButton);
            Add(_sweepTimeButton);
            Add(_sweepTypeBranch);
            AddBlankKey();
			Add(_powerRefButton);

            AddPageBreak();

            Add(_resBwButton);
            Add(_videoBwButton);
            Add(_vbwRbwRatioButton);
            
            // One delegate instance is shared by the Impedance subscription and every watch-list
            // subscription below, so all of them refresh the same supplemental text.
            EventHandler powerRefUpdater = UpdatePowerReferenceSoftkey;
            // A change of radio device index runs OnRadioDeviceIndexChanged, which rebinds every
            // key to the elements at the new index.
            AddEventInfo(_dataDictionary.SafeGet<IIntParameter>("RadioDeviceIndex"), OnRadioDeviceIndexChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary["Impedance"], powerRefUpdater, "AfterValueChanged", true);

            m_sweepType = _dataDictionary["Sweep Type"] as IEnumParameterArray;
            // When no Sweep Type array is found, no sweep-type handlers are attached.
            if (m_sweepType != null)
            {
                // Only elements 0 and 1 are subscribed; whichever one changes, OnSweepTypeChanged
                // reads the element at the current radio device index.
                AddEventInfo(m_sweepType[0], OnSweepTypeChanged, "AfterValueChanged", true);
                AddEventInfo(m_sweepType[1], OnSweepTypeChanged, "AfterValueChanged", true);
            }

            // Gets the list of objects to watch for remote SCPI
            object[] watchList = (object[])_dynamicType.GetLocalStates(_dataDictionary);
            // GetLocalStates may return null; in that case no watch-list subscriptions are added.
            if (watchList != null)
            {
                foreach (object o in watchList)
                {
                    // Each watched object refreshes the Power Reference supplemental text after
                    // its value changes.
                    AddEventInfo(o, powerRefUpdater, "AfterValueChanged", false);
                }
            }
			
			this.Title = SoftpanelResources.RefChannelTitle;
            HelpContext = 9063;
        }

        private void OnRadioDeviceIndexChanged(object sender, EventArgs ea)
        {
            BindData();
        }

        /// <summary>
        /// Reads the radio device index, fetches each per-channel parameter array from the data
        /// dictionary, and binds the element at that index to the matching softkey's value, auto
        /// flag or enum.
        /// </summary>
        protected virtual void BindData()
        {
            // For example, with RadioDeviceIndex at 1, every key below is bound to element [1] of
            // its array.
            int index = GetRadioDeviceIndex();
            // Populate the referenced IDataDictionary values with those found inside the upstream data dictionary.
            IFrequencyParameterArray chanIntegBW = _dataDictionary.SafeGet<IFrequencyParameterArray>("ChanIntegBW");
            IFrequencyParameterArray chanSpan = _dataDictionary.SafeGet<IFrequencyParameterArray>("ChanSpan");
            ITimeParameterArray chanSweepTime = _dataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTime");
            IBooleanParameterArray chanSweepTimeAuto = _dataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTimeAuto");
            IFrequencyParameterArray chanResBW = _dataDictionary.SafeGet<IFrequencyParameterArray>("ChanResBW");
            IBooleanParameterArray chanResBWAuto = _dataDictionary.SafeGet<IBooleanParameterArray>("ChanResBWAuto");
            IFrequencyParameterArray chanVideoBW = _dataDictionary.SafeGet<IFrequencyParameterArray>("ChanVideoBW");
            IBooleanParameterArray chanVideoBWAuto = _dataDictionary.SafeGet<IBooleanParameterArray>("ChanVideoBWAuto");
            IDoubleParameterArray chanVbwRbwRatio = _dataDictionary.SafeGet<IDoubleParameterArray>("ChanVbwRbwRatio");
            IBooleanParameterArray chanVbwRbwRatioAuto = _dataDictionary.SafeGet<IBooleanParameterArray>("ChanVbwRbwRatioAuto");
            IBooleanParameterArray chanSweepTypeAuto = _dataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto");                

			_integBwButton.SelectedDataParameter = chanIntegBW[index];
            _spanButton.SelectedDataParameter = chanSpan[index];
			_sweepTimeButton.SelectedDataParameter = chanSweepTime[index];
            _sweepTimeButton.SelectedBooleanParameter = chanSweepTimeAuto[index];
			_resBwButton.SelectedDataParameter = chanResBW[index];
            _resBwButton.SelectedBooleanParameter = chanResBWAuto[index];
			_videoBwButton.SelectedDataParameter = chanVideoBW[index];
			_videoBwButton.SelectedBooleanParameter = chanVideoBWAuto[index];
			_vbwRbwRatioButton.SelectedDataParameter = chanVbwRbwRatio[index];
			_vbwRbwRatioButton.SelectedBooleanParameter = chanVbwRbwRatioAuto[index];
            _sweepTypeBranch.SelectedBooleanParameter = chanSweepTypeAuto[index];
            _sweepTypeBranch.SelectedEnumParameter = m_sweepType[index];
            // The branch context is rebuilt on every binding so that the sweep-type submenu opens
            // on the current channel's sweep-type element and auto flag, and uses this key's help
            // context.
            _sweepTypeBranch.BranchContext = new SoftPanelActivationInfo(typeof(SemSweepTypePanelInfo), m_sweepType[index], chanSweepTypeAuto[index], _sweepTypeBranch.HelpContext); 
            // The key stays visible while either the auto flag or the sweep-type parameter is
            // enabled; it is hidden only when both are disabled.
            _sweepTypeBranch.Visible = chanSweepTypeAuto[index].Enabled || m_sweepType[index].Enabled;
        }

        /// <summary>
        /// Reads RadioDeviceIndex again on each call, so callers always see the current value; the
        /// result is used directly as an array index.
        /// </summary>
        protected int GetRadioDeviceIndex()
        {
            IIntParameter indexParam = _dataDictionary.SafeGet<IIntParameter>("RadioDeviceIndex");
            int index = indexParam.Value; 
            return index;
        }

        /// <summary>
        /// Asks PowerRefPanelInfo's static GetPowerRefStrings for the current total-power value and
        /// its unit.
        /// </summary>
        protected void UpdatePowerReferenceSoftkey(object sender, EventArgs ea)
        {
            string[] result = (string[])_dynamicType.GetPowerRefStrings(_dataDictionary);
            
            // A null result or one with any length other than two leaves the existing supplemental
            // text in place, including the placeholder set in Initialize.
            if (result != null && result.Length == 2)
            {
                _powerRefButton.SupplementalText = result[0];  // this is the total power value. (without units)
                _powerRefButton.SupplementalText2 = result[1];  // this is the power unit
            }
        }

        /// <summary>
        /// Relabels the Sweep Time key to match the sweep type of the current channel.
        /// </summary>
        private void OnSweepTypeChanged(object sender, EventArgs e)
        {
            int index = GetRadioDeviceIndex();
            // The element's Value is cast to SemSweepType; FFT selects the SweepFFT label and
            // every other type selects the SweepTime label.
            if ((SemSweepType)((IDataObject)m_sweepType[index]).Value == SemSweepType.FFT)
                _sweepTimeButton.SetMultilineLabels(SoftpanelResources.SweepFFT);
            else
                _sweepTimeButton.SetMultilineLabels(SoftpanelResources.SweepTime);
        }
    }
}
