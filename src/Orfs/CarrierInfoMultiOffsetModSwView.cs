/*
 * Builds a docked ORFS carrier-information view around one result control and keeps its metrics
 * panel in step with measurement parameters. The constructor that takes a data dictionary looks up
 * every parameter by string key and subscribes to a few of them. It then sets the initial panel
 * visibility and installs the control as the main result. Change handlers do not update the panel
 * inline; each one queues its work through SafeBeginInvoke. UpdateResultsMetrics is public and is
 * called from outside this file. It fills one modulation row and one switching row per carrier,
 * hands both tables to the panel, and raises TraceRefreshed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.Orfs;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Orfs
{
    [DesignerCategory("")]
    public partial class CarrierInfoMultiOffsetModSwView : ExpandedSingleResultView
    {
        /// <summary>
        /// Set only by the dictionary constructor. The parameterless constructor skips BindData, so
        /// this field and every parameter field below stay null after it.
        /// </summary>
        private IDataDictionary m_data;
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IEnumParameter m_btsClass;
        private IIntParameter m_numOfCarriers;
        private IIntParameter m_refCarrier;
        private IEnumParameter m_pwrRefCarrierType;
        /// <summary>
        /// Per-carrier values, indexed by zero-based carrier index i; each value's ToString text is
        /// shown in the PwrPresent column.
        /// </summary>
        private IEnumParameterArray m_carrierPwrPresentArray;
        private IBooleanParameter m_modCarrierRbwAuto;
        /// <summary>
        /// One-based carrier number. The loop compares it with i + 1 to tag the reference row, but
        /// only while m_isActualRefCarrierValid is true.
        /// </summary>
        private IIntParameter m_actualRefCarrier;
        private IIntParameter m_actualTransRefCarrier;
        private IBooleanParameter m_isActualRefCarrierValid;
        private IBooleanParameter m_isActualTransRefCarrierValid;
        private IAmplitudeParameterArray m_carrPowerArray;
        private IAmplitudeParameterArray m_modCarrRefPowerFor100kHzRbwArray;
        private IAmplitudeParameterArray m_modCarrRefPowerFor300kHzRbwArray;
        private IFrequencyParameter m_centerFrequency;
        /// <summary>
        /// Used as a formatting scratch parameter in UpdateResultsMetrics. Its Value is overwritten
        /// for each carrier and its format string is put back afterwards.
        /// </summary>
        private IFrequencyParameter m_offsetFreqFromRef;
        private IFrequencyParameter m_modCarrierRbw;
        private IFrequencyParameter m_transCarrierRbw;
        /// <summary>
        /// Per-carrier frequencies. Indexed by i for offsets, and by RefCarrier - 1 (or 0 for
        /// NonGsm) for the reference frequency.
        /// </summary>
        private IFrequencyParameterArray m_frequencyParameterArray;
        /// <summary>
        /// Only element 0 of this array and of the next one is ever read.
        /// </summary>
        private IFrequencyParameterArray m_modOffsetResBw;
        private IFrequencyParameterArray m_transOffsetResBw;
        private IAmplitudeParameterArray m_modRefPowerArray;
        private IAmplitudeParameterArray m_transRefPowerArray;
        private IEnumParameter m_multiOffsetFreqList;
        private IIntParameter m_powerControlLevel;
        private IBooleanParameter m_powerControlLevelStateAutorange;
        private IAmplitudeParameter m_totalPower;
        /// <summary>
        /// Created in the parameterless constructor. MetricsWindow reaches the metrics panel
        /// through it.
        /// </summary>
        private OrfsCarrierInfoMultiOffsetModSwControl m_orfsCarrierInfoMultiOffsetModSwControl;
        private IBooleanParameter m_dirtyMarkerFlag;

        /// <summary>
        /// Public delegate field, invoked at the end of each UpdateResultsMetrics call once the
        /// panel has been invalidated.
        /// </summary>
        public EventHandler TraceRefreshed;

        /// <summary>
        /// Runs the designer initialisation, creates the result control and configures docking for
        /// _subView and _mainView. It binds no data.
        /// </summary>
        public CarrierInfoMultiOffsetModSwView()
        {
            InitializeComponent();
            m_orfsCarrierInfoMultiOffsetModSwControl = new OrfsCarrierInfoMultiOffsetModSwControl();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            SuspendLayout();
            this._dockingManager.SetEnableDocking(this._subView, true);
            this._subView.Name = "_subView";
            this._subView.Size = new System.Drawing.Size(854, 592);
            this._dockingManager.SetEnableDocking(this._mainView, true);
            this._mainView.Name = "_mainView";
            this._mainView.Size = new System.Drawing.Size(854, 592);
            this._dockingManager.SetDockLabel(this._subView, "_subView");
            this._dockingManager.SetDockIcon(this._subView, -1);
            this._dockingManager.SetFloatOnly(this._subView, false);
            this._dockingManager.SetAutoHideOnLoad(this._subView, false);
            // The sub view starts hidden; the main view (set a few lines below) starts visible.
            this._dockingManager.SetHiddenOnLoad(this._subView, true);
            this._dockingManager.SetDockLabel(this._mainView, "_mainView");
            this._dockingManager.SetDockIcon(this._mainView, -1);
            this._dockingManager.SetFloatOnly(this._mainView, false);
            this._dockingManager.SetAutoHideOnLoad(this._mainView, false);
            this._dockingManager.SetHiddenOnLoad(this._mainView, false);
            this.m_orfsCarrierInfoMultiOffsetModSwControl.Caption = "";
            this.m_orfsCarrierInfoMultiOffsetModSwControl.DefaultGraph = null;
            this.m_orfsCarrierInfoMultiOffsetModSwControl.DesiredSize = new System.Drawing.Size(120, 232);
            this.m_orfsCarrierInfoMultiOffsetModSwControl.Location = new System.Drawing.Point(0, 0);
            this.m_orfsCarrierInfoMultiOffsetModSwControl.Name = "m_orfsCarrierInfoMultiOffsetModSwControl";
            this.m_orfsCarrierInfoMultiOffsetModSwControl.ResultName = "OrfsCarrierInfoMultiOffsetModSwControl";
            this.m_orfsCarrierInfoMultiOffsetModSwControl.Size = new System.Drawing.Size(880, 680);
            this.m_orfsCarrierInfoMultiOffsetModSwControl.TabIndex = 0;
            // 
            // CarrierInfoMultiOffsetView
            // 
            this.Name = "CarrierInfoMultiOffsetView";
            this.Size = new System.Drawing.Size(888, 672);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Order matters here. BindData must run first, because InitializeEvent subscribes to the
        /// bound fields and the visibility update reads m_radioDevice and m_btsClass.
        /// </summary>
        public CarrierInfoMultiOffsetModSwView(IDataDictionary data)
            : this()
        {
            m_data = data;
            BindData();
            InitializeEvent();

            // Sets the initial visibility, because the handlers only react to later changes. Power
            // control level and total power are written only when their parameters change.
            UpdateTransmitPowerAndPclVisible();

            // Points the main view's metrics at this control's panel before the control becomes
            // MainResult.
            _mainView.DefaultMetrics = this.MetricsWindow;
            this.MainResult = m_orfsCarrierInfoMultiOffsetModSwControl;
        }

        /// <summary>
        /// Each key string must match the dictionary's entry name exactly; the field types follow
        /// the requested SafeGet type.
        /// </summary>
        private void BindData()
        {
            m_radioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_btsClass = m_data.SafeGet<IEnumParameter>("BtsClass");
            m_numOfCarriers = m_data.SafeGet<IIntParameter>("NumOfCarriers");
            m_refCarrier = m_data.SafeGet<IIntParameter>("RefCarrier");
            m_pwrRefCarrierType = m_data.SafeGet<IEnumParameter>("PowRefCarrierType");
            m_carrierPwrPresentArray = m_data.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");
            m_modCarrierRbwAuto = m_data.SafeGet<IBooleanParameter>("ModCarrierRbwAuto");
            m_transCarrierRbw = m_data.SafeGet<IFrequencyParameter>("TransCarrierRbw");
            m_actualTransRefCarrier = m_data.SafeGet<IIntParameter>("ActualTransRefCarrier");
            m_actualRefCarrier = m_data.SafeGet<IIntParameter>("ActualRefCarrier");
            m_isActualRefCarrierValid = m_data.SafeGet<IBooleanParameter>("IsActualRefCarrierValid");
            m_isActualTransRefCarrierValid = m_data.SafeGet<IBooleanParameter>("IsActualTransRefCarrierValid");
            m_carrPowerArray = m_data.SafeGet<IAmplitudeParameterArray>("CarrPowerArray");
            m_modCarrRefPowerFor100kHzRbwArray = m_data.SafeGet<IAmplitudeParameterArray>("ModCarrRefPowerFor100kRbwArray");
            m_modCarrRefPowerFor300kHzRbwArray = m_data.SafeGet<IAmplitudeParameterArray>("ModCarrRefPowerFor300kRbwArray");
            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_offsetFreqFromRef = m_data.SafeGet<IFrequencyParameter>("OffsetFreqFromRef");
            m_modCarrierRbw = m_data.SafeGet<IFrequencyParameter>("ModCarrierRbw");
            m_modOffsetResBw = m_data.SafeGet<IFrequencyParameterArray>("ModOffsetRbw");
            m_transOffsetResBw = m_data.SafeGet<IFrequencyParameterArray>("TransOffsetRbw");
            m_frequencyParameterArray = m_data.SafeGet<IFrequencyParameterArray>("RefCarrierFreqArray");
            m_carrPowerArray = m_data.SafeGet<IAmplitudeParameterArray>("CarrPowerArray");
            m_modRefPowerArray = m_data.SafeGet<IAmplitudeParameterArray>("ModCarrRefPowerArray");
            m_transRefPowerArray = m_data.SafeGet<IAmplitudeParameterArray>("TransCarrRefPowerArray");
            m_multiOffsetFreqList = m_data.SafeGet<IEnumParameter>("MultiOffsetFreqList");
            m_powerControlLevel = m_data.SafeGet<IIntParameter>("PwrCtrlLvl");
            m_powerControlLevelStateAutorange = m_data.SafeGet<IBooleanParameter>("PwrCtrlLvlStateAutorange");
            m_totalPower = m_data.SafeGet<IAmplitudeParameter>("Total Power");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
        }

        /// <summary>
        /// Radio device and BTS class share one handler, as do level and autorange state. A change
        /// to either parameter in a pair re-reads both values.
        /// </summary>
        private void InitializeEvent()
        {
            this.EventConnectionManager.Add(m_radioDevice, RadioDeviceParams_ValueChanged);
            this.EventConnectionManager.Add(m_btsClass, RadioDeviceParams_ValueChanged);

            this.EventConnectionManager.Add(this.m_powerControlLevel, this.PowerControlLevel_ValueChanged);
            this.EventConnectionManager.Add(this.m_powerControlLevelStateAutorange, this.PowerControlLevel_ValueChanged);

            this.EventConnectionManager.Add(this.m_totalPower, this.TotalPower_ValueChanged);
            this.EventConnectionManager.Add(m_dirtyMarkerFlag, this.OnDirtyMarkerFlag_ValueChanged);
        }

        /// <summary>
        /// Defers the visibility update through SafeBeginInvoke rather than running it on the
        /// raising thread.
        /// </summary>
        private void RadioDeviceParams_ValueChanged(Object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateTransmitPowerAndPclVisible();
            });
        }

        /// <summary>
        /// MS shows the power control level and hides the BTS class. BTS and any other value hide
        /// the level. The BTS class is then shown only when the license check passes and the class
        /// is not NonGsm.
        /// </summary>
        private void UpdateTransmitPowerAndPclVisible()
        {
            switch (m_radioDevice.Value)
            {
                case RadioDevice.MS:
                    {
                        this.MetricsWindow.PowerControlLevelVisible = true;
                        this.MetricsWindow.MCBtsClassVisible = false;
                    }
                    break;
                case RadioDevice.BTS:
                default:
                    {
                        this.MetricsWindow.PowerControlLevelVisible = false;

                        if (GsmCommonUtilities.IsEdgeEvoAndEnhancedCLicensed())
                        {
                            // Equivalent to showing the class whenever it differs from NonGsm.
                            this.MetricsWindow.MCBtsClassVisible = m_btsClass.Value == (int)GsmBtsClass.NonGsm ? false : true;
                        }
                        else
                        {
                            this.MetricsWindow.MCBtsClassVisible = false;
                        }
                    }
                    break;
            }
        }

        private void PowerControlLevel_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdatePcl();
            });
        }

        /// <summary>
        /// Copies the level as is. The state text is the AutoRange resource when autorange is on,
        /// and an empty string otherwise.
        /// </summary>
        private void UpdatePcl()
        {
            this.MetricsWindow.PowerControlLevel = this.m_powerControlLevel.Value;
            this.MetricsWindow.PowerControlLevelStateText = m_powerControlLevelStateAutorange.Value ? SoftpanelResources.AutoRangePascalCase : "";
        }

        private void TotalPower_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateTotalPower();
            });
        }

        private void UpdateTotalPower()
        {
            this.MetricsWindow.TotalPower = this.m_totalPower.Value;
        }

        /// <summary>
        /// always invoke on the gui thread
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // Visibility follows the flag directly; Invalidate makes the panel repaint with
                // the new state.
                this.MetricsWindow.DirtyMarker.Visible = this.m_dirtyMarkerFlag.Value;
                this.MetricsWindow.Invalidate();
            });
        }

        #region Metrics
        /// <summary>
        /// Every panel write in this class goes through this property, so it relies on the control
        /// created in the constructor.
        /// </summary>
        public OrfsCarrierInfoMultiOffsetModSwDisplay MetricsWindow
        {
            get
            {
                return m_orfsCarrierInfoMultiOffsetModSwControl.MetricsWindow;
            }
        }

        /// <summary>
        /// Builds two arrays of the same length, one for modulation and one for switching. Row i of
        /// each describes carrier i. It sets the RBW labels, fills the rows in place field by
        /// field, passes both tables to the panel together, then selects a row and repaints.
        /// </summary>
        public void UpdateResultsMetrics()
        {
            // NonGsm forces a single row whatever NumOfCarriers holds. For example, NonGsm with
            // NumOfCarriers 4 gives 1 row; another class with 4 gives 4 rows.
            int numOfcarrier = m_btsClass.Value == (int)GsmBtsClass.NonGsm ? 1 : m_numOfCarriers.Value;
            OrfsCarrierInfoTableMember[] carrierInfoOfModTable = new OrfsCarrierInfoTableMember[numOfcarrier];
            this.MetricsWindow.VbwRbwRatioLabelTextForMod = "VBW/RBW Ratio: 1";
            OrfsCarrierInfoTableMember[] carrierInfoOfTransTable = new OrfsCarrierInfoTableMember[numOfcarrier];
            this.MetricsWindow.VbwRbwRatioLabelTextForSw = "VBW/RBW Ratio: 3";
            // With auto RBW and a list other than Predefined3, the label names three RBWs and the
            // loop fills the 100 kHz and 300 kHz columns. Otherwise the label shows one rounded
            // RBW.
            if (m_modCarrierRbwAuto.Value && (MultiOffsetFreqencyList)m_multiOffsetFreqList.Value != MultiOffsetFreqencyList.Predefined3)
            {
                this.MetricsWindow.ModRefCarrierPowerLabelText = SoftpanelResources.RefPwrRBW + " 30kHz, 100kHz, 300kHz";
            }
            else
            {
                int rbw;
                if ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.Predefined3)
                {
                    // Converts Hz to kHz, rounding half up. For example, 99600 Hz gives floor(99.6
                    // + 0.5) = 100, and 30000 Hz gives 30. Predefined3 takes the RBW from the
                    // first offset entry.
                    rbw = (int)Math.Floor((this.m_modOffsetResBw[0].Value / 1000d) + 0.5);
                }
                else
                {
                    rbw = (int)Math.Floor((this.m_modCarrierRbw.Value / 1000d) + 0.5);
                }
                string str = string.Format(SoftpanelResources.RefPwrRBWFormatString, rbw);
                this.MetricsWindow.ModRefCarrierPowerLabelText = str;
            }

            int transRbw;
            if ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.Predefined3)
            {
                // Same rounding as the modulation label, using the transient sources instead.
                transRbw = (int)Math.Floor((this.m_transOffsetResBw[0].Value / 1000d) + 0.5);
            }
            else
            {
                transRbw = (int)Math.Floor((this.m_transCarrierRbw.Value / 1000d) + 0.5);
            }
            string strTrans = string.Format(SoftpanelResources.RefPwrRBWFormatString, transRbw);
            this.MetricsWindow.TransRefCarrierPowerLabelText = strTrans;

            // The reference frequency for offsets. NonGsm uses element 0; otherwise RefCarrier is
            // one-based, so RefCarrier 2 reads element 1.
            double centerFrequency = m_btsClass.Value == (int)GsmBtsClass.NonGsm ? m_frequencyParameterArray[0].Value : m_frequencyParameterArray[m_refCarrier.Value - 1].Value;
            string pwrRefCarrierType = (PowRefCarrierType)m_pwrRefCarrierType.Value == PowRefCarrierType.RefCarrier
                                       ? SoftpanelResources.RefCarr
                                       : SoftpanelResources.MaxPwr;
            string formatString;
            for (int i = 0; i < numOfcarrier; ++i)
            {
                // Switches the format temporarily to read a value, then restores it, so the
                // parameter's shared format string is unchanged afterwards.
                formatString = m_modCarrierRbw.FormatString;
                m_modCarrierRbw.FormatString = "{0:A3}Hz";
                string rbword = m_modCarrierRbw.FormattedValue;
                m_modCarrierRbw.FormatString = formatString;
                formatString = m_offsetFreqFromRef.FormatString;
                // The offset is relative to the reference carrier, and the displayed carrier
                // frequency is Center Frequency plus that offset. For example, a carrier 600 kHz
                // above the reference with center 940 MHz shows +600 kHz and 940.6 MHz. The
                // reference row itself always shows offset 0.
                double offset = m_frequencyParameterArray[i].Value - centerFrequency;
                m_offsetFreqFromRef.Value = offset;
                string offsetFormattedString = m_offsetFreqFromRef.FormattedValue;
                m_offsetFreqFromRef.Value = m_centerFrequency.Value + offset;
                string centerFormattedString = m_offsetFreqFromRef.FormattedValue;
                m_offsetFreqFromRef.FormatString = formatString;
                string pwrPresent = m_carrierPwrPresentArray[i].Value.ToString();
                // Right-aligns the one-based index in two characters: 1 becomes " 1:", and 10
                // becomes "10:".
                carrierInfoOfModTable[i].Index = string.Format("{0, 2}:", i + 1);
                // The extra columns start as "---" and keep that text unless a usable value
                // replaces it below.
                string carrPowerFormattedString = "---";
                string refCarrierPowerFormattedString = "---";
                string refCarrierPowerFormattedString2 = "---";
                string refCarrierPowerFormattedString3 = "---";
                carrPowerFormattedString = m_carrPowerArray[i].FormattedValue;
                refCarrierPowerFormattedString = m_modRefPowerArray[i].FormattedValue;
                if (m_modCarrierRbwAuto.Value && (MultiOffsetFreqencyList)m_multiOffsetFreqList.Value != MultiOffsetFreqencyList.Predefined3)
                {
                    // A 100 kHz or 300 kHz value whose magnitude is exactly 999 is not formatted,
                    // so its cell keeps "---".
                    if (Math.Abs(m_modCarrRefPowerFor100kHzRbwArray[i].Value) != 999)
                    {
                        refCarrierPowerFormattedString2 = m_modCarrRefPowerFor100kHzRbwArray[i].FormattedValue;
                    }
                    if (Math.Abs(m_modCarrRefPowerFor300kHzRbwArray[i].Value) != 999)
                    {
                        refCarrierPowerFormattedString3 = m_modCarrRefPowerFor300kHzRbwArray[i].FormattedValue;
                    }
                }
                else
                {
                    // Outside auto-RBW mode the extra columns are blank instead of "---".
                    refCarrierPowerFormattedString2 = refCarrierPowerFormattedString3 = "";
                }

                carrierInfoOfModTable[i].CarrierPwr = carrPowerFormattedString;
                carrierInfoOfModTable[i].RefCarrierPwr = refCarrierPowerFormattedString;
                carrierInfoOfModTable[i].RefCarrierPwr2 = refCarrierPowerFormattedString2;
                carrierInfoOfModTable[i].RefCarrierPwr3 = refCarrierPowerFormattedString3;
                carrierInfoOfModTable[i].OffsetFreq = offsetFormattedString;
                carrierInfoOfModTable[i].CarrierFreq = centerFormattedString;
                carrierInfoOfModTable[i].PwrPresent = pwrPresent;
                // Only the row whose index matches the one-based actual reference carrier gets the
                // type text, and only while the validity flag is set. Every other row gets an
                // empty string.
                carrierInfoOfModTable[i].CarrierPwrRefType = (m_isActualRefCarrierValid.Value && (i == m_actualRefCarrier.Value - 1)) ? pwrRefCarrierType : "";

                // The switching row reuses this carrier's power, present flag and offsets from the
                // modulation pass. Only the reference power comes from the transient array.
                carrierInfoOfTransTable[i].Index = string.Format("{0, 2}:", i + 1);
                refCarrierPowerFormattedString = m_transRefPowerArray[i].FormattedValue;
                // Same save, format and restore pattern, applied to the first transient RBW entry.
                formatString = m_transOffsetResBw[0].FormatString;
                m_transOffsetResBw[0].FormatString = "{0:A3}Hz";
                rbword = m_transOffsetResBw[0].FormattedValue;
                m_transOffsetResBw[0].FormatString = formatString;
                formatString = m_offsetFreqFromRef.FormatString;
                offset = m_frequencyParameterArray[i].Value - centerFrequency;
                m_offsetFreqFromRef.Value = offset;
                offsetFormattedString = m_offsetFreqFromRef.FormattedValue;
                m_offsetFreqFromRef.Value = m_centerFrequency.Value + offset;
                centerFormattedString = m_offsetFreqFromRef.FormattedValue;
                m_offsetFreqFromRef.FormatString = formatString;

                carrierInfoOfTransTable[i].CarrierPwr = carrPowerFormattedString;
                carrierInfoOfTransTable[i].RefCarrierPwr = refCarrierPowerFormattedString;
                // The switching table has no extra RBW columns, so both are always blank.
                refCarrierPowerFormattedString2 =
                refCarrierPowerFormattedString3 = "";
                carrierInfoOfTransTable[i].RefCarrierPwr2 = refCarrierPowerFormattedString2;
                carrierInfoOfTransTable[i].RefCarrierPwr3 = refCarrierPowerFormattedString3;
                carrierInfoOfTransTable[i].OffsetFreq = offsetFormattedString;
                carrierInfoOfTransTable[i].CarrierFreq = centerFormattedString;
                carrierInfoOfTransTable[i].PwrPresent = pwrPresent;
                // Uses its own actual carrier and validity flag, so the two tables can mark
                // different rows.
                carrierInfoOfTransTable[i].CarrierPwrRefType = (m_isActualTransRefCarrierValid.Value && (i == m_actualTransRefCarrier.Value - 1)) ? pwrRefCarrierType : "";
            }
            // Both tables are handed over in one call, so the panel always receives them in the
            // same length.
            this.MetricsWindow.AddTwoCarrierInfo(carrierInfoOfModTable, carrierInfoOfTransTable);

            // Selects the configured reference carrier (row RefCarrier - 1, or row 0 for NonGsm),
            // not the actual one that was tagged above.
            if (m_btsClass.Value == (int)GsmBtsClass.NonGsm)
            {
                this.MetricsWindow.SelectItemInResultsTable(0);
            }
            else
            {
                this.MetricsWindow.SelectItemInResultsTable(m_refCarrier.Value - 1);
            }

            // Repaints only after the tables and the selection are both in place.
            this.MetricsWindow.Invalidate();

            // Raised only when at least one handler is attached; listeners run after the panel has
            // been invalidated.
            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
