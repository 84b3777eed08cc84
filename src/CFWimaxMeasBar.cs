/*
 * Shows two WiMAX mode switches, transmitter output spec and modulation accuracy, as ON/OFF text
 * in CellF2 and CellG2, with CellE2 fixed to 802.16d. The constructor writes OFF defaults and an
 * empty CellE0. InitializeValueChangedEvents then hooks each boolean parameter that exists and
 * runs its handler once to match the current value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.WaveForm;
using Agilent.SA.Application.WaveForm.MeasurementPlugins;
using Agilent.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Utils.Debugging;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    [DesignerCategory("")]
    public class CFWimaxMeasBar : CommonMeasBar
    {
        #region member
        private System.ComponentModel.Container components = null;
        IMeasurement m_meas;
        private IBooleanParameter m_semOn, m_demodOn;
        /// <summary>
        /// Prefixes for CellF2 and CellG2; each handler appends " ON" or " OFF".
        /// </summary>
        private const string TxOutput = "TxOutputSpec :";
        private const string Demod = "Mod Accuracy :";
        #endregion

        public CFWimaxMeasBar(IMeasurement meas, Boolean radioStandard, Boolean radioDevice, Boolean chFreq)
            : base(meas, radioStandard, radioDevice, chFreq)
        {
            m_meas = meas;
            InitializeComponent();

            m_semOn = DataDictionary.SafeGet<IBooleanParameter>("CFWiMAX_Mode_TxOutputSpecOn");
            m_demodOn = DataDictionary.SafeGet<IBooleanParameter>("CFWiMAX_Mode_ModAccuracyOn");

            // Defaults shown until the hooked handlers run; a switch whose parameter is missing
            // keeps reading OFF.
            CellE0 = "";
            CellE2 = NameStringMeasBar.RadioStandard + "802.16d";
            CellF2 = TxOutput + " OFF";
            CellG2 = Demod + " OFF";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            if (m_semOn != null)
            {
                eventConnectManager.Add(m_semOn, OnSemStatus_ValueChanged);
                OnSemStatus_ValueChanged(m_semOn, EventArgs.Empty);
            }

            if (m_demodOn != null)
            {
                eventConnectManager.Add(m_demodOn, OnDemodStatus_ValueChanged);
                OnDemodStatus_ValueChanged(m_demodOn, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Overrides the base handler without calling it, so a center-frequency change only empties
        /// CellE0 again, keeping the blank the constructor set.
        /// </summary>
        protected override void OnCenterFrequency_ValueChanged(object sender, EventArgs e)
        {
            CellE0 = "";
        }

        public void OnSemStatus_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                // The check runs inside the delegate, when the passed work executes; a null field
                // leaves CellF2 at its last text.
                if (m_semOn != null)
                {
                    if (m_semOn.Value)
                        CellF2 = TxOutput + " ON";
                    else
                        CellF2 = TxOutput + " OFF";
                }
            }));
        }

        public void OnDemodStatus_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                // Same pattern as the TxOutputSpec handler, writing CellG2; a null field leaves
                // the cell unchanged.
                if (m_demodOn != null)
                {
                    if (m_demodOn.Value)
                        CellG2 = Demod + " ON";
                    else
                        CellG2 = Demod + " OFF";
                }
            }));
        }
    }
}
