using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Panel info class for the Copy / Exchange softkey
    /// </summary>
    public class CopyExchangePanelInfo : SoftPanelInfo
    {
        // define the softkeys
        protected IOneOfNMenuSoftKeyInfo m_fromTrace;
        /// <summary>
        /// From and To are separate enum parameters. Copy and exchange read them through the
        /// registered actions, not through this panel.
        /// </summary>
        protected IOneOfNMenuSoftKeyInfo m_toTrace;
        protected IImmediateActionSoftKeyInfo m_copyNow;
        protected IImmediateActionSoftKeyInfo m_exchangeNow;

        ISAResourceManager m_resources;
        ISAResourceManagerFactory factory;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">reference to data dictionary</param>
        public CopyExchangePanelInfo(IDataDictionary data)
            : base(data)
        {
            // The resource manager supplies the message shown when a greyed copy or exchange key
            // is pressed.
            this.factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            this.m_resources = factory.GetResourceManager("EMIReceiver");

            this.Name = "CopyExchangePanel";
            this.Title = SoftpanelResources.CopyExchangeTitle;     // Set the Title
            this.HelpContext = 33027;

            // from trace menu
            m_fromTrace = SoftKeyInfoFactory.CreateInstance(m_fromTrace);
            m_fromTrace.SetMultilineLabels(SoftpanelResources.FromTrace);	// Set the softkey's name
            m_fromTrace.ButtonStyle = OneOfNBranchStyle.OpenMenu;
            m_fromTrace.MenuTitle = SoftpanelResources.FromTraceTitle;	// Set the title inside the menu
            m_fromTrace.Param = _dataDictionary[NameStrings.FromTrace] as IEnumParameter;
            // Only traces 1 to 3 can be chosen as source or destination.
            m_fromTrace.Add(TraceNames.Trace1, SoftpanelResources.Trace + " 1", null, SoftpanelResources.Trace + " 1", -1, null);
            m_fromTrace.Add(TraceNames.Trace2, SoftpanelResources.Trace + " 2", null, SoftpanelResources.Trace + " 2", -1, null);
            m_fromTrace.Add(TraceNames.Trace3, SoftpanelResources.Trace + " 3", null, SoftpanelResources.Trace + " 3", -1, null);
            m_fromTrace.Position = 0;											// Position pressing the key
            m_fromTrace.HelpContext = 32388;
            Add(m_fromTrace);

            // to trace menu
            m_toTrace = SoftKeyInfoFactory.CreateInstance(m_toTrace);
            m_toTrace.SetMultilineLabels(SoftpanelResources.ToTrace);		// Set the softkey's name
            m_toTrace.ButtonStyle = OneOfNBranchStyle.OpenMenu;
            m_toTrace.MenuTitle = SoftpanelResources.ToTraceTitle;		// Set the title inside the menu
            m_toTrace.Param = _dataDictionary[NameStrings.ToTrace] as IEnumParameter;
            m_toTrace.Add(TraceNames.Trace1, SoftpanelResources.Trace + " 1", null, SoftpanelResources.Trace + " 1", -1, null);
            m_toTrace.Add(TraceNames.Trace2, SoftpanelResources.Trace + " 2", null, SoftpanelResources.Trace + " 2", -1, null);
            m_toTrace.Add(TraceNames.Trace3, SoftpanelResources.Trace + " 3", null, SoftpanelResources.Trace + " 3", -1, null);
            m_toTrace.Position = 1;												// Position pressing the key
            m_toTrace.HelpContext = 32389;
            Add(m_toTrace);

            // copy now button
            m_copyNow = this.AddImmediateActionKey(ImmediateActionStyle.Continuous,
                                SoftpanelResources.CopyNow);		// Add the Copy Now button and give give it a friendly name
            // The keys start enabled. They are greyed only when a stop flag later changes, since
            // the initial state is not computed here.
            m_copyNow.KeyState = SoftKeyStates.Normal;					// Make the button non-grayed
            m_copyNow.HelpContext = 32390;
            m_copyNow.Position = 2;												// Position pressing the number key
            m_copyNow.Click += new EventHandler(CopyNowButtonClick);			// Attach a function to the on-click event
            m_copyNow.DisabledClick += new EventHandler(OnButton_DisabledClick);

            // exchange now button
            m_exchangeNow = this.AddImmediateActionKey(ImmediateActionStyle.Continuous,
                                SoftpanelResources.ExchangeNow);	// Add the Exchange Now button and give give it a friendly name
            m_exchangeNow.KeyState = SoftKeyStates.Normal;				// Make the button non-grayed		
            m_exchangeNow.HelpContext = 32391;
            m_exchangeNow.Position = 3;											// Position pressing the number key
            m_exchangeNow.Click += new EventHandler(ExchangeNowButtonClick);  // Attach a function to the on-click event
            m_exchangeNow.DisabledClick += new EventHandler(OnButton_DisabledClick);

            //Disable Exchange and Copy Now button when a measurement is in progress
            this.AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], this.OnScanSequenceStateChanged, "AfterValueChanged", true);
            this.AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], this.OnScanSequenceStateChanged, "AfterValueChanged", true);
            this.AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], this.OnScanSequenceStateChanged, "AfterValueChanged", true);
        }

        /// <summary>
        /// Pressing a greyed copy or exchange key tells the user a measurement is running. Nothing
        /// is posted if the message service is absent.
        /// </summary>
        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            IMessageService Msg = InstrumentServiceProvider.GetService<IMessageService>();
            if (Msg != null)
            {
                Msg.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }
        /// <summary>
        /// Event handler for measurement state change.
        /// If all of IsScanStopped, IsFMStopped and IsRemeasStopped are true then, measurement state is false.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnScanSequenceStateChanged(object sender, EventArgs e)
        {
            // The range number and scan sequence values are read here, but the enable decision
            // uses only the three stop flags.
            IBooleanParameter scanStopped = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter FMStopped = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter remeasStopped = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;
            IIntParameter rangeNumber = _dataDictionary[NameStrings.RangeNumberStateOn] as IIntParameter;
            IEnumParameter scanSequence = _dataDictionary[NameStrings.ScanSequence] as IEnumParameter;
            
            //Grayout the buttons if a measurement is in progress
            bool set = (scanStopped.Value == true && FMStopped.Value == true && remeasStopped.Value == true) ? false : true;
            (m_exchangeNow as ISoftKeyInfo).Enabled = !set;
            (m_copyNow as ISoftKeyInfo).Enabled = !set;
        }

        /// <summary>
        /// Event handler for CopyNowButton.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        /// <remarks>This used for executing
        /// all registered callbacks for copying the measured Scan data.</remarks>
        private void CopyNowButtonClick(object sender, EventArgs e)
        {
            // Runs whatever callback is registered under CopyTrace. A missing action or callback
            // makes the key do nothing.
            ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.CopyTrace);
            if (action != null && action.CallbackDelegate != null)
            {
                // DynamicInvoke passes no arguments, so the registered delegate must take none.
                // Exceptions thrown by it come back wrapped in TargetInvocationException.
                action.CallbackDelegate.DynamicInvoke();
            }
        }

        /// <summary>
        /// Event handler for exchangeNowButton.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        /// <remarks>This used for executing all
        /// registered callbacks for exchanging the measured scan data.</remarks>
        private void ExchangeNowButtonClick(object sender, EventArgs e)
        {
            // Works the same way as copy, but runs the callback registered under ExchangeTrace.
            ImmediateAction action =
                _dataDictionary.SafeGet<ImmediateAction>(NameStrings.ExchangeTrace);
            if (action != null && action.CallbackDelegate != null)
            {
                action.CallbackDelegate.DynamicInvoke();
            }
        }
    }
}
