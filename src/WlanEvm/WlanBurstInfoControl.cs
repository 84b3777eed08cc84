/*
 * Shows the burst-information results of a WLAN EVM measurement: a status area with format, stream
 * count and signal-field status, and a grid with one row per detected burst. The constructor
 * builds the child graph and fetches named parameters from the parent measurement's data
 * dictionary. ControlActivate and ControlInactivate connect and disconnect the dirty-marker
 * overlay. DrawResults refreshes the colors, the status labels and the burst grid, in that order.
 * The radio-standard parameter decides which status rows are visible and how each burst's type and
 * modulation codes become text. Burst data arrives as a flat float list holding five values per
 * burst, and grid cells are rewritten only when their value changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System.ComponentModel;

namespace Agilent.SA.Measurements.WlanEvm
{
    [DesignerCategoryAttribute("")]
    public class WlanBurstInfoControl : ResultControl
    {
        /// <summary>
        /// Disposed in Dispose only when it is non-null; InitializeComponent never assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Child graph that owns every label, the DirtyMarker overlay and DataBurstGridView; the
        /// constructor also sets it as DefaultMetrics.
        /// </summary>
        private Graph.WlanBurstInfoGraph m_WlanBurstInfoGraph;

        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        /// <summary>
        /// Flat burst list read in groups of five floats per row: type code, modulation code,
        /// symbol length, linear power and linear EVM.
        /// </summary>
        private SAListParameter<float> m_OFDM11nBurstInfoV;
        /// <summary>
        /// Boolean parameter whose value sets the visibility of the graph's dirty-marker overlay.
        /// </summary>
        private IBooleanParameter m_dirtyMarker;
        /// <summary>
        /// Scratch enum parameter; UpdateBurstInfo assigns a burst type code to it only to read
        /// back its FormattedValue text.
        /// </summary>
        private IEnumParameter m_BurstInfoType;
        private IEnumParameter m_BurstInfoType11ah;
        /// <summary>
        /// Unlike the other type parameters, this one is built locally in InitParameters rather
        /// than fetched from the data dictionary.
        /// </summary>
        private IEnumParameter m_burstInfoType11af;
        /// <summary>
        /// Scratch value for one row's power in dB; -999 marks a non-positive raw value and is
        /// shown as "---".
        /// </summary>
        private IDoubleParameter m_BurstInfoPower;
        /// <summary>
        /// Scratch value for one row's EVM in dB, with the same -999 marker as the power parameter.
        /// </summary>
        private IDoubleParameter m_BurstInfoEvm;
        /// <summary>
        /// Selected radio standard; it picks the status layout and the enum used to format burst
        /// type codes.
        /// </summary>
        private IEnumParameter m_radio;
        /// <summary>
        /// Number of grid rows built so far; starting at 0 means the first non-empty burst list
        /// always builds the grid.
        /// </summary>
        private int m_RowNumber=0;

        /// <summary>
        /// Standard mode; read only for 11ax, to decide whether the HE-SIGB row is shown.
        /// </summary>
        private IEnumParameter m_stdMode;

        public WlanBurstInfoGraph WlanBurstInfoGraph
        {
            get { return m_WlanBurstInfoGraph; }
        }
        /// <summary>
        /// The parent must also implement IDataContainer, or the cast throws InvalidCastException.
        /// InitializeComponent has to run first because it creates the graph that DefaultMetrics
        /// points to.
        /// </summary>
        public WlanBurstInfoControl(IMeasurement parent)
        {
            InitializeComponent();

            m_ParentMeas = parent;
            m_data = ((IDataContainer) this.m_ParentMeas).DataDictionary;
            this.InitParameters();
            DefaultMetrics = m_WlanBurstInfoGraph;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the graph, adds it to Controls, then moves the graph and after it _border to
        /// child index 0. Index 0 is the top of the WinForms z-order, so _border ends up drawn
        /// above the graph.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_WlanBurstInfoGraph = new Agilent.SA.Graph.WlanBurstInfoGraph();

            this.SuspendLayout();

            this.m_WlanBurstInfoGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);

            this.Controls.Add(this.m_WlanBurstInfoGraph);
            this.Controls.SetChildIndex(this.m_WlanBurstInfoGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Parameters are looked up once, by name, through SafeGet. The fields then hold those
        /// objects for the life of the control rather than looking them up again on each redraw.
        /// </summary>
        private void InitParameters()
        {
            this.m_OFDM11nBurstInfoV = this.m_data.SafeGet<SAListParameter<float>>(NameStrings.OFDM11nBurstInfoV);
            this.m_dirtyMarker = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            this.m_BurstInfoType = this.m_data.SafeGet<IEnumParameter>(NameStrings.BurstInfoType);
            this.m_BurstInfoType11ah = this.m_data.SafeGet<IEnumParameter>(NameStrings.BurstInfoType11ah);
            this.m_BurstInfoPower = this.m_data.SafeGet<IDoubleParameter>(NameStrings.BurstInfoPower);
            this.m_BurstInfoEvm = this.m_data.SafeGet<IDoubleParameter>(NameStrings.BurstInfoEvm);
            this.m_radio = this.m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_stdMode = m_data.SafeGet<IEnumParameter>("ofdm11acStdMode");
            this.m_burstInfoType11af = new EnumParameter<BurstInfoType11af>(true, null);
        }

        public void ControlActivate()
        {
            // Track the "dirty marker"
            this.EventConnectionManager.Add(this.m_dirtyMarker, this.DirtyMarkerValueChanged);
            // Force an initial update
            this.DirtyMarkerValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Pairs with the Add in ControlActivate; after this call, dirty-marker changes no longer
        /// reach DirtyMarkerValueChanged.
        /// </summary>
        public void ControlInactivate()
        {
            this.EventConnectionManager.Remove(this.m_dirtyMarker);
        }

        // Update the displayed results
        public void DrawResults()
        {
            // The three updates only set properties and cell values; the final Invalidate asks for
            // one repaint after all of them.
            this.UpdateColors();
            this.UpdateNumericResults();
            this.UpdateBurstInfo();
            this.Invalidate();
        }

        /// <summary>
        /// Works in two passes. The first fills the status texts by standard family. The switch
        /// that follows sets which rows are visible and their captions.
        /// </summary>
        private void UpdateNumericResults()
        {
            // This test compares the enum's numeric value, so it depends on the declaration order
            // of WLANRadioStandard. Any standard whose value is at most Ofdm11ac80_80MHz, or any
            // 11af or 11ax standard, takes this branch; every other standard uses the 11ah value
            // names in the else branch.
            if ((int)m_radio.Value <= (int)WLANRadioStandard.Ofdm11ac80_80MHz || Utilities.Is11af(m_radio) || Utilities.Is11ax(m_radio))
            {
                // The three 11af bandwidths get fixed format text; every other standard in this
                // branch shows the formatted OFDM11nStd value.
                if ((WLANRadioStandard)m_radio.Value == WLANRadioStandard.Ofdm11af6MHz)
                {
                    m_WlanBurstInfoGraph.Format_Display.Text = "11af 6 MHz";
                }
                else if ((WLANRadioStandard)m_radio.Value == WLANRadioStandard.Ofdm11af7MHz)
                {
                    m_WlanBurstInfoGraph.Format_Display.Text = "11af 7 MHz";
                }
                else if ((WLANRadioStandard)m_radio.Value == WLANRadioStandard.Ofdm11af8MHz)
                {
                    m_WlanBurstInfoGraph.Format_Display.Text = "11af 8 MHz";
                }
                else
                {
                    m_WlanBurstInfoGraph.Format_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(this.m_data, NameStrings.OFDM11nStd));
                }

                m_WlanBurstInfoGraph.Stream_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(this.m_data, NameStrings.OFDM11nStreamsOut));

                // Stream count is hidden for 11ax and shown again for the other standards.
                if (Utilities.Is11ax(m_radio))
                {
                    m_WlanBurstInfoGraph.Stream_Display.Visible = false;
                    m_WlanBurstInfoGraph.Stream_Label.Visible = false;
                }
                else
                {
                    m_WlanBurstInfoGraph.Stream_Display.Visible = true;
                    m_WlanBurstInfoGraph.Stream_Label.Visible = true;
                }
                // HT-SIG and L-SIG texts are filled for every standard in this branch, even where
                // the switch below hides those rows.
                m_WlanBurstInfoGraph.HTSigStat_Display.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(this.m_data, NameStrings.OFDM11nHTSIGStat));
                m_WlanBurstInfoGraph.LSigStat_Display.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(this.m_data, NameStrings.OFDM11nLSIGStat));
                m_WlanBurstInfoGraph.VHTSigA_Display.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(this.m_data, NameStrings.OFDM11acVHTSIGAStat));
                // For 11ax both VHT-SIG rows are replaced below with the HE values.
                m_WlanBurstInfoGraph.VHTSigB_Display.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(this.m_data, NameStrings.OFDM11acVHTSIGBStat));
                if (Utilities.Is11ax(m_radio))
                {
                    m_WlanBurstInfoGraph.VHTSigA_Display.Text =
                        String.Format("{0:S}", Utilities.GetFormattedValue(this.m_data, NameStrings.OFDM11axHESIGAStat));
                    m_WlanBurstInfoGraph.VHTSigB_Display.Text =
                        String.Format("{0:S}", Utilities.GetFormattedValue(this.m_data, NameStrings.OFDM11axHESIGBStat));
                }
            }
            else
            {
                // In this branch the HT-SIG row shows the SIG status and the L-SIG row shows the
                // SIG-A status. The VHT rows keep their previous text here, and only the switch
                // decides whether they are visible.
                m_WlanBurstInfoGraph.Stream_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(this.m_data, NameStrings.OFDM11nStreamsOut));
                m_WlanBurstInfoGraph.Format_Display.Text = String.Format("{0:S}", Utilities.GetFormattedValue(this.m_data, NameStrings.OFDM11ahStd));
                m_WlanBurstInfoGraph.Stream_Display.Visible = true;
                m_WlanBurstInfoGraph.Stream_Label.Visible = true;
                m_WlanBurstInfoGraph.HTSigStat_Display.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(this.m_data, NameStrings.OFDM11ahSIGStat));
                m_WlanBurstInfoGraph.LSigStat_Display.Text =
                    String.Format("{0:S}", Utilities.GetFormattedValue(this.m_data, NameStrings.OFDM11ahSIGAStat));
            }
            // A standard not listed in any case leaves all visibility and captions as the previous
            // redraw left them.
            WLANRadioStandard standard = (WLANRadioStandard)this.m_radio.Value;
            switch (standard)
            {
                case WLANRadioStandard.Ofdm11n20MHz:
                case WLANRadioStandard.Ofdm11n40MHz:
                    m_WlanBurstInfoGraph.VHTSigA_Display.Visible = false;
                    m_WlanBurstInfoGraph.VHTSigA_Label.Visible = false;
                    m_WlanBurstInfoGraph.VHTSigB_Display.Visible = false;
                    m_WlanBurstInfoGraph.VHTSigB_Label.Visible = false;
                    m_WlanBurstInfoGraph.HTSigStat_Display.Visible = true;
                    m_WlanBurstInfoGraph.HTSigStat_Label.Visible = true;
                    // The 11n captions have no trailing colon, while the other cases use "HT-SIG:"
                    // and "L-SIG:".
                    m_WlanBurstInfoGraph.HTSigStat_Label.Text = "HT-SIG";
                    m_WlanBurstInfoGraph.LSigStat_Display.Visible = true;
                    m_WlanBurstInfoGraph.LSigStat_Label.Visible = true;
                    m_WlanBurstInfoGraph.LSigStat_Label.Text = "L-SIG";
                    break;
                // For 11ac, the HT-SIG row is hidden but its caption is still reset, so a later
                // switch back to another layout starts from a known caption.
                case WLANRadioStandard.Ofdm11ac20MHz:
                case WLANRadioStandard.Ofdm11ac40MHz:
                case WLANRadioStandard.Ofdm11ac80MHz:
                case WLANRadioStandard.Ofdm11ac160MHz:
                case WLANRadioStandard.Ofdm11ac80_80MHz:
                    m_WlanBurstInfoGraph.VHTSigA_Display.Visible = true;
                    m_WlanBurstInfoGraph.VHTSigA_Label.Visible = true;
                    m_WlanBurstInfoGraph.VHTSigA_Label.Text = "VHT-SIGA";
                    m_WlanBurstInfoGraph.VHTSigB_Display.Visible = true;
                    m_WlanBurstInfoGraph.VHTSigB_Label.Visible = true;
                    m_WlanBurstInfoGraph.VHTSigB_Label.Text = "VHT-SIGB";
                    m_WlanBurstInfoGraph.HTSigStat_Display.Visible = false;
                    m_WlanBurstInfoGraph.HTSigStat_Label.Visible = false;
                    m_WlanBurstInfoGraph.HTSigStat_Label.Text = "HT-SIG:";
                    m_WlanBurstInfoGraph.LSigStat_Display.Visible = true;
                    m_WlanBurstInfoGraph.LSigStat_Label.Visible = true;
                    m_WlanBurstInfoGraph.LSigStat_Label.Text = "L-SIG:";
                    break;
                // 11af uses the same layout as 11ac, with the VHT rows captioned as TVHT fields.
                case WLANRadioStandard.Ofdm11af6MHz:
                case WLANRadioStandard.Ofdm11af7MHz:
                case WLANRadioStandard.Ofdm11af8MHz:
                    m_WlanBurstInfoGraph.VHTSigA_Display.Visible = true;
                    m_WlanBurstInfoGraph.VHTSigA_Label.Visible = true;
                    m_WlanBurstInfoGraph.VHTSigA_Label.Text = "TVHT-SIGA";
                    m_WlanBurstInfoGraph.VHTSigB_Display.Visible = true;
                    m_WlanBurstInfoGraph.VHTSigB_Label.Visible = true;
                    m_WlanBurstInfoGraph.VHTSigB_Label.Text = "TVHT-SIGB";
                    m_WlanBurstInfoGraph.HTSigStat_Display.Visible = false;
                    m_WlanBurstInfoGraph.HTSigStat_Label.Visible = false;
                    m_WlanBurstInfoGraph.HTSigStat_Label.Text = "HT-SIG:";
                    m_WlanBurstInfoGraph.LSigStat_Display.Visible = true;
                    m_WlanBurstInfoGraph.LSigStat_Label.Visible = true;
                    m_WlanBurstInfoGraph.LSigStat_Label.Text = "L-SIG:";
                    break;
                // For 11ax, only HE-SIGA is always shown. HE-SIGB is visible only in MU OFDMA
                // standard mode, and both the HT-SIG and L-SIG rows are hidden.
                case WLANRadioStandard.Ofdm11ax20MHz:
                case WLANRadioStandard.Ofdm11ax40MHz:
                case WLANRadioStandard.Ofdm11ax80MHz:
                case WLANRadioStandard.Ofdm11ax80_80MHz:
                case WLANRadioStandard.Ofdm11ax160MHz:

                    m_WlanBurstInfoGraph.VHTSigA_Display.Visible = true;
                    m_WlanBurstInfoGraph.VHTSigA_Label.Visible = true;
                    m_WlanBurstInfoGraph.VHTSigA_Label.Text = "HE-SIGA";

                    m_WlanBurstInfoGraph.VHTSigB_Label.Text = "HE-SIGB";
                    if (((StdModeEnum)this.m_stdMode.Value) == StdModeEnum.StdModeMuOfdma)
                    {
                        m_WlanBurstInfoGraph.VHTSigB_Display.Visible = true;
                        m_WlanBurstInfoGraph.VHTSigB_Label.Visible = true;
                    }
                    else
                    {
                        m_WlanBurstInfoGraph.VHTSigB_Display.Visible = false;
                        m_WlanBurstInfoGraph.VHTSigB_Label.Visible = false;
                    }
                    m_WlanBurstInfoGraph.HTSigStat_Display.Visible = false;
                    m_WlanBurstInfoGraph.HTSigStat_Label.Visible = false;
                    m_WlanBurstInfoGraph.LSigStat_Display.Visible = false;
                    m_WlanBurstInfoGraph.LSigStat_Label.Visible = false;
                    m_WlanBurstInfoGraph.LSigStat_Label.Text = "L-SIG:";
                    break;
                case WLANRadioStandard.Ofdm11ah1MHz:
                case WLANRadioStandard.Ofdm11ah2MHz:
                case WLANRadioStandard.Ofdm11ah4MHz:
                case WLANRadioStandard.Ofdm11ah8MHz:
                case WLANRadioStandard.Ofdm11ah16MHz:
                    // Reads the 11ah standard value directly from the dictionary on each redraw.
                    // It is compared only against the two co-encode MCS9 values.
                    Ofdm11ahStd ofdm11AhStd_ = (Ofdm11ahStd)m_data.SafeGet<IEnumParameter>(NameStrings.OFDM11ahStd).Value;
                    // For either co-encode MCS9 value, only the L-SIG row is shown, captioned "SIG
                    // A:". Any other value shows only the HT-SIG row, captioned "SIG:".
                    if (ofdm11AhStd_ == Ofdm11ahStd.CoEncodeBcc_Mcs9 || ofdm11AhStd_ == Ofdm11ahStd.CoEncodeLdpc_Mcs9)
                    {
                        m_WlanBurstInfoGraph.HTSigStat_Display.Visible = false;
                        m_WlanBurstInfoGraph.HTSigStat_Label.Visible = false;
                        m_WlanBurstInfoGraph.VHTSigA_Display.Visible = false;
                        m_WlanBurstInfoGraph.VHTSigA_Label.Visible = false;
                        m_WlanBurstInfoGraph.VHTSigB_Display.Visible = false;
                        m_WlanBurstInfoGraph.VHTSigB_Label.Visible = false;
                        m_WlanBurstInfoGraph.LSigStat_Display.Visible = true;
                        m_WlanBurstInfoGraph.LSigStat_Label.Visible = true;
                        m_WlanBurstInfoGraph.LSigStat_Label.Text = "SIG A:";
                    }
                    else
                    {
                        m_WlanBurstInfoGraph.HTSigStat_Display.Visible = true;
                        m_WlanBurstInfoGraph.HTSigStat_Label.Visible = true;
                        m_WlanBurstInfoGraph.HTSigStat_Label.Text = "SIG:";
                        m_WlanBurstInfoGraph.VHTSigA_Display.Visible = false;
                        m_WlanBurstInfoGraph.VHTSigA_Label.Visible = false;
                        m_WlanBurstInfoGraph.VHTSigB_Display.Visible = false;
                        m_WlanBurstInfoGraph.VHTSigB_Label.Visible = false;
                        m_WlanBurstInfoGraph.LSigStat_Display.Visible = false;
                        m_WlanBurstInfoGraph.LSigStat_Label.Visible = false;
                    }
                    break;
            }
        }

        private void UpdateBurstInfo()
        {
            // Integer division drops a partial trailing group. For example, 12 floats give 2 rows,
            // and the last 2 floats are ignored.
            int rowNum_ = this.m_OFDM11nBurstInfoV.Value.Length / 5;
            // The grid is rebuilt only when the row count changes. Otherwise the existing rows are
            // updated in place, which lets the changed-value check skip cells that did not change.
            if (this.m_RowNumber != rowNum_)
            {
                this.m_RowNumber = rowNum_;
                this.NewListViewItems(this.m_RowNumber);
            }

            for (int i = 0; i < this.m_RowNumber; i++)
            {
                // Each row starts at offset i * 5, and the float type code is truncated to int.
                // The code is assigned to the enum parameter for the current standard, and its
                // FormattedValue becomes the text shown.
                int burstInfoType_ = (int)this.m_OFDM11nBurstInfoV.Value[i * 5];
                string burstInfoTypeStr_;
                if (Utilities.Is11ah(this.m_radio))
                {
                    this.m_BurstInfoType11ah.Value = (BurstInfoType11ah)burstInfoType_;
                    burstInfoTypeStr_ = this.m_BurstInfoType11ah.FormattedValue;
                }
                else if (Utilities.Is11af(this.m_radio))
                {
                    this.m_burstInfoType11af.Value = (BurstInfoType11af)burstInfoType_;
                    burstInfoTypeStr_ = this.m_burstInfoType11af.FormattedValue;
                }
                else
                {
                    this.m_BurstInfoType.Value = (BurstInfoType)burstInfoType_;
                    burstInfoTypeStr_ = this.m_BurstInfoType.FormattedValue;
                }

                int inputModFmt_ = (int)this.m_OFDM11nBurstInfoV.Value[i * 5 + 1];
                string modFormat_;
                // 11ax modulation codes go to Utilities.GetModType; every other standard uses the
                // local GetAutoModType table.
                if (Utilities.Is11ax(this.m_radio))
                {
                    modFormat_ = Utilities.GetModType(inputModFmt_);
                }
                else
                {
                    modFormat_ = GetAutoModType(inputModFmt_);
                }

                int symbolLen_ = (int)this.m_OFDM11nBurstInfoV.Value[i * 5 + 2];

                // Power in dB is 10·log10(x) + 10. For example, x = 0.1 gives -10 + 10 = 0, and x
                // = 1 gives 10. Zero or negative input would have no logarithm, so -999 is stored
                // instead.
                if (this.m_OFDM11nBurstInfoV.Value[i * 5 + 3] > 0)
                {
                    this.m_BurstInfoPower.Value = 10 * Math.Log10(this.m_OFDM11nBurstInfoV.Value[i * 5 + 3]) + 10;
                }
                else
                {
                    this.m_BurstInfoPower.Value = -999;
                }

                // EVM in dB is 20·log10(x) − 40. For example, x = 1 gives -40, and x = 0.01 gives
                // -40 − 40 = -80. Non-positive input stores the -999 marker.
                if (this.m_OFDM11nBurstInfoV.Value[i * 5 + 4] > 0)
                {
                    this.m_BurstInfoEvm.Value = (20 * Math.Log10(this.m_OFDM11nBurstInfoV.Value[i * 5 + 4]) - 40);
                }
                else
                {
                    this.m_BurstInfoEvm.Value = -999;
                }

                // The scratch parameters are formatted immediately, before the next row overwrites
                // them.
                this.AddBurstInfo(i, burstInfoTypeStr_, modFormat_, symbolLen_, GetPowerDisplay(this.m_BurstInfoPower), GetEvmDisplay(this.m_BurstInfoEvm));
            }

        }

        /// <summary>
        /// Maps modulation codes 0 to 5 to names, with both 0 and 5 giving "BPSK". Any other code,
        /// negative ones included, gives "---". The "Unknown" start value is always replaced.
        /// </summary>
        private static string GetAutoModType(
            int modFmtInt)
        {
            string modFormatAutoDetect_ = "Unknown";
            if (modFmtInt == 0)
            {
                modFormatAutoDetect_ = "BPSK";
            }
            else if (modFmtInt == 1)
            {
                modFormatAutoDetect_ = "QPSK";
            }
            else if (modFmtInt == 2)
            {
                modFormatAutoDetect_ = "16QAM";
            }
            else if (modFmtInt == 3)
            {
                modFormatAutoDetect_ = "64QAM";
            }
            else if (modFmtInt == 4)
            {
                modFormatAutoDetect_ = "256QAM";
            }
            else if (modFmtInt == 5)
            {
                modFormatAutoDetect_ = "BPSK";
            }
            else
            {
                modFormatAutoDetect_ = "---";
            }

            return modFormatAutoDetect_;
        }

        /// <summary>
        /// The exact equality check matches only the -999 marker written in UpdateBurstInfo. Any
        /// other value, even a very low real dB value, is shown through the parameter's own
        /// FormattedValue.
        /// </summary>
        private static string GetPowerDisplay(IDoubleParameter power)
        {
            string result;
            if (power.Value.Equals((-999)))
            {
                result = "---";
            }
            else
            {
                result = power.FormattedValue;
            }
            return result;
        }

        /// <summary>
        /// Same marker check as GetPowerDisplay, applied to the EVM parameter.
        /// </summary>
        private static string GetEvmDisplay(IDoubleParameter evm)
        {
            string result;
            if (evm.Value.Equals((-999)))
            {
                result = "---";
            }
            else
            {
                result = evm.FormattedValue;
            }
            return result;
        }

        /// <summary>
        /// Cells are found by column name, and rowIndex must be below the current row count;
        /// UpdateBurstInfo ensures this by calling NewListViewItems first. The symbol length is
        /// stored as a boxed int, while the other columns hold strings.
        /// </summary>
        private void AddBurstInfo(int rowIndex, string burstInfoType, string modFormat, int len, string power, string evm)
        {
            CheckAndSetNewValuesIntoCellAndInvalidate(m_WlanBurstInfoGraph.DataBurstGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanBurstInfoGraph.BurstInfoType"], burstInfoType);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_WlanBurstInfoGraph.DataBurstGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanBurstInfoGraph.ModFormat"], modFormat);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_WlanBurstInfoGraph.DataBurstGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanBurstInfoGraph.SymbolLen"], len);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_WlanBurstInfoGraph.DataBurstGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanBurstInfoGraph.Power"], power);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_WlanBurstInfoGraph.DataBurstGridView.Rows[rowIndex].Cells["Agilent.SA.Graph.WlanBurstInfoGraph.Evm"], evm);
        }

        /// <summary>
        /// Clears every row and adds the requested count in one call. A count of zero leaves the
        /// grid empty, because the positive-difference check skips Rows.Add.
        /// </summary>
        private void NewListViewItems(int lines)
        {
            this.m_WlanBurstInfoGraph.DataBurstGridView.Rows.Clear();
            if (lines - this.m_WlanBurstInfoGraph.DataBurstGridView.Rows.Count > 0)
            {
                this.m_WlanBurstInfoGraph.DataBurstGridView.Rows.Add(lines - this.m_WlanBurstInfoGraph.DataBurstGridView.Rows.Count);
            }
        }

        /// <summary>
        /// Returns false for a null cell or an equal value, and writes only when the value differs.
        /// For example, a cell holding "QPSK" that is given "QPSK" again is left untouched. Boxed
        /// ints compare by value through Equals.
        /// </summary>
        private bool CheckAndSetNewValuesIntoCell(DataGridViewCell target, object value)
        {
            bool newValue = target != null && (target.Value == null || !target.Value.Equals(value));
            if (newValue)
                target.Value = value;
            return newValue;
        }

        /// <summary>
        /// Repaints only the cells whose value changed, instead of the whole grid.
        /// </summary>
        private void CheckAndSetNewValuesIntoCellAndInvalidate(DataGridViewCell target, object value)
        {
            if (CheckAndSetNewValuesIntoCell(target, value))
                this.m_WlanBurstInfoGraph.DataBurstGridView.InvalidateCell(target);
        }

        /// <summary>
        /// The handler posts its work through ControlsHelper.SafeBeginInvoke, so that work can run
        /// after the handler returns. The work reads the parameter again from the dictionary at
        /// that time. Invalidate(false) repaints the graph without invalidating its child controls.
        /// </summary>
        private void DirtyMarkerValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                IBooleanParameter dirtyMarker_ = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                this.m_WlanBurstInfoGraph.DirtyMarker.Visible = dirtyMarker_.Value;
                this.m_WlanBurstInfoGraph.Invalidate(false);
            });

        }

        /// <summary>
        /// Matches this control's background to the graph's metrics background color before each
        /// redraw.
        /// </summary>
        private void UpdateColors()
        {
            this.BackColor = m_WlanBurstInfoGraph.MetricsBackColor;
        }

    }
}
