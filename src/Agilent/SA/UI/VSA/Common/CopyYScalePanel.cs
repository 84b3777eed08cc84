/*
 * Offers one key per trace that copies the active trace's Y-scale settings onto the chosen trace.
 * A click reads the target index from the key. It then copies unit, reference position, reference
 * level, reference-line visibility and vector center, and turns off range tracking on the target.
 * Next it copies either log ratio or per-division, depending on the target, posts a confirmation
 * and returns to the previous panel. On each active-trace change, the active trace's own key is
 * disabled. Label and message strings come from AmptdPanel's resources.
 */
using System;
using System.Text;
using System.Resources;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Measurements.VSA;

namespace Agilent.SA.UI.VSA.Common
{
    /// <summary>
    /// Copy Y Scale panel
    /// </summary>
    internal class CopyYScalePanel : TraceSelectPanelBase
    {
        public CopyYScalePanel(IDataDictionary data)
            : base(data)
        {
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();
            this.HelpContext = 25886;
            // The trace keys are immediate-action buttons, so a press runs OnButtonClick directly.
            CreateTraceKeys(typeof(ImmediateActionSoftKeyInfo));
        }

        protected System.Resources.ResourceManager ResourceMgr
        {
            // A new manager is created on each read, bound to AmptdPanel's resources, so the
            // strings used here live with that panel.
            get { return new ResourceManager(typeof(AmptdPanel)); }
        }

        protected override void OnButtonClick(object sender, EventArgs e)
        {
            ImmediateActionButton button = sender as ImmediateActionButton;
            // ButtonData holds the target trace index. It is used unchanged as the index for the
            // trace parameters below.
            int pos = (int)button.ButtonData;

            // The source trace is read from the ActiveTrace parameter at click time.
            IIntParameter pActive = _dataDictionary[NameStringTraces.ActiveTrace] as IIntParameter;
            int actTrcIdx = pActive.Value;

            // copy Y-scale settings from the Active trace to the selected trace
            TrcKeyArray(NameStringTrace.YUnit, pos).Value = TrcKeyArray(NameStringTrace.YUnit, actTrcIdx).Value;
            TrcKeyArray(NameStringTrace.YRefPos, pos).Value = TrcKeyArray(NameStringTrace.YRefPos, actTrcIdx).Value;
            TrcKeyArray(NameStringTrace.YRefLevel, pos).Value = TrcKeyArray(NameStringTrace.YRefLevel, actTrcIdx).Value;
            TrcKeyArray(NameStringTrace.YRefVisible, pos).Value = TrcKeyArray(NameStringTrace.YRefVisible, actTrcIdx).Value;
            TrcKeyArray(NameStringTrace.VectXCtr, pos).Value = TrcKeyArray(NameStringTrace.VectXCtr, actTrcIdx).Value;
            // Range tracking is switched off on the target rather than copied from the source.
            TrcKeyArray(NameStringTrace.YRefTrackRange, pos).Value = false;

            // The check runs after the unit was copied above, so it sees the target's state after
            // that write. Only one of log ratio or per-division is copied.
            bool logRatio = TrcKeyArray(NameStringTrace.YLogRatio, pos).Enabled;
            if (logRatio)   // YLog Ratio will be disabled when y-unit is something other than Auto)
            {
                TrcKeyArray(NameStringTrace.YLogRatio, pos).Value = TrcKeyArray(NameStringTrace.YLogRatio, actTrcIdx).Value;
            }
            else
            {
                TrcKeyArray(NameStringTrace.YPerDiv, pos).Value = TrcKeyArray(NameStringTrace.YPerDiv, actTrcIdx).Value;
            }

            // The message template receives the source index and then the target index before the
            // panel steps back.
            MessageService.PostAdvisoryMsg(string.Format(ResourceMgr.GetString("_copyScale_Complete"), actTrcIdx, pos));
            Previous();
        }


        protected override void OnActiveTraceChanged(object sender, EventArgs e)
        {
            base.OnActiveTraceChanged(sender, e);

            IIntParameter pActive = sender as IIntParameter;
            // The active trace value is converted to a zero-based key index; for example, active
            // trace 2 disables _traces[1] and enables all others.
            int activeTrace = pActive.Value - 1;

            for (int i = 0; i < _traces.Length; i++)
            {
                _traces[i].Enabled = (i != activeTrace);
            }
        }

        /// <summary>
        /// Each trace key's label is built from this resource template.
        /// </summary>
        protected override string KeyLabelTemplate
        {
            get { return ResourceMgr.GetString("_traces_LabelText1"); }
        }
    }
}
