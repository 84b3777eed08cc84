/*
 * Extends the standard span panel with one immediate-action key, "Adjust Span to Carrier Config".
 * Clicking it calls the measurement's AdjustSpanToCarrierConfig. The measurement is kept only when
 * the constructor receives a non-null one.
 */
using System;
using System.Windows.Forms;

using System.Security.Permissions;

using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.Msr;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    /// <summary>
    /// Implements a SpanXScale panel. 
    /// </summary>
    public class MsrMonitorSpecSpanPanelInfo : SpanXScalePanelInfo
    {
        #region private members
        private IImmediateActionSoftKeyInfo _adjustSpanButton;
        private MsrMonitorSpectrum _measurement = null;
        #endregion

        #region constructor
        public MsrMonitorSpecSpanPanelInfo(IDataDictionary dic, MsrMonitorSpectrum theMeas)
            : base(dic, theMeas)
        {
            if (theMeas != null)
            {
                // SetActiveFunction is called only after the measurement is stored.
                _measurement = theMeas;
                SetActiveFunction();
            }
        }
        #endregion constructor

        protected override void AddKeys()
        {
            // The base keys are added first, and the new key is placed at position 6 among them.
            base.AddKeys();

            // CreateInstance receives the still-unassigned field, and the instance it returns
            // replaces it.
            _adjustSpanButton = SoftKeyInfoFactory.CreateInstance(_adjustSpanButton);
            _adjustSpanButton.ButtonStyle = ImmediateActionStyle.OneLineOrTwoLine;
            _adjustSpanButton.Click += new EventHandler(OnAdjustSpanToCarrierConfigClick);
            _adjustSpanButton.Enabled = true;
            _adjustSpanButton.KeyState = SoftKeyStates.Normal;
            _adjustSpanButton.LabelText1 = "Adjust Span to";
            _adjustSpanButton.LabelText2 = "Carrier Config";
            _adjustSpanButton.Name = "_adjustSpanButton";
            _adjustSpanButton.Visible = true;
            _adjustSpanButton.Position = 6;
            _adjustSpanButton.HelpContext = 18071;
            Add(_adjustSpanButton);
        }

        protected virtual void OnAdjustSpanToCarrierConfigClick(object sender, EventArgs e)
        {
            // Uses the measurement stored by the constructor.
            _measurement.AdjustSpanToCarrierConfig();
        }
    }
}
