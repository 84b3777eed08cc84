/*
 * Builds the measurement setup soft panel. Its keys are select signal, signal list branch, meas
 * time, a cycling Measure menu for all or marked signals, limits branch, tune-and-listen branch
 * and Meas Preset. The constructor expects args to hold the view container, the application and
 * the signal list table control in that order, and forwards all three to the signal-list panel.
 * Most keys bind to data dictionary parameters by name, so their values and readbacks come from
 * those parameters. A handler on IsStopped enables the Signal List key only while the scan is
 * stopped.
 */
namespace Agilent.SA.Measurements.Apd 
{
    using System;
    using System.Collections.Generic;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
	using Agilent.SA.Serialize;

	/// <summary>
	/// This class defines the soft panel of Meas Setup.
	/// </summary>
	public class MeasSetupPanelInfo : SoftPanelInfo
	{
        #region Variables

        /// <summary>
        /// Select Signal
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_selectSignal;

        /// <summary>
        /// Meas Time
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_measTime;

        /// <summary>
        /// Signal List
        /// </summary>
        protected IBranchSoftKeyInfo m_signalList;
        
        /// <summary>
        /// Measure
        /// </summary>
        protected IOneOfNMenuSoftKeyInfo m_measControl;

        /// <summary>
        /// Limits
        /// </summary>
        protected IBranchSoftKeyInfo m_limits;

        /// <summary>
        /// Tune And Listen
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo m_tuneListen;

		/// <summary>
		/// Meas Preset
		/// </summary>
		protected IGreenSoftKeyInfo m_measPreset;
        #endregion

        private ApdViewContainer m_vc;
        private ApplicationBase m_app;

		private SignalListTableControl m_signalListTableControl;
        
        /// <summary>
        /// This class defines the soft panel of Meas Setup.
        /// </summary>
        /// <param name="data">The IDataDictionary parameter</param>
		public MeasSetupPanelInfo(IDataDictionary data, object[] args) : base(data,args)
		{            
            // The args are cast by index with no checks. A shorter array or a wrong type throws
            // here, during construction.
            this.m_vc = (ApdViewContainer)args[0];
            this.m_app = (ApplicationBase) args[1];

			this.m_signalListTableControl = (SignalListTableControl)args[2];

            this.Title = SoftpanelResources.MeasSetup;
            this.HelpContext = 48035;

            //Select Signal
            this.m_selectSignal = base.AddActiveFunctionKey(ActiveFunctionStyle.Normal, SoftpanelResources.SelectSignal);
			this.m_selectSignal.SelectedDataParameter = (IParameter)this._dataDictionary.SafeGet<IIntParameter>("Selected Signal"); ;
			this.m_selectSignal.KeyState = SoftKeyStates.Selected; 
            this.m_selectSignal.Position = 0;
            this.m_selectSignal.HelpContext = 48038;

            //Signal List
            this.m_signalList = base.AddBranchKey(BranchStyle.Normal, SoftpanelResources.SignalList, null, null);
            // The signal-list panel receives the same three objects in the same order as this
            // panel received them.
            this.m_signalList.BranchContext = new SoftPanelActivationInfo(typeof(ApdSignalListPanelInfo), new object[]{m_vc, m_app, m_signalListTableControl });
            this.m_signalList.HelpContext = 48037;            
            this.m_signalList.Position = 1;

			//Meas Time
			m_measTime = base.AddActiveFunctionKey(ActiveFunctionStyle.Normal, SoftpanelResources.MeasTime);
			// The "as" cast yields null instead of throwing if the entry is not a time parameter.
			m_measTime.SelectedDataParameter = _dataDictionary["Meas Time"] as ITimeParameter;
			m_measTime.KeyState = SoftKeyStates.Selected;
			m_measTime.HelpContext = 48036;
		    m_measTime.Position = 2;

            //Meas control
            this.m_measControl = SoftKeyInfoFactory.CreateInstance(this.m_measControl);
            // Cycle style means each press steps between the two Measure entries, All and Marked,
            // which are stored in "Meas Control".
            this.m_measControl.ButtonStyle = OneOfNBranchStyle.Cycle;
            this.m_measControl.SetMultilineLabels(SoftpanelResources.Measure);
            this.m_measControl.MenuTitle = SoftpanelResources.Measure;
            this.m_measControl.Param = this._dataDictionary["Meas Control"] as IParameter;
            this.m_measControl.Add(MeasControl.All, SoftpanelResources.AllSignals, null, SoftpanelResources.AllSignals, 48064);
            this.m_measControl.Add(MeasControl.Marked, SoftpanelResources.MarkedSignals, null, SoftpanelResources.MarkedSignals, 48064);
            this.m_measControl.HelpContext = 48064;
            this.m_measControl.Position = 5;
            // This key is created through SoftKeyInfoFactory rather than a base Add* helper, so it
            // has to be appended explicitly.
            this.Add(this.m_measControl);
		    
            // Keys added after the page break go to the second page. Positions count from 0 again
            // there, which is why Limits, Tune & Listen and Meas Preset use 3, 4 and 5 while
            // Measure also uses 5 on page one.
            base.AddPageBreak();

            // Limits
            this.m_limits = base.AddBranchKey(BranchStyle.Normal, SoftpanelResources.Limits, null, null);
            this.m_limits.BranchContext = new SoftPanelActivationInfo(typeof(ApdLimitsPanelInfo), new object[] { this.m_vc , false });
            this.m_limits.HelpContext = 48065;
			this.m_limits.Position = 3;
            
            // TuneListen
            this.m_tuneListen = base.AddOneOfNBranchKey(OneOfNBranchStyle.Full, SoftpanelResources.AnalogDemodTuneListen, null);
			this.m_tuneListen.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("DemodType");
			// The two integer arrays are passed unchanged as the tune-and-listen panel's
			// activation arguments.
			this.m_tuneListen.BranchContext = new SoftPanelActivationInfo(typeof(AnalogDemodTLPanelInfo), new object[] { new int[] { 48096, 48097, 48098, 48105, 48106 }, 
                                                               new int[] { 48098, 48099, 48100, 48101, 48102, 48103, 48104 } });
            this.m_tuneListen.HelpContext = 48096;
			this.m_tuneListen.Position = 4;
		    
			// Meas Preset
			this.m_measPreset = base.AddGreenKey(GreenButtonStyle.Immediate, SoftpanelResources.MeasPreset);
			this.m_measPreset.HelpContext = 48107;
			this.m_measPreset.Click = new EventHandler(OnMeasPresetClick);
			this.m_measPreset.Position = 5;            
		    
			//Set active function
			this.ActiveFunction = this.m_measTime;

            // OnIsScanStoppedChanged is subscribed to the IsStopped parameter's AfterValueChanged
            // event.
            AddEventInfo(_dataDictionary[NameStrings.IsStopped],
                new EventHandler(OnIsScanStoppedChanged),
                "AfterValueChanged",
                true);            
		}

		private void OnMeasPresetClick(object sender, EventArgs e)
		{
			// The preset runs only while AppHelpProvider.State is false. Otherwise the click does
			// nothing.
			if(!AppHelpProvider.State)
			{
				IStateManager state = InstrumentServiceProvider.GetService<IStateManager>();
				// If no IStateManager service is registered, the click is silently ignored.
				if (state != null)
				{
					state.Preset(Agilent.SA.InstInterfaces.PresetType.MeasPreset);
				}				
			}
		}

        void OnIsScanStoppedChanged(object sender, EventArgs e)
        {
            IBooleanParameter param = _dataDictionary[NameStrings.IsStopped] as IBooleanParameter;
            // The key mirrors the flag directly. It is enabled when IsStopped is true and disabled
            // while the scan runs.
            this.m_signalList.Enabled = param.Value;
        }
	}
}
