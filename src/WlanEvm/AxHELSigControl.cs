/*
 * Shows the decoded HE-SIG-A and L-SIG header fields of 802.11ax packets as text in one of three
 * child panels: SU and extended-range SU, MU, or trigger-based, picked from the standard-mode
 * parameter. The constructor builds all three panels and caches parameters from the parent
 * measurement's data dictionary. ControlActivate hooks the dirty-marker parameter and syncs marker
 * and panel visibility, and ControlInactivate unhooks it. DrawResults sets the back color from the
 * visible panel, then decodes the SIG-A bit vector with the matching Utilities decoder when the
 * SIG-A status is valid and fills that panel's labels, or writes "---" otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Agilent.SA.Utils;
using Agilent.SA.Utils.EventHandling;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.GraphManipulation;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Dsp;
using Agilent.SA.ErrorTable;
using Agilent.SA.FrameworkCore;
using Agilent.SA.OnlinePlotEngine;
using Agilent.SA.Physics;


using Agilent.SA.InstInterfaces;
using Agilent.SAPhysics;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// An empty designer category makes Visual Studio open this file as code rather than in the
    /// forms designer.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class AxHELSigControl : ResultControl
    {
        /// <summary>
        /// InitializeComponent must run first so the three panels exist before anything touches
        /// them; m_data must be set before InitParameters reads from it.
        /// </summary>
        public AxHELSigControl(IMeasurement parent)
        {
            InitializeComponent();
            m_ParentMeas = parent;
            // The parent must also implement IDataContainer, or this cast throws
            // InvalidCastException.
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            InitParameters();

            // The MU panel is the default metrics target whatever the current standard mode is.
            DefaultMetrics = m_axMuSigAGraph;
        }

        /// <summary>
        /// Only the components container is disposed here; the three panels are child controls and
        /// go through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each panel is added and then moved to child index 0, the front of the z-order, so the
        /// trigger-based panel ends up in front, then MU, then SU; which one shows is set later
        /// through Visible.
        /// </summary>
        private void InitializeComponent()
        {
            //  Graphs
            m_axSuSigAGraph = new WlanAXSuSigAGraph();
            m_axSuSigAGraph.DirtyMarkerFont = new Font("Arial", 30);
            this.Controls.Add(m_axSuSigAGraph);
            Controls.SetChildIndex(m_axSuSigAGraph, 0);

            m_axMuSigAGraph = new WlanAXMuSigAGraph();
            m_axMuSigAGraph.DirtyMarkerFont = new Font("Arial", 30);
            this.Controls.Add(m_axMuSigAGraph);
            Controls.SetChildIndex(m_axMuSigAGraph, 0);

            m_axTriggerBasedSigAGraph = new WlanAXTriggerBasedSigAGraph();
            m_axTriggerBasedSigAGraph.DirtyMarkerFont = new Font("Arial", 30);
            this.Controls.Add(m_axTriggerBasedSigAGraph);
            Controls.SetChildIndex(m_axTriggerBasedSigAGraph, 0);

            this.Name = "Wlan11axSigAControl";
        }

        /// <summary>
        /// Each parameter is looked up once by name and cached for the life of the control; later
        /// updates read the current values through these references.
        /// </summary>
        private void InitParameters()
        {
            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_OFDM11axHESIGAStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11axHESIGAStat);
            m_OFDM11nLSIGStat = m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11nLSIGStat);
            m_stdMode = m_data.SafeGet<IEnumParameter>("ofdm11acStdMode");
            m_axSigABitV = m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11axSigABitV);
            // Held as a double and turned into whole microseconds in UpdateNumericResults.
            m_PEDuration = m_data.SafeGet<IDoubleParameter>("PacketExtentionDuration");

        }

        /// <summary>
        /// Subscribes first and then calls both handlers once, so the dirty marker and panel
        /// visibility match the current values without waiting for a change.
        /// </summary>
        public void ControlActivate()
        {
            EventConnectionManager.Add(m_dirtyMarker, DirtyMarkerValueChanged);
            DirtyMarkerValueChanged(this, EventArgs.Empty);
            StdModeValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Detaches only the dirty-marker handler that ControlActivate attached; call it once for
        /// each activation.
        /// </summary>
        public void ControlInactivate()
        {
            EventConnectionManager.Remove(m_dirtyMarker);
        }

        /// <summary>
        /// Colors are set from the panels' Visible state as it is at the time of the call, before
        /// UpdateNumericResults changes visibility for the current mode.
        /// </summary>
        public void DrawResults()
        {
            UpdateColors();
            UpdateNumericResults();
            Invalidate();
        }

        /// <summary>
        /// The work is posted to the control's UI thread, so the handler can be raised from any
        /// thread.
        /// </summary>
        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // The parameter is fetched again by name at run time instead of using the cached
                // m_dirtyMarker field.
                IBooleanParameter dmParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

                // Only visible panels get the new marker state; a hidden panel keeps its old
                // marker flag until this handler runs while it is visible.
                if (m_axSuSigAGraph.Visible)
                {
                    m_axSuSigAGraph.DirtyMarker.Visible = dmParam.Value;
                    m_axSuSigAGraph.Invalidate(false);
                }

                if (m_axMuSigAGraph.Visible)
                {
                    m_axMuSigAGraph.DirtyMarker.Visible = dmParam.Value;
                    m_axMuSigAGraph.Invalidate(false);
                }

                if (m_axTriggerBasedSigAGraph.Visible)
                {
                    m_axTriggerBasedSigAGraph.DirtyMarker.Visible = dmParam.Value;
                    m_axTriggerBasedSigAGraph.Invalidate(false);
                }

            });
        }


        /// <summary>
        /// Shows exactly one panel for the current standard mode; it runs on the UI thread through
        /// SafeBeginInvoke.
        /// </summary>
        private void StdModeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // k11ax_20 and k11ax_Extended80 both use the SU panel, since both decode as SU or
                // extended-range SU SIG-A.
                if ((StdModeEnum)m_stdMode.Value == StdModeEnum.k11ax_20 || (StdModeEnum)m_stdMode.Value == StdModeEnum.k11ax_Extended80)
                {
                    m_axSuSigAGraph.Visible = true;
                    m_axMuSigAGraph.Visible = false;
                    m_axTriggerBasedSigAGraph.Visible = false;
                }
                else if ((StdModeEnum)m_stdMode.Value == StdModeEnum.k11ax_MU)
                {
                    m_axSuSigAGraph.Visible = false;
                    m_axMuSigAGraph.Visible = true;
                    m_axTriggerBasedSigAGraph.Visible = false;
                }
                else
                {
                    // Every other mode lands here and shows the trigger-based panel;
                    // UpdateNumericResults instead falls back to the SU panel for modes other than
                    // the three 11ax kinds.
                    m_axSuSigAGraph.Visible = false;
                    m_axMuSigAGraph.Visible = false;
                    m_axTriggerBasedSigAGraph.Visible = true;
                }
            });

        }

        /// <summary>
        /// Update the display for HE SIG A SU and Extended SU PPDU
        /// </summary>
        private void UpdateForSUSigA(HESigAInfo_SuAndExtendedRangeSu SigAInfo)
        {
            // Copies each decoded string into its label unchanged; PeDuration is set by
            // UpdateNumericResults before this call, not by the decoder.
            m_axSuSigAGraph.Format_Value.Text = SigAInfo.Format;
            m_axSuSigAGraph.BeamChange_Value.Text = SigAInfo.BeamChange;
            m_axSuSigAGraph.UlDl_Value.Text = SigAInfo.UlDl;
            m_axSuSigAGraph.MCS_Value.Text = SigAInfo.Mcs;
            m_axSuSigAGraph.DCM_Value.Text = SigAInfo.Dcm;
            m_axSuSigAGraph.BssColor_Value.Text = SigAInfo.BssColor;
            m_axSuSigAGraph.SpatialReuse_Value.Text = SigAInfo.SpatialReuse;
            m_axSuSigAGraph.Bandwidth_Value.Text = SigAInfo.Bandwidth;
            m_axSuSigAGraph.GILTFSize_Value.Text = SigAInfo.GILtfSize;
            m_axSuSigAGraph.Nsts_Value.Text = SigAInfo.Nsts;
            m_axSuSigAGraph.TxopDuration_Value.Text = SigAInfo.TXOPDuration;
            m_axSuSigAGraph.Coding_Value.Text = SigAInfo.Coding;
            m_axSuSigAGraph.LDPCExtralSymbol_Value.Text = SigAInfo.LDPCExtraSymbolSegment;
            m_axSuSigAGraph.STBC_Value.Text = SigAInfo.Stbc;
            m_axSuSigAGraph.TXBF_Value.Text = SigAInfo.TxBF;
            m_axSuSigAGraph.PreFECPaddingFactor_Value.Text = SigAInfo.PreFecPaddingFactor;
            m_axSuSigAGraph.PEDisambiguity_Value.Text = SigAInfo.PeDisambiguity;
            m_axSuSigAGraph.Doppler_Value.Text = SigAInfo.Doppler;
            m_axSuSigAGraph.CRC_Value.Text = SigAInfo.Crc;
            m_axSuSigAGraph.Tail_Value.Text = SigAInfo.Tail;
            m_axSuSigAGraph.PEDuration_Value.Text = SigAInfo.PeDuration;
        }


        /// <summary>
        /// Writes "---" into all 21 SU labels; the content of the argument is not read.
        /// </summary>
        private void UpdateForSUSigA_Invalid(HESigAInfo_SuAndExtendedRangeSu SigAInfo)
        {
            m_axSuSigAGraph.Format_Value.Text = "---";
            m_axSuSigAGraph.BeamChange_Value.Text = "---";
            m_axSuSigAGraph.UlDl_Value.Text = "---";
            m_axSuSigAGraph.MCS_Value.Text = "---";
            m_axSuSigAGraph.DCM_Value.Text = "---";
            m_axSuSigAGraph.BssColor_Value.Text = "---";
            m_axSuSigAGraph.SpatialReuse_Value.Text = "---";
            m_axSuSigAGraph.Bandwidth_Value.Text = "---";
            m_axSuSigAGraph.GILTFSize_Value.Text = "---";
            m_axSuSigAGraph.Nsts_Value.Text = "---";
            m_axSuSigAGraph.TxopDuration_Value.Text = "---";
            m_axSuSigAGraph.Coding_Value.Text = "---";
            m_axSuSigAGraph.LDPCExtralSymbol_Value.Text = "---";
            m_axSuSigAGraph.STBC_Value.Text = "---";
            m_axSuSigAGraph.TXBF_Value.Text = "---";
            m_axSuSigAGraph.PreFECPaddingFactor_Value.Text = "---";
            m_axSuSigAGraph.PEDisambiguity_Value.Text = "---";
            m_axSuSigAGraph.Doppler_Value.Text = "---";
            m_axSuSigAGraph.CRC_Value.Text = "---";
            m_axSuSigAGraph.Tail_Value.Text = "---";
            m_axSuSigAGraph.PEDuration_Value.Text = "---";
        }


        /// <summary>
        /// Update the display for HE SIG A MU PPDU
        /// </summary>
        private void UpdateForMUSigA(HESigAInfo_Mu SigAInfo)
        {
            // The SIG-B symbols label is filled from the decoder's NumOfSigbOrMuUsers field.
            m_axMuSigAGraph.UlDl_Value.Text = SigAInfo.UlDl;
            m_axMuSigAGraph.SigBMCS_Value.Text = SigAInfo.SigbMcs;
            m_axMuSigAGraph.SigBDCM_Value.Text = SigAInfo.SigbDcm;
            m_axMuSigAGraph.BssColor_Value.Text = SigAInfo.BssColor;
            m_axMuSigAGraph.SpatialReuse_Value.Text = SigAInfo.SpatialReuse;
            m_axMuSigAGraph.Bandwidth_Value.Text = SigAInfo.Bandwidth;
            m_axMuSigAGraph.NumOfSigBSymbols_Value.Text = SigAInfo.NumOfSigbOrMuUsers;
            m_axMuSigAGraph.SigBCompression_Value.Text = SigAInfo.SigbCompression;
            m_axMuSigAGraph.GILTFSize_Value.Text = SigAInfo.GILtfSize;
            m_axMuSigAGraph.Doppler_Value.Text = SigAInfo.Doppler;
            m_axMuSigAGraph.TxopDuration_Value.Text = SigAInfo.TXOPDuration;
            m_axMuSigAGraph.HELTFSymbols_Value.Text = SigAInfo.NumofHeLtfSymbols;
            m_axMuSigAGraph.LDPCExtraSymbols_Value.Text = SigAInfo.LDPCExtraSymbol;
            m_axMuSigAGraph.STBC_Value.Text = SigAInfo.Stbc;
            m_axMuSigAGraph.PreFECPaddingFactor_Value.Text = SigAInfo.PreFecPaddingFactor;
            m_axMuSigAGraph.PEDisambiguity_Value.Text = SigAInfo.PeDisambiguity;
            m_axMuSigAGraph.CRC_Value.Text = SigAInfo.Crc;
            m_axMuSigAGraph.Tail_Value.Text = SigAInfo.Tail;
            m_axMuSigAGraph.PEDuration_Value.Text = SigAInfo.PeDuration;
        }


        /// <summary>
        /// Writes "---" into all 19 MU labels; the content of the argument is not read.
        /// </summary>
        private void UpdateForMUSigA_Invalid(HESigAInfo_Mu SigAInfo)
        {
            m_axMuSigAGraph.UlDl_Value.Text = "---";
            m_axMuSigAGraph.SigBMCS_Value.Text = "---";
            m_axMuSigAGraph.SigBDCM_Value.Text = "---";
            m_axMuSigAGraph.BssColor_Value.Text = "---";
            m_axMuSigAGraph.SpatialReuse_Value.Text = "---";
            m_axMuSigAGraph.Bandwidth_Value.Text = "---";
            m_axMuSigAGraph.NumOfSigBSymbols_Value.Text = "---";
            m_axMuSigAGraph.SigBCompression_Value.Text = "---";
            m_axMuSigAGraph.GILTFSize_Value.Text = "---";
            m_axMuSigAGraph.Doppler_Value.Text = "---";
            m_axMuSigAGraph.TxopDuration_Value.Text = "---";
            m_axMuSigAGraph.HELTFSymbols_Value.Text = "---";
            m_axMuSigAGraph.LDPCExtraSymbols_Value.Text = "---";
            m_axMuSigAGraph.STBC_Value.Text = "---";
            m_axMuSigAGraph.PreFECPaddingFactor_Value.Text = "---";
            m_axMuSigAGraph.PEDisambiguity_Value.Text = "---";
            m_axMuSigAGraph.CRC_Value.Text = "---";
            m_axMuSigAGraph.Tail_Value.Text = "---";
            m_axMuSigAGraph.PEDuration_Value.Text = "---";
        }

        /// <summary>
        /// Update the display for HE SIG A TB
        /// </summary>
        private void UpdateForTriggerBasedSigA(HESigAInfo_TriggerBased SigAInfo)
        {
            // A trigger-based SIG-A carries four separate spatial-reuse fields, each shown in its
            // own label.
            m_axTriggerBasedSigAGraph.Format_Value.Text = SigAInfo.Format;
            m_axTriggerBasedSigAGraph.BssColor_Value.Text = SigAInfo.BssColor;
            m_axTriggerBasedSigAGraph.SpatialReuse1_Value.Text = SigAInfo.SpatialReuse1;
            m_axTriggerBasedSigAGraph.SpatialReuse2_Value.Text = SigAInfo.SpatialReuse2;
            m_axTriggerBasedSigAGraph.SpatialReuse3_Value.Text = SigAInfo.SpatialReuse3;
            m_axTriggerBasedSigAGraph.SpatialReuse4_Value.Text = SigAInfo.SpatialReuse4;
            m_axTriggerBasedSigAGraph.Bandwidth_Value.Text = SigAInfo.Bandwidth;
            m_axTriggerBasedSigAGraph.TxopDuration_Value.Text = SigAInfo.TXOPDuration;
            m_axTriggerBasedSigAGraph.CRC_Value.Text = SigAInfo.Crc;
            m_axTriggerBasedSigAGraph.Tail_Value.Text = SigAInfo.Tail;
            m_axTriggerBasedSigAGraph.PEDuration_Value.Text = SigAInfo.PeDuration;
        }

        /// <summary>
        /// Writes "---" into all 11 trigger-based labels; the content of the argument is not read.
        /// </summary>
        private void UpdateForTriggerBasedSigA_Invalid(HESigAInfo_TriggerBased SigAInfo)
        {
            m_axTriggerBasedSigAGraph.Format_Value.Text = "---";
            m_axTriggerBasedSigAGraph.BssColor_Value.Text = "---";
            m_axTriggerBasedSigAGraph.SpatialReuse1_Value.Text = "---";
            m_axTriggerBasedSigAGraph.SpatialReuse2_Value.Text = "---";
            m_axTriggerBasedSigAGraph.SpatialReuse3_Value.Text = "---";
            m_axTriggerBasedSigAGraph.SpatialReuse4_Value.Text = "---";
            m_axTriggerBasedSigAGraph.Bandwidth_Value.Text = "---";
            m_axTriggerBasedSigAGraph.TxopDuration_Value.Text = "---";
            m_axTriggerBasedSigAGraph.CRC_Value.Text = "---";
            m_axTriggerBasedSigAGraph.Tail_Value.Text = "---";
            m_axTriggerBasedSigAGraph.PEDuration_Value.Text = "---";
        }

        /// <summary>
        /// The L-SIG fields are read straight from the data dictionary by name instead of a decoded
        /// struct, and are shown only when the L-SIG status equals k11nValid.
        /// </summary>
        private void UpdateForSULSig()
        {
            if ((HdrState11nLSig)m_OFDM11nLSIGStat.Value == HdrState11nLSig.k11nValid)
            {
                // The data rate uses a two-decimal format; the other fields use a plain string
                // format.
                m_axSuSigAGraph.LDataRate_Display.Text = string.Format("{0:F2}", Utilities.GetFormattedValue(m_data, NameStrings.LDataRate));
                m_axSuSigAGraph.LSigReserved_Display.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LReserved));
                m_axSuSigAGraph.LDataLen_Display.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LDataLen));
                m_axSuSigAGraph.LParity_Display.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LParity));
                // The tail field goes through the hex-formatting helper, unlike the other four.
                m_axSuSigAGraph.LSigTail_Display.Text = string.Format("{0:S}", Utilities.GetFormattedHexValue(m_data, NameStrings.LSigTail));
            }
            else
            {
                m_axSuSigAGraph.LDataRate_Display.Text = "---";
                m_axSuSigAGraph.LSigReserved_Display.Text = "---";
                m_axSuSigAGraph.LDataLen_Display.Text = "---";
                m_axSuSigAGraph.LParity_Display.Text = "---";
                m_axSuSigAGraph.LSigTail_Display.Text = "---";
            }
        }

        /// <summary>
        /// Same as UpdateForSULSig, but writes into the MU panel's labels.
        /// </summary>
        private void UpdateForMULSig()
        {
            if ((HdrState11nLSig)m_OFDM11nLSIGStat.Value == HdrState11nLSig.k11nValid)
            {
                m_axMuSigAGraph.LDataRate_Display.Text = string.Format("{0:F2}", Utilities.GetFormattedValue(m_data, NameStrings.LDataRate));
                m_axMuSigAGraph.LSigReserved_Display.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LReserved));
                m_axMuSigAGraph.LDataLen_Display.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LDataLen));
                m_axMuSigAGraph.LParity_Display.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LParity));
                m_axMuSigAGraph.LSigTail_Display.Text = string.Format("{0:S}", Utilities.GetFormattedHexValue(m_data, NameStrings.LSigTail));
            }
            else
            {
                m_axMuSigAGraph.LDataRate_Display.Text = "---";
                m_axMuSigAGraph.LSigReserved_Display.Text = "---";
                m_axMuSigAGraph.LDataLen_Display.Text = "---";
                m_axMuSigAGraph.LParity_Display.Text = "---";
                m_axMuSigAGraph.LSigTail_Display.Text = "---";
            }
        }

        /// <summary>
        /// Same as UpdateForSULSig, but writes into the trigger-based panel's labels.
        /// </summary>
        private void UpdateForTriggerBasedLSig()
        {
            if ((HdrState11nLSig)m_OFDM11nLSIGStat.Value == HdrState11nLSig.k11nValid)
            {
                m_axTriggerBasedSigAGraph.LDataRate_Display.Text = string.Format("{0:F2}", Utilities.GetFormattedValue(m_data, NameStrings.LDataRate));
                m_axTriggerBasedSigAGraph.LSigReserved_Display.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LReserved));
                m_axTriggerBasedSigAGraph.LDataLen_Display.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LDataLen));
                m_axTriggerBasedSigAGraph.LParity_Display.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.LParity));
                m_axTriggerBasedSigAGraph.LSigTail_Display.Text = string.Format("{0:S}", Utilities.GetFormattedHexValue(m_data, NameStrings.LSigTail));
            }
            else
            {
                m_axTriggerBasedSigAGraph.LDataRate_Display.Text = "---";
                m_axTriggerBasedSigAGraph.LSigReserved_Display.Text = "---";
                m_axTriggerBasedSigAGraph.LDataLen_Display.Text = "---";
                m_axTriggerBasedSigAGraph.LParity_Display.Text = "---";
                m_axTriggerBasedSigAGraph.LSigTail_Display.Text = "---";
            }
        }


        /// <summary>
        /// Checks the standard mode in the order SU, MU, trigger-based, and fills only the matching
        /// panel; each branch returns, so one panel is updated per call.
        /// </summary>
        private void UpdateNumericResults()
        {
            // The parameter is scaled by 1e6 and truncated toward zero by the int cast, so 2.9e-6
            // gives 2, shown as "2 us".
            int peDuration = (int)(m_PEDuration.Value * 1e6);

            // Visibility is set here as well as in StdModeValueChanged, so every draw shows the
            // panel for the current mode.
            if ((StdModeEnum)m_stdMode.Value == StdModeEnum.k11ax_20 || (StdModeEnum)m_stdMode.Value == StdModeEnum.k11ax_Extended80)
            {
                m_axSuSigAGraph.Visible = true;
                m_axMuSigAGraph.Visible = false;
                m_axTriggerBasedSigAGraph.Visible = false;

                // A default-built struct stands in when SIG-A is invalid, because the invalid path
                // needs an argument but only writes "---".
                HESigAInfo_SuAndExtendedRangeSu SigInfo = new HESigAInfo_SuAndExtendedRangeSu();
                if ((HdrState11nHTSig)m_OFDM11axHESIGAStat.Value == HdrState11nHTSig.k11nValid)
                {
                    // The SU decoder also gets the standard-mode parameter, which the MU and
                    // trigger-based decoders do not.
                    SigInfo = Utilities.DecodeHESuAndExtendedRangeSuSigA(m_axSigABitV.Value, m_stdMode);
                    SigInfo.PeDuration = peDuration.ToString() + " us";
                    UpdateForSUSigA(SigInfo);
                }
                else
                {
                    UpdateForSUSigA_Invalid(SigInfo);
                }

                // L-SIG labels are refreshed whether or not HE-SIG-A was valid, since they have
                // their own status check.
                UpdateForSULSig();
                return;

            }

            if ((StdModeEnum)m_stdMode.Value == StdModeEnum.k11ax_MU)
            {
                m_axSuSigAGraph.Visible = false;
                m_axMuSigAGraph.Visible = true;
                m_axTriggerBasedSigAGraph.Visible = false;

                HESigAInfo_Mu SigInfo = new HESigAInfo_Mu();
                if ((HdrState11nHTSig)m_OFDM11axHESIGAStat.Value == HdrState11nHTSig.k11nValid)
                {
                    // The MU decoder works from the same cached SIG-A bit vector as the SU path.
                    SigInfo = Utilities.DecodeHEMuSigA(m_axSigABitV.Value);
                    SigInfo.PeDuration = peDuration.ToString() + " us";
                    UpdateForMUSigA(SigInfo);
                }
                else
                {
                    UpdateForMUSigA_Invalid(SigInfo);
                }

                UpdateForMULSig();
                return;
            }

            // Any mode that reaches the end of this method without matching falls through to the
            // fallback below.
            if ((StdModeEnum)m_stdMode.Value == StdModeEnum.k11ax_TriggerBased)
            {
                m_axSuSigAGraph.Visible = false;
                m_axMuSigAGraph.Visible = false;
                m_axTriggerBasedSigAGraph.Visible = true;

                HESigAInfo_TriggerBased SigInfo = new HESigAInfo_TriggerBased();
                if ((HdrState11nHTSig)m_OFDM11axHESIGAStat.Value == HdrState11nHTSig.k11nValid)
                {
                    SigInfo = Utilities.DecodeHETriggerBasedSigA(m_axSigABitV.Value);
                    SigInfo.PeDuration = peDuration.ToString() + " us";
                    UpdateForTriggerBasedSigA(SigInfo);
                }
                else
                {
                    UpdateForTriggerBasedSigA_Invalid(SigInfo);
                }

                UpdateForTriggerBasedLSig();
                return;
            }


            // For modes other than the four 11ax modes above, the SU panel is shown with all SIG-A
            // fields set to "---"; its L-SIG labels are not touched on this path.
            m_axSuSigAGraph.Visible = true;
            m_axMuSigAGraph.Visible = false;
            m_axTriggerBasedSigAGraph.Visible = false;

            HESigAInfo_SuAndExtendedRangeSu SigInfoInvalid = new HESigAInfo_SuAndExtendedRangeSu();
            UpdateForSUSigA_Invalid(SigInfoInvalid);
        }


        /// <summary>
        /// Checked in the order SU, MU, trigger-based, so if more than one panel is visible, the
        /// last match sets the back color.
        /// </summary>
        private void UpdateColors()
        {
            if (m_axSuSigAGraph.Visible)
            {
                this.BackColor = m_axSuSigAGraph.MetricsBackColor;
            }

            if (m_axMuSigAGraph.Visible)
            {
                this.BackColor = m_axMuSigAGraph.MetricsBackColor;
            }

            if (m_axTriggerBasedSigAGraph.Visible)
            {
                this.BackColor = m_axTriggerBasedSigAGraph.MetricsBackColor;
            }
        }


        /// <summary>
        /// Disposed in Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Created in InitializeComponent; all three panels live for the whole life of the control,
        /// and only their Visible flags change.
        /// </summary>
        private WlanAXSuSigAGraph m_axSuSigAGraph = null;

        private WlanAXMuSigAGraph m_axMuSigAGraph = null;

        private WlanAXTriggerBasedSigAGraph m_axTriggerBasedSigAGraph = null;

        /// <summary>
        /// Kept for the life of the control; the constructor reads its data dictionary through the
        /// IDataContainer cast.
        /// </summary>
        private IMeasurement m_ParentMeas;

        /// <summary>
        /// Shared by every update method to look up parameters by name.
        /// </summary>
        private IDataDictionary m_data;
        private IBooleanParameter m_dirtyMarker;
        /// <summary>
        /// Compared against HdrState11nHTSig.k11nValid to decide between decoding SIG-A and showing
        /// "---".
        /// </summary>
        private IEnumParameter m_OFDM11axHESIGAStat;
        /// <summary>
        /// Compared against HdrState11nLSig.k11nValid by the three L-SIG update methods.
        /// </summary>
        private IEnumParameter m_OFDM11nLSIGStat;
        /// <summary>
        /// Read as StdModeEnum to pick the panel, and passed to the SU decoder.
        /// </summary>
        private IEnumParameter m_stdMode;
        private IDoubleParameter m_PEDuration;

        /// <summary>
        /// The raw HE-SIG-A bits, stored as floats and handed to each Utilities decoder.
        /// </summary>
        private SAListParameter<float> m_axSigABitV;
    }
}
