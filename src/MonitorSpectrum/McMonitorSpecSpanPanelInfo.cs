/*
 * Adds one large immediate-action key to the inherited span soft panel. Pressing it calls
 * AdjustSpanToCarrierConfig on the multi-carrier monitor spectrum measurement passed to the
 * constructor.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.Resources.Properties;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.Utils;
using System;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    public class McMonitorSpecSpanPanelInfo: SpanXScalePanelInfo
    {
        private IImmediateActionSoftKeyInfo _adjustSpanButton;
        private McMonitorSpectrum _measurement;
        public McMonitorSpecSpanPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, McMonitorSpectrum theMeas)
            : base(dic, theMeas)
        {
            // With a null measurement, neither the field nor the active function is set.
            if (theMeas != null)
            {
                this._measurement = theMeas;
                base.SetActiveFunction();
            }
        }

        protected override void AddKeys()
        {
            // The inherited span keys are added first; this key then takes position 6 among them.
            base.AddKeys();
            this._adjustSpanButton = SoftKeyInfoFactory.CreateInstance(this._adjustSpanButton);            
            this._adjustSpanButton.ButtonStyle = ImmediateActionStyle.Large;
            this._adjustSpanButton.Click = new EventHandler(this.OnAdjustSpanToCarrierConfigClick);
            this._adjustSpanButton.Enabled = true;
            this._adjustSpanButton.KeyState = SoftKeyStates.Normal;
            this._adjustSpanButton.SetMultilineLabels(LteAdvResources.AdjustSpan);
            this._adjustSpanButton.Name = "_adjustSpanButton";
            this._adjustSpanButton.Visible = true;
            this._adjustSpanButton.Position = 6;
            this._adjustSpanButton.HelpContext = 18071;
            base.Add(this._adjustSpanButton);
        }
        /// <summary>
        /// Virtual so a subclass can change what the key does; the default forwards straight to the
        /// stored measurement.
        /// </summary>
        protected virtual void OnAdjustSpanToCarrierConfigClick(object sender, EventArgs e)
        {
            this._measurement.AdjustSpanToCarrierConfig();
        }
    }
}
