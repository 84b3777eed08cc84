/*
 * Shows the decoded SIG header fields of the measured burst for the selected PPDU format.
 * InitializeComponent stacks four graph panels, and PPDUFormatValueChanged makes exactly one of
 * them visible, based on the PPDU format and SU parameters. DrawResults copies field text into the
 * graph that matches that format. When the relevant SIG status is Good, the text comes from
 * decoding a bit-vector parameter; otherwise it comes from a default-constructed info object.
 * DirtyMarkerValueChanged shows or hides the dirty marker on whichever graphs are visible. All
 * values are read from the parent measurement's data dictionary, by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// A single result control that hosts all four SIG layouts. The measurement drives it through
    /// ControlActivate, DrawResults and ControlInactivate.
    /// </summary>
    [DesignerCategory("")]
    public class AhSigControl : ResultControl
    {
        #region fields
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Member Classes

        /// <summary>
        /// PPDUFormatValueChanged keeps exactly one of these four graphs visible. The others stay
        /// in Controls but are hidden, so switching formats never adds or removes children.
        /// </summary>
        private Agilent.SA.Graph.WlanAH1MHzFormatSigGraph m_ah1MHzSigGraph;
        private Agilent.SA.Graph.WlanAHLongFormatMUSigGraph m_ahLongFormatMUSigGraph;
        private Agilent.SA.Graph.WlanAHLongFormatSUSigGraph m_ahLongFormatSUSigGraph;
        private Agilent.SA.Graph.WlanAHShortFormatSigGraph m_ahShortFormatSigGraph;


        #endregion

        #region Data Members
        /// <summary>
        /// Held only to reach DataDictionary in the constructor.
        /// </summary>
        Agilent.SA.Application.IMeasurement m_ParentMeas;
        /// <summary>
        /// Every parameter below is looked up by name from this dictionary, so its keys must match
        /// the names the measurement registers.
        /// </summary>
        Agilent.SA.InstInterfaces.IDataDictionary m_data;

        /// <summary>
        /// Watched while the view is active. A change to it re-runs DirtyMarkerValueChanged.
        /// </summary>
        IBooleanParameter m_dirtyMarker;
        /// <summary>
        /// Decode status for the single SIG field of the short and 1 MHz graphs. It is compared
        /// against HdrState11nHTSig.Good.
        /// </summary>
        IEnumParameter m_ahSIGStat;
        /// <summary>
        /// Decode status for SIG-A in both long-format branches, SU and MU.
        /// </summary>
        IEnumParameter m_ahSIGAStat;
        /// <summary>
        /// Decode status for SIG-B. It is consulted only in the MU branch.
        /// </summary>
        IEnumParameter m_ahSIGBStat;
        /// <summary>
        /// Cast to Ofdm11ahStd. CW2 or CW4 selects a long-format graph, 1Mhz or 2Mhz selects the
        /// short-format graph, and any other value selects m_ah1MHzSigGraph.
        /// </summary>
        IEnumParameter m_ppduFormat;
        /// <summary>
        /// Only matters for CW2/CW4 formats. True picks the SU graph and false picks the MU graph.
        /// </summary>
        IBooleanParameter m_ahSU;
        /// <summary>
        /// Bit vector used for every long-format decode. Both DecodeMuSigA and DecodeMuSigB receive
        /// this same list.
        /// </summary>
        SAListParameter<float> m_ahSigAplusBBitV;
        /// <summary>
        /// Bit vector used for the short and 1 MHz SIG decodes.
        /// </summary>
        SAListParameter<float> m_ahSigBitV;

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public AhSigControl(Agilent.SA.Application.IMeasurement parent) : base()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            m_ParentMeas = parent;
            m_data = m_ParentMeas.DataDictionary;
            // InitParameters reads m_data, so the two assignments above must come first.
            // InitializeComponent must also run before the DefaultMetrics assignment below,
            // because it creates m_ah1MHzSigGraph.
            InitParameters();

            // initialize the DefaultMetrics to the 1 MHz SIG metrics object.
            DefaultMetrics = m_ah1MHzSigGraph; ;
        }


        #endregion

        #region Class Implementation

        /// <summary>
        /// Clean up any resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true, while base.Dispose runs in both
            // cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
       
       
        /// <summary>
        /// UI Designer generated code
        /// </summary>
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.m_ah1MHzSigGraph = new Agilent.SA.Graph.WlanAH1MHzFormatSigGraph();
            this.m_ah1MHzSigGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Controls.Add(this.m_ah1MHzSigGraph);
            this.Controls.SetChildIndex(this.m_ah1MHzSigGraph, 0); 
            this.m_ahLongFormatMUSigGraph = new Agilent.SA.Graph.WlanAHLongFormatMUSigGraph();
            this.m_ahLongFormatMUSigGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Controls.Add(this.m_ahLongFormatMUSigGraph);
            this.Controls.SetChildIndex(this.m_ahLongFormatMUSigGraph, 0);
            this.m_ahLongFormatSUSigGraph = new Agilent.SA.Graph.WlanAHLongFormatSUSigGraph();
            this.m_ahLongFormatSUSigGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Controls.Add(this.m_ahLongFormatSUSigGraph);
            this.Controls.SetChildIndex(this.m_ahLongFormatSUSigGraph, 0);
            this.m_ahShortFormatSigGraph = new Agilent.SA.Graph.WlanAHShortFormatSigGraph();
            this.m_ahShortFormatSigGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.Controls.Add(this.m_ahShortFormatSigGraph);
            this.Controls.SetChildIndex(this.m_ahShortFormatSigGraph, 0);



            // 
            // Wlan11AhSigControl
            // 

           
            this.Name = "Wlan11AhSigControl";
        }
        #endregion

        /// <summary>
        /// Fetches each parameter once and keeps the reference for the control's lifetime. Their
        /// Value properties are read later at draw and event time, so every draw reflects the
        /// parameters' current values.
        /// </summary>
        void InitParameters()
        {
            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_ahSIGStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11ahSIGStat);
            m_ahSIGAStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11ahSIGAStat);
            m_ahSIGBStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11ahSIGBStat);
            m_ppduFormat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11ahStd);
            m_ahSU = m_data.SafeGet<IBooleanParameter>(NameStrings.OFDM11ahSU);
            m_ahSigAplusBBitV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11ahSigAplusBBitV);
            m_ahSigBitV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11ahSigBitV);
        }
        /// <summary>
        /// This method specifies any behavior that should be performed when the view becomes the active view.  Typically, this simply involves adding parameters to the view's EventConnectionManager for parameters that are shared by the control and the measurement.
        /// EventConnectionManager parameters are automatically connected while the view is active.
        /// </summary>
        public void ControlActivate()
        {
            // The dirty marker handler only touches graphs whose Visible flag is set.
            this.EventConnectionManager.Add(m_dirtyMarker, DirtyMarkerValueChanged);

            // The format and the SU flag both feed the graph choice, so a change to either one is
            // routed to the same handler.
            this.EventConnectionManager.Add(m_ppduFormat, PPDUFormatValueChanged);
            this.EventConnectionManager.Add(m_ahSU, PPDUFormatValueChanged);

            // Runs both handlers once by hand so that marker state and graph visibility match the
            // current parameter values, without waiting for the next change event.
            DirtyMarkerValueChanged(this, EventArgs.Empty);
            PPDUFormatValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// This method specifies any behavior that should be performed when the view becomes inactive.  Typically, this simply involves removing the measurement parameters from the view's EventConnectionManager.
        /// </summary>
        public void ControlInactivate()
        {
            this.EventConnectionManager.Remove(m_dirtyMarker);
        }

     
        /// <summary>
        /// The measurement calls this method when the view should be updating.
        /// </summary>
        public void DrawResults()
        {
            // The background colour is copied from whichever graph is visible. It therefore
            // depends on the visibility last set by PPDUFormatValueChanged.
            UpdateColors();
            UpdateNumericResults();

            // Requests a repaint of the whole control after the field labels have been rewritten.
            this.Invalidate();
        }

        /// <summary>
        /// Copies each SU SIG-A field string into its label without any formatting. The caller
        /// always passes an object, either decoded or default-constructed.
        /// </summary>
        void UpdateForSUSigA(LongFormatSuSigAInfo suSigAInfo)
        {
            m_ahLongFormatSUSigGraph.MUSU_Display.Text = suSigAInfo.MuSu;
            m_ahLongFormatSUSigGraph.Reserved_Display.Text = suSigAInfo.Reserved;
            m_ahLongFormatSUSigGraph.STBC_Display.Text = suSigAInfo.Stbc;
            m_ahLongFormatSUSigGraph.BW_Display.Text = suSigAInfo.Bw;
            m_ahLongFormatSUSigGraph.Nsts_Display.Text = suSigAInfo.Nsts;
            m_ahLongFormatSUSigGraph.PAID_Display.Text = suSigAInfo.PaId;
            m_ahLongFormatSUSigGraph.ShortGI_Display.Text = suSigAInfo.ShortGi;
            m_ahLongFormatSUSigGraph.Coding_Display.Text = suSigAInfo.Coding;
            m_ahLongFormatSUSigGraph.BeamChange_Dispaly.Text = suSigAInfo.BeamChange;
            m_ahLongFormatSUSigGraph.MCS_Display.Text = suSigAInfo.Mcs;
            m_ahLongFormatSUSigGraph.Aggregation_Display.Text = suSigAInfo.Aggregation;
            m_ahLongFormatSUSigGraph.Length_Display.Text = suSigAInfo.Length;
            m_ahLongFormatSUSigGraph.ACK_Display.Text = suSigAInfo.Ack;
            m_ahLongFormatSUSigGraph.Reserved2_Display.Text = suSigAInfo.Reserved2;
            m_ahLongFormatSUSigGraph.Doppler_Display.Text = suSigAInfo.Doppler;
            m_ahLongFormatSUSigGraph.CRC_Display.Text = suSigAInfo.Crc;
            m_ahLongFormatSUSigGraph.Tail_Display.Text = suSigAInfo.Tail;
        }

        /// <summary>
        /// Fills the SIG-A labels of the MU graph. UpdateForMuSigB fills its remaining SIG-B
        /// labels, and the MU branch calls both methods.
        /// </summary>
        void UpdateForMUSigA(LongFormatMuSigAInfo muSigAInfo)
        {
            m_ahLongFormatMUSigGraph.MUSU_Display.Text = muSigAInfo.MuSu;
            m_ahLongFormatMUSigGraph.STBC_Display.Text = muSigAInfo.Stbc;
            m_ahLongFormatMUSigGraph.Reserved_Display.Text = muSigAInfo.Reserved;
            m_ahLongFormatMUSigGraph.Nsts_Display.Text = muSigAInfo.Nsts;
            m_ahLongFormatMUSigGraph.BW_Display.Text = muSigAInfo.Bw;
            m_ahLongFormatMUSigGraph.GID_Display.Text = muSigAInfo.GId;
            m_ahLongFormatMUSigGraph.ShortGI_Display.Text = muSigAInfo.ShortGi;
            m_ahLongFormatMUSigGraph.Coding1_Display.Text = muSigAInfo.Coding1;
            m_ahLongFormatMUSigGraph.Coding2_Display.Text = muSigAInfo.Coding2;
            m_ahLongFormatMUSigGraph.Reserved2_Display.Text = muSigAInfo.Reserved2;
            m_ahLongFormatMUSigGraph.Length_Display.Text = muSigAInfo.Length;
            m_ahLongFormatMUSigGraph.ACK_Display.Text = muSigAInfo.Ack;
            m_ahLongFormatMUSigGraph.Doppler_Display.Text = muSigAInfo.Doppler;
            m_ahLongFormatMUSigGraph.CRC_Display.Text = muSigAInfo.Crc;
            m_ahLongFormatMUSigGraph.Tail_Display.Text = muSigAInfo.Tail;
        }

        /// <summary>
        /// Writes the four SIG-B labels of the MU graph, including its separate CRC and tail
        /// labels.
        /// </summary>
        void UpdateForMuSigB(LongFormatMuSigBInfo muSigBInfo)
        {
            m_ahLongFormatMUSigGraph.MCS_Display.Text = muSigBInfo.Mcs;
            m_ahLongFormatMUSigGraph.Reserved3_Display.Text = muSigBInfo.Reserved;
            m_ahLongFormatMUSigGraph.SigBCRC_Display.Text = muSigBInfo.Crc;
            m_ahLongFormatMUSigGraph.SigBTail_Display.Text = muSigBInfo.Tail;
        }

        /// <summary>
        /// Fills every label of the short-format graph from one decoded SIG object.
        /// </summary>
        void UpdateForShortSig(ShortFormatSigInfo shortSigInfo)
        {
            m_ahShortFormatSigGraph.Reserved_Display.Text = shortSigInfo.Reserved;
            m_ahShortFormatSigGraph.STBC_Display.Text = shortSigInfo.Stbc;
            m_ahShortFormatSigGraph.Reserved2_Display.Text = shortSigInfo.Reserved2;
            m_ahShortFormatSigGraph.BW_Display.Text = shortSigInfo.Bw;
            m_ahShortFormatSigGraph.Nsts_Display.Text = shortSigInfo.Nsts;
            m_ahShortFormatSigGraph.PAID_Display.Text = shortSigInfo.PaId;
            m_ahShortFormatSigGraph.ShortGI_Display.Text = shortSigInfo.ShortGi;
            m_ahShortFormatSigGraph.Coding_Display.Text = shortSigInfo.Coding;
            m_ahShortFormatSigGraph.MCS_Display.Text = shortSigInfo.Mcs;
            m_ahShortFormatSigGraph.Smoothing_Display.Text = shortSigInfo.Smoothing;
            m_ahShortFormatSigGraph.Aggregation_Display.Text = shortSigInfo.Aggregation;
            m_ahShortFormatSigGraph.Length_Display.Text = shortSigInfo.Length;
            m_ahShortFormatSigGraph.ACK_Display.Text = shortSigInfo.Ack;
            m_ahShortFormatSigGraph.Doppler_Display.Text = shortSigInfo.Doppler;
            m_ahShortFormatSigGraph.NDP_Display.Text = shortSigInfo.Ndp;
            m_ahShortFormatSigGraph.CRC_Display.Text = shortSigInfo.Crc;
            m_ahShortFormatSigGraph.Tail_Display.Text = shortSigInfo.Tail;
        }

        /// <summary>
        /// Fills the m_ah1MHzSigGraph labels. This graph is used for any format value other than
        /// CW2, CW4, 1Mhz and 2Mhz.
        /// </summary>
        void UpdateFor1MHzSig(Hz1MFormatSigInfo hz1MSigInfo)
        {
            m_ah1MHzSigGraph.Nsts_Display.Text = hz1MSigInfo.Nsts;
            m_ah1MHzSigGraph.ShortGI_Display.Text = hz1MSigInfo.ShortGi;
            m_ah1MHzSigGraph.Coding_Display.Text = hz1MSigInfo.Coding;
            m_ah1MHzSigGraph.STBC_Display.Text = hz1MSigInfo.Stbc;
            m_ah1MHzSigGraph.Reserverd_Display.Text = hz1MSigInfo.Reserved;
            m_ah1MHzSigGraph.MCS_Display.Text = hz1MSigInfo.Mcs;
            m_ah1MHzSigGraph.Aggregation_Display.Text = hz1MSigInfo.Aggregation;
            m_ah1MHzSigGraph.Length_Display.Text = hz1MSigInfo.Length;
            m_ah1MHzSigGraph.ACK_Display.Text = hz1MSigInfo.Ack;
            m_ah1MHzSigGraph.Smoothing_Display.Text = hz1MSigInfo.Smoothing;
            m_ah1MHzSigGraph.Doppler_Display.Text = hz1MSigInfo.Doppler;
            m_ah1MHzSigGraph.NDP_Display.Text = hz1MSigInfo.Ndp;
            m_ah1MHzSigGraph.CRC_Display.Text = hz1MSigInfo.Crc;
            m_ah1MHzSigGraph.Tail_Display.Text = hz1MSigInfo.Tail;
        }

        /// <summary>
        /// Uses the same format and SU tests as PPDUFormatValueChanged, so the graph that gets
        /// filled is the graph that is shown. For example, with format CW2, SU false, SIG-A status
        /// Good and SIG-B status not Good, the SIG-A labels show fields decoded from
        /// m_ahSigAplusBBitV. The SIG-B labels then show a default-constructed
        /// LongFormatMuSigBInfo.
        /// </summary>
        void UpdateNumericResults()
        {
            // set the text on the metrics
            if (((Ofdm11ahStd)m_ppduFormat.Value == Ofdm11ahStd.OFDM11ahCW2) || ((Ofdm11ahStd)m_ppduFormat.Value == Ofdm11ahStd.OFDM11ahCW4))
            {
                if (m_ahSU.Value)
                {
                    // The default-constructed object is used whenever SIG-A did not decode as
                    // Good, so the labels are still overwritten and no stale text remains.
                    var suSigAInfo = new LongFormatSuSigAInfo();
                    if ((HdrState11nHTSig)m_ahSIGAStat.Value == HdrState11nHTSig.Good)
                    {
                        suSigAInfo = Utilities.DecodeSuSigA(m_ahSigAplusBBitV.Value);
                    }
                    UpdateForSUSigA(suSigAInfo);
                }
                else
                {
                    var muSigAInfo = new LongFormatMuSigAInfo();
                    if ((HdrState11nHTSig)m_ahSIGAStat.Value == HdrState11nHTSig.Good)
                    {
                        muSigAInfo = Utilities.DecodeMuSigA(m_ahSigAplusBBitV.Value);
                    }
                    UpdateForMUSigA(muSigAInfo);

                    var muSigBInfo = new LongFormatMuSigBInfo();
                    // Looked up on every draw and passed into the SIG-B decoder along with the
                    // bits.
                    var standard = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
                    if ((HdrState11nHTSig)m_ahSIGBStat.Value == HdrState11nHTSig.Good)
                    {
                        // SIG-B is decoded from the same combined list as SIG-A, and it is gated
                        // by its own status, independent of SIG-A.
                        muSigBInfo = Utilities.DecodeMuSigB(m_ahSigAplusBBitV.Value, standard);
                    }
                    UpdateForMuSigB(muSigBInfo);
                }
            }
            else if (((Ofdm11ahStd)m_ppduFormat.Value == Ofdm11ahStd.OFDM11ah1Mhz) || ((Ofdm11ahStd)m_ppduFormat.Value == Ofdm11ahStd.OFDM11ah2Mhz))
            {
                // The 1Mhz and 2Mhz format values both use the short-format decoder and graph.
                var shortSigInfo = new ShortFormatSigInfo();
                if ((HdrState11nHTSig)m_ahSIGStat.Value == HdrState11nHTSig.Good)
                {
                    shortSigInfo = Utilities.DecodeShortSig(m_ahSigBitV.Value);
                }
                UpdateForShortSig(shortSigInfo);
            }
            else
            {
                // This is the fallback for every remaining format value. It decodes the same
                // m_ahSigBitV list as the short-format branch, but with Decode1MHzSig.
                var hz1MSigInfo = new Hz1MFormatSigInfo();
                if ((HdrState11nHTSig)m_ahSIGStat.Value == HdrState11nHTSig.Good)
                {
                    hz1MSigInfo = Utilities.Decode1MHzSig(m_ahSigBitV.Value);
                }
                UpdateFor1MHzSig(hz1MSigInfo);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler for the Dirty Marker Changed Event.
        /// Based on whether or not the value is true or false, decides whether or not to initialize the Dirty Marker property
        /// contained in the base MetricsDisplay class.
        /// Also, we need to invalidate the entire control so that the DirtyMarker is redrawn.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Event arguments. <see cref="EventArgs"/></param>
        private void DirtyMarkerValueChanged(object sender, System.EventArgs e)
        {
            // The work runs as a delegate queued through SafeBeginInvoke rather than inline in the
            // event callback.
            this.SafeBeginInvoke(new MethodInvoker(
                delegate
                {
                    // get the value of the dirty marker parameter
                    var DirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

                    // Hidden graphs are skipped, so a graph keeps its previous marker state until
                    // this handler runs again while it is visible. Invalidate(false) repaints the
                    // graph without repainting its child controls.
                    if (m_ahLongFormatMUSigGraph.Visible)
                    {
                        m_ahLongFormatMUSigGraph.DirtyMarker.Visible = DirtyMarkerParam.Value;
                        m_ahLongFormatMUSigGraph.Invalidate(false);
                    }

                    if (m_ahLongFormatSUSigGraph.Visible)
                    {
                        m_ahLongFormatSUSigGraph.DirtyMarker.Visible = DirtyMarkerParam.Value;
                        m_ahLongFormatSUSigGraph.Invalidate(false);
                    }
                    if (m_ahShortFormatSigGraph.Visible)
                    {
                        m_ahShortFormatSigGraph.DirtyMarker.Visible = DirtyMarkerParam.Value;
                        m_ahShortFormatSigGraph.Invalidate(false);
                    }

                    if (m_ah1MHzSigGraph.Visible)
                    {
                        m_ah1MHzSigGraph.DirtyMarker.Visible = DirtyMarkerParam.Value;
                        m_ah1MHzSigGraph.Invalidate(false);
                    }

                }

                ));
         
         }

        /// <summary>
        /// Called when the PPDU format or the SU setting is changed.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Event arguments. <see cref="EventArgs"/></param>
        void PPDUFormatValueChanged(object sender, EventArgs e)
        {
            // Queued through SafeBeginInvoke like the dirty-marker update. Each branch sets
            // exactly one graph visible: CW2/CW4 with SU false gives MU, CW2/CW4 with SU true
            // gives SU, 1Mhz/2Mhz gives short, and anything else gives m_ah1MHzSigGraph.
            this.SafeBeginInvoke(new MethodInvoker(
                delegate
                {
                    // The SU flag is tested only inside this branch. For other formats, its value
                    // has no effect on which graph is shown.
                    if (((Ofdm11ahStd)m_ppduFormat.Value == Ofdm11ahStd.OFDM11ahCW2) || ((Ofdm11ahStd)m_ppduFormat.Value == Ofdm11ahStd.OFDM11ahCW4))
                    {
                        if (!m_ahSU.Value)
                        {
                            m_ah1MHzSigGraph.Visible = false;
                            m_ahLongFormatMUSigGraph.Visible = true;
                            m_ahLongFormatSUSigGraph.Visible = false;
                            m_ahShortFormatSigGraph.Visible = false;
                        }
                        else
                        {
                            m_ah1MHzSigGraph.Visible = false;
                            m_ahLongFormatMUSigGraph.Visible = false;
                            m_ahLongFormatSUSigGraph.Visible = true;
                            m_ahShortFormatSigGraph.Visible = false;

                        }
                    }
                    else 

                    { 
                        // Any format value other than these two, including ones not handled
                        // elsewhere, falls through to m_ah1MHzSigGraph.
                        if (((Ofdm11ahStd)m_ppduFormat.Value == Ofdm11ahStd.OFDM11ah1Mhz) || ((Ofdm11ahStd)m_ppduFormat.Value == Ofdm11ahStd.OFDM11ah2Mhz))
                        {
                            m_ah1MHzSigGraph.Visible = false;
                            m_ahLongFormatMUSigGraph.Visible = false;
                            m_ahLongFormatSUSigGraph.Visible = false;
                            m_ahShortFormatSigGraph.Visible = true;
                        }
                        else
                        {
                            m_ah1MHzSigGraph.Visible = true;
                            m_ahLongFormatMUSigGraph.Visible = false;
                            m_ahLongFormatSUSigGraph.Visible = false;
                            m_ahShortFormatSigGraph.Visible = false;
                        }


                    }
                }

                ));
        }

        #endregion


        /// <summary>
        /// The checks run in a fixed order, so if more than one graph were visible, the last
        /// visible one checked would set BackColor. If none is visible, BackColor is left
        /// unchanged.
        /// </summary>
        void UpdateColors()
        {
            if (m_ah1MHzSigGraph.Visible)
            {
                BackColor = m_ah1MHzSigGraph.MetricsBackColor;
            }
            if (m_ahLongFormatMUSigGraph.Visible)
            {
                BackColor = m_ahLongFormatMUSigGraph.MetricsBackColor;
            }
            if (m_ahLongFormatSUSigGraph.Visible)
            {
                BackColor = m_ahLongFormatSUSigGraph.MetricsBackColor;
            }
            if (m_ahShortFormatSigGraph.Visible)
            {
                BackColor = m_ahShortFormatSigGraph.MetricsBackColor;
            }
        }
    }
}
