/*
 * Builds the two offset tables of a metrics display (modulation offsets and transient or switching
 * offsets) from measurement parameters looked up in a data dictionary, and keeps a few display
 * flags in step with parameter changes. The data constructor binds every parameter by key and
 * subscribes change handlers. It then sets the initial power-control-level and BTS-class
 * visibility and installs the metrics control as the main result. The handlers for radio device,
 * BTS class, power control level and the dirty marker pass their work to
 * ControlsHelper.SafeBeginInvoke, and that work only touches the metrics window.
 * UpdateResultsMetrics, called from outside, treats element 0 of each per-offset array as the
 * reference and turns elements 1 onward into formatted rows. It also sets the reference-power
 * fields according to BTS class and the auto flags, hands both tables to the window, requests a
 * repaint and raises TraceRefreshed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.Orfs;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Orfs {
    [DesignerCategory("")]
    public partial class MultiOffsetModTransView : ExpandedSingleResultView {
        #region Constructors

        /// <summary>
        /// The default ctor.
        /// </summary>
        public MultiOffsetModTransView() {
            // Creates m_orfsModTransResultMetricsControl and configures the docking manager;
            // MetricsWindow reads through that control, so every later step in the data
            // constructor depends on this call having run first.
            InitializeComponent();
        }


        /// <summary>
        /// The ctor with the data dictionary.
        /// </summary>
        /// <param name="data">The data dictionary contains all the properties to
        /// instruct the ctor about how many metrics displays to construct.</param>
        public MultiOffsetModTransView( IDataDictionary data )
            : this() {
            // Must be stored before BindData runs, because BindData reads every parameter from
            // this dictionary.
            m_data = data;

            // Binds the dynamic parameters.
            BindData();

            // Event wiring and the visibility update both dereference fields that BindData has
            // just filled, so they must come after it.
            InitializeEvent();
            // Sets the initial PCL and BTS-class visibility once, since the handler for these
            // parameters only reacts to later value changes.
            UpdateTransmitPowerAndPclVisible();

            // The main docked view gets the same display object that UpdateResultsMetrics writes
            // to, and the metrics control becomes the main result.
            _mainView.DefaultMetrics = ( MetricsDisplayBase )MetricsWindow;
            MainResult = ( Control )m_orfsModTransResultMetricsControl;
        }

        /// <summary>
        /// Looks up each parameter by its string key with SafeGet, typed by the interface the rest
        /// of the class reads it through. Keys and field names do not always match: ModOffsetRbw
        /// fills m_modOffsetResBw and PwrCtrlLvl fills m_powerControlLevel. A key change must
        /// therefore be made here, not by renaming the field.
        /// </summary>
        private void BindData() {

            // Typed as IEnumParameter<RadioDevice>, so its Value compares directly with
            // RadioDevice.UE, while the other enum parameters are read as int and cast where they
            // are compared.
            m_radioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>( "Radio Device" );

            m_measType = m_data.SafeGet<IEnumParameter>( "MeasType" );
            m_numOfCarriers = m_data.SafeGet<IIntParameter>( "NumOfCarriers" );
            m_btsClass = m_data.SafeGet<IEnumParameter>( "BtsClass" );
            m_modCarrierRbwAuto = m_data.SafeGet<IBooleanParameter>( "ModCarrierRbwAuto" );
            m_modCarrRefPowerArray = m_data.SafeGet<IAmplitudeParameterArray>( "ModCarrRefPowerArray" );
            m_modCarrRefPowerFor100kRbwArray = m_data.SafeGet<IAmplitudeParameterArray>( "ModCarrRefPowerFor100kRbwArray" );
            m_modCarrRefPowerFor300kRbwArray = m_data.SafeGet<IAmplitudeParameterArray>( "ModCarrRefPowerFor300kRbwArray" );
            m_actualRefCarrier = m_data.SafeGet<IIntParameter>( "ActualRefCarrier" );
            m_actualRefCarrFrequency = m_data.SafeGet<IFrequencyParameter>( "ActualRefCarrFrequency" );
            m_transCarrRefPowerArray = m_data.SafeGet<IAmplitudeParameterArray>( "TransCarrRefPowerArray" );
            m_actualTransRefCarrier = m_data.SafeGet<IIntParameter>( "ActualTransRefCarrier" );
            m_actualTransRefCarrFrequency = m_data.SafeGet<IFrequencyParameter>( "ActualTransRefCarrFrequency" );
            m_multiOffsetFreqList = m_data.SafeGet<IEnumParameter>( "MultiOffsetFreqList" );
            // One entry per modulation offset, compared with TargetOffset.Lower, Upper and Both in
            // UpdateResultsMetrics to decide which side of a Class3 row is shown.
            m_modOffsetRbwTarget = m_data.SafeGet<IEnumParameterArray>( "ModOffsetRbwTarget" );
            m_modRefPower = m_data.SafeGet<IAmplitudeParameter>( "ModRefPower" );
            m_modRefPowerAuto = m_data.SafeGet<IBooleanParameter>( "ModRefPowerAuto" );
            // Both counts include the reference entry at index 0, so UpdateResultsMetrics builds
            // count minus one rows for each table.
            m_numModOffsets = m_data.SafeGet<IIntParameter>( "NumModOffsets" );
            m_numTransOffsets = m_data.SafeGet<IIntParameter>( "NumTransOffsets" );
            m_modOffsetFrequency = m_data.SafeGet<IFrequencyParameterArray>( "ModOffsetFrequency" );
            m_modOffsetResBw = m_data.SafeGet<IFrequencyParameterArray>( "ModOffsetRbw" );
            m_transOffsetFrequency = m_data.SafeGet<IFrequencyParameterArray>( "TransOffsetFrequency" );
            m_transOffsetResBw = m_data.SafeGet<IFrequencyParameterArray>( "TransOffsetRbw" );
            m_transRefPower = m_data.SafeGet<IAmplitudeParameter>( "TransRefPower" );
            m_transRefPowerAuto = m_data.SafeGet<IBooleanParameter>( "TransRefPowerAuto" );

            // Result and limit arrays are indexed in step with the offset frequency arrays: index
            // 0 is the reference and index i is the i-th offset row.
            m_multiOffsetModLowerRelResults = m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                "MultiOffsetModLowerRelResults" );
            m_multiOffsetModLowerAbsResults = m_data.SafeGet<IAmplitudeParameterArray>(
                "MultiOffsetModLowerAbsResults" );
            m_multiOffsetModLowerDeltaResults = m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                "MultiOffsetModLowerDeltaResults" );
            m_multiOffsetModUpperRelResults = m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                "MultiOffsetModUpperRelResults" );
            m_multiOffsetModUpperAbsResults = m_data.SafeGet<IAmplitudeParameterArray>(
                "MultiOffsetModUpperAbsResults" );
            m_multiOffsetModUpperDeltaResults = m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                "MultiOffsetModUpperDeltaResults" );

            m_multiOffsetModRelLimits = m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                "MultiOffsetModRelLimits" );
            m_multiOffsetModAbsLimits = m_data.SafeGet<IAmplitudeParameterArray>(
                "MultiOffsetModAbsLimits" );
            m_multiOffsetModLowerRelLimits = m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                "MultiOffsetModLowerRelLimits" );
            m_multiOffsetModLowerAbsLimits = m_data.SafeGet<IAmplitudeParameterArray>(
                "MultiOffsetModLowerAbsLimits" );

            m_multiOffsetTransLowerRelResults = m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                "MultiOffsetTransLowerRelResults" );
            m_multiOffsetTransLowerAbsResults = m_data.SafeGet<IAmplitudeParameterArray>(
                "MultiOffsetTransLowerAbsResults" );
            m_multiOffsetTransLowerDeltaResults = m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                "MultiOffsetTransLowerDeltaResults" );
            m_multiOffsetTransUpperRelResults = m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                "MultiOffsetTransUpperRelResults" );
            m_multiOffsetTransUpperAbsResults = m_data.SafeGet<IAmplitudeParameterArray>(
                "MultiOffsetTransUpperAbsResults" );
            m_multiOffsetTransUpperDeltaResults = m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                "MultiOffsetTransUpperDeltaResults" );

            m_multiOffsetTransRelLimits = m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                "MultiOffsetTransRelLimits" );
            m_multiOffsetTransAbsLimits = m_data.SafeGet<IAmplitudeParameterArray>(
                "MultiOffsetTransAbsLimits" );

            // Per-offset flags saying whether an absolute or a relative limit applied; they are
            // copied straight into the metrics window's flag arrays.
            m_multiOffsetModLowerIsAbsAppliedResults =
                m_data.SafeGet<IBooleanParameterArray>( "MultiOffsetModLowerIsAbsAppliedResults" );
            m_multiOffsetModLowerIsRelAppliedResults =
                m_data.SafeGet<IBooleanParameterArray>( "MultiOffsetModLowerIsRelAppliedResults" );
            m_multiOffsetModUpperIsAbsAppliedResults =
                m_data.SafeGet<IBooleanParameterArray>( "MultiOffsetModUpperIsAbsAppliedResults" );
            m_multiOffsetModUpperIsRelAppliedResults =
                m_data.SafeGet<IBooleanParameterArray>( "MultiOffsetModUpperIsRelAppliedResults" );
            m_multiOffsetTransLowerIsAbsAppliedResults =
                m_data.SafeGet<IBooleanParameterArray>( "MultiOffsetTransLowerIsAbsAppliedResults" );
            m_multiOffsetTransLowerIsRelAppliedResults =
                m_data.SafeGet<IBooleanParameterArray>( "MultiOffsetTransLowerIsRelAppliedResults" );
            m_multiOffsetTransUpperIsAbsAppliedResults =
                m_data.SafeGet<IBooleanParameterArray>( "MultiOffsetTransUpperIsAbsAppliedResults" );
            m_multiOffsetTransUpperIsRelAppliedResults =
                m_data.SafeGet<IBooleanParameterArray>( "MultiOffsetTransUpperIsRelAppliedResults" );

            m_powerControlLevel = m_data.SafeGet<IIntParameter>( "PwrCtrlLvl" );
            m_powerControlLevelStateAutorange = m_data.SafeGet<IBooleanParameter>( "PwrCtrlLvlStateAutorange" );
            // Drives only the visibility of the metrics window's dirty marker.
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>( "DirtyMarker" );
        }
        #endregion

        #region IDispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resource should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            // The components container is disposed only on an explicit dispose, and only when it
            // is not null.
            if( disposing && ( components != null ) )
                components.Dispose();
            base.Dispose( disposing );
        }
        #endregion

        #region Properties

        /// <summary>
        /// The display owned by the metrics control created in InitializeComponent. Every update in
        /// this class goes through this property, so it is usable only after the default
        /// constructor has run.
        /// </summary>
        public OrfsMultiOffsetModTransDisplay MetricsWindow {
            get { return m_orfsModTransResultMetricsControl.MetricsWindow; }
        }

        #endregion

        #region Parameter binding

        /// <summary>
        /// Radio device and BTS class share one handler because both feed the visibility decision.
        /// Level and autorange share another because both feed the PCL value and its suffix text.
        /// </summary>
        private void InitializeEvent() {
            EventConnectionManager.Add( m_radioDevice, RadioDeviceParams_ValueChanged );
            EventConnectionManager.Add( m_btsClass, RadioDeviceParams_ValueChanged );

            EventConnectionManager.Add( m_powerControlLevel, PowerControlLevel_ValueChanged );
            EventConnectionManager.Add( m_powerControlLevelStateAutorange, PowerControlLevel_ValueChanged );

            // dirty marker
            EventConnectionManager.Add( m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged );
        }

        #region Radio Device Params event handling

        /// <summary>
        /// Passes the visibility update to ControlsHelper.SafeBeginInvoke on this control, so the
        /// metrics window changes in that deferred call and not inside the parameter event itself.
        /// </summary>
        private void RadioDeviceParams_ValueChanged( object sender, EventArgs e ) {
            ControlsHelper.SafeBeginInvoke( this, new MethodInvoker( () => {
                UpdateTransmitPowerAndPclVisible();
            } ) );
        }

        /// <summary>
        /// Example: a non-UE device with IsEdgeEvoAndEnhancedCLicensed returning true hides both
        /// PCL and BTS class when the class is Class2, and shows BTS class for Class3. A UE device
        /// always shows PCL and hides BTS class, whatever the class or licence.
        /// </summary>
        private void UpdateTransmitPowerAndPclVisible() {
            if( this.m_radioDevice.Value != RadioDevice.UE ) {
                this.MetricsWindow.PowerControlLevelVisible = false;
                //When BTS Class is changed and multioffsetgsmmodtrans result display will be always updated
                //hence no need to reset visibility of the panels here.
                if( GsmCommonUtilities.IsEdgeEvoAndEnhancedCLicensed() ) {
                    // Visible for every BTS class except Class2.
                    this.MetricsWindow.MCBtsClassVisible = this.m_btsClass.Value == ( int )GsmBtsClass.Class2
                        ? false
                        : true;
                }
                else {
                    // Without the licence the BTS class panel stays hidden for every class.
                    this.MetricsWindow.MCBtsClassVisible = false;
                }
            }
            else {
                this.MetricsWindow.PowerControlLevelVisible = true;
                this.MetricsWindow.MCBtsClassVisible = false;
            }
        }
        #endregion

        #region PowerControlLevel event handling

        /// <summary>
        /// Both the level and its autorange flag arrive here, so the value and the suffix text are
        /// always refreshed together.
        /// </summary>
        private void PowerControlLevel_ValueChanged( object sender, EventArgs e ) {
            ControlsHelper.SafeBeginInvoke( this, new MethodInvoker( () => {
                UpdatePcl();
            } ) );
        }

        private void UpdatePcl() {
            // The integer level is widened to double. The state text is the shared auto-range
            // resource string when autorange is on, and empty otherwise: level 5 with autorange on
            // sets 5.0 plus that label.
            MetricsWindow.PowerControlLevel = ( double )m_powerControlLevel.Value;
            MetricsWindow.PowerControlLevelStateText = m_powerControlLevelStateAutorange.Value ?
                SoftpanelResources.AutoRangePascalCase : "";
        }
        #endregion

        #region Dirty Marker

        private void OnDirtyMarkerFlag_ValueChanged( object sender, EventArgs e ) {
            ControlsHelper.SafeBeginInvoke( this, new MethodInvoker( () => {
                // Visibility mirrors the flag value directly; the invalidate that follows makes
                // the marker change repaint.
                MetricsWindow.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                this.MetricsWindow.Invalidate( false ); //Normal invalidate ASAP
            } ) );
        }

        #endregion

        #endregion

        #region Event processing

        /// <summary>
        /// Rebuilds both offset tables from the current parameter values and pushes them to the
        /// metrics window. Element 0 of every per-offset array is the reference and never becomes a
        /// row; element i becomes row i-1. Each array read here must hold at least NumModOffsets or
        /// NumTransOffsets entries.
        /// </summary>
        public void UpdateResultsMetrics() {
            // Don't update the view if number of modulation offsets or number of transient offsets is equal or less than 1.
            if( this.m_numModOffsets.Value <= 1 || this.m_numTransOffsets.Value <= 1 ) {
                // Returning here leaves the window untouched and does not raise TraceRefreshed.
                // With a count of 1 only the reference entry exists, so no rows could be built.
                return;
            }
            // Only Class3 can blank the lower or upper side of a modulation row; for every other
            // class both sides are filled.
            bool isClass3 = ( GsmBtsClass )this.m_btsClass.Value == GsmBtsClass.Class3 ? true : false;

            // Example: NumModOffsets = 5 gives 4 rows, filled by i = 1..4 into indices 0..3.
            OrfsOffsetTableMember[] modOffsetTableMembers = new OrfsOffsetTableMember[this.m_numModOffsets.Value - 1];
            // The lower absolute result of the reference entry becomes the modulation reference
            // power, which is passed to the window only in the Class2 branch at the end.
            double refPowerMod = this.m_multiOffsetModLowerAbsResults[0].Value;
            int dataArrayIndex = 0;
            for( int i = 1; i < this.m_numModOffsets.Value; i++ ) {
                dataArrayIndex = i - 1;
                // Offsets of 1 MHz and above are written in MHz with one decimal, padded to four
                // characters: 1.8e6 gives " 1.8 MHz" and 12e6 gives "12.0 MHz". Smaller offsets
                // use default double formatting in kHz, so 400e3 gives "400 kHz" and 250.5e3 gives
                // "250.5 kHz".
                if( this.m_modOffsetFrequency[i].Value >= 1e6 ) {
                    string offsetFreq = string.Format( "{0,4:f1}", this.m_modOffsetFrequency[i].Value /
                        1e6 );
                    modOffsetTableMembers[dataArrayIndex].OffsetFrequency = string.Format( "{0} {1}",
                        offsetFreq, "MHz" );
                }
                else {
                    modOffsetTableMembers[dataArrayIndex].OffsetFrequency = string.Format( "{0} {1}",
                        ( this.m_modOffsetFrequency[i].Value / 1e3 ).ToString(), "kHz" );
                }
                // The display RBW in kHz
                modOffsetTableMembers[dataArrayIndex].ResBw = string.Format( "{0} {1}",
                     ( this.m_modOffsetResBw[i].Value / 1e3 ).ToString(), "kHz" );

                // ----------------
                // LOWER LIMIT
                // ----------------
                if( isClass3 && this.m_modOffsetRbwTarget[i].Value != ( int )TargetOffset.Lower &&
                    this.m_modOffsetRbwTarget[i].Value != ( int )TargetOffset.Both ) {
                    // A Class3 offset whose RBW target is neither Lower nor Both gets dashes in
                    // every lower column. It is also forced to passed, with both limit flags set
                    // to true.
                    modOffsetTableMembers[dataArrayIndex].LowerRelResults = "---";
                    modOffsetTableMembers[dataArrayIndex].LowerAbsResults = "---";
                    modOffsetTableMembers[dataArrayIndex].LowerLimitDelta = "---";
                    this.MetricsWindow.LowerResultsPassedMod[dataArrayIndex] = true;
                    this.MetricsWindow.IsAbsLimitAppliedForModLower[dataArrayIndex] = true;
                    this.MetricsWindow.IsRelLimitAppliedForModLower[dataArrayIndex] = true;
                    modOffsetTableMembers[dataArrayIndex].LowerRelLimit = "---";
                    modOffsetTableMembers[dataArrayIndex].LowerAbsLimit = "---";
                }
                else {
                    // The display rel results in dBc
                    modOffsetTableMembers[dataArrayIndex].LowerRelResults = string.Format( "{0}",
                        ( this.m_multiOffsetModLowerRelResults[i].Value ).ToString( "N2" ) );

                    // The display abs results in dBm
                    modOffsetTableMembers[dataArrayIndex].LowerAbsResults = string.Format( "{0}",
                        ( this.m_multiOffsetModLowerAbsResults[i].Value ).ToString( "N2" ) );

                    // The display limit delta results in dB
                    modOffsetTableMembers[dataArrayIndex].LowerLimitDelta = string.Format( "({0})",
                        ( this.m_multiOffsetModLowerDeltaResults[i].Value ).ToString( "N2" ) );

                    // Passing means the delta is zero or negative: 0.00 passes and 0.01 fails. The
                    // delta text is wrapped in parentheses, so -3.2 becomes "(-3.20)" under N2
                    // formatting.
                    this.MetricsWindow.LowerResultsPassedMod[dataArrayIndex] =
                        ( this.m_multiOffsetModLowerDeltaResults[i].Value <= 0 ) ? true : false;

                    // Applied-limit flags are copied without change when the side is shown.
                    this.MetricsWindow.IsAbsLimitAppliedForModLower[dataArrayIndex] =
                        ( this.m_multiOffsetModLowerIsAbsAppliedResults[i].Value );
                    this.MetricsWindow.IsRelLimitAppliedForModLower[dataArrayIndex] =
                        ( this.m_multiOffsetModLowerIsRelAppliedResults[i].Value );
                    // A stored limit of exactly -999.0 is shown as dashes; any other value is
                    // formatted with N2.
                    modOffsetTableMembers[dataArrayIndex].LowerRelLimit =
                        this.m_multiOffsetModLowerRelLimits[i].Value != -999.0 ? string.Format( "{0}", ( this.m_multiOffsetModLowerRelLimits[i].Value ).ToString( "N2" ) ) : "---";
                    modOffsetTableMembers[dataArrayIndex].LowerAbsLimit =
                        this.m_multiOffsetModLowerAbsLimits[i].Value != -999.0 ? string.Format( "{0}", ( this.m_multiOffsetModLowerAbsLimits[i].Value ).ToString( "N2" ) ) : "---";
                }

                // ----------------
                // UPPER LIMIT
                // ----------------
                if( isClass3 && this.m_modOffsetRbwTarget[i].Value != ( int )TargetOffset.Upper &&
                    this.m_modOffsetRbwTarget[i].Value != ( int )TargetOffset.Both ) {
                    // Mirrors the lower case: a Class3 offset targeted at neither Upper nor Both
                    // gets dashes on the upper side and is forced to passed.
                    modOffsetTableMembers[dataArrayIndex].UpperRelResults = "---";
                    modOffsetTableMembers[dataArrayIndex].UpperAbsResults = "---";
                    modOffsetTableMembers[dataArrayIndex].UpperLimitDelta = "---";
                    this.MetricsWindow.UpperResultsPassedMod[dataArrayIndex] = true;
                    this.MetricsWindow.IsAbsLimitAppliedForModUpper[dataArrayIndex] = true;
                    this.MetricsWindow.IsRelLimitAppliedForModUpper[dataArrayIndex] = true;
                    modOffsetTableMembers[dataArrayIndex].RelLimit = "---";
                    modOffsetTableMembers[dataArrayIndex].AbsLimit = "---";
                }
                else {
                    modOffsetTableMembers[dataArrayIndex].UpperRelResults = string.Format( "{0}",
                        ( this.m_multiOffsetModUpperRelResults[i].Value ).ToString( "N2" ) );
                    modOffsetTableMembers[dataArrayIndex].UpperAbsResults = string.Format( "{0}",
                        ( this.m_multiOffsetModUpperAbsResults[i].Value ).ToString( "N2" ) );
                    modOffsetTableMembers[dataArrayIndex].UpperLimitDelta = string.Format( "({0})",
                        ( this.m_multiOffsetModUpperDeltaResults[i].Value ).ToString( "N2" ) );
                    // Same pass rule as the lower side: a delta of zero or below passes.
                    this.MetricsWindow.UpperResultsPassedMod[dataArrayIndex] =
                        ( this.m_multiOffsetModUpperDeltaResults[i].Value <= 0 ) ? true : false;

                    this.MetricsWindow.IsAbsLimitAppliedForModUpper[dataArrayIndex] =
                        ( this.m_multiOffsetModUpperIsAbsAppliedResults[i].Value );
                    this.MetricsWindow.IsRelLimitAppliedForModUpper[dataArrayIndex] =
                        ( this.m_multiOffsetModUpperIsRelAppliedResults[i].Value );
                    // Upper limit text goes into RelLimit and AbsLimit, while the lower side uses
                    // LowerRelLimit and LowerAbsLimit. The -999.0 check applies here too.
                    modOffsetTableMembers[dataArrayIndex].RelLimit =
                        this.m_multiOffsetModRelLimits[i].Value != -999.0 ? string.Format( "{0}", ( this.m_multiOffsetModRelLimits[i].Value ).ToString( "N2" ) ) : "---";
                    modOffsetTableMembers[dataArrayIndex].AbsLimit =
                        this.m_multiOffsetModAbsLimits[i].Value != -999.0 ? string.Format( "{0}", ( this.m_multiOffsetModAbsLimits[i].Value ).ToString( "N2" ) ) : "---";
                }
            }
            
            // Transient rows use the same index mapping, but with no class-based blanking: every
            // row gets both lower and upper results.
            OrfsOffsetTableMember[] transOffsetTableMembers = new OrfsOffsetTableMember[this.m_numTransOffsets.Value - 1];
            // The reference power for the transient table, passed only in the Class2 branch below.
            double refPowerTrans = this.m_multiOffsetTransLowerAbsResults[0].Value;
            for( int i = 1; i < this.m_numTransOffsets.Value; i++ ) {
                dataArrayIndex = i - 1;
                // Same MHz and kHz formatting rule as the modulation table.
                if( this.m_transOffsetFrequency[i].Value >= 1e6 ) {
                    string offsetFreq = string.Format( "{0,4:f1}", this.m_transOffsetFrequency[i].Value /
                        1e6 );
                    transOffsetTableMembers[dataArrayIndex].OffsetFrequency = string.Format( "{0} {1}",
                        offsetFreq, "MHz" );
                }
                else {
                    transOffsetTableMembers[dataArrayIndex].OffsetFrequency = string.Format( "{0} {1}",
                        ( this.m_transOffsetFrequency[i].Value / 1e3 ).ToString(), "kHz" );
                }
                // The display RBW in kHz
                transOffsetTableMembers[dataArrayIndex].ResBw = string.Format( "{0} {1}",
                     ( this.m_transOffsetResBw[i].Value / 1e3 ).ToString(), "kHz" );

                // The display rel results in dBc
                transOffsetTableMembers[dataArrayIndex].LowerRelResults = string.Format( "{0}",
                    ( this.m_multiOffsetTransLowerRelResults[i].Value ).ToString( "N2" ) );

                // The display abs results in dBm
                transOffsetTableMembers[dataArrayIndex].LowerAbsResults = string.Format( "{0}",
                    ( this.m_multiOffsetTransLowerAbsResults[i].Value ).ToString( "N2" ) );

                // The display limit delta results in dB
                transOffsetTableMembers[dataArrayIndex].LowerLimitDelta = string.Format( "({0})",
                    ( this.m_multiOffsetTransLowerDeltaResults[i].Value ).ToString( "N2" ) );

                // A transient side passes when its delta is zero or negative.
                this.MetricsWindow.LowerResultsPassedTrans[dataArrayIndex] =
                    ( this.m_multiOffsetTransLowerDeltaResults[i].Value <= 0 ) ? true : false;

                this.MetricsWindow.IsAbsLimitAppliedForTransLower[dataArrayIndex] =
                    ( this.m_multiOffsetTransLowerIsAbsAppliedResults[i].Value );
                this.MetricsWindow.IsRelLimitAppliedForTransLower[dataArrayIndex] =
                    ( this.m_multiOffsetTransLowerIsRelAppliedResults[i].Value );
                transOffsetTableMembers[dataArrayIndex].UpperRelResults = string.Format( "{0}",
                    ( this.m_multiOffsetTransUpperRelResults[i].Value ).ToString( "N2" ) );
                transOffsetTableMembers[dataArrayIndex].UpperAbsResults = string.Format( "{0}",
                    ( this.m_multiOffsetTransUpperAbsResults[i].Value ).ToString( "N2" ) );
                transOffsetTableMembers[dataArrayIndex].UpperLimitDelta = string.Format( "({0})",
                   ( this.m_multiOffsetTransUpperDeltaResults[i].Value ).ToString( "N2" ) );
                this.MetricsWindow.UpperResultsPassedTrans[dataArrayIndex] =
                    ( this.m_multiOffsetTransUpperDeltaResults[i].Value <= 0 ) ? true : false;

                this.MetricsWindow.IsAbsLimitAppliedForTransUpper[dataArrayIndex] =
                    ( this.m_multiOffsetTransUpperIsAbsAppliedResults[i].Value );
                this.MetricsWindow.IsRelLimitAppliedForTransUpper[dataArrayIndex] =
                    ( this.m_multiOffsetTransUpperIsRelAppliedResults[i].Value );

                // For a UE with MeasType NormalBurst or MonotonicRampBurst, the relative limit
                // cells are set to empty strings. In every other case the single relative limit
                // array fills both the upper and lower cells of the row.
                if( this.m_radioDevice.Value == RadioDevice.UE ) {
                    if( ( MeasType )this.m_measType.Value == MeasType.NormalBurst ||
                        ( MeasType )this.m_measType.Value == MeasType.MonotonicRampBurst ) {
                        transOffsetTableMembers[dataArrayIndex].RelLimit = "";
                        transOffsetTableMembers[dataArrayIndex].LowerRelLimit = "";
                    }
                    else {
                        transOffsetTableMembers[dataArrayIndex].RelLimit = string.Format( "{0}",
                            ( this.m_multiOffsetTransRelLimits[i].Value ).ToString( "N2" ) );
                        transOffsetTableMembers[dataArrayIndex].LowerRelLimit =
                            transOffsetTableMembers[dataArrayIndex].RelLimit;
                    }
                }
                else {
                    transOffsetTableMembers[dataArrayIndex].RelLimit = string.Format( "{0}",
                        ( this.m_multiOffsetTransRelLimits[i].Value ).ToString( "N2" ) );
                    transOffsetTableMembers[dataArrayIndex].LowerRelLimit =
                        transOffsetTableMembers[dataArrayIndex].RelLimit;
                }
                // One absolute limit value serves both sides of a transient row and is printed
                // with N2.
                transOffsetTableMembers[dataArrayIndex].AbsLimit = string.Format( "{0}",
                    ( this.m_multiOffsetTransAbsLimits[i].Value ).ToString( "N2" ) );
                transOffsetTableMembers[dataArrayIndex].LowerAbsLimit =
                    transOffsetTableMembers[dataArrayIndex].AbsLimit;
            }

            // Class2 uses one reference power and RBW per table, taken from entry 0; the RBW is
            // divided by 1e3, so 30e3 becomes 30.
            if( this.m_btsClass.Value == ( int )GsmBtsClass.Class2 ) {
                this.MetricsWindow.IsMcsEnabled = false;
                this.MetricsWindow.RefPowerMod = refPowerMod;
                this.MetricsWindow.RefResBwMod = this.m_modOffsetResBw[0].Value / 1e3;
                this.MetricsWindow.RefPowerTrans = refPowerTrans;
                this.MetricsWindow.RefResBwTrans = this.m_transOffsetResBw[0].Value / 1e3;
            }
            else {
                // Every other class enables the multi-carrier fields, and each reference block
                // then depends on its own auto flag.
                this.MetricsWindow.IsMcsEnabled = true;
                if( this.m_modRefPowerAuto.Value ) {
                    this.MetricsWindow.IsModRefPowerAuto = true;
                    // ActualRefCarrier is one-based, so carrier 2 reads element 1 of the
                    // per-carrier power array; its value must be at least 1.
                    this.MetricsWindow.RefPowerModForMcs =
                        this.m_modCarrRefPowerArray[this.m_actualRefCarrier.Value - 1].Value;
                    this.MetricsWindow.RefResBwModForMcs = this.m_modOffsetResBw[0].Value / 1e3;
                    this.MetricsWindow.RefCarrierModForMcs = this.m_actualRefCarrier.Value;
                    // Carrier frequency is divided by 1e6, so 935.2e6 becomes 935.2.
                    this.MetricsWindow.ReferenceFreqModForMcs = this.m_actualRefCarrFrequency.Value / 1e6;
                }
                else {
                    // With manual reference power only the power and the RBW are written, the RBW
                    // through the separate RefResBwModForMcs2 property; carrier number and
                    // frequency are not written.
                    this.MetricsWindow.IsModRefPowerAuto = false;
                    this.MetricsWindow.RefPowerModForMcs = this.m_modRefPower.Value;
                    this.MetricsWindow.RefResBwModForMcs2 = this.m_modOffsetResBw[0].Value / 1e3;
                }

                //if Modulation Carrier RBW is Auto and Multi Offset list is not Wide band
                if( this.m_modCarrierRbwAuto.Value &&
                         this.m_multiOffsetFreqList.Value != ( int )MultiOffsetFreqencyList.WideBand ) {
                    // The second and third reference rows read the 100k and 300k RBW arrays at the
                    // same one-based carrier index, paired with the constants 100.0 and 300.0 as
                    // their RBW figures.
                    this.MetricsWindow.IsWideband = true;
                    if( this.m_modRefPowerAuto.Value ) {
                        this.MetricsWindow.ReferencePower2ForMcs =
                            this.m_modCarrRefPowerFor100kRbwArray[this.m_actualRefCarrier.Value - 1].Value;
                        this.MetricsWindow.ReferencePowerResBw2ForMcs = 100.0;
                        this.MetricsWindow.RefCarrier2 = this.m_actualRefCarrier.Value;
                        this.MetricsWindow.ReferenceFreq2ForMcs = this.m_actualRefCarrFrequency.Value / 1e6;
                        this.MetricsWindow.ReferencePower3ForMcs =
                            this.m_modCarrRefPowerFor300kRbwArray[this.m_actualRefCarrier.Value - 1].Value;
                        this.MetricsWindow.ReferencePowerResBw3ForMcs = 300.0;
                        this.MetricsWindow.RefCarrier3 = this.m_actualRefCarrier.Value;
                        this.MetricsWindow.ReferenceFreq3ForMcs = this.m_actualRefCarrFrequency.Value / 1e6;
                    }
                    else {
                        // Manual mode repeats the single manual reference power for both rows and
                        // uses the RBW properties ending in Mcs2.
                        this.MetricsWindow.ReferencePower2ForMcs = this.m_modRefPower.Value;
                        this.MetricsWindow.ReferencePowerResBw2ForMcs2 = 100.0;
                        this.MetricsWindow.ReferencePower3ForMcs = this.m_modRefPower.Value;
                        this.MetricsWindow.ReferencePowerResBw3ForMcs2 = 300.0;
                    }
                }
                else {
                    // When this is false, none of the second or third reference fields are written
                    // in this call.
                    this.MetricsWindow.IsWideband = false;
                }

                // The transient reference mirrors the modulation one, with its own auto flag,
                // carrier number and per-carrier array; ActualTransRefCarrier is also one-based.
                if( this.m_transRefPowerAuto.Value ) {
                    this.MetricsWindow.IsTransRefPowerAuto = true;
                    this.MetricsWindow.RefPowerTransForMcs =
                        this.m_transCarrRefPowerArray[this.m_actualTransRefCarrier.Value - 1].Value;
                    this.MetricsWindow.RefResBwTransForMcs = this.m_transOffsetResBw[0].Value / 1e3;
                    this.MetricsWindow.RefCarrierTransForMcs = this.m_actualTransRefCarrier.Value;
                    this.MetricsWindow.ReferenceFreqTransForMcs = this.m_actualTransRefCarrFrequency.Value / 1e6;
                }
                else {
                    this.MetricsWindow.IsTransRefPowerAuto = false;
                    this.MetricsWindow.RefPowerTransForMcs = this.m_transRefPower.Value;
                    this.MetricsWindow.RefResBwTransForMcs2 = this.m_transOffsetResBw[0].Value / 1e3;
                }
            }
            // The tables are handed over only after all the window's flag arrays and reference
            // fields are set; the repaint request follows.
            this.MetricsWindow.AddModulationOffsetPower( modOffsetTableMembers );
            this.MetricsWindow.AddSwitchingOffsetPower( transOffsetTableMembers );

            this.MetricsWindow.Invalidate( false ); //Normal Invalidate ASAP

            // TraceRefreshed is a public delegate field, not an event, so any holder of the view
            // can assign or clear it. The null check skips the call when nothing is attached.
            if( TraceRefreshed != null ) {
                TraceRefreshed( this, EventArgs.Empty );
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Disposed in Dispose when not null.
        /// </summary>
        private IContainer components = null;
        private IDataDictionary m_data;
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IEnumParameter m_measType;
        private IIntParameter m_numOfCarriers;
        /// <summary>
        /// Read as an int and compared with GsmBtsClass values; Class2 and Class3 change both the
        /// panel visibility and the table contents.
        /// </summary>
        private IEnumParameter m_btsClass;
        /// <summary>
        /// One-based carrier number used to index the per-carrier modulation reference power
        /// arrays.
        /// </summary>
        private IIntParameter m_actualRefCarrier;
        private IFrequencyParameter m_actualRefCarrFrequency;
        private IEnumParameter m_multiOffsetFreqList;
        private IEnumParameterArray m_modOffsetRbwTarget;
        private IBooleanParameter m_modCarrierRbwAuto;
        /// <summary>
        /// Indexed by ActualRefCarrier minus one; the 100k and 300k arrays below use the same
        /// index.
        /// </summary>
        private IAmplitudeParameterArray m_modCarrRefPowerArray;
        private IAmplitudeParameterArray m_modCarrRefPowerFor100kRbwArray;
        private IAmplitudeParameterArray m_modCarrRefPowerFor300kRbwArray;
        /// <summary>
        /// One-based carrier number used to index m_transCarrRefPowerArray.
        /// </summary>
        private IIntParameter m_actualTransRefCarrier;
        private IFrequencyParameter m_actualTransRefCarrFrequency;
        private IAmplitudeParameterArray m_transCarrRefPowerArray;
        private IFrequencyParameterArray m_modOffsetFrequency;
        private IFrequencyParameterArray m_modOffsetResBw;
        private IAmplitudeParameter m_modRefPower;
        private IBooleanParameter m_modRefPowerAuto;
        private IFrequencyParameterArray m_transOffsetFrequency;
        private IFrequencyParameterArray m_transOffsetResBw;
        private IAmplitudeParameter m_transRefPower;
        private IBooleanParameter m_transRefPowerAuto;

        private IRelativeAmplitudeParameterArray m_multiOffsetModLowerRelResults;
        private IAmplitudeParameterArray m_multiOffsetModLowerAbsResults;
        private IRelativeAmplitudeParameterArray m_multiOffsetModLowerDeltaResults;
        private IBooleanParameterArray m_multiOffsetModLowerIsAbsAppliedResults;
        private IBooleanParameterArray m_multiOffsetModLowerIsRelAppliedResults;

        private IRelativeAmplitudeParameterArray m_multiOffsetModUpperRelResults;
        private IAmplitudeParameterArray m_multiOffsetModUpperAbsResults;
        private IRelativeAmplitudeParameterArray m_multiOffsetModUpperDeltaResults;
        private IBooleanParameterArray m_multiOffsetModUpperIsAbsAppliedResults;
        private IBooleanParameterArray m_multiOffsetModUpperIsRelAppliedResults;

        /// <summary>
        /// Upper-side modulation limits; the lower side has its own arrays below, and -999.0 in
        /// either is shown as dashes.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_multiOffsetModRelLimits;
        private IAmplitudeParameterArray m_multiOffsetModAbsLimits;

        private IRelativeAmplitudeParameterArray m_multiOffsetModLowerRelLimits;
        private IAmplitudeParameterArray m_multiOffsetModLowerAbsLimits;

        private IRelativeAmplitudeParameterArray m_multiOffsetTransLowerRelResults;
        private IAmplitudeParameterArray m_multiOffsetTransLowerAbsResults;
        private IRelativeAmplitudeParameterArray m_multiOffsetTransLowerDeltaResults;
        private IBooleanParameterArray m_multiOffsetTransLowerIsAbsAppliedResults;
        private IBooleanParameterArray m_multiOffsetTransLowerIsRelAppliedResults;

        private IRelativeAmplitudeParameterArray m_multiOffsetTransUpperRelResults;
        private IAmplitudeParameterArray m_multiOffsetTransUpperAbsResults;
        private IRelativeAmplitudeParameterArray m_multiOffsetTransUpperDeltaResults;
        private IBooleanParameterArray m_multiOffsetTransUpperIsAbsAppliedResults;
        private IBooleanParameterArray m_multiOffsetTransUpperIsRelAppliedResults;

        /// <summary>
        /// Transient limits have no lower and upper split; each value fills both sides of a row.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_multiOffsetTransRelLimits;
        private IAmplitudeParameterArray m_multiOffsetTransAbsLimits;

        private IIntParameter m_numModOffsets;
        private IIntParameter m_numTransOffsets;

        private IIntParameter m_powerControlLevel;
        private IBooleanParameter m_powerControlLevelStateAutorange;
        /// <summary>
        /// Created in InitializeComponent and the source of MetricsWindow.
        /// </summary>
        private MultiOffsetModTransMetricsControl m_orfsModTransResultMetricsControl;
        private IBooleanParameter m_dirtyMarkerFlag;
        /// <summary>
        /// Raised at the end of each UpdateResultsMetrics call that gets past the offset-count
        /// check.
        /// </summary>
        public EventHandler TraceRefreshed;
        #endregion
    }
}
