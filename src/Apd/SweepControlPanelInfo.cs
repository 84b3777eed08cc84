/*
 * Builds the sweep control soft panel: a pause/resume key and a start/stop key whose labels and
 * enabled state follow two boolean parameters in the data dictionary. When the pausing flag
 * changes, the first key switches between Pause and Resume. When the stopped flag changes, the
 * pause key is enabled or disabled and the second key switches between Start Measure and Stop.
 * Each click reads the key's current label to decide which action was asked for, then passes a
 * boolean to the callback of the matching ImmediateAction parameter. Before a start, the selected
 * limit is checked for limit-line data and a visible display, and the user is warned through
 * message boxes.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Apd
{
    public class SweepControlPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Its label is the only record of whether a press means pause or resume;
        /// OnIsPausingChanged keeps it current.
        /// </summary>
        private IImmediateActionSoftKeyInfo m_pauseResume;
        /// <summary>
        /// Its label tells OnStartMeas_Click whether a press starts or stops; OnIsStartChanged
        /// keeps it current.
        /// </summary>
        private IImmediateActionSoftKeyInfo m_startMeas;

        public SweepControlPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data) : base(data)
        {
            Title = SoftpanelResources.SweepControl;
            HelpContext = 48121;

            m_pauseResume = AddImmediateActionKey(Agilent.SA.AppCommon.ImmediateActionStyle.JumpFocus,
                SoftpanelResources.Pause);
            m_pauseResume.HelpContext = HelpContexts.SwpcPauseResume;
            m_pauseResume.Position = 1;
            m_pauseResume.Click = OnPauseResume_Click;

            m_startMeas = AddImmediateActionKey(Agilent.SA.AppCommon.ImmediateActionStyle.JumpFocus,
                SoftpanelResources.StartMeasure);
            m_startMeas.HelpContext = HelpContexts.SwpcStartMeas;
            m_startMeas.Position = 2;
            m_startMeas.Click = OnStartMeas_Click;

            // The handlers run only after a value changes, so the keys keep their constructor
            // labels, Pause and Start Measure, until the first change.
            AddEventInfo(_dataDictionary["m_isPausing"], OnIsPausingChanged, "AfterValueChanged");
            AddEventInfo(_dataDictionary[NameStrings.IsStopped], OnIsStartChanged, "AfterValueChanged");
        }

        void OnIsPausingChanged(object sender, EventArgs e)
        {
            if( _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("m_isPausing").Value )
            {
                m_pauseResume.SetMultilineLabels(SoftpanelResources.Resume);
            }
            else
            {
                m_pauseResume.SetMultilineLabels(SoftpanelResources.Pause);
            }
        }

        void OnIsStartChanged(object sender, EventArgs e)
        {
            
            // A stopped measurement has nothing to pause, so the pause key is greyed out while
            // stopped.
            if( _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.IsStopped).Value )
            {
                m_pauseResume.Enabled = false;
                m_startMeas.SetMultilineLabels(SoftpanelResources.StartMeasure);
            }
            else
            {
                m_pauseResume.Enabled = true;
                m_startMeas.SetMultilineLabels(SoftpanelResources.Stop);
            }
        }

        private void OnPauseResume_Click(object sender, EventArgs e)
        {
            bool isPausePressed;
            // The label Pause means the user asked to pause and the callback gets true; the label
            // Resume gives false.
            if (m_pauseResume.LabelText1 == "Pause")
            {
                isPausePressed = true;
            }
            else
            {
                isPausePressed = false;
            }
            ImmediateAction immediateAction = _dataDictionary.SafeGet<Keysight.SA.Data.ImmediateAction>(NameStrings.PauseResume);
            // If the parameter or its delegate is absent, the click does nothing.
            if (immediateAction != null && immediateAction.CallbackDelegate != null)
            {
                immediateAction.CallbackDelegate.DynamicInvoke(new object[] { isPausePressed });
            }
        }

        private void OnStartMeas_Click(object sender, EventArgs e)
        {
            bool isStop;

            // SelectedLimit is 1-based and indexes all four per-limit arrays below as limit.Value
            // - 1, so SelectedLimit 2 reads element 1 of each.
            IIntParameter limit = _dataDictionary["SelectedLimit"] as IIntParameter;
            IBooleanParameterArray limitDisplayArray = _dataDictionary["LimitDisplay"] as IBooleanParameterArray;
            IEnumParameterArray method = _dataDictionary["APD Method"] as IEnumParameterArray;
            IListParameterArray xAxis = _dataDictionary["Limit X Prblty"] as IListParameterArray;
            IListParameterArray yAxis = _dataDictionary["Limit Y Dist Level"] as IListParameterArray;

            // These are the point counts of the selected limit's probability (X) and
            // distribution-level (Y) lists; zero means no limit line has been entered.
            int xSize = xAxis[limit.Value - 1].Value.Length;
            int ySize = yAxis[limit.Value - 1].Value.Length;


            // Only a start is checked. A CCDF-versus-distribution method needs Y points and a
            // CCDF-versus-probability method needs X points. For example, StatsCcdfVsDist with an
            // empty Y list shows the warning and returns without starting.
            if (m_startMeas.LabelText1 == "Start Measure" &&
            ((method[limit.Value - 1].Value == APDMethod.StatsCcdfVsDist && ySize == 0) ||
            (method[limit.Value - 1].Value == APDMethod.StatsCcdfVsPrblty && xSize == 0)))
            {
                string msg = ("Limit line required for this measurement. Please load or enter limit line.\n\nPress Enter or OK to return.");
                DialogResult result2 = MessageBox.Show(msg, "Limit Line Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A hidden limit line blocks the start unless the user accepts. OK switches the
            // selected limit's display on and the start goes on; Cancel returns with nothing
            // changed.
            if (m_startMeas.LabelText1 == "Start Measure" && !limitDisplayArray[limit.Value - 1].Value)
            {
                string msg = ("Limit line is turned OFF.\n\nPress Enter or OK to turn limit line ON and begin measurement, or Cancel (Esc) to cancel.");
                DialogResult result2 = MessageBox.Show(msg, "Limit line is turned OFF", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result2 == DialogResult.OK)
                {
                    limitDisplayArray[limit.Value - 1].Value = true;
                }
                else
                    return;
            }


            // The label Start Measure means a start was asked for, so isStop is false; the label
            // Stop gives true.
            if (m_startMeas.LabelText1 == "Start Measure")
            {
                isStop = false;
            }
            else
            {
                isStop = true;
            }

            ImmediateAction immediateAction = _dataDictionary.SafeGet<Keysight.SA.Data.ImmediateAction>(NameStrings.StartStop);
            if (immediateAction != null && immediateAction.CallbackDelegate != null)
            {
                // The callback gets a single boolean argument.
                immediateAction.CallbackDelegate.DynamicInvoke(new object[] { isStop });
            }
        }
    }
}
