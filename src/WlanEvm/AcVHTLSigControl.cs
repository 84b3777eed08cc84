/*
 * Shows the decoded L-SIG, VHT-SIG-A and VHT-SIG-B header fields of a burst as text in a
 * WlanVHTLsigGraph. The constructor builds the graph, looks up its status and mode parameters once
 * from the measurement's data dictionary, and makes the graph the default metrics. ControlActivate
 * subscribes to the dirty-marker and radio-standard parameters and applies their current values
 * straight away; ControlInactivate drops both subscriptions. DrawResults first copies the graph's
 * back color. It then rewrites every field: SIG-A and SIG-B come from a bit vector that is decoded
 * only when SIG-A decoded OK, and L-SIG fields show values only when L-SIG decoded OK, otherwise
 * "---". Both handlers post their UI changes through ControlsHelper.SafeBeginInvoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.Controls;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.MeasDisplayDirector;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Physics.Wlan;
using Agilent.SA.Physics.Wlan.OFDM;
using Agilent.SA.Measurements;
using Agilent.SA.Spectrum;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Utils.UnitConverter;
using Agilent.SA.Utils.UnitConverter.Units;

namespace Agilent.SA.Measurements.WlanEvm
{
    [DesignerCategory("")]
    public class AcVHTLSigControl : ResultControl
    {
        #region Members
        private System.ComponentModel.IContainer components;
        private WlanVHTLsigGraph m_WlanVHTLsigGraph;

        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        
        /// <summary>
        /// These parameter references are fetched once in InitParameters and kept for the life of
        /// the control.
        /// </summary>
        private IBooleanParameter m_dirtyMarker;
        private IEnumParameter m_OFDM11nLSIGStat;
        /// <summary>
        /// SIG-A status alone decides whether both SIG-A and SIG-B are decoded in
        /// UpdateNumericResults.
        /// </summary>
        private IEnumParameter m_OFDM11acVHTSIGAStat;
        private IEnumParameter m_OFDM11acVHTSIGBStat;

        /// <summary>
        /// The WLAN radio standard, watched so the section labels switch between TVHT and VHT
        /// wording.
        /// </summary>
        private IEnumParameter _radio;


        #endregion

        #region Properties
        public WlanVHTLsigGraph WlanVHTLsigGraph
        {
            get
            {
                return m_WlanVHTLsigGraph;
            }
        }

        #endregion

        #region Publick methods
        public AcVHTLSigControl(IMeasurement parent)
        {
            // InitializeComponent comes first because it creates the graph that DefaultMetrics
            // points at. InitParameters must follow the assignment of m_data.
            InitializeComponent();
            
            m_ParentMeas = parent;
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            InitParameters();

            DefaultMetrics = (MetricsDisplayBase)m_WlanVHTLsigGraph;
        }
        #endregion
        #region Private methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The graph is put at child index 0 and then the border is put at index 0. This leaves the
        /// border ahead of the graph in the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_WlanVHTLsigGraph = new Agilent.SA.Graph.WlanVHTLsigGraph();
            this.SuspendLayout();

            //---------------------------------------
            // Fix the DirtyMarker size on result window
            //---------------------------------------
            ((Agilent.SA.Graph.MetricsDisplayBase)this.m_WlanVHTLsigGraph).DirtyMarkerFont = new System.Drawing.Font("Arial",
            30F);
            this.Controls.Add(this.m_WlanVHTLsigGraph);
            this.Controls.SetChildIndex(m_WlanVHTLsigGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }


        private void InitParameters()
        {
            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_OFDM11nLSIGStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11nLSIGStat);
            m_OFDM11acVHTSIGAStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11acVHTSIGAStat);
            m_OFDM11acVHTSIGBStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11acVHTSIGBStat);

            _radio = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        public void ControlActivate()
        {
            // Each handler is called once right after subscribing, so the dirty marker and labels
            // match the current values without waiting for a change event.
            this.EventConnectionManager.Add(m_dirtyMarker, new EventHandler(this.DirtyMarkerValueChanged));
            this.EventConnectionManager.Add(_radio, new EventHandler(this.RadioValueChanged));
            this.DirtyMarkerValueChanged(this, EventArgs.Empty);
            this.RadioValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            this.EventConnectionManager.Remove(m_dirtyMarker);
            this.EventConnectionManager.Remove(_radio);
        }

        public void DrawResults()
        {
            // The color is synced before the text is rewritten, and then the control is
            // invalidated once so everything repaints together.
            UpdateColors();
            UpdateNumericResults();

            this.Invalidate();
        }

        private void UpdateForVHTSigB(OfdmVhtSigBInfo vhtSigBInfo)
        {
            // The SIG-B fields are shown exactly as the decoded strings; no formatting is applied
            // here.
            m_WlanVHTLsigGraph.SigBLen_Display.Text = vhtSigBInfo.Length;

            m_WlanVHTLsigGraph.SigBMCS_Display.Text = vhtSigBInfo.Mcs;

            m_WlanVHTLsigGraph.SigBReserved_Display.Text = vhtSigBInfo.Reserved;

            m_WlanVHTLsigGraph.SigBTail_Display.Text = vhtSigBInfo.Tail;
        }

        private void UpdateForVHTSigA(OfdmVhtSigAInfo vhtSigAInfo)
        {
            m_WlanVHTLsigGraph.BW_Display.Text = vhtSigAInfo.Bw;

            m_WlanVHTLsigGraph.STBC_Display.Text = vhtSigAInfo.Stbc;

            m_WlanVHTLsigGraph.GroupID_Display.Text = vhtSigAInfo.GroupId;

            m_WlanVHTLsigGraph.Nsts_Display.Text = vhtSigAInfo.Nsts;

            m_WlanVHTLsigGraph.TXOP_Display.Text = vhtSigAInfo.Txop;

            m_WlanVHTLsigGraph.ShortGI_Display.Text = vhtSigAInfo.ShortGi;

            m_WlanVHTLsigGraph.Coding_Display.Text = vhtSigAInfo.Coding;

            m_WlanVHTLsigGraph.MCS_Display.Text = vhtSigAInfo.Mcs;

            m_WlanVHTLsigGraph.Beamformed_Display.Text = vhtSigAInfo.Beamformed;

            m_WlanVHTLsigGraph.CRC_Display.Text = vhtSigAInfo.Crc;
            m_WlanVHTLsigGraph.Reserved_Display.Text = vhtSigAInfo.Reserved;
            m_WlanVHTLsigGraph.Reserved2_Display.Text = vhtSigAInfo.Reserved2;
            m_WlanVHTLsigGraph.Reserverd3_Display.Text = vhtSigAInfo.Reserved3;

            m_WlanVHTLsigGraph.Tail_Display.Text = vhtSigAInfo.Tail;
        }

        private void UpdateNumericResults()
        {
            // The bit vector and the radio standard are read fresh on every draw. The standard is
            // looked up under the same name as _radio.
            SAListParameter<float> ofdm11acVhtSigBitV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11acVHTSigBitV);

            IEnumParameter standardModeParam = m_data.SafeGet<IEnumParameter>("WLANRadioStd");

            // Default instances are used when SIG-A is not decoded, so every field is still
            // written on each draw with whatever those defaults hold.
            OfdmVhtSigAInfo vhtSigAInfo = new OfdmVhtSigAInfo();
            OfdmVhtSigBInfo vhtSigBInfo = new OfdmVhtSigBInfo();

            if ((HdrState11nHTSig)m_OFDM11acVHTSIGAStat.Value == HdrState11nHTSig.DecodedOK)
            {
                vhtSigAInfo = Utilities.DecodeVhtSigA(ofdm11acVhtSigBitV.Value, standardModeParam);
                // SIG-B decoding needs IsMu from the SIG-A result, so SIG-A must be decoded first.
                // SIG-B is gated on the SIG-A status, not on the SIG-B status.
                vhtSigBInfo = Utilities.DecodeVhtSigB(ofdm11acVhtSigBitV.Value, vhtSigAInfo.IsMu, standardModeParam);
            }

            UpdateForVHTSigA(vhtSigAInfo);

            UpdateForVHTSigB(vhtSigBInfo);

            // The L-SIG fields are gated on their own status and do not depend on the VHT decode.
            // The tail field uses the hex formatter, and the others use the plain one.
            if ((HdrState11nLSig)m_OFDM11nLSIGStat.Value == HdrState11nLSig.DecodedOK)
            {
                m_WlanVHTLsigGraph.LDataRate_Display.Text = string.Format("{0:F2}", Utilities.GetFormattedValue(m_data, NameStrings.LDataRate, "Array", -1));

                m_WlanVHTLsigGraph.LSigReserved_Display.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LReserved, "Array", -1));

                m_WlanVHTLsigGraph.LDataLen_Display.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LDataLen, "Array", -1));

                m_WlanVHTLsigGraph.LParity_Display.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LParity, "Array", -1));

                m_WlanVHTLsigGraph.LSigTail_Display.Text = string.Format("{0:S}", Utilities.GetFormattedHexValue(m_data, NameStrings.LSigTail, "Array", -1));
            }
            else
            {
                // Placeholders replace every L-SIG field, so values from an earlier burst never
                // stay on screen after a failed decode.
                m_WlanVHTLsigGraph.LDataRate_Display.Text = "---";

                m_WlanVHTLsigGraph.LSigReserved_Display.Text = "---";

                m_WlanVHTLsigGraph.LDataLen_Display.Text = "---";

                m_WlanVHTLsigGraph.LParity_Display.Text = "---";

                m_WlanVHTLsigGraph.LSigTail_Display.Text = "---";
            }
        }

        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            // The marker value is read again from the dictionary inside the posted delegate, so
            // the value applied is the one current when the delegate runs.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_WlanVHTLsigGraph.DirtyMarker.Visible = dirtyMarker.Value;
                m_WlanVHTLsigGraph.Invalidate(false);
            }));
        }

        private void RadioValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                // When Is11af reports true for the radio standard, the section titles use TVHT;
                // every other standard gets VHT.
                if (Utilities.Is11af(_radio))
                {
                    m_WlanVHTLsigGraph.OFDMVHTASigInfo_Label.Text = "OFDM TVHT-SigA Info";
                    m_WlanVHTLsigGraph.OFDMVHTBSigInfo_Label.Text = "OFDM TVHT-SigB Info";
                }
                else
                {
                    m_WlanVHTLsigGraph.OFDMVHTASigInfo_Label.Text = "OFDM VHT-SigA Info";
                    m_WlanVHTLsigGraph.OFDMVHTBSigInfo_Label.Text = "OFDM VHT-SigB Info";
                }
            }));
        }

        private void UpdateColors()
        {
            // The control's back color follows the graph's metrics color, so no border of a
            // different color shows around the graph.
            BackColor = m_WlanVHTLsigGraph.MetricsBackColor;
        }
        #endregion
    }
}
