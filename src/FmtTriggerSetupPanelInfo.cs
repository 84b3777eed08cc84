/*
 * Builds the trigger setup soft panel. Trigger criteria and trigger mask keys branch to their
 * choice panels, a trigger delay key carries an on/off state, and an acquisitions-per-trigger key
 * sets the count. Three time-qualified trigger keys are added only when the platform database
 * enables them. The acquisitions key shows the total time as supplemental text; that text is set
 * once at construction and refreshed whenever the total time changes while events are connected.
 * Entering the panel other than by going back makes trigger delay the active function when it is
 * enabled.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Controls;
using Agilent.SA.Types;
using Agilent.SA.Application.CommonResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements {
    public class FmtTriggerSetupPanelInfo : SoftPanelInfo {
        private IOneOfNBranchSoftKeyInfo m_triggerCriteria;
        private IOneOfNBranchSoftKeyInfo m_triggerMask;

        private IActiveFunctionSoftKeyInfo m_triggerDelay;
        private IActiveFunctionSoftKeyInfo m_numAcqPerTrigger;

        /// <summary>
        /// Stays null unless the platform database holds "FmtTqtAvailable" set to true.
        /// </summary>
        private TimeQualifiedPropertiesSubPanelInfo m_tqp;

        private IIntParameter m_acqsPerTrigger;
        private ITimeParameter m_totalTime;
        
        public FmtTriggerSetupPanelInfo(IDataDictionary dic)
            : base(dic) {
            InitializeComponent();

            ActiveContext = new EventHandler(OnActiveContext);
        }

        /// <summary>
        /// UpdateTotalTime runs only after m_numAcqPerTrigger exists, because it writes that key's
        /// supplemental text. If the availability key is missing or false, the three time-qualified
        /// keys are skipped.
        /// </summary>
        private void InitializeComponent() {
            // Trg criteria
            m_triggerCriteria = SoftKeyInfoFactory.CreateInstance(m_triggerCriteria);
            m_triggerCriteria.ButtonStyle = OneOfNBranchStyle.Normal;
            m_triggerCriteria.Position = 0;
            m_triggerCriteria.BranchContext = new SoftPanelActivationInfo(typeof(FmtTriggerCriteriaPanelInfo));
            m_triggerCriteria.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("FmtTriggerCriteria");
            m_triggerCriteria.LabelText1 = (m_triggerCriteria.SelectedDataParameter as Keysight.SA.Data.IDataObject).DisplayName;
            m_triggerCriteria.HelpContext = 51015;
            this.Add(m_triggerCriteria);

            // Trg mask
            m_triggerMask = SoftKeyInfoFactory.CreateInstance(m_triggerMask);
            m_triggerMask.ButtonStyle = OneOfNBranchStyle.Normal;
            m_triggerMask.Position = 1;
            m_triggerMask.BranchContext = new SoftPanelActivationInfo(typeof(FmtTriggerMaskPanelInfo));
            m_triggerMask.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("FmtTriggerMask");
            m_triggerMask.LabelText1 = (m_triggerMask.SelectedDataParameter as Keysight.SA.Data.IDataObject).DisplayName;
            m_triggerMask.HelpContext = 51022;
            this.Add(m_triggerMask);

            // Trg delay
            m_triggerDelay = SoftKeyInfoFactory.CreateInstance(m_triggerDelay);
            m_triggerDelay.ButtonStyle = ActiveFunctionStyle.BinaryLeft;
            m_triggerDelay.SetMultilineLabels(SoftpanelResources.TriggerDelay);
            m_triggerDelay.BinaryLeftText = SoftpanelResources.On;
            m_triggerDelay.BinaryRightText = SoftpanelResources.Off;
            m_triggerDelay.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("FmtTriggerDelay");
            m_triggerDelay.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("FmtTriggerDelayState");
            m_triggerDelay.HelpContext = 51023;
            this.Add(m_triggerDelay);

            // Acq per trg
            m_acqsPerTrigger = _dataDictionary.SafeGet<IIntParameter>("FmtAcqPerTrigger");
            m_totalTime = _dataDictionary.SafeGet<ITimeParameter>("FmtTotalTime");
            m_numAcqPerTrigger = SoftKeyInfoFactory.CreateInstance(m_numAcqPerTrigger);
            m_numAcqPerTrigger.ButtonStyle = ActiveFunctionStyle.Normal;
            m_numAcqPerTrigger.LabelText1 = SoftpanelResources.AcqPerTrigger;
            m_numAcqPerTrigger.SelectedDataParameter = m_acqsPerTrigger;
            m_numAcqPerTrigger.HelpContext = 51039;
            this.Add(m_numAcqPerTrigger);

            UpdateTotalTime(this, null);

            Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            if (platformDatabase.ContainsKey("FmtTqtAvailable") && platformDatabase.SafeGet<bool>("FmtTqtAvailable")) {
              m_tqp = new TimeQualifiedPropertiesSubPanelInfo(_dataDictionary, "FmtTqtTimeDuration1", "FmtTqtTimeDuration2", "FmtTqtCriteria");
              m_tqp.AddTQTKeys();
              this.Add(m_tqp.TimeDuration1);
              this.Add(m_tqp.TimeDuration2);
              this.Add(m_tqp.TimeQualifiedCriteria);
              }

            Title = SoftpanelResources.TriggerSetupTitle;
            HelpContext = 51040;
        }

        /// <summary>
        /// Arriving by previous navigation leaves the current active function in place.
        /// </summary>
        protected virtual void OnActiveContext(object sender, EventArgs e) {
            ActiveContextEventArgs aea = e as ActiveContextEventArgs;
            if (aea != null && !aea.IsPrevious && m_triggerDelay.Enabled)
                ActiveFunction = m_triggerDelay;
        }

        public void SelectTriggerDelaySoftkey() {
            (_dataDictionary.SafeGet<IBooleanParameter>("FmtTriggerDelayState")).Value = true;
            ActiveFunction = m_triggerDelay;
        }

        /// <summary>
        /// True shows the key as selected on its left (On) half and makes it active. False resets
        /// the key and clears the container's active function selection, if there is one.
        /// </summary>
        public void TriggerDelaySoftkeyState(bool state) {
            if (state) {
                m_triggerDelay.KeyState = SoftKeyStates.SelectedEntryLeft;
                m_triggerDelay.SelectedKeyState = true;
                ActiveFunction = m_triggerDelay;
            }
            else {
                m_triggerDelay.KeyState = SoftKeyStates.Normal;
                m_triggerDelay.SelectedKeyState = false;
                SoftPanelContainer spc = ParentControl as SoftPanelContainer;
                if (spc != null && spc.ActiveFunction != null)
                    spc.ActiveFunction.SelectedObject = null;
            }
        }

        public void SelectAcqPerTriggerSoftkey() {
            ActiveFunction = m_numAcqPerTrigger;
        }

        public void SelectTime1Softkey() {
            ActiveFunction = m_tqp.TimeDuration1;
        }

        public void SelectTime2Softkey() {
            ActiveFunction = m_tqp.TimeDuration2;
        }

        /// <summary>
        /// Produces text such as "Total " followed by the formatted time. Its EventHandler
        /// signature lets it serve directly as the AfterValueChanged handler.
        /// </summary>
        public void UpdateTotalTime(object sender, System.EventArgs e) {
            m_numAcqPerTrigger.SupplementalText = SoftpanelResources.Total + " " + m_totalTime.FormattedValue;
        }

        protected override void ConnectEvents() {
            // Paired with the removal in DisconnectEvents so the handler does not outlive the
            // panel's connected period.
            m_totalTime.AfterValueChanged += new EventHandler(UpdateTotalTime);

            base.ConnectEvents();
        }

        protected override void DisconnectEvents() {
            m_totalTime.AfterValueChanged -= new EventHandler(UpdateTotalTime);

            base.DisconnectEvents();
        }
    }
}
