/*
 * Fills a grid control with one row per data burst of an OFDMA measurement, reading setup and
 * result values by name from the parent measurement's data dictionary. DrawResults is the entry
 * point: in Auto mode it reads downlink or uplink burst-map lists according to the radio device,
 * offsets into them by the bursts of earlier zones, and matches each row to the active-burst
 * results for EVM, RCE and power; in SingleBurst or UniformZone mode it fills a single row from
 * setup parameters. Each row goes through AddBurstInfo, which writes and repaints only cells whose
 * value changed. The shared m_MapUpdated flag is raised by map-update events and on activation,
 * gates row rebuilding and color-swatch refresh, and is cleared after a draw. ControlActivate and
 * ControlInactivate subscribe and unsubscribe the event handlers and are meant to be called in
 * pairs.
 */
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.SA.Utils;
    using Keysight.Ccl.Api.UnitConversions;

    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Common;
    using Agilent.SA.Common.EventArgsLib;
    using Agilent.SA.Data;
    using Agilent.SA.Graph;
    using Agilent.SA.Measurements;
    using Agilent.SA.Types;
    using Agilent.SA.Vsa;
    using Agilent.SA.Vsa.LTE;
    using Agilent.SA.Vsa.LTE.VSAData;
    using Keysight.Ccl.Api.UI;
    using Agilent.SA.Graph.OfdmaUtilities;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;

    [DesignerCategory("")]
    public class DataBurstListControl : ResultControl
    {
        private IContainer components;

        /// <summary>
        /// Measurement passed to the public constructor; it is cast to IOfdmaMapChanger on activate
        /// and inactivate to hook its map-update event.
        /// </summary>
        private IMeasurement m_ParentMeas;
        private WimaxOfdmaModAnalysisViewContainer m_ParentDisplay;
        private IResultsView m_ParentView;
        /// <summary>
        /// Data dictionary of the parent measurement, taken through its IDataContainer cast; every
        /// setup, map and result value in this control is read from it by name.
        /// </summary>
        private IDataDictionary m_data;


        /// <summary>
        /// Created in InitializeComponent, so that call has to run before anything touches the
        /// grid's columns or rows.
        /// </summary>
        private DataBurstGridDisplay m_DataBurstGridDisplay;
        /// <summary>
        /// Starts true so the first DrawResults rebuilds the rows and paints the color swatches.
        /// DataBurstListUpdated sets it again, and both drawing branches clear it once they have
        /// used it.
        /// </summary>
        private bool m_MapUpdated = true;

        /// <summary>
        /// Holds 83 color swatches whose positions match the color indices; AddBurstInfo forces any
        /// index outside 0..82 to 0.
        /// </summary>
        private ImageList m_imageList = null;

        #region Constructors

        /// <summary>
        /// Builds only the child controls; m_data, the parent references and the image list stay
        /// null, so DrawResults cannot run on an instance made this way.
        /// </summary>
        private DataBurstListControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Exposes the grid so callers can reach its view, theme and colors.
        /// </summary>
        public DataBurstGridDisplay DataBurstGridDisplay
        {
            get
            {
                return m_DataBurstGridDisplay;
            }
        }

        public
        DataBurstListControl(IMeasurement parent, WimaxOfdmaModAnalysisViewContainer display, IResultsView view)
        {
            // Must come first: the column lookups below go through m_DataBurstGridDisplay, which
            // does not exist until this call.
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_ParentView = view;

            // Requires the parent to implement IDataContainer; any other measurement makes this
            // cast throw.
            m_data = ((IDataContainer)parent).DataDictionary;

            // ImageList stores every added image at ImageSize, so the 18x18 swatches from
            // CreateBurstColorBitMap end up 16x16.
            m_imageList = new ImageList();
            m_imageList.ImageSize = new Size(16, 16);
            // Loop index ii becomes the image position, so image ii shows OfdmaColorUtilities
            // color ii and the color index from the map data selects it directly.
            for (int ii = 0; ii < 83; ii++)
            {
                m_imageList.Images.Add(CreateBurstColorBitMap(OfdmaColorUtilities.GetColor(ii))); // Add an image to the list.
            }
            m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            DefaultMetrics = m_DataBurstGridDisplay;

            // "F2" shows two decimals, so a value of -32.456 appears as -32.46. The columns are
            // looked up by their full key string; a name the grid does not have yields null and
            // this line throws.
            m_DataBurstGridDisplay.DataBurstGridView.Columns["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.Boost"].DefaultCellStyle.Format = "F2";
            m_DataBurstGridDisplay.DataBurstGridView.Columns["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.RceInDB"].DefaultCellStyle.Format = "F2";
            m_DataBurstGridDisplay.DataBurstGridView.Columns["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.EvmInPercent"].DefaultCellStyle.Format = "F2";
            m_DataBurstGridDisplay.DataBurstGridView.Columns["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.BurstPower"].DefaultCellStyle.Format = "F2";
            m_DataBurstGridDisplay.DataBurstGridView.Columns["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.BurstPilotPower"].DefaultCellStyle.Format = "F2";
        }

        #endregion


        #region Dispose

        /// <summary>
        /// Releases the components container when disposing, then lets the base class dispose the
        /// rest.
        /// </summary>
        protected override
        void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Only raises the flag; nothing is redrawn until the next DrawResults call reads it.
        /// </summary>
        private void DataBurstListUpdated(object sender, EventArgs e)
        {
            m_MapUpdated = true;
        }

        /// <summary>
        /// Refreshes the grid from the current data dictionary. The burst analysis method decides
        /// the path: Auto reads the whole burst map, SingleBurst and UniformZone show one row, and
        /// any other value leaves the grid untouched.
        /// </summary>
        public void DrawResults()
        {
            IEnumParameter<RadioDevice> radioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            // Selects downlink lists and the Boost column for a base device, and uplink lists and
            // the pilot-power column otherwise.
            bool isBase = radioDevice.Value.Equals(RadioDevice.Base);

            IEnumParameter burstAnalysisMethodChoice = m_data.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");

            if (burstAnalysisMethodChoice.Value.Equals(BurstAnalysisMethod.Auto))
            {
                IEnumParameter o_burstMapSelect = m_data.SafeGet<IEnumParameter>("SetupBurstMapSelect");
                IListParameter burstCountParam, burstNameParam, burstModTypeParam, burstBoostParam,
                                burstSubChanOffsetParam, burstSubChanIntvlParam, burstSymbOffsetParam, burstSymbIntvlParam,
                                isActiveParam;
                // The prefix is prepended to every map parameter name below, so one block of code
                // reads whichever parameter set Utilities.GetAutoManPrefix picks.
                string prefix = Utilities.GetAutoManPrefix(m_data);

                // Holds DataObject.SyncRoot across every read and row update below, so the lists
                // are read together and any writer taking the same lock waits until the rows are
                // filled.
                lock (DataObject.SyncRoot)
                {
                    // Passed to every Utilities.GetListValueFromMapParameters call so each list is
                    // taken from the same map selection.
                    bool isManual = o_burstMapSelect.Value.Equals(BurstMapSelection.Manual);
                    // When true, the modulation column shows the result from GetAutoModType
                    // instead of the map's own modulation type.
                    bool IsAutoDetect = m_data.SafeGet<IBooleanParameter>(prefix + "DemodOfdmaMap_AutoDetect").Value;

                    if (isBase)
                    {
                        burstCountParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_BurstCount");
                        burstNameParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_BurstName");
                        burstModTypeParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_ModType");
                        burstBoostParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_Boost");
                        burstSubChanOffsetParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_SubchannelOffset");
                        burstSubChanIntvlParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_SubchannelInterval");
                        burstSymbOffsetParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_SymbolOffset");
                        burstSymbIntvlParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_SymbolInterval");
                        isActiveParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_DL_BurstActive");
                    }
                    else
                    {
                        burstCountParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_BurstCount");
                        burstNameParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_BurstName");
                        burstModTypeParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_ModType");
                        burstBoostParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_Boost");
                        burstSubChanOffsetParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_SubchannelOffset");
                        burstSubChanIntvlParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_SubchannelInterval");
                        burstSymbOffsetParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_SymbolOffset");
                        burstSymbIntvlParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_SymbolInterval");
                        isActiveParam = m_data.SafeGet<IListParameter>(prefix + "DemodOfdmaMap_UL_BurstActive");
                    }

                    // Only one of Boost and pilot power is visible at a time; AddBurstInfo still
                    // writes both cells.
                    m_DataBurstGridDisplay.DataBurstGridView.Columns["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.Boost"].Visible = isBase;
                    m_DataBurstGridDisplay.DataBurstGridView.Columns["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.BurstPilotPower"].Visible = !(isBase);

                    // SetupZoneNumber picks the zone whose bursts are listed, and
                    // SetupScpiNumberOfBursts sets how many rows are drawn.
                    int numOfZonesParam = m_data.SafeGet<IIntParameter>("SetupZoneNumber").Value;
                    int scpiNumOfBurstsParam = m_data.SafeGet<IIntParameter>("SetupScpiNumberOfBursts").Value;

                    // Sums the burst counts of the zones before the selected one. With
                    // SetupZoneNumber 3 and counts [4, 2, 5], entries 0 and 1 are added, giving 6,
                    // so row 0 reads map entry 6. A zone number of 1 or less gives 0, and the loop
                    // also stops at the end of the counts list.
                    int zoneOffset_temp = 0;
                    ParameterList burstCounts = Utilities.GetListValueFromMapParameters(burstCountParam, isManual);
                    for (int ii = 0; ii < numOfZonesParam - 1 && ii < burstCounts.Length; ii++)
                    {
                        zoneOffset_temp += (int)burstCounts[ii];
                    }

                    //only draw the burst count in map if burst counts are updated, burst count in map is available and the BurstCounts has not been updated
                    if (m_MapUpdated && Utilities.GetListValueFromMapParameters(burstCountParam, isManual).Length >= numOfZonesParam &&
                        m_DataBurstGridDisplay.DataBurstGridView.Rows.Count != scpiNumOfBurstsParam)
                    {
                        // Clearing and re-adding rows drops every cell value and style, so it runs
                        // only after a map update, when the counts cover the selected zone and the
                        // row count differs from SetupScpiNumberOfBursts.
                        NewListViewItems(scpiNumOfBurstsParam);
                    }

                    // Both power lists are indexed by position in the active-burst list, not by
                    // row, and are converted to dBm below.
                    SAListParameter<float> burstPower = m_data.SafeGet<SAListParameter<float>>("ResBebopBurstPowerV");
                    SAListParameter<float> burstPilotPower = m_data.SafeGet<SAListParameter<float>>("ResBebopBurstPilotPowerV");

                    // -999 marks a missing value; AddBurstInfo blanks any value whose magnitude is
                    // 999 or more.
                    double burstPower_value = -999;
                    double burstPilotPower_value = -999;

                    //Limits & RCE & EVM
                    IListParameter limitTestParam = m_data.SafeGet<IListParameter>("LimitTestDataBurstList");
                    // EVM values are indexed like the power lists, and ResActiveBurstIndex maps
                    // each of those positions to a burst number.
                    IListParameter evmParam = m_data.SafeGet<IListParameter>("ResBebopEvmBurstV");
                    IListParameter activeBurstIndexParam = m_data.SafeGet<IListParameter>("ResActiveBurstIndex");

                    double rce = -999;
                    double evm = -999;
                    string modType = "---";

                    // One pass per displayed row ii, from 0 to SetupScpiNumberOfBursts - 1.
                    for (int ii = 0; ii < scpiNumOfBurstsParam; ii++)
                    {
                        // Reset on every row so that a burst with no result shows blanks instead
                        // of the previous burst's numbers.
                        rce = -999;
                        evm = -999;
                        burstPower_value = -999;
                        burstPilotPower_value = -999;
                        modType = "---";

                        int activeBurstIndex = 0;

                        // Looks for the position jj whose entry equals ii. With
                        // ResActiveBurstIndex [0, 2, 3], row 2 is found at jj = 1 and reads
                        // element 1 of the EVM and power lists, while row 1 is never found and
                        // keeps its sentinels.
                        for (int jj = 0; jj < activeBurstIndexParam.Value.Length; jj++)
                        {
                            if (ii == (int)activeBurstIndexParam.Value[jj])
                            {
                                activeBurstIndex = jj;
                                // Only a positive EVM is used, since the logarithm below needs a
                                // positive argument; otherwise EVM, RCE and the detected
                                // modulation keep their sentinels.
                                if (evmParam.Value.Length > activeBurstIndex && Convert.ToDouble(evmParam.Value[activeBurstIndex]) > 0)
                                {
                                    evm = Convert.ToDouble(evmParam.Value[activeBurstIndex]);
                                    // Converts percent EVM to dB: 1% gives 20 * log10(0.01) = -40
                                    // dB, and 10% gives -20 dB.
                                    rce = 20 * Math.Log10(Convert.ToDouble(evmParam.Value[activeBurstIndex]) / 100);
                                    // Reads the detected modulation at the same active-burst
                                    // position as the EVM.
                                    modType = GetAutoModType(activeBurstIndex);

                                }

                                // A power list shorter than the matched position leaves the power
                                // blank.
                                if (burstPower.Value.Length <= activeBurstIndex)
                                {
                                    burstPower_value = -999;
                                }
                                else
                                {
                                    double activeBurstPower = Convert.ToDouble(burstPower.Value[activeBurstIndex]);
                                    // Converts linear power to dB and adds 60; 0.001 gives 10 *
                                    // (-3) + 60 = 30, which DbmvToDbm then converts using the BBIQ
                                    // reference impedance.
                                    double dbmvBurstPower = 10 * Math.Log10(activeBurstPower) + 60;
                                    double bbiqRef = IoUtils.BbiqRefImpedanceValue;
                                    burstPower_value = ConvertAmplitudeAndPower.DbmvToDbm(dbmvBurstPower, bbiqRef);
                                }

                                // Base devices have no pilot-power column, and a short list has no
                                // entry, so both cases keep the sentinel and stop searching.
                                if (isBase || burstPilotPower.Value.Length <= activeBurstIndex)
                                {
                                    burstPilotPower_value = -999;

                                    break;
                                }

                                double activeBurstPilotPower = Convert.ToDouble(burstPilotPower.Value[activeBurstIndex]);
                                double bActiveBurstPilotPower = 10 * Math.Log10(activeBurstPilotPower) + 60;
                                double bBbiqRef = IoUtils.BbiqRefImpedanceValue;

                                burstPilotPower_value = ConvertAmplitudeAndPower.DbmvToDbm(bActiveBurstPilotPower, bBbiqRef);

                                // Stops at the first matching position, so any later duplicate of
                                // ii in ResActiveBurstIndex is ignored.
                                break;
                            }
                        }

                        LimitTestResult limitTest;
                        // The limit-test list is indexed by row, not by active-burst position;
                        // rows past its end show NotTested.
                        if (ii < limitTestParam.Value.Length)
                        {
                            limitTest = (LimitTestResult)limitTestParam.Value[ii];
                        }
                        else
                        {
                            limitTest = LimitTestResult.NotTested;
                        }

                        // Row ii maps to entry ii + offset in each map list for the selected zone.
                        int burstIndexOffset = ii + zoneOffset_temp;

                        //Drawing mapping table
                        if (burstIndexOffset < 0 ||
                            Utilities.GetListValueFromMapParameters(burstNameParam, isManual).Length <= burstIndexOffset ||
                            Utilities.GetListValueFromMapParameters(burstModTypeParam, isManual).Length <= burstIndexOffset ||
                            Utilities.GetListValueFromMapParameters(burstBoostParam, isManual).Length <= burstIndexOffset ||
                            Utilities.GetListValueFromMapParameters(burstSubChanOffsetParam, isManual).Length <= burstIndexOffset ||
                            Utilities.GetListValueFromMapParameters(burstSubChanIntvlParam, isManual).Length <= burstIndexOffset ||
                            Utilities.GetListValueFromMapParameters(burstSymbOffsetParam, isManual).Length <= burstIndexOffset ||
                            Utilities.GetListValueFromMapParameters(burstSymbIntvlParam, isManual).Length <= burstIndexOffset ||
                            Utilities.GetListValueFromMapParameters(isActiveParam, isManual).Length <= burstIndexOffset ||
                            m_DataBurstGridDisplay.DataBurstGridView.Rows.Count <= ii)
                        {
                            // A row is skipped when any map list is too short for its entry or the
                            // grid has fewer rows than ii, so such a row keeps whatever it showed
                            // before.
                            continue;
                        }


                        // The row is marked selected from the map's active flag, and its swatch
                        // comes from the color index at the same map entry.
                        AddBurstInfo(ii,
                                     Convert.ToString(Utilities.GetListValueFromMapParameters(burstNameParam, isManual)[burstIndexOffset]),
                                    (IsAutoDetect ? modType : Convert.ToString(Utilities.GetListValueFromMapParameters(burstModTypeParam, isManual)[burstIndexOffset])),
                                    Convert.ToDouble(Utilities.GetListValueFromMapParameters(burstBoostParam, isManual)[burstIndexOffset]),
                                    Convert.ToInt32(Utilities.GetListValueFromMapParameters(burstSubChanOffsetParam, isManual)[burstIndexOffset]),
                                    Convert.ToInt32(Utilities.GetListValueFromMapParameters(burstSubChanIntvlParam, isManual)[burstIndexOffset]),
                                    Convert.ToInt32(Utilities.GetListValueFromMapParameters(burstSymbOffsetParam, isManual)[burstIndexOffset]),
                                    Convert.ToInt32(Utilities.GetListValueFromMapParameters(burstSymbIntvlParam, isManual)[burstIndexOffset]),
                                    burstPower_value,
                                    burstPilotPower_value,
                                    rce,
                                    evm,
                                    limitTest,
                                    (bool)Utilities.GetListValueFromMapParameters(isActiveParam, isManual)[burstIndexOffset],
                                    (int)Utilities.getColorIndex(m_data).Value[burstIndexOffset]
                                );
                    }

                    // Cleared only after every row has been written, so AddBurstInfo above still
                    // saw the flag and refreshed the swatches.
                    m_MapUpdated = false;
                }//end of lock
            }//end of AutoBurstOn
            else if (burstAnalysisMethodChoice.Value.Equals(BurstAnalysisMethod.SingleBurst) ||
                    burstAnalysisMethodChoice.Value.Equals(BurstAnalysisMethod.UniformZone))
            {
                // A single-burst display always needs exactly one row, so rows are rebuilt only
                // when the map was updated and the count is not 1.
                if (m_MapUpdated)
                {
                    if (m_DataBurstGridDisplay.DataBurstGridView.Rows.Count != 1)
                    {
                        NewListViewItems(1);
                    }

                    // Cleared before AddBurstInfo runs, so in this branch AddBurstInfo does not
                    // write the color swatch cell.
                    m_MapUpdated = false;
                }

                SAListParameter<float> burstPower = m_data.SafeGet<SAListParameter<float>>("ResBebopBurstPowerV");
                SAListParameter<float> burstPilotPower = m_data.SafeGet<SAListParameter<float>>("ResBebopBurstPilotPowerV");

                // Only the first element of each result list is used in this mode; an empty list
                // gives the sentinel.
                double burstPower_value = burstPower.Value.Length > 0 ? Convert.ToDouble(burstPower.Value[0]) : -999;
                double burstPilotPower_value = burstPilotPower.Value.Length > 0 ? Convert.ToDouble(burstPilotPower.Value[0]) : -999;

                // A zero or negative power is blanked rather than passed to the logarithm; a
                // positive value goes through the same dB conversion as in Auto mode.
                if (burstPower.Value.Length <= 0 || burstPower_value <= 0)
                {
                    burstPower_value = -999;
                }
                else
                {
                    double bActiveBurstPower = burstPower_value;
                    double dbmvBurstPower = 10 * Math.Log10(bActiveBurstPower) + 60;
                    double bbiqRef = IoUtils.BbiqRefImpedanceValue;
                    burstPower_value = ConvertAmplitudeAndPower.DbmvToDbm(dbmvBurstPower, bbiqRef);
                }

                if (burstPilotPower.Value.Length <= 0 || burstPilotPower_value <= 0)
                {
                    burstPilotPower_value = -999;
                }
                else
                {
                    double bActiveBurstPlotPower = burstPilotPower_value;
                    double dbmvBurstPilotPower = 10 * Math.Log10(bActiveBurstPlotPower) + 60;
                    double bbiqRef = IoUtils.BbiqRefImpedanceValue;
                    burstPilotPower_value = ConvertAmplitudeAndPower.DbmvToDbm(dbmvBurstPilotPower, bbiqRef);
                }

                IListParameter limitTestParam = m_data.SafeGet<IListParameter>("LimitTestDataBurstList");
                IListParameter evmParam = m_data.SafeGet<IListParameter>("ResBebopEvmBurstV");
                double rce = 0;
                // EVM of 5% gives an RCE of 20 * log10(0.05) = about -26.02 dB; an empty list or a
                // value of zero or below blanks both.
                double evm = evmParam.Value.Length > 0 ? Convert.ToDouble(evmParam.Value[0]) : -999;
                if (evmParam.Value.Length <= 0 || evm <= 0)
                {
                    evm = -999;
                    rce = -999;
                }
                else
                {
                    rce = 20 * Math.Log10(evm / 100);
                }

                LimitTestResult limitTest;
                // Uses the first limit-test entry, or NotTested when the list is empty.
                if (0 < limitTestParam.Value.Length)
                {
                    limitTest = (LimitTestResult)limitTestParam.Value[0];
                }
                else
                {
                    limitTest = LimitTestResult.NotTested;
                }

                // Boost stays 0 in both single modes, and AddBurstInfo writes it only for a base
                // device.
                double boost = 0;
                int subchannelOffset = 0;
                int subChannelInterval = 0;
                int symbolOffset = 0;
                int symbolInterval = 0;
                SingleBurstModType modtype;

                // SingleBurst takes modulation, offsets and intervals from the base or mobile
                // setup parameters chosen by the radio device.
                if (burstAnalysisMethodChoice.Value.Equals(BurstAnalysisMethod.SingleBurst))
                {
                    if (isBase)
                    {
                        modtype = (SingleBurstModType)(m_data.SafeGet<IEnumParameter>("SetupSingleBurstModTypeBs").Value);
                        subchannelOffset = (int)m_data.SafeGet<IIntParameter>("SetupSingleBurstSubChanOffsetBs").Value;
                        subChannelInterval = (int)m_data.SafeGet<IIntParameter>("SetupSingleBurstSubChanIntervalBs").Value;
                        symbolOffset = (int)m_data.SafeGet<IIntParameter>("SetupSingleBurstSymbolOffsetBs").Value;
                        symbolInterval = (int)m_data.SafeGet<IIntParameter>("SetupSingleBurstSymbolIntervalBs").Value;
                    }
                    else
                    {
                        modtype = (SingleBurstModType)(m_data.SafeGet<IEnumParameter>("SetupSingleBurstModTypeMs").Value);
                        subchannelOffset = (int)m_data.SafeGet<IIntParameter>("SetupSingleBurstSubChanOffsetMs").Value;
                        subChannelInterval = (int)m_data.SafeGet<IIntParameter>("SetupSingleBurstSubChanIntervalMs").Value;
                        symbolOffset = (int)m_data.SafeGet<IIntParameter>("SetupSingleBurstSymbolOffsetMs").Value;
                        symbolInterval = (int)m_data.SafeGet<IIntParameter>("SetupSingleBurstSymbolIntervalMs").Value;
                    }
                }
                else
                {
                    //Uniform Zone Single Burst
                    if (isBase)
                    {
                        modtype = (SingleBurstModType)(m_data.SafeGet<IEnumParameter>("SetupUniformZoneModTypeBs").Value);
                    }
                    else
                    {
                        modtype = (SingleBurstModType)(m_data.SafeGet<IEnumParameter>("SetupUniformZoneModTypeMs").Value);
                    }

                    // A uniform zone burst starts at offset 0 in both directions and spans the
                    // zone's full subchannel count and the zone interval.
                    subchannelOffset = 0;
                    symbolOffset = 0;


                    subChannelInterval = (int)m_data.SafeGet<IIntParameter>("MapZoneNumSubchannel").Value;
                    symbolInterval = (int)m_data.SafeGet<IIntParameter>("SetupZoneInterval").Value;

                }


                // Writes row 0 with burst type "Single", marks it selected, and takes the first
                // entry of the color index list.
                AddBurstInfo(0,
                             "Single",
                             Convert.ToString(modtype),
                             boost,
                             subchannelOffset,
                             subChannelInterval,
                             symbolOffset,
                             symbolInterval,
                             burstPower_value,
                             burstPilotPower_value,
                             rce,
                             evm,
                             limitTest,
                             true,
                             (int)Utilities.getColorIndex(m_data).Value[0]
                             );
            }
        }

        /// <summary>
        /// Maps the integer at position i of DataBurstModFmt to a QamModType name. The index is a
        /// position in the active-burst list, not a row number, and a position past the list or an
        /// unmatched value gives "Unknown".
        /// </summary>
        private string GetAutoModType(int i)
        {
            string modType = "Unknown";

            IListParameter dataBurstModFmt = m_data.SafeGet<IListParameter>("DataBurstModFmt");

            if (dataBurstModFmt.Value.Length > i)
            {
                int temp = (int)dataBurstModFmt.Value[i];

                if (temp == (int)QamModType.BPSK)
                {
                    modType = "BPSK";
                }
                else if (temp == (int)QamModType.QPSK)
                {
                    modType = "QPSK";
                }
                else if (temp == (int)QamModType.QAM16)
                {
                    modType = "QAM16";
                }
                else if (temp == (int)QamModType.QAM64)
                {
                    modType = "QAM64";
                }
                else if (temp == (int)QamModType.QAM256)
                {
                    modType = "QAM256";
                }
                else
                {
                    modType = "Unknown";
                }
            }

            return modType;
        }



        /// <summary>
        /// Writes one burst's values into grid row burstID, which must already exist. Each cell is
        /// written through CheckAndSetNewValuesIntoCell, so a cell whose value is unchanged is
        /// neither reassigned nor repainted, except cells that are already blank, which are
        /// rewritten every time.
        /// </summary>
        private void AddBurstInfo(int burstID,
                                  string burstType,
                                  string modType,
                                  double boost,
                                  int chanOffset,
                                  int chanIntvl,
                                  int symbOffset,
                                  int symbIntvl,
                                  double burstPower,
                                  double burstPilotPower,
                                  double rce,
                                  double evm,
                                  LimitTestResult limitTest,
                                  bool selected,
                                  int imageIndex)
        {
            // Row numbers are shown one-based: burstID 0 is shown as "#1".
            string strBurstId = string.Format("#{0}", burstID + 1);

            // Boost applies only to base devices; for mobile devices the cell is set to null.
            if (IsBase())
            {
                CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.Boost"], boost);
            }
            else
            {
                CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.Boost"], null);
            }

            // Values with magnitude 999 or more, including the -999 sentinel, become blank cells;
            // a real value such as -1000 would be blanked too.
            if (Math.Abs(rce) < 999)
            {
                CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.RceInDB"], rce);
            }
            else
            {
                CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.RceInDB"], null);
            }

            if (Math.Abs(evm) < 999)
            {
                CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.EvmInPercent"], evm);
            }
            else
            {
                CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.EvmInPercent"], null);
            }

            if (Math.Abs(burstPower) < 999)
            {
                CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.BurstPower"], burstPower);
            }
            else
            {
                CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.BurstPower"], null);
            }

            if (Math.Abs(burstPilotPower) < 999)
            {
                CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.BurstPilotPower"], burstPilotPower);
            }
            else
            {
                CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.BurstPilotPower"], null);
            }

            CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.BurstID"], strBurstId);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.BurstType"], burstType);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.ModType"], modType);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.ChannelOffset"], chanOffset);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.ChannelInterval"], chanIntvl);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.SymbolOffset"], symbOffset);
            CheckAndSetNewValuesIntoCellAndInvalidate(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.SymbolInterval"], symbIntvl);

            // The swatch is rewritten only while the map-update flag is set, so an unchanged map
            // does not reassign the image on every draw.
            if (m_MapUpdated)
            {
                if (imageIndex < 0 || imageIndex >= 83)
                    imageIndex = 0;

                DataGridViewCell cell = m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.BurstIDColor"];
                cell.Value = m_imageList.Images[imageIndex];
                m_DataBurstGridDisplay.DataBurstGridView.InvalidateCell(cell);
            }

            // Styles every cell of the row. A selected row shows inverted colors: the foreground
            // becomes MetricsBackColor and, when something changed, the background becomes
            // MetricsTextColor. An unselected row goes back to the normal colors. The swatch
            // column keeps its colors either way.
            foreach (DataGridViewCell cell in m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells)
            {
                bool needsInvalidating = false;
                if (selected)
                {
                    // On a selected row the PassFail cell shows "P" or "F" in the theme's pass or
                    // fail color, and is cleared for any other result; its color is set only when
                    // the text changes.
                    if (cell.ColumnIndex == m_DataBurstGridDisplay.DataBurstGridView.Columns["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.PassFail"].Index)
                    {
                        if (limitTest == LimitTestResult.Pass)
                        {
                            if (CheckAndSetNewValuesIntoCell(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.PassFail"], "P"))
                            {
                                needsInvalidating = true;
                                m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.PassFail"].Style.ForeColor = PassFailIndicator.GetPassColor(DataBurstGridDisplay.Theme);
                            }
                        }
                        else if (limitTest == LimitTestResult.Fail)
                        {
                            if (CheckAndSetNewValuesIntoCell(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.PassFail"], "F"))
                            {
                                needsInvalidating = true;
                                m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.PassFail"].Style.ForeColor = PassFailIndicator.GetFailColor(DataBurstGridDisplay.Theme);
                            }
                        }
                        else
                        {
                            needsInvalidating |= CheckAndSetNewValuesIntoCell(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.PassFail"], string.Empty);
                        }
                    }
                    else
                        if (cell.Style.ForeColor.ToArgb() != m_DataBurstGridDisplay.MetricsBackColor.ToArgb() && cell.ColumnIndex != m_DataBurstGridDisplay.DataBurstGridView.Columns["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.BurstIDColor"].Index)
                        {
                            // The PassFail cell is excluded here because its foreground color
                            // carries the pass or fail color set above.
                            if (cell.ColumnIndex != m_DataBurstGridDisplay.DataBurstGridView.Columns["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.PassFail"].Index)
                                cell.Style.ForeColor = m_DataBurstGridDisplay.MetricsBackColor;

                            needsInvalidating = true;
                        }

                    if (needsInvalidating)
                    {
                        cell.Style.BackColor = m_DataBurstGridDisplay.MetricsTextColor;
                    }
                }
                else
                {
                    if (cell.Style.ForeColor.ToArgb() != m_DataBurstGridDisplay.MetricsTextColor.ToArgb() && cell.ColumnIndex != m_DataBurstGridDisplay.DataBurstGridView.Columns["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.BurstIDColor"].Index)
                    {
                        if (cell.ColumnIndex != m_DataBurstGridDisplay.DataBurstGridView.Columns["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.PassFail"].Index)
                            cell.Style.ForeColor = m_DataBurstGridDisplay.MetricsTextColor;

                        needsInvalidating = true;
                    }

                    // An unselected row never shows a result, so the PassFail text is cleared;
                    // this runs for each cell but changes the PassFail cell only the first time.
                    needsInvalidating |= CheckAndSetNewValuesIntoCell(m_DataBurstGridDisplay.DataBurstGridView.Rows[burstID].Cells["Agilent.SA.Graph.OfdmaGraph.DataBurstGridDisplay.PassFail"], string.Empty);

                    if (needsInvalidating)
                    {
                        cell.Style.BackColor = m_DataBurstGridDisplay.MetricsBackColor;
                    }
                }

                // Repaints only cells whose value or style changed in this pass.
                if (needsInvalidating)
                {
                    m_DataBurstGridDisplay.DataBurstGridView.InvalidateCell(cell);
                }
            }
        }

        /// <summary>
        /// Replaces all rows with lines empty rows. After Clear the count is 0, so lines rows are
        /// added, and a lines value of 0 or less leaves the grid empty.
        /// </summary>
        private void NewListViewItems(int lines)
        {
            m_DataBurstGridDisplay.DataBurstGridView.Rows.Clear();

            if (lines - m_DataBurstGridDisplay.DataBurstGridView.Rows.Count > 0)
            {
                m_DataBurstGridDisplay.DataBurstGridView.Rows.Add(lines - m_DataBurstGridDisplay.DataBurstGridView.Rows.Count);
            }
        }

        #region IResultControl Members

        // – Executes when ResultsControl Metrics are shown from Result List 
        public void ControlActivate()
        {
            // Subscribes to the dirty-marker parameter; each call adds another handler, so every
            // ControlActivate needs a matching ControlInactivate.
            IBooleanParameter dirtyMarkerObj = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerObj.AfterValueChanged += this.dirtyMarker_ValueChanged;

            //Get the measurement
            IOfdmaMapChanger mapListener = m_ParentMeas as IOfdmaMapChanger;
            // Only a measurement implementing IOfdmaMapChanger can report map changes; with any
            // other measurement the flag is raised only by activation.
            if (mapListener != null)
            {
                mapListener.OfdmaMapUpdated += this.DataBurstListUpdated;
            }

            // Both handlers are run once right away: the first syncs the dirty marker with the
            // current value, and the second forces the next DrawResults to rebuild rows and
            // swatches.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
            DataBurstListUpdated(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removes the handlers added in ControlActivate, so the parameter and the measurement stop
        /// calling into this control.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarkerObj = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerObj.AfterValueChanged -= this.dirtyMarker_ValueChanged;

            //Get the measurement
            IOfdmaMapChanger mapListener = m_ParentMeas as IOfdmaMapChanger;
            if (mapListener != null)
            {
                mapListener.OfdmaMapUpdated -= this.DataBurstListUpdated;
            }
        }

        #endregion

        /// <summary>
        /// Executes when data is available from the measurement result
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // Queues the update through ControlsHelper.SafeBeginInvoke instead of touching the
            // grid from the event's calling context; the marker value is read when the delegate
            // runs, not when the event fired.
            ControlsHelper.SafeBeginInvoke(this,
                new MethodInvoker(
                    delegate
                    {
                        IBooleanParameter dirtyMarkerObj = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                        m_DataBurstGridDisplay.DirtyMarker.Visible = dirtyMarkerObj.Value;

                        m_DataBurstGridDisplay.Invalidate(false);
                    }));
        }


        #region Component Designer generated code

        /// <summary>
        /// Non-client areas cannot be set with this design style.
        /// Instead we design the client area and resize to compensate
        /// for WinForm designer changes
        /// </summary>
        private void
        InitializeComponent()
        {
            m_DataBurstGridDisplay = new Agilent.SA.Graph.DataBurstGridDisplay();
            this.SuspendLayout();

            //##### _border #####
            _border.Size = new System.Drawing.Size(864, 336);

            //##### m_DataBurstGridDisplay #####
            m_DataBurstGridDisplay.AnnotationOn = true;
            m_DataBurstGridDisplay.BackColor = System.Drawing.Color.Black;
            m_DataBurstGridDisplay.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            m_DataBurstGridDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            m_DataBurstGridDisplay.Location = new System.Drawing.Point(0, 0);
            m_DataBurstGridDisplay.MetricsAquaColor = System.Drawing.Color.Aqua;
            m_DataBurstGridDisplay.MetricsBackColor = System.Drawing.Color.Black;
            m_DataBurstGridDisplay.MetricsRedColor = System.Drawing.Color.Red;
            m_DataBurstGridDisplay.MetricsTextColor = System.Drawing.Color.White;
            m_DataBurstGridDisplay.MetricsWhiteColor = System.Drawing.Color.White;
            m_DataBurstGridDisplay.MetricsYellowColor = System.Drawing.Color.Yellow;
            m_DataBurstGridDisplay.Name = "dataBurstGridDisplay1";
            m_DataBurstGridDisplay.Size = new System.Drawing.Size(864, 336);
            m_DataBurstGridDisplay.TabIndex = 1;
            m_DataBurstGridDisplay.Theme = Agilent.SA.Types.Themes.Black;

            //##### DataBurstListControl #####
            this.Controls.Add(m_DataBurstGridDisplay);
            this.Name = "DataBurstListControl";
            this.Size = new System.Drawing.Size(864, 336);
            this.Controls.SetChildIndex(m_DataBurstGridDisplay, 0);
            this.Controls.SetChildIndex(_border, 0);

            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Reads the same "Radio Device" parameter as DrawResults, but through the dictionary
        /// indexer and a direct cast, each time it is called.
        /// </summary>
        private bool
        IsBase()
        {
            IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)m_data["Radio Device"];
            return radioDevice.Value.Equals(RadioDevice.Base);
        }


        /// <summary>
        /// Draws an 18x18 white square with a 16x16 block of the given color at (1, 1), leaving a
        /// one-pixel white border.
        /// </summary>
        private Image CreateBurstColorBitMap(Color color)
        {
            Bitmap myBitmap = new Bitmap(18, 18);
            Graphics myG = Graphics.FromImage(myBitmap);
            myG.FillRectangle(new SolidBrush(Color.White),
                              0,
                              0,
                              18,
                              18);
            myG.FillRectangle(new SolidBrush(color),
                              1,
                              1,
                              16,
                              16
                              );

            return myBitmap;
        }

        /// <summary>
        /// Returns true only when it wrote a value, and false for a null target or an equal value.
        /// Because equality is checked only on a non-null current value, a cell that already holds
        /// null is written again and reported as changed on every call.
        /// </summary>
        private bool CheckAndSetNewValuesIntoCell(DataGridViewCell target, object value)
        {
            if (target != null && (target.Value == null || !target.Value.Equals(value)))
            {
                target.Value = value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Repaints the cell only when CheckAndSetNewValuesIntoCell reports that the value changed.
        /// </summary>
        private void CheckAndSetNewValuesIntoCellAndInvalidate(DataGridViewCell target, object value)
        {
            if (CheckAndSetNewValuesIntoCell(target, value))
            {
                m_DataBurstGridDisplay.DataBurstGridView.InvalidateCell(target);
            }
        }

        public delegate void DataBurstListUpdate();
    }
}
