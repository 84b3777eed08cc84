/*
 * A result panel that shows decoded WLAN signal-field values as text labels in a WlanHTLsigGraph
 * child, reading every value by name from the parent measurement's data dictionary. The
 * constructor builds the graph, fetches the dictionary and caches the status and dirty-marker
 * parameters. ControlActivate subscribes to dirty-marker changes and ControlInactivate
 * unsubscribes. DrawResults copies the background colour, fills the labels and requests a repaint.
 * Each block of fields (HT-SIG general info and L-SIG) is filled only when its own status reads
 * Complete and shows "---" otherwise.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Graph.Series;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Keysight.SA.Data;
using System.Diagnostics.CodeAnalysis;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.WlanEvm
{
    [System.ComponentModel.DesignerCategory("")]
    public class HTLSigControl : ResultControl
    {
        private System.ComponentModel.IContainer components;
        private WlanHTLsigGraph m_WlanHTLsigGraph;
        IMeasurement m_ParentMeas = null;

        /// <summary>
        /// Shared source for every displayed value; fields are looked up by name on each draw
        /// rather than cached, so a draw always reflects the dictionary's current contents.
        /// </summary>
        IDataDictionary m_data = null;

        IBooleanParameter m_dirtyMarker = null;

        /// <summary>
        /// Decode-status enums read on every draw; only the value Complete lets the matching block
        /// of labels show data.
        /// </summary>
        IEnumParameter m_OFDM11nHTSIGStat = null;
        IEnumParameter m_OFDM11nLSIGStat = null;
        IEnumParameter m_OFDM11acVHTSIGAStat = null;

        public WlanHTLsigGraph WlanHTLsigGraph
        {
            get { return m_WlanHTLsigGraph; }
        }

        public HTLSigControl(IMeasurement parent)
        {
            this.InitializeComponent();

            // The parent must also implement IDataContainer, otherwise the cast on the next
            // statement throws InvalidCastException.
            m_ParentMeas = parent;

            //DataDictionary where control result parameters reside
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            // Depends on m_data, so it has to follow the dictionary lookup above.
            InitParameters();

            this.DefaultMetrics = m_WlanHTLsigGraph;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!(components == null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Index 0 in a WinForms Controls collection is the front of the z-order, so setting the
        /// graph to 0 and then _border to 0 leaves the border in front and the graph directly
        /// behind it.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_WlanHTLsigGraph = new Agilent.SA.Graph.WlanHTLsigGraph();
            this.SuspendLayout();
            // 
            // m_WlanHTLsigGraph
            // 
            this.m_WlanHTLsigGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Controls.Add(this.m_WlanHTLsigGraph);
            this.Controls.SetChildIndex(this.m_WlanHTLsigGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// pre-cache the parameter references for register group used by this control
        /// has to be performed before GUIActivate
        /// </summary>

        private void InitParameters()
        {
            // The same "DirtyMarker" key is looked up again in DirtyMarkerValueChanged, so both
            // names must stay in step.
            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_OFDM11nHTSIGStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11nHTSIGStat);
            m_OFDM11nLSIGStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11nLSIGStat);
            m_OFDM11acVHTSIGAStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11acVHTSIGAStat);
        }

        public void ControlActivate()
        {
            // The handler is called once right after subscribing, so the marker's visibility
            // matches the current value without waiting for the next change.
            this.EventConnectionManager.Add(m_dirtyMarker, DirtyMarkerValueChanged);
            DirtyMarkerValueChanged(this, System.EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            // Removes the subscription made in ControlActivate; the two calls are meant to be
            // paired.
            this.EventConnectionManager.Remove(m_dirtyMarker);
        }

        /// <summary>
        /// Order matters only in that the colour and text are set before Invalidate requests the
        /// repaint that shows them.
        /// </summary>
        public void DrawResults()
        {
            UpdateColors();
            UpdateNumericResults();
            Invalidate();
        }

        private void UpdateNumericResults()
        {
            // Used only inside the Complete branch below, to decide which bandwidth label to show.
            IEnumParameter wlanRadioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd") as IEnumParameter;

            // Any state other than Complete, whatever its value, falls through to the dashed
            // branch.
            HdrState11nHTSig currentStatus = (HdrState11nHTSig)m_OFDM11nHTSIGStat.Value;
            if (currentStatus == HdrState11nHTSig.Complete)
            {

                #region // HT-SIG collected from HT-MF/HT-GF PPDUs. General information.

                m_WlanHTLsigGraph.MCS_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.McsIndex, "Array"));

                // The HE6, HE7 and HE8 standards get a fixed bandwidth label instead of the
                // measured Cbw value; for example HE7 shows "7MHz" whatever Cbw holds.
                if ((Agilent.SA.Types.WLANRadioStandard)wlanRadioStd.Value == Agilent.SA.Types.WLANRadioStandard.HE6)
                {
                    m_WlanHTLsigGraph.CBW_Display.Text = "6MHz";
                }
                else if ((Agilent.SA.Types.WLANRadioStandard)wlanRadioStd.Value == Agilent.SA.Types.WLANRadioStandard.HE7)
                {
                    m_WlanHTLsigGraph.CBW_Display.Text = "7MHz";
                }
                else if ((Agilent.SA.Types.WLANRadioStandard)wlanRadioStd.Value == Agilent.SA.Types.WLANRadioStandard.HE8)
                {
                    m_WlanHTLsigGraph.CBW_Display.Text = "8MHz";
                }
                else
                {
                    m_WlanHTLsigGraph.CBW_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.Cbw, "Array"));
                }

                m_WlanHTLsigGraph.HTLen_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.HTDataLen, "Array"));
                m_WlanHTLsigGraph.Smooth_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.Smooth, "Array"));
                m_WlanHTLsigGraph.NotSnd_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.NotSounding, "Array"));
                m_WlanHTLsigGraph.HTSigReserved_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.HTSigReserved, "Array"));
                m_WlanHTLsigGraph.Aggreg_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.Aggregation, "Array"));
                m_WlanHTLsigGraph.STBC_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.STBC, "Array"));
                m_WlanHTLsigGraph.Feccode_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.FECCoding, "Array"));
                m_WlanHTLsigGraph.ShortGI_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.ShortGI, "Array"));
                m_WlanHTLsigGraph.ExtStreams_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.ExtStreamsNumber, "Array"));
                // The CRC result and the tail bits go through the hex formatter, unlike the other
                // HT-SIG fields above.
                m_WlanHTLsigGraph.CRC_Display.Text = String.Format("{0:S}", Utilities.GetFormattedHexValue(m_data, NameStrings.CRCResult, "Array"));
                m_WlanHTLsigGraph.HTSigTail_Display.Text = String.Format("{0:S}", Utilities.GetFormattedHexValue(m_data, NameStrings.HTSigTail, "Array"));

                #endregion // HT-SIG collected from HT-MF/HT-GF PPDUs.
            }
            else
            {
                // "HT-SIG collected from HT-MF/HT-GF PPDUs. General information" is not available.
                m_WlanHTLsigGraph.MCS_Display.Text = "---";
                // The thirteen labels reset here are the same thirteen filled in the Complete
                // branch; a field added there must also be reset here, or it keeps a stale value
                // from an earlier result.
                m_WlanHTLsigGraph.CBW_Display.Text = "---";
                m_WlanHTLsigGraph.HTLen_Display.Text = "---";
                m_WlanHTLsigGraph.Smooth_Display.Text = "---";
                m_WlanHTLsigGraph.NotSnd_Display.Text = "---";
                m_WlanHTLsigGraph.HTSigReserved_Display.Text = "---";
                m_WlanHTLsigGraph.Aggreg_Display.Text = "---";
                m_WlanHTLsigGraph.STBC_Display.Text = "---";
                m_WlanHTLsigGraph.Feccode_Display.Text = "---";
                m_WlanHTLsigGraph.ShortGI_Display.Text = "---";
                m_WlanHTLsigGraph.ExtStreams_Display.Text = "---";
                m_WlanHTLsigGraph.CRC_Display.Text = "---";
                m_WlanHTLsigGraph.HTSigTail_Display.Text = "---";
            }

            // L-SIG status is checked independently of HT-SIG, so one block can show values while
            // the other shows dashes.
            HdrState11nLSig currentStatusLSIG = (HdrState11nLSig)m_OFDM11nLSIGStat.Value;
            if (currentStatusLSIG == HdrState11nLSig.Complete)
            {
                #region // L-SIG collected from L-SIG in HT/VHT PPDUs

                m_WlanHTLsigGraph.LDataRate_Display.Text = String.Format("{0:F2}", Utilities.GetFormattedValue(m_data, NameStrings.LDataRate, "Array"));
                m_WlanHTLsigGraph.LSigReserved_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LReserved, "Array"));
                m_WlanHTLsigGraph.LDataLen_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LDataLen, "Array"));
                m_WlanHTLsigGraph.LParity_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LParity, "Array"));
                m_WlanHTLsigGraph.LSigTail_Display.Text = String.Format("{0:S}", Utilities.GetFormattedHexValue(m_data, NameStrings.LSigTail, "Array"));

                #endregion // L-SIG collected from L-SIG in HT/VHT PPDUs
            }
            else
            {
                // "L-SIG collected from L-SIG in HT/VHT PPDUs" is not availabe.
                m_WlanHTLsigGraph.LDataRate_Display.Text = "---";
                // Mirrors the five labels filled in the L-SIG Complete branch.
                m_WlanHTLsigGraph.LSigReserved_Display.Text = "---";
                m_WlanHTLsigGraph.LDataLen_Display.Text = "---";
                m_WlanHTLsigGraph.LParity_Display.Text = "---";
                m_WlanHTLsigGraph.LSigTail_Display.Text = "---";
            }

        }

        // Event handler when Dirty flag changes
        private void DirtyMarkerValueChanged(Object sender, System.EventArgs e)
        {
            // The work is wrapped in a delegate for ControlsHelper.SafeBeginInvoke rather than
            // done inside the handler itself; sender and e are ignored, which is why
            // ControlActivate can call this directly with this and EventArgs.Empty.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                // Reads the value when the delegate runs, not when the event fired, so it picks up
                // the latest state.
                IBooleanParameter dirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_WlanHTLsigGraph.DirtyMarker.Visible = dirty.Value;
                // Passing false repaints the graph without also invalidating its child controls.
                m_WlanHTLsigGraph.Invalidate(false);
            }));
        }

        // Method for update colors of controls.
        private void UpdateColors()
        {
            // Keeps this control's background, including the area around the graph, the same
            // colour as the graph's metrics background.
            this.BackColor = m_WlanHTLsigGraph.MetricsBackColor;
        }
    }
}
