/*
 * Provides a single key that toggles between stopping and starting the strip chart measurement.
 * The label starts as Stop. A press flips the label and calls the StartStop ImmediateAction's
 * callback with true to stop or false to start. Changes to the IsStop boolean parameter also
 * rewrite the label (Start when stopped, Stop when running), keeping it in step when the state
 * changes from elsewhere. Because the click handler decides by the label text, the label is what
 * determines the direction of the next press.
 */
#region Using directives

using System;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.Instrument;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Kernel;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;

using Keysight.SA.Data;

#endregion

namespace Agilent.SA.Measurements.StripChart
{
    /// <summary>
    /// Sweep control panel info class
    /// </summary>
    public class SweepControlPanelInfo : SoftPanelInfo
    {
        #region Private and Protected Fields
        private IBooleanParameter m_isStop;
        /// <summary>
        /// Button to specify start and stop measurement,
        /// </summary>
        protected IImmediateActionSoftKeyInfo m_startStop;
        private ITimeParameter m_xRefLevel;
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">data dictionary passed to branch keys</param>
        /// <param name="args">additional constructor inputs</param>
        public SweepControlPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_xRefLevel = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XRefLevel);

            Name = "SweepControlPanelInfo";
            Title = SoftpanelResources.SweepControlTitle;
            HelpContext = 32455;


            // The initial Stop label means the first press requests a stop.
            m_startStop = AddImmediateActionKey(ImmediateActionStyle.SingleFunction, SoftpanelResources.Stop);
            m_startStop.HelpContext = 32456;
            m_startStop.Position = 2;
            m_startStop.Click += OnStartStopButton_Click;

            // Monitor the stop/start flag
            AddEventInfo(_dataDictionary[NameStrings.IsStop], new EventHandler(OnStopChanged), "AfterValueChanged", true);
        }

        private delegate void UpdateSoftkeyDel();

        /// <summary>
        /// OnStopChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStopChanged(object sender, EventArgs e)
        {
            // IsStop is read again on each change; if the entry is missing or not boolean, the
            // label is left untouched.
            m_isStop = _dataDictionary[NameStrings.IsStop] as IBooleanParameter;

            if (m_isStop != null)
            {
                if (m_isStop.Value)
                {
                    m_startStop.SetMultilineLabels(SoftpanelResources.Start);
                }
                else
                {
                    m_startStop.SetMultilineLabels(SoftpanelResources.Stop);
                }
            }
        }
        #endregion
        #region Public Functions
        #endregion

        #region Protected and Private Functions
        private void OnStartStopButton_Click(object sender, EventArgs e)
        {
            bool toBeStopped;

            // Compares against the Stop text from SoftpanelResources, which is also used to set the
            // labels, to decide whether this press stops or starts.
            if (m_startStop.LabelText1 == SoftpanelResources.Stop)
            {
                // The label is flipped before the callback is called, so it changes even when no
                // StartStop action is registered.
                m_startStop.SetMultilineLabels(SoftpanelResources.Start);
                toBeStopped = true;
            }
            else
            {
                m_startStop.SetMultilineLabels(SoftpanelResources.Stop);
                toBeStopped = false;
            }

            // If the action or its callback is absent, the press changes only the label.
            ImmediateAction startStop = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.StartStop);

            if (startStop != null && startStop.CallbackDelegate != null)
            {
                // DynamicInvoke passes one bool argument, so the callback must accept exactly one
                // bool parameter or reflection throws.
                startStop.CallbackDelegate.DynamicInvoke(new object[] { toBeStopped });
            }
        }
        #endregion
    }
}
