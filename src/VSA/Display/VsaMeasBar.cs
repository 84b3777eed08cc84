/*
 * Keeps the status bar above VSA measurement views up to date. It reads instrument parameters from
 * the measurement's data dictionary, subscribes to their change events, and writes text into the
 * base MeasurementBar cells: data source in A1A2A3, averaging in E1, trigger delay in E0, trigger
 * style in F0, range in G0, user gain in G1 and pass/fail in AB. BindData must run once after
 * construction; it fetches the parameters, wires the handlers, then calls each handler once to
 * fill the cells. Most handlers first try to take DataObject.SyncRoot without waiting, and if it
 * is busy they queue themselves for a retry through UpdateInfo and DelayUpdate. Most cell writes
 * are posted to the UI thread with SafeBeginInvoke, and a wait-for-trigger icon is created at the
 * first paint and placed next to the trigger text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

using Keysight.SA.Phoenix.LTE;
using Agilent.SA.Types;
using System.Text;
using System.Threading;
using System.Drawing.Design;
using Agilent.SA.UI.Controls;
using DataObject = Keysight.SA.Data.DataObject;

namespace Agilent.SA.Measurements.VSA.Display
{
    /// <summary>
    /// Measurement bar shown for VSA measurements.
    /// </summary>
    [DesignerCategory("")]
    public class VsaMeasBar : MeasurementBar
    {
        #region Fields

        /// <summary>
        /// Disposed in Dispose when it is non-null.
        /// </summary>
        private Container components = null;
        
        /// <summary>
        /// Provides easy event attach and detach
        /// </summary>
        protected EventConnectionManager _eventConnectionMgr;

        /// <summary>
        /// Local data maintained for this control - populated from measurement lists of instrument parameters
        /// </summary>
        protected IDataDictionary _data;

        /// <summary>
        /// The resource manager to use for this dialog
        /// </summary>
        private ResourceManager _res;

        /// <summary>
        /// Show the current active trace
        /// </summary>
        private ActiveTraceIndicator _actTrace;
        /// <summary>
        /// Active trace parameter; its changes are copied into _actTrace.ActiveTrace on the UI
        /// thread.
        /// </summary>
        private IIntParameter _curTrace;

        /// <summary>
        /// Set by BindData. OnPaint treats a non-null value as proof that binding has happened
        /// before it creates the wait-trigger icon, and several handlers cast it to
        /// VsaMeasurementBase.
        /// </summary>
        protected IMeasurement _meas;

        // source (record)
        private IBooleanParameter _rec;
        /// <summary>
        /// Full path of the playback file; only its file-name part is shown while playback is on.
        /// </summary>
        private IStringParameter _recFileName;

        // range
        private IDoubleParameter _range;
        /// <summary>
        /// Filled with an "as" cast, so either one can be null when the dictionary lacks the entry;
        /// BindData then skips its subscription and GetIQRangeStringForMeasBar returns an empty
        /// string.
        /// </summary>
        private IEnumParameter _bbiqIRange, _bbiqQRange;
        /// <summary>
        /// Auto-range flag; when it is not Off, the IQ range text gets a "#" prefix.
        /// </summary>
        private IOnOffParameter _bbiqRangeAuto;

        // limits
        private const int _numAcpChannels = 5;
        /// <summary>
        /// One entry per trace, sized by InitializePassFail; OBW limits count only when both this
        /// flag and _obwLimitEnable are true for the same trace.
        /// </summary>
        private IBooleanParameter[] _obwEnable;
        private IBooleanParameter[] _obwLimitEnable;
        private IBooleanParameter[] _acpEnable;
        /// <summary>
        /// Indexed [trace, channel], with the channel index running from 0 to _numAcpChannels - 1.
        /// </summary>
        private IBooleanParameter[,] _acpChanEnable;
        private IBooleanParameter[,] _acpLimitEnable;
        /// <summary>
        /// Per-trace limit visibility, checked last in OnPassFailChanged.
        /// </summary>
        private IBooleanParameter[] _limitEnable;
        
        // triggger
        private IEnumParameter _trigStyle;
        /// <summary>
        /// Trigger style used while playback is on; _trigStyle is used otherwise. _rec selects
        /// which pair the trigger handlers read.
        /// </summary>
        private IEnumParameter _recTrigStyle;
        private ITimeParameter _trigDelay;
        private ITimeParameter _recTrigDelay;
        /// <summary>
        /// Each trigger style has its own delay-enable flag; OnTriggerDelayChanged reads only the
        /// one that matches the current style.
        /// </summary>
        private IBooleanParameter _trigVidDelayEnable;
        private IBooleanParameter _trigExt1DelayEnable;
        private IBooleanParameter _recTrigDelayEnable;
        private IBooleanParameter _trigProtEventDelayEn;
        private IBooleanParameter _trigProtChDetDelayEn;
        private IBooleanParameter _trigProtFrameDelayEn;
        /// <summary>
        /// Null until the first paint after BindData, so UpdateWaitTrig and SetWaitTrigLocation
        /// return early until then.
        /// </summary>
        private PictureBox _waitTrig;
        /// <summary>
        /// Last value raised by the measurement's wait-trigger event; the icon shows it only when
        /// the trigger style is not Free.
        /// </summary>
        private bool _waitingForTrig;

        // averaging 
        private IEnumParameter _avg;
        private IBooleanParameter _contMode;
        /// <summary>
        /// Last average count written into the annotation; Control_DrawAfterData compares the
        /// measurement's current count against it to avoid redrawing an unchanged value.
        /// </summary>
        private int _avgNum;
        private bool _avgEnabled;
        /// <summary>
        /// Averaging type label built from the Average_Template resource; DrawAvgAnnot joins it
        /// with _avgCountAnnot into cell E1.
        /// </summary>
        private string _avgAnnot;
        /// <summary>
        /// Count text such as "3/10", the "--/--" placeholder after a type change, or empty for
        /// average types that have no count.
        /// </summary>
        private string _avgCountAnnot;
        /// <summary>
        /// Target number of averages, taken from the NumberOfAverages parameter by OnNumAvgChanged.
        /// </summary>
        private int _totAvg;
        /// <summary>
        /// True once a full count has been drawn with a "&gt;" prefix; it is cleared when the
        /// current count drops below _totAvg.
        /// </summary>
        private bool _avgCountExceeded;

        // Gain/Loss
        private IRelativeAmplitudeParameter _gain;
        /// <summary>
        /// When false (set through the three-argument constructor), BindData neither subscribes to
        /// nor draws the gain, so G1 keeps the null that BindData writes into it.
        /// </summary>
        private bool _showUserGain = true;

        // user cal
        private IBooleanParameter _userCalEnabled;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="VsaMeasBar"/>.
        /// </summary>
        public VsaMeasBar()
        {
            // Leaves _eventConnectionMgr null, so BindData needs a manager that was passed through
            // one of the other constructors.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="VsaMeasBar"/>.
        /// </summary>
        /// <param name="eventConnectionMgr"></param>
        public VsaMeasBar(EventConnectionManager eventConnectionMgr)
        {
            // Stored first; BindData and InitializePassFail register every parameter subscription
            // through this manager.
            _eventConnectionMgr = eventConnectionMgr;

            this.InitializeComponent();
            // The theme-change handler is attached and then called directly with the current
            // metrics, so the trace indicator picks up the theme at construction and not only on
            // the next change.
            this.DefaultMetrics = new MetricsDisplayBase();
            this.DefaultMetrics.OnThemeChanged += new Agilent.SA.Graph.MetricsDisplayBase.ThemeChangedHandler(this.OnThemeChanged);
            this.OnThemeChanged(this.DefaultMetrics, null);
        }

        /// <summary>
        /// Chains to the manager constructor and then overrides the flag; it has to take effect
        /// before BindData, which reads _showUserGain.
        /// </summary>
        public VsaMeasBar(EventConnectionManager eventConnectionMgr, bool showUserGain) : this(eventConnectionMgr)
        {
            _showUserGain = showUserGain;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._actTrace = new ActiveTraceIndicator();
            this.SuspendLayout();
            // 
            // _actTrace
            // 
            this._actTrace.ActiveTrace = 1;
            this._actTrace.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._actTrace.Location = new System.Drawing.Point(729, 0);
            this._actTrace.Name = "_actTrace";
            this._actTrace.NumTraces = 6;
            this._actTrace.Size = new System.Drawing.Size(127, 20);
            this._actTrace.TabIndex = 3;
            // 
            // VsaMeasBar
            // 
            this.Controls.Add(this._actTrace);
            this.Name = "VsaMeasBar";
            this.Controls.SetChildIndex(this._actTrace, 0);
            this.Controls.SetChildIndex(this._activeFunction, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Display APIs

        /// <summary>
        /// Extract the measurement parameters from the measurement and
        /// bind the controls to those parameters.  
        /// Connect to notifications for parameter changes.
        /// </summary>
        /// <param name="currMeas">Data object containing the measurement parameters.</param>
        public virtual void BindData(IMeasurement currMeas)
        {
            // currMeas must implement IDataContainer and be a VsaMeasurementBase, because both
            // casts below rely on that.
            _meas = currMeas;
            _data = ((IDataContainer)currMeas).DataDictionary;
            // Every label text below is looked up by key through this manager, which is tied to
            // the VsaMeasBar type.
            _res = new ResourceManager(typeof(VsaMeasBar));

            // fix the overflow label that dictates the cell size; 
            // this overflow label will not be drawn
            this.CellA1A2A3Style = FontStyle.Bold;
            // All label cells are drawn bold.
            this.CellA1Style = FontStyle.Bold;
            this.CellA2Style = FontStyle.Bold;
            this.CellA3Style = FontStyle.Bold;
            this.CellB1Style = FontStyle.Bold;
            this.CellB2Style = FontStyle.Bold;
            this.CellB3Style = FontStyle.Bold;
        
            this.CellE0Style = FontStyle.Bold;
            this.CellF0Style = FontStyle.Bold;
            this.CellG0Style = FontStyle.Bold;
            this.CellE1Style = FontStyle.Bold;
            this.CellF1Style = FontStyle.Bold;
            this.CellG1Style = FontStyle.Bold;

            // Every cell starts out empty; the seeding calls at the end of this method fill the
            // cells this bar uses.
            base.CellAB     = null;     // clear PASS/FAIL   
            base.CellA0     = null;     // clear this cell
            base.CellB0     = null;     // clear this cell
            base.CellA1A2A3 = null;     // clear this cell
            base.CellB1B2B3 = null;     // clear this cell
            base.CellA1     = null;     // clear this cell
            base.CellA2     = null;     // clear this cell
            base.CellA3     = null;     // clear this cell
            base.CellB1     = null;     // clear this cell
            base.CellB2     = null;     // clear this cell
            base.CellB3     = null;     // clear this cell
            base.CellE0     = null;     // clear this cell
            base.CellE1     = null;     // clear this cell
            base.CellE2     = null;     // clear this cell
            base.CellF0     = null;     // clear this cell
            base.CellF1     = null;     // clear this cell
            base.CellF2     = null;     // clear this cell
            base.CellG0     = null;     // clear this cell
            base.CellG1     = null;     // clear this cell
            base.CellG2     = null;     // clear this cell

            // Turns on the merged cells; the data source text goes into A1A2A3.
            this._useCellA1A2A3 = true;
            this._useCellB1B2B3 = true;

            // ---- get the measurement parameters ----

            // source (record)
            _rec = _data[NameStringRecord.PlaybackOn] as IBooleanParameter;
            // Both playback parameters feed OnDataSourceChanged, which picks between file and
            // live-input text.
            _recFileName = _data[NameStringRecord.RecordFile] as IStringParameter;

            // averaging
            _avg = _data[NameStringMeas.AverageType] as IEnumParameter;
            // Continuous mode comes from the measurement itself rather than from the dictionary.
            _contMode = currMeas.ContinuousMode;

            // trace
            _curTrace = _data[NameStringTraces.ActiveTrace] as IIntParameter;
            // Local only: it is subscribed and passed to the seeding call, but OnNumAvgChanged
            // reads the value back from the dictionary.
            IIntParameter totAvg = _data[NameStringMeas.NumberOfAverages] as IIntParameter;

            // triggger
            _trigStyle = _data[NameStringMeas.TriggerType] as IEnumParameter;
            _trigDelay = _data[NameStringMeas.TriggerDelay] as ITimeParameter;
            _trigVidDelayEnable = _data[NameStringNewMeas.TriggerVidDelayEnable] as IBooleanParameter;
            // Index 0 of the external trigger delay-enable array, the only external input the
            // delay logic checks.
            _trigExt1DelayEnable = _data[MeasUtil.KeyArray(NameStringNewMeas.TriggerExtDelayEnable, 0)] as IBooleanParameter;
            _trigProtEventDelayEn = _data[NameStringNewMeas.TriggerProtEventDelayEn] as IBooleanParameter;
            _trigProtChDetDelayEn = _data[NameStringNewMeas.TriggerProtChDetDelayEn] as IBooleanParameter;
            _trigProtFrameDelayEn = _data[NameStringNewMeas.TriggerProtFrameDelayEn] as IBooleanParameter;

            _recTrigStyle = _data[NameStringRecord.RecTrigType] as IEnumParameter;
            _recTrigDelay = _data[NameStringRecord.RecTrigDelayMxa] as ITimeParameter;
            _recTrigDelayEnable = _data[NameStringRecord.RecTrigDelayEnable] as IBooleanParameter;

            // range (amplitude)
            _range = _data[NameStringNewMeas.RangeInDbm] as IDoubleParameter;

            // external gain / loss
            _gain = _data["ExtGainDb"] as IRelativeAmplitudeParameter;

            // user cal
            _userCalEnabled = _data[NameStringMeas.UserCalConstsOn] as IBooleanParameter;

            // bbiq range
            _bbiqIRange = _data["BBIQ I Range"] as IEnumParameter;
            _bbiqQRange = _data["BBIQ Q Range"] as IEnumParameter;
            // Each BBIQ parameter may be absent (null after the "as" cast); the null checks
            // further down depend on this.
            _bbiqRangeAuto = _data["BBIQ Range Auto"] as IOnOffParameter;

            // ---- bind event handlers on data changed ----
            m_inputPort = _data.SafeGet<IEnumParameter>("Input Port");
            // These three input selectors are fields of the base class; the handlers below redraw
            // source and range text when they change.
            m_rfInput = _data.SafeGet<IEnumParameter>("RF Signal Input");
            m_bbiqInput = _data.SafeGet<IEnumParameter>("BBIQ SignalInput");
            //source (record)
            _eventConnectionMgr.Add(_rec, new EventHandler(OnDataSourceChanged));
            _eventConnectionMgr.Add(_recFileName, new EventHandler(OnDataSourceChanged));

            // source (record & input)
            _eventConnectionMgr.Add(this.m_inputPort, new EventHandler(OnDataSourceChanged));
            // The input port has two handlers: one for the data source text and one for the RF/IQ
            // range text in G0. The direct call after it seeds G0 right away.
            _eventConnectionMgr.Add(this.m_inputPort, new EventHandler(this.InputPortChanged));
            this.InputPortChanged(this.m_inputPort, EventArgs.Empty);

            _eventConnectionMgr.Add(this.m_rfInput, new EventHandler(OnDataSourceChanged));

            _eventConnectionMgr.Add(this.m_bbiqInput, new EventHandler(OnDataSourceChanged));
            _eventConnectionMgr.Add(this.m_bbiqInput, new EventHandler(this.BbiqInputChanged));
            this.BbiqInputChanged(this.m_bbiqInput, EventArgs.Empty);

            // averaging
            _eventConnectionMgr.Add(_avg, new EventHandler(OnAvgTypeChanged));
            _eventConnectionMgr.Add(_contMode, new EventHandler(OnContModeChanged));

            // active trace
            _eventConnectionMgr.Add(_curTrace, new EventHandler(OnActiveTraceChanged));

            // # of averages
            _eventConnectionMgr.Add(totAvg, new EventHandler(OnNumAvgChanged));

            // trigger
            _eventConnectionMgr.Add(_trigStyle, new EventHandler(OnTrigStyleChanged));
            // Every delay value and delay-enable flag goes to the same handler, which checks the
            // flag that matches the current trigger style.
            _eventConnectionMgr.Add(_trigDelay, new EventHandler(OnTriggerDelayChanged));
            _eventConnectionMgr.Add(_trigVidDelayEnable, new EventHandler(OnTriggerDelayChanged));
            _eventConnectionMgr.Add(_trigExt1DelayEnable, new EventHandler(OnTriggerDelayChanged));
            _eventConnectionMgr.Add(_trigProtEventDelayEn, new EventHandler(OnTriggerDelayChanged));
            _eventConnectionMgr.Add(_trigProtChDetDelayEn, new EventHandler(OnTriggerDelayChanged));
            _eventConnectionMgr.Add(_trigProtFrameDelayEn, new EventHandler(OnTriggerDelayChanged));

            // The playback trigger style shares OnTrigStyleChanged; that handler acts only when
            // the sender belongs to the source that is currently active.
            _eventConnectionMgr.Add(_recTrigStyle, new EventHandler(OnTrigStyleChanged));
            _eventConnectionMgr.Add(_recTrigDelay, new EventHandler(OnRecTriggerDelayChanged));
            _eventConnectionMgr.Add(_recTrigDelayEnable, new EventHandler(OnRecTriggerDelayChanged));


            // range (amplitude)
            _eventConnectionMgr.Add(_range, new EventHandler(OnRangeChanged));

            // IQ Range
            EventHandler onBbiqInputOrIqRangeChanged = new EventHandler(OnIqRangeChanged);
            // Only the BBIQ parameters that exist are subscribed, and each one triggers an
            // immediate rebuild of the IQ range text.
            if (_bbiqIRange != null)
            {
                _eventConnectionMgr.Add(_bbiqIRange, onBbiqInputOrIqRangeChanged);
                OnIqRangeChanged(_bbiqIRange, EventArgs.Empty);
            }
            if (_bbiqQRange != null)
            {
                _eventConnectionMgr.Add(_bbiqQRange, onBbiqInputOrIqRangeChanged);
                OnIqRangeChanged(_bbiqQRange, EventArgs.Empty);
            }
            if (_bbiqRangeAuto != null)
            {
                _eventConnectionMgr.Add(_bbiqRangeAuto, onBbiqInputOrIqRangeChanged);
                OnIqRangeChanged(_bbiqRangeAuto, EventArgs.Empty);
            }

            // user cal
            EventHandler onUserCalChanged = new EventHandler(OnUserCalChanged);
            // Gain and user-cal handlers are attached only when the gain is to be shown; the
            // seeding call further down has the same guard.
            if (_showUserGain)
            {
                _eventConnectionMgr.Add(_gain, onUserCalChanged);
                _eventConnectionMgr.Add(_userCalEnabled, onUserCalChanged);
            }

            // number of traces
            int numTraces = (int)_data[NameStringTrace.NumTraces];
            // The trace count sizes the limit arrays here and the trace indicator below; every
            // per-trace name array has to hold at least this many entries.
            this.InitializePassFail(numTraces);

            // let VSA Graph.Control know that limits are on
            ((VsaMeasurementBase)_meas).OnTestPassFail += new VsaMeasurementBase.TestEventHandler(OnTestPassFail);

            // ---- update the control state ----

            this._actTrace.NumTraces = numTraces;

            // Seeding pass: each handler is called once so the cells show the current values
            // without waiting for a change event. The data source call also rebuilds the trigger
            // text itself.
            OnDataSourceChanged(_rec, null);

            OnAvgTypeChanged(_avg, null);
            OnContModeChanged(_contMode, null);
            OnActiveTraceChanged(_curTrace, null);
            OnNumAvgChanged(totAvg, null);

            // A null sender tells OnTrigStyleChanged to rebuild the text for whichever source is
            // active.
            OnTrigStyleChanged(null, null);

            OnRangeChanged(_range, null);

            if (_showUserGain)
            {
                OnUserCalChanged(_gain, null);
            }

            // Wait-trigger notifications from the measurement set _waitingForTrig and refresh the
            // icon.
            VsaMeasurementBase meas = currMeas as VsaMeasurementBase;
            meas.OnWaitTriggerChanged += new VsaMeasurementBase.WaitTriggerHandler(OnWaitTriggerChanged);
        }

        /// <summary>
        /// Builds the per-trace limit parameter arrays, subscribes every flag to OnPassFailChanged,
        /// then evaluates the pass/fail cell once.
        /// </summary>
        private void InitializePassFail(int numTraces)
        {
            // One delegate instance is shared by all the subscriptions.
            EventHandler passFailChanged = new EventHandler(OnPassFailChanged);
            // ---- get the limit parameters ----
            _obwEnable = new BooleanParameter[numTraces];
            _obwLimitEnable = new BooleanParameter[numTraces];
            _acpEnable = new BooleanParameter[numTraces];
            _acpChanEnable = new BooleanParameter[numTraces, _numAcpChannels];
            _acpLimitEnable = new BooleanParameter[numTraces, _numAcpChannels];
            _limitEnable = new BooleanParameter[numTraces];
            // The trace index picks the parameter name from each name array, so trace 0 uses
            // element 0 of each array.
            for (int indx = 0; indx < numTraces; indx++)
            {
                _obwEnable[indx] = _data[NameStringMeas.ObwVisibleArray[indx]] as IBooleanParameter;
                _eventConnectionMgr.Add(_obwEnable[indx], passFailChanged);

                _obwLimitEnable[indx] = _data[NameStringMeas.ObwThresholdOnArray[indx]] as IBooleanParameter;
                _eventConnectionMgr.Add(_obwLimitEnable[indx], passFailChanged);

                _acpEnable[indx] = _data[NameStringAcp.AcpVisibleArray[indx]] as IBooleanParameter;
                _eventConnectionMgr.Add(_acpEnable[indx], passFailChanged);

                // The ACP on and limit-on flags are per-channel arrays; each element is subscribed
                // on its own, so toggling any single channel re-evaluates the pass/fail cell.
                IBooleanParameterArray acpOn = _data[NameStringAcp.AcpOnArray[indx]] as IBooleanParameterArray;
                IBooleanParameterArray acpLimOn = _data[NameStringAcp.AcpLimitsOnArray[indx]] as IBooleanParameterArray;
                for (int iChan = 0; iChan < _numAcpChannels; iChan += 1)
                {
                    _acpChanEnable[indx, iChan] = acpOn[iChan];
                    _eventConnectionMgr.Add(acpOn[iChan], passFailChanged);

                    _acpLimitEnable[indx, iChan] = acpLimOn[iChan];
                    _eventConnectionMgr.Add(acpLimOn[iChan], passFailChanged);
                }

                _limitEnable[indx] = _data[NameStringMeas.LimVisibleArray[indx]] as IBooleanParameter;
                _eventConnectionMgr.Add(_limitEnable[indx], passFailChanged);
            }
            // Direct first evaluation; OnPassFailChanged ignores its arguments, so null is fine.
            passFailChanged(null, null);
        }

        /// <summary>
        /// When the active trace changes, update the control
        /// to show what the new active trace is
        /// </summary>
        /// <param name="sender">parameter updated</param>
        /// <param name="e">event arguments</param>
        private void OnActiveTraceChanged(object sender, EventArgs e)
        {
            // Runs on the UI thread; the sender's Value is read when the delegate runs, not when
            // the event was raised.
            this.SafeBeginInvoke( delegate
                                    {
                                        IIntParameter curTrace = sender as IIntParameter;
                                        _actTrace.ActiveTrace = curTrace.Value;
                                    } );
        }
        
        private void OnThemeChanged(object sender, EventArgs e)
        {
            // The constructor passes DefaultMetrics as the sender; the metrics object is handed to
            // the trace indicator.
            MetricsDisplayBase metrics = sender as MetricsDisplayBase;
            this._actTrace.ApplyTheme(metrics);
        }
		#endregion

        #region Event Handlers

        /// <summary>
        /// This draw event occurs for the measurement bar so that it can update the average count (common to all VSA measurements)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Control_DrawAfterData(object sender, DrawTraceEventArgs e)
        {
            // Reads the live average count from the measurement on each post-data draw and redraws
            // E1 only when the text would change.
            Measurement meas = (_meas as VsaMeasurementBase).Measurement;

            // check for a valid measurement
            if (meas != null)
            {
                int currAvgNum = meas.CurrentAvgNum;
                // Negative counts are ignored, so the annotation keeps its last text.
                if (currAvgNum >= 0)
                {
                    if (_avgCountExceeded && currAvgNum < _totAvg)
                        _avgCountExceeded = false;

                    // Example with _totAvg 10: the count goes from 9 to 10 and "10/10" is drawn
                    // with the flag false. On the next draw the count is still 10, the flag is
                    // false and the count equals the total, so the flag becomes true and ">10/10"
                    // is drawn. After that, equal counts with the flag set are skipped.
                    if ((currAvgNum != _avgNum) || (!_avgCountExceeded && currAvgNum == _totAvg))
                    {
                        _avgCountExceeded = (_avgNum == _totAvg);
                        _avgCountAnnot = string.Format("{0}{1}/{2}",
                                                        _avgCountExceeded ? ">" : "",    // prepend if exceeded _totAvg
                                                        currAvgNum,
                                                        _totAvg);

                        _avgNum = currAvgNum;
                        DrawAvgAnnot();
                    }
                }
            }
        }

        /// <summary>
        /// Joins the type label and the count into E1 on the UI thread; both fields are read when
        /// the delegate runs.
        /// </summary>
        private void DrawAvgAnnot()
        {
            this.SafeBeginInvoke(
                                delegate
                                {
                                    CellE1 = string.Format("{0}{1}", _avgAnnot, _avgCountAnnot);
                                });
        }

        /// <summary>
        /// Call back for data changed event for total number of averages
        /// </summary>
        /// <param name="sender">parameter updated</param>
        /// <param name="e">event arguments</param>
        private void OnNumAvgChanged(object sender, EventArgs e)
        {
            // If another thread holds SyncRoot, this handler does not block; it queues itself
            // through DelayUpdate with the same sender and arguments, and the retry tries the lock
            // again. Monitor is reentrant, so nested handlers on the thread that owns the lock get
            // through.
            if (!Monitor.TryEnter(DataObject.SyncRoot))
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(DelayUpdate),
                                                new UpdateInfo(new EventHandler(OnNumAvgChanged), sender, e));                
                return;
            }

            try
            {
                // Reads the value back from the dictionary instead of using sender, so direct
                // calls and retries give the same result.
                IIntParameter totAvg = _data[NameStringMeas.NumberOfAverages] as IIntParameter;

                // Only stores the total; the displayed count picks it up on the next
                // Control_DrawAfterData.
                _totAvg = totAvg.Value;
            }
            finally
            {
                Monitor.Exit(DataObject.SyncRoot);
            }
        }

        /// <summary>
        /// Call back for data changed event for averaging type of RMS, Peak Hold, etc
        /// Also called for "Average Number" key label
        /// </summary>
        /// <param name="sender">parameter updated</param>
        /// <param name="e">event arguments</param>
        private void OnAvgTypeChanged(object sender, EventArgs e)
        {
            // Same non-blocking lock pattern as OnNumAvgChanged; if the lock is busy, the retry is
            // queued and nothing is drawn now.
            if (!Monitor.TryEnter(DataObject.SyncRoot))
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.DelayUpdate), new UpdateInfo(new EventHandler(this.OnAvgTypeChanged), sender, e));
            }
            else
            {
                try
                {
                    IEnumParameter parm = sender as IEnumParameter;
                    // The count is reset to the placeholder until the next draw supplies a real
                    // count.
                    this._avgCountAnnot = "--/--";
                    string avgString;
                    // The exponential and non-exponential variant of each type map to the same
                    // label.
                    switch ((AverageStyle) parm.Value)
                    {
                        case AverageStyle.RMSExp:
                        case AverageStyle.RMSNonExp:
                            avgString = this._res.GetString("AverageStyle_Rms");
                            break;

                        case AverageStyle.TimeExp:
                        case AverageStyle.TimeNonExp:
                            avgString = this._res.GetString("AverageStyle_Time");
                            break;

                        case AverageStyle.PeakExp:
                        case AverageStyle.Peak:
                            avgString = this._res.GetString("AverageStyle_PeakHold");
                            break;

                        // Any other style shows its enum name and no count text.
                        default:
                            avgString = parm.Value.ToString();
                            this._avgCountAnnot = "";
                            break;
                    }
                    // The Average_Template resource wraps the type label, and the result becomes
                    // the prefix of E1.
                    this._avgAnnot = string.Format(this._res.GetString("Average_Template"), new object[] { avgString});
                    this.DrawAvgAnnot();
                }
                finally
                {
                    Monitor.Exit(DataObject.SyncRoot);
                }
            }
        }

        /// <summary>
        /// Maps a style that is passed in directly, on the UI thread. Time and TimeExp give the
        /// Time label, RMS and Peak pairs give their labels, and any other value shows its enum
        /// name with no count.
        /// </summary>
        private void UpdateAvgType(AverageStyle newval)
        {
            this.SafeBeginInvoke( delegate
            {
                this._avgCountAnnot = "--/--";

                string avgString;
                switch (newval)
                {
                    case AverageStyle.RMSExp:
                    case AverageStyle.RMSNonExp:
                        avgString = this._res.GetString("AverageStyle_Rms");
                        break;

                    case AverageStyle.Time:            
                    case AverageStyle.TimeExp:
                        avgString = this._res.GetString("AverageStyle_Time");
                        break;

                    case AverageStyle.Peak:
                    case AverageStyle.PeakExp:
                        avgString = this._res.GetString("AverageStyle_PeakHold");
                        break;

                    default:
                        avgString = newval.ToString();
                        this._avgCountAnnot = "";
                        break;
                }

                this._avgAnnot = string.Format(this._res.GetString("Average_Template"), avgString);
                this.DrawAvgAnnot();

            } );
        }

        /// <summary>
        /// Call back for data changed event for the data source
        /// </summary>
        /// <param name="sender">parameter updated</param>
        /// <param name="e">event arguments</param>
        private void OnDataSourceChanged(object sender, EventArgs e)
        {
            // Rebuilds the source text in the merged cell, using the same non-blocking
            // lock-or-retry pattern.
            if (!Monitor.TryEnter(DataObject.SyncRoot))
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(DelayUpdate),
                                                new UpdateInfo(new EventHandler(OnDataSourceChanged), sender, e));                
                return;
            }

            try
            {
                // Playback on: the text names the recording file, with only the file-name part of
                // the stored path.
                if (_rec.Value)
                {
                    // get the file name
                    string filename = Path.GetFileName(_recFileName.Value);
                    // An empty file name, such as an empty path, is shown as the Input_REC_Unknown
                    // resource text.
                    if (filename.Length == 0)
                        filename = _res.GetString("Input_REC_Unknown");

                    // Example: the Input_REC text, then " - ", then "capture.sdf", all wrapped by
                    // Input_Template.
                    string textString = _res.GetString("Input_REC") + " - " + filename;

                    UpdateDataSource(string.Format(_res.GetString("Input_Template"), textString));
                }
                else
                {
                    // uninstalled measurement bar works for SA, not VSA
                    //	manually update overflow label
                    base.InputChanged(sender, e);

                    // Live input: the base handler runs first, and whatever CellA2 then holds is
                    // copied into the merged source cell.
                    string textString = this.CellA2;

                    UpdateDataSource(textString);
                }

                // Switching source changes which trigger parameters apply, so the trigger text and
                // delay are rebuilt. The nested lock attempt succeeds because this thread already
                // owns SyncRoot.
                OnTrigStyleChanged(null, null);

            }
            finally
            {
                Monitor.Exit(DataObject.SyncRoot);
            }
        }

        private void UpdateDataSource(string newval)
        {
            // The write runs on the UI thread; newval is captured by the delegate.
            this.SafeBeginInvoke( delegate
                                    {
                                        CellA1A2A3 = newval;
                                    });
         }


        private void OnUserCalChanged(object sender, EventArgs e)
        {
            // Same lock-or-retry pattern; the gain is formatted while the lock is held, and only
            // strings are passed to the UI thread.
            if (!Monitor.TryEnter(DataObject.SyncRoot))
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(DelayUpdate),
                                                new UpdateInfo(new EventHandler(OnUserCalChanged), sender, e));                
                return;
            }

            try
            {
                // Both parameters are read whatever the sender, so a change to either one redraws
                // the whole cell.
                UpdateUserGain(_userCalEnabled.Value, _gain.FormattedValue);
            }
            finally
            {
                Monitor.Exit(DataObject.SyncRoot);
            }
        }

        private void UpdateUserGain(bool isOn, string value)
        {
            this.SafeBeginInvoke(
                            delegate
                            {
                                // With user cal off, G1 is set to an empty string.
                                if (isOn == false)
                                {
                                    // do something to make the gain/loss value to disappear
                                    CellG1 = "";
                                    return;
                                }

                                // format of the label is G1: "Gain+3.00 dB"
                                // "G1" is where it's located in the cell, "Gain" is a string from the resource string manager for int'l use,
                                //      the "+" or "-" is taken care of by the gain/loss value, "3.00 dB" is the gain/loss value on the instrument front panel
                                CellG1 = _res.GetString("Gain") + value;
                            });
        }


        #region Input Port event handler

        /// <summary>
        /// Overrides the base handler. The RF range and the IQ range are both refreshed, and each
        /// writes G0 only for the input kind it handles, so the current input decides which text
        /// wins.
        /// </summary>
        protected override void InputPortChanged(object sender, EventArgs e)
        {
            OnRangeChanged(_range, EventArgs.Empty);
            OnIqRangeChanged(this._bbiqIRange, EventArgs.Empty);
        }

        /// <summary>
        /// A BBIQ input change affects only the IQ range text.
        /// </summary>
        protected override void BbiqInputChanged(object sender, EventArgs e)
        {
            OnIqRangeChanged(this._bbiqIRange, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Shows the pass/fail cell when any limit test is active: OBW first, then ACP, then the
        /// per-trace limits. Later groups are skipped once one group is found on.
        /// </summary>
        private void OnPassFailChanged(object sender, EventArgs e)
        {
            if (!Monitor.TryEnter(DataObject.SyncRoot))
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(DelayUpdate),
                                                new UpdateInfo(new EventHandler(OnPassFailChanged), sender, e));                
                return;
            }

            try
            {
                bool limitsOn = false;

                // we need to check if one of the limits is on of not and make bar tag visible or not
                // see if OBW on
                for (int indx = 0; indx < _obwEnable.Length; indx++)
                {
                    // OBW counts only when the trace is visible and its threshold is on.
                    if (_obwEnable[indx].Value &&
                        _obwLimitEnable[indx].Value)
                    {
                        // limits on.  visible
                        limitsOn = true;
                        break;
                    }
                }
                if (!limitsOn)
                {
                    // see if ACP on
                    for (int indx = 0; indx < _acpEnable.Length; indx++)
                    {
                        // ACP counts only for a visible trace with some channel whose flag and
                        // limit flag are both on. For example, trace 1 visible with channel 3 on
                        // and limited makes limitsOn true.
                        if (_acpEnable[indx].Value)
                        {
                            for (int iChan = 0; iChan < _numAcpChannels; iChan += 1)
                            {
                                if (_acpChanEnable[indx, iChan].Value &&
                                    _acpLimitEnable[indx, iChan].Value)
                                {
                                    // limits on.  visible
                                    limitsOn = true;
                                    break;
                                }
                            }
                            // Leaves the trace loop as soon as the inner channel loop has found an
                            // active limit.
                            if (limitsOn) break;
                        }
                    }
                }
                if (!limitsOn)
                {
                    // see if SEM on
                    for (int indx = 0; indx < _limitEnable.Length; indx++)
                    {
                        if (_limitEnable[indx].Value)
                        {
                            // limits on.  visible
                            limitsOn = true;
                            break;
                        }
                    }

                }
                // Set directly under the lock rather than posted through SafeBeginInvoke.
                this.UseCellAB = limitsOn;
            }
            finally
            {
                Monitor.Exit(DataObject.SyncRoot);
            }
        }

        /// <summary>
        /// Raised by the measurement after a limit test; the cell text is the literal PASS or FAIL.
        /// </summary>
        private void OnTestPassFail(bool testPassed)
        {
            if (testPassed)
            {
                CellAB = "PASS";
            }
            else
            {
                CellAB = "FAIL";
            }
        }

        private void OnRangeChanged(object sender, EventArgs e)
        {
            if (!Monitor.TryEnter(DataObject.SyncRoot))
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(DelayUpdate),
                                                new UpdateInfo(new EventHandler(OnRangeChanged), sender, e));
                return;
            }

            try
            {
                // Callers pass the range parameter as the sender; InputPortChanged passes _range
                // itself.
                IDoubleParameter range = sender as IDoubleParameter;

                UpdateRange(range);
            }
            finally
            {
                Monitor.Exit(DataObject.SyncRoot);
            }
        }

        private void UpdateRange(IDoubleParameter newval)
        {
            this.SafeBeginInvoke( delegate
                                    {
                                        // Only RF input shows the amplitude range in G0; IQ inputs
                                        // get their G0 text from OnIqRangeChanged.
                                        if (this.InputPort == SignalInput.Rf)
                                        {
                                            // format of the label is G0: "Range -15 dBm",
                                            // where "G0" is the cell, "Range" is the constant that the front panel
                                            // uses for "Range" label, the number is the value, the unit is the formatted
                                            // value, taken from the DataObject and runtime changed as needed
                                            CellG0 = string.Format(_res.GetString("Range_Template"), newval.FormattedValue);
                                        }
                                    });
        }

        /// <summary>
        /// Ignores the sender and takes no lock; the whole rebuild runs later on the UI thread.
        /// </summary>
        private void OnIqRangeChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = new MethodInvoker(delegate
            {

                // Only SignalPlay and Adc write G0 here; any other input leaves the cell as it is.
                switch (this.InputPort)
                {

                    case SignalInput.SignalPlay:
                        {
                            // format of the label is C2: "BBIQ-Diff.Range0.5V",
                            // where "C2" is the cell, "BBIQ" is the name of port,
                            // and "Range0.5V" is the built-in IQ constants of 0.5V
                            // but unlike 0.5V, 1V is followed by a space, ie, "Range1 V"
                            this.CellG0 = GetIQRangeStringForMeasBar();
                            break;
                        }
                    case SignalInput.Adc:
                        {
                            // format of the label is C0: "ADC" 
                            // and no IQ range listed
                            this.CellG0 = "";
                            break;
                        }
                }

                // Forces a repaint so the new G0 text is drawn.
                this.Invalidate();

            });

            this.SafeBeginInvoke(mi);
        }

        /// <summary>
        /// Builds the IQ range text shown in the measurement bar.
        /// </summary>
        protected virtual string GetIQRangeStringForMeasBar()
        {
            // If any of the four BBIQ parameters is missing, the range text is empty.
            if (this.m_bbiqInput == null)
            {
                return "";
            }
            if (this._bbiqIRange == null)
            {
                return "";
            }
            if (this._bbiqQRange == null)
            {
                return "";
            }
            if (this._bbiqRangeAuto == null)
            {
                return "";
            }


            StringBuilder range = new StringBuilder();

            string isQ = Agilent.SA.Measurements.NameStringMeasBar.IqRange;

            string isAutorange = (this._bbiqRangeAuto.Value == OnOffValue.Off ? "" : "#");

            range.Append(isAutorange);
            range.Append(isQ);

            BbiqSignalInput bbiqInput = (BbiqSignalInput)this.m_bbiqInput.Value;
            switch (bbiqInput)
            {
                case BbiqSignalInput.BBIQ:
                    {
                        range.Append(GetIQRangeEnumText(this._bbiqIRange, false));
                        break;
                    }
                case BbiqSignalInput.BBI:
                    {
                        range.Append(GetIQRangeEnumText(this._bbiqIRange, false));
                        break;
                    }
                case BbiqSignalInput.BBQ:
                    {
                        range.Append(GetIQRangeEnumText(this._bbiqQRange, false));
                        break;
                    }
                case BbiqSignalInput.BBIAndBBQ:
                    {
                        if (!object.Equals(this._bbiqIRange.Value, this._bbiqQRange.Value))
                        {
                            range.Append(GetIQRangeEnumText(this._bbiqIRange, true));
                            range.Append(", ");
                            range.Append(GetIQRangeEnumText(this._bbiqQRange, true));
                        }
                        else
                        {
                            range.Append(GetIQRangeEnumText(this._bbiqIRange, false));
                        }
                        break;
                    }
                default:
                    range.Append(GetIQRangeEnumText(this._bbiqIRange, false));
                    break;
            }

            return range.ToString();
        }

        /// <summary>
        /// Long form uses the parameter's own formatted value; short form uses the fixed table
        /// below. A null parameter or an unlisted range gives an empty string.
        /// </summary>
        protected virtual string GetIQRangeEnumText(IEnumParameter rangeParm, bool doShortText)
        {
            if (rangeParm == null)
            {
                return "";
            }
            if (!doShortText)
            {
                return rangeParm.FormattedValue;
            }
            switch ((BbiqGainRange)rangeParm.Value)
            {
                case BbiqGainRange._1V:
                    return "1 V";
                case BbiqGainRange._0Point5V:
                    return "0.5 V";
                case BbiqGainRange._0Point25V:
                    return "0.25 V";
                case BbiqGainRange._0Point125V:
                    return "0.125 V";
                default:
                    return "";
            }
        }


        /// <summary>
        /// Same lock-or-retry pattern as the other parameter handlers.
        /// </summary>
        private void OnContModeChanged(object sender, EventArgs e)
        {
            if (!Monitor.TryEnter(DataObject.SyncRoot))
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(DelayUpdate),
                                                new UpdateInfo(new EventHandler(OnContModeChanged), sender, e));                
                return;
            }

            // The base Single flag is the inverse of continuous mode.
            try
            {
                // convert from sender type (booleanParameter.Value) to oppposite bool (single = not cont. mode)
                Single = !_contMode.Value;
            }
            finally
            {
                Monitor.Exit(DataObject.SyncRoot);
            }
        }


        #region Wait for Trigger logic

        /// <summary>
        /// Loads the wait-trigger GIF from the executing assembly's embedded resources; the
        /// resource name has to match exactly, because GetManifestResourceStream returns null for
        /// an unknown name.
        /// </summary>
        private void CreateWaitTrigImage()
        {
            // create image
            Assembly a = Assembly.GetExecutingAssembly();

            Stream str = a.GetManifestResourceStream(@"Agilent.SA.MeasPresentation.VxaCommon.VsaUiCommon.Icons.TrigWait.gif");
            Bitmap bmp = new Bitmap(str);
            _waitTrig = new PictureBox();
            _waitTrig.Name = "WaitTrig";
            _waitTrig.Image = bmp;
            _waitTrig.Size = new Size(bmp.Width, bmp.Height);
            // Positioned before it is added, then its visibility is set from the current trigger
            // style and wait state.
            SetWaitTrigLocation();
            Controls.Add(_waitTrig);

            UpdateWaitTrig();
        }

        /// <summary>
        /// Places the icon just right of the F0 trigger text. x = Width - 3 * _efgWidth + text
        /// width + 5, and y = _efgHeight. For example, Width 856, _efgWidth 120 and a text 60 px
        /// wide give x = 856 - 360 + 60 + 5 = 561.
        /// </summary>
        private void SetWaitTrigLocation()
        {
            if (_waitTrig == null)
                return;

            // The text is measured with the same font style as F0, so the offset follows the drawn
            // text. The using block covers the font, and the Graphics object is disposed by hand
            // after measuring.
            using (Font font = new Font("Arial", 11, _cellF0Style))
            {
                Graphics g = CreateGraphics();
                SizeF strSize = MeasureString(g, CellF0, font);
    
                _waitTrig.Location = new Point((int)(Width - _efgWidth * 3 + strSize.Width + 5), (int)(_efgHeight));
                g.Dispose();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The icon is created at the first paint after BindData, before the base class paints.
            if ((_waitTrig == null) && (_meas != null))
            {
                CreateWaitTrigImage();
            }
            base.OnPaint(e);
        }


        /// <summary>
        /// Delay text for the playback trigger, using the same lock-or-retry pattern.
        /// </summary>
        private void OnRecTriggerDelayChanged(object sender, EventArgs e)
        {
            if (!Monitor.TryEnter(DataObject.SyncRoot))
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(DelayUpdate),
                                                new UpdateInfo(new EventHandler(OnRecTriggerDelayChanged), sender, e));                
                return;
            }

            try
            {
                // E0 shows the playback delay only when its enable flag is on; otherwise it is
                // cleared.
                if (_recTrigDelayEnable.Value)
                {
                    // format of the label is E0: "D20ms"
                    // where "E0" is the cell, "D" is from the string resource manager and stands
                    // for delay, the number is the value, the unit is the formatted
                    // value, taken from the DataObject and runtime changed as needed
                    UpdateDelayTime(string.Format(_res.GetString("Delay_Template"), _recTrigDelay.FormattedValue));
                }
                else
                {
                    // there's no delay, so remove the E0: "D" in front of delay time
                    UpdateDelayTime("");
                }
            }
            finally
            {
                Monitor.Exit(DataObject.SyncRoot);
            }
        }

        /// <summary>
        /// Delay text for the live trigger, using the same lock-or-retry pattern.
        /// </summary>
        private void OnTriggerDelayChanged(object sender, EventArgs e)
        {
            if (!Monitor.TryEnter(DataObject.SyncRoot))
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(DelayUpdate),
                                                new UpdateInfo(new EventHandler(OnTriggerDelayChanged), sender, e));                
                return;
            }

            try
            {
                // The delay appears only when the enable flag for the current style is on. For
                // example, External style uses the first external input's flag. Styles not listed,
                // such as Free, clear E0.
                TriggerStyle style = (TriggerStyle)_trigStyle.Value;
                if (((style == TriggerStyle.Video) && _trigVidDelayEnable.Value) ||
                    ((style == TriggerStyle.External) && _trigExt1DelayEnable.Value) ||
                    ((style == TriggerStyle.ProtocolEvent) && _trigProtEventDelayEn.Value) ||
                    ((style == TriggerStyle.ProtChanDetection) && _trigProtChDetDelayEn.Value) ||
                    ((style == TriggerStyle.ProtFrameAligned) && _trigProtFrameDelayEn.Value)
                    )
                {
                    // format of the label is E0: "D20ms"
                    // where "E0" is the cell, "D" is from the string resource manager and stands
                    // for delay, the number is the value, the unit is the formatted
                    // value, taken from the DataObject and runtime changed as needed
                    UpdateDelayTime(string.Format(_res.GetString("Delay_Template"), _trigDelay.FormattedValue));
                }
                else
                {
                    // there's no delay, so remove the E0: "D" in front of delay time
                    UpdateDelayTime("");
                }
            }
            finally
            {
                Monitor.Exit(DataObject.SyncRoot);
            }
        }
        #endregion

        #region Trigger style

        /// <summary>
        /// Rebuilds the trigger text in F0, the delay in E0 and the icon visibility, using the same
        /// lock-or-retry pattern.
        /// </summary>
        private void OnTrigStyleChanged(object sender, EventArgs e)
        {
            if (!Monitor.TryEnter(DataObject.SyncRoot))
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(DelayUpdate),
                                                new UpdateInfo(new EventHandler(OnTrigStyleChanged), sender, e));                
                return;
            }

            try
            {
                // based on the trigger style, the F0 cell text changes
                StringBuilder trigString = new StringBuilder(_res.GetString("Trig"));
                TriggerStyle style;
                // Acts on a null sender (a full refresh) or on the style parameter of the active
                // source; a change to the inactive source's style is ignored.
                if (sender == null ||
                    (_rec.Value && (sender == _recTrigStyle)) ||
                    (!_rec.Value && (sender == _trigStyle)))
                {
                    if (_rec.Value)
                    {
                        // During playback the Rec resource text is put in front of the Trig text.
                        trigString.Insert(0, _res.GetString("Rec"));
                        style = (TriggerStyle)_recTrigStyle.Value;
                        // Styles not handled here leave only the base text.
                        switch (style)
                        {
                            case TriggerStyle.Video:
                                trigString.Append(_res.GetString("RecTriggerStyle_Magnitude"));
                                break;
                            case TriggerStyle.Channel:
                                trigString.Append(_res.GetString("TriggerStyle_Channel"));
                                break;
                            case TriggerStyle.Free:
                                trigString.Append(_res.GetString("TriggerStyle_Free"));
                                break;
                        }
                    }
                    else
                    {
                        style = (TriggerStyle)_trigStyle.Value;
                        switch (style)
                        {
                            case TriggerStyle.Video:
                                trigString.Append(_res.GetString("TriggerStyle_Magnitude"));
                                break;
                            case TriggerStyle.External:
                                trigString.Append(_res.GetString("TriggerStyle_External"));
                                break;
                            case TriggerStyle.Free:
                                trigString.Append(_res.GetString("TriggerStyle_Free"));
                                break;
                            
                            case TriggerStyle.ProtocolEvent:
                                trigString.Append(_res.GetString("TriggerStyle_ProtocolEvent"));
                                break;
                            case TriggerStyle.ProtChanDetection:
                                trigString.Append(_res.GetString("TriggerStyle_ProtocolChanDetection"));
                                break;
                            case TriggerStyle.ProtFrameAligned:
                                trigString.Append(_res.GetString("TriggerStyle_ProtocolFrameAligned"));
                                break;

                        }
                    }

                    // The delay is updated first, then the style text, which also moves the icon,
                    // and then the icon visibility.
                    UpdateTriggerDelayConfig(style);
                    UpdateTrigStyle(trigString.ToString());
                    UpdateWaitTrig();
                }
            }
            finally
            {
                Monitor.Exit(DataObject.SyncRoot);
            }
        }

        /// <summary>
        /// May be raised off the UI thread; UpdateWaitTrig moves the work onto the UI thread
        /// itself.
        /// </summary>
        private void OnWaitTriggerChanged(bool waiting)
        {
            _waitingForTrig = waiting;
            UpdateWaitTrig();
        }

        /// <summary>
        /// Free trigger never shows a delay. Otherwise the delay handler for the active source
        /// runs; when it is called from OnTrigStyleChanged, the nested lock attempt succeeds
        /// because Monitor is reentrant.
        /// </summary>
        private void UpdateTriggerDelayConfig(TriggerStyle style)
        {
            if (style == TriggerStyle.Free)
            {
                UpdateDelayTime("");
            }
            else if (_rec.Value)
            {                
                OnRecTriggerDelayChanged(null, null);
            }
            else
            {
                OnTriggerDelayChanged(null, null);
            }
        }

        private void UpdateDelayTime(string newval)
        {
            // The write runs on the UI thread; newval is captured by the delegate.
            this.SafeBeginInvoke(delegate
                                    {
                                        CellE0 = newval;
                                    });
        }

        private void UpdateTrigStyle(string newval)
        {
            this.SafeBeginInvoke(delegate
                                    {
                                        CellF0 = newval;

                                        // The icon's x position depends on the width of the F0
                                        // text, so it is recomputed each time that text changes.
                                        SetWaitTrigLocation();
                                    });

        }


        /// <summary>
        /// Sets the icon's visibility on the UI thread while holding SyncRoot.
        /// </summary>
        private void UpdateWaitTrig()
        {
            if (_waitTrig == null)
                return;

            // Calls from other threads are re-posted to the UI thread and return at once.
            if (InvokeRequired)
            {
                BeginInvoke(new _UpdateWaitTrig(UpdateWaitTrig));
                return;
            }

            // If the lock is busy, a retry is queued only when the measurement exists and is not
            // updating. Otherwise this refresh is dropped until the next style change or
            // wait-trigger event.
            if (!Monitor.TryEnter(DataObject.SyncRoot))
            {
                VsaMeasurementBase vsaMeas = _meas as VsaMeasurementBase;
                if (vsaMeas != null)
                {
                    // This gets called when the input changes, but sometimes that's during an acquisition/
                    // processing when the trigger is being changed.  The current trigger drive isn't guaranteed-- start a
                    // new thread and try again to make sure that we're not in the middle of an acquisition
                    if ((vsaMeas.Measurement != null) && (!vsaMeas.Measurement.IsUpdating))
                        ThreadPool.QueueUserWorkItem(new WaitCallback(DelayUpdate), 
                                                        new UpdateInfo(new _UpdateWaitTrig(UpdateWaitTrig)));
                }
                return;
            }

            try
            {
                IEnumParameter style;
                if (_rec.Value)
                    style = _recTrigStyle;
                else
                    style = _trigStyle;

                // Free trigger always hides the icon; any other style shows it while waiting for a
                // trigger.
                if ((TriggerStyle)style.Value == TriggerStyle.Free)
                    _waitTrig.Visible = false;
                else
                    _waitTrig.Visible = _waitingForTrig;
            }
            finally
            {
                Monitor.Exit(DataObject.SyncRoot);
            }
        }

        /// <summary>
        /// Thread-pool callback for every deferred retry: it sleeps 10 ms and re-invokes the
        /// handler. The handler tries the lock again and may queue itself once more, so retries
        /// repeat until the lock is free.
        /// </summary>
        private void DelayUpdate(object stateInfo)
        {
            UpdateInfo update = stateInfo as UpdateInfo;

            System.Threading.Thread.Sleep(10);

            update.InvokeHandler();
        }
        #endregion

        #endregion

        /// <summary>
        /// Signature used for the parameterless UpdateWaitTrig retry.
        /// </summary>
        private delegate void _UpdateWaitTrig();
        /// <summary>
        /// Holds a deferred call: either a parameterless wait-trigger update or an event handler
        /// together with the sender and event arguments it was first called with.
        /// </summary>
        private class UpdateInfo
        {
            private Delegate _method;
            private object[] _args;

            public UpdateInfo(_UpdateWaitTrig method)
            {
                _method = method;
            }

            public UpdateInfo(EventHandler method, object sender, EventArgs e)
            {
                _method = method;
                _args = new object[] { sender, e };
            }
        
            public void InvokeHandler()
            {
                // The parameterless kind is checked first; it is built without an argument array.
                _UpdateWaitTrig waitTrig = _method as _UpdateWaitTrig;
                if (waitTrig != null)
                {
                    waitTrig();
                    return;
                }
                EventHandler handler = _method as EventHandler;
                if (handler != null)
                {
                    // The stored sender and arguments are passed back unchanged, so a retried
                    // handler sees the same inputs as the original call.
                    handler(_args[0], _args[1] as EventArgs);
                }
            }
        }
    }

}
