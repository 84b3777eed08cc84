/*
 * Shows the demodulated bits for one code channel, together with channel, time slot, mode and
 * status annotations, in a single metrics display. Initialize caches named parameters from the
 * measurement's data dictionary, registers value-change handlers for the dirty marker and screen
 * annotation flags, and subscribes to the parent view's TraceUpdateEvent. Each handler queues its
 * work on the control's thread with SafeBeginInvoke. The result update reads the cached
 * parameters, turns the vector of doubles into a reused bool array, and passes it on with a
 * multiplexed-format flag. Dispose undoes the subscriptions made in Initialize, so Initialize must
 * run before any event can arrive.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Misc;
using Agilent.SA.Utilities.Misc;
using Agilent.SA.Measurements.Controls.Result;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.SA.Measurements.Misc;
using System.Diagnostics.CodeAnalysis;
using Agilent.SA.Utilities.Logging;
using Keysight.SA.FrameworkPresentationCommon.Resources;
using Keysight.SA.MeasPresentationCommon;
using Keysight.SA.Measurements;
using Keysight.SA.Vsa.WCdmaBase.UI.ResultDisplay;
using Keysight.Ccl.Api.UI;
using Agilent.SA.PlatformDatabase;


namespace Agilent.SA.Measurements.TdCdp
{
    /// <summary>
    /// Wraps one TdCdpResultDisplay3 that fills the control and carries all of the drawing.
    /// </summary>
    [DesignerCategory("")]
    public class TdCdpResultMetrics3 : ResultControl
    {
        private TdCdpResultDisplay3 m_tdCdpResultDisplay3;
        private Container components;

        private ICdpMeasurement m_parentMeas;
        private ICdpViewContainer m_parentDisplay;
        private IDataDictionary m_data;
        private ITdscdmaCdpResultUpdateView m_view;

        /// <summary>
        /// Its value drives the visibility of the display's DirtyMarker.
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag;

        private IEnumParameter m_demodBitFormat;
        private IIntParameter m_codeNo;
        private IIntParameter m_spreadCodeLen;
        private IEnumParameter m_timeSlot;
        private SAListParameter<double> m_demodBitsVector;
        private IBooleanParameter m_activeFlag;
        private IIntParameter m_mode;

        /// <summary>
        /// Reused between updates and reallocated only when the length of the bit vector changes.
        /// </summary>
        private bool[] m_demodBitsArray;
        protected IBooleanParameter m_screenAnnoOn;

        /// <summary>
        /// construct the tdcdp metrics view
        /// </summary>
        public TdCdpResultMetrics3()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Registers the inner display as this control's default metrics content.
            DefaultMetrics = m_tdCdpResultDisplay3;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                // The null checks let a control be disposed even if Initialize was never called.
                if(m_view != null)
                {
                    m_view.TraceUpdateEvent -= OnResultsUpdated;
                }

                if(m_parentDisplay != null)
                {
                    // Removes the same parameter and handler pairs that Initialize added, so the
                    // handlers no longer run on a disposed control.
                    m_parentDisplay.EventConnectionManager.Remove(
                        m_dirtyMarkerFlag,
                        OnDirtyMarkerFlagValueChanged,
                        ParameterEventType.ValueChanged);
                        
                    m_parentDisplay.EventConnectionManager.Remove(
                        m_screenAnnoOn,
                        OnScreenAnnoUpdated,
                        ParameterEventType.ValueChanged);
                }

                m_tdCdpResultDisplay3.Dispose();
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Initializes the metrics.
        /// </summary>
        /// <param name="parent">The parent measurement.</param>
        /// <param name="display">The parent display.</param>
        /// <param name="view">Any initialized data the parent has</param>
        public void Initialize(ICdpMeasurement parent, ICdpViewContainer display, ITdscdmaCdpResultUpdateView view)
        {
            m_parentMeas = parent;
            m_parentDisplay = display;
            m_data = m_parentMeas.DataDictionary;
            m_view = view;

            // Each parameter is looked up once here; later updates read .Value from these cached
            // references.
            m_codeNo = m_data.SafeGet<IIntParameter>("Cdp Code Channel");
            m_spreadCodeLen = m_data.SafeGet<IIntParameter>("Cdp Spread Code Len");
            m_timeSlot = m_data.SafeGet<IEnumParameter>("Analysis TimeSlot");
            m_demodBitFormat = m_data.SafeGet<IEnumParameter>("Demod Bits Format");
            m_demodBitsVector = m_data.SafeGet<SAListParameter<double>>("Demod Bits Vector");
            m_activeFlag = m_data.SafeGet<IBooleanParameter>("Actural Flag");
            m_mode = m_data.SafeGet<IIntParameter>("Mode Detection");

            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            m_parentDisplay.EventConnectionManager.Add(
                m_dirtyMarkerFlag,
                OnDirtyMarkerFlagValueChanged);

            m_screenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
            m_parentDisplay.EventConnectionManager.Add(m_screenAnnoOn, OnScreenAnnoUpdated);

            // OnResultsUpdated reads every parameter fetched above, so this subscription must come
            // after all of them are set.
            m_view.TraceUpdateEvent += OnResultsUpdated;
        }
        #region Wire Up Section
        #endregion

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_tdCdpResultDisplay3 = new TdCdpResultDisplay3();
            SuspendLayout();
            // 
            // _border
            // 
            _border.Name = "_border";
            _border.Size = new System.Drawing.Size(720, 224);
            // 
            // m_tdCdpResultDisplay3
            // 
            m_tdCdpResultDisplay3.AnnotationOn = true;
            m_tdCdpResultDisplay3.BackColor = Color.Black;
            m_tdCdpResultDisplay3.CausesValidation = false;
            m_tdCdpResultDisplay3.DirtyMarkerFont = new Font("Arial", 30F);
            m_tdCdpResultDisplay3.Dock = DockStyle.Fill;
            m_tdCdpResultDisplay3.Location = new Point(0, 0);
            m_tdCdpResultDisplay3.MetricsAquaColor = Color.Aqua;
            m_tdCdpResultDisplay3.MetricsBackColor = Color.Black;
            m_tdCdpResultDisplay3.MetricsRedColor = Color.Red;
            m_tdCdpResultDisplay3.MetricsTextColor = Color.White;
            m_tdCdpResultDisplay3.MetricsYellowColor = Color.Yellow;
            m_tdCdpResultDisplay3.Name = "m_tdCdpResultDisplay3";
            m_tdCdpResultDisplay3.Size = new System.Drawing.Size(720, 224);
            m_tdCdpResultDisplay3.TabIndex = 1;
            // 
            // TdCdpResultMetrics3
            // 
            Controls.Add(m_tdCdpResultDisplay3);
            Name = "TdCdpResultMetrics3";
            Size = new System.Drawing.Size(720, 224);
            Controls.SetChildIndex(m_tdCdpResultDisplay3, 0);
            Controls.SetChildIndex(_border, 0);

            ResumeLayout(false);

        }
        #endregion

        
        #region Event Handlers

        /// <summary>
        /// updates the metrics from the data dictionary
        /// </summary>
        public void OnResultsUpdated(Object sender, EventArgs e)
        {
            // Marshals to the control's thread; the parameterless overload does the actual work.
            this.SafeBeginInvoke(() => OnResultsUpdated());

        }
        /// <summary>
        /// paging happens. Need to hide/enable some items in screen
        /// </summary>
        /// <param name="sender">Object that sends  event.</param>
        /// <param name="e">EventArg</param>
        public void OnPagingUpdate(Object sender, EventArgs e)
        {
            // The direct cast throws InvalidCastException for any other EventArgs type; the null
            // check only catches a null e.
            var tde = (TdscdmaPagingEventArgs)e;
            if (tde != null)
            {
                this.SafeBeginInvoke(() =>
                {
                    TdscdmaPagingEventArgs.PagingType pType = tde.PagingTypeValue;
                    m_tdCdpResultDisplay3.PagingUpdate(pType);
                });
            }
        }

        private void OnDirtyMarkerFlagValueChanged(Object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                // The flag is read when the queued action runs, not when the event fired;
                // Invalidate(false) repaints the display without invalidating its child controls.
                m_tdCdpResultDisplay3.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_tdCdpResultDisplay3.Invalidate(false);
            });
        }

        /// <summary>
        /// updates the screen annotation
        /// </summary>
        public void OnScreenAnnoUpdated(Object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                m_tdCdpResultDisplay3.AnnotationOn = m_screenAnnoOn.Value;
            });
        }

        #endregion
        private delegate void PagingUpdateDel(Object sender, EventArgs e);

        private delegate void TraceUpdateDel(Object sender, EventArgs e);



        private void OnResultsUpdated()
        {
            m_tdCdpResultDisplay3.SetChannelNo(m_spreadCodeLen.Value, m_codeNo.Value);
            // Passes the enum parameter's ToString text rather than its Value.
            m_tdCdpResultDisplay3.TimeSlot = m_timeSlot.ToString();
            m_tdCdpResultDisplay3.Mode = m_mode.Value;
            m_tdCdpResultDisplay3.Status = m_activeFlag.Value;

            // For example, a vector [0, 1, 0.5, -1] becomes [false, true, true, true].
            CopyToBoolArray(m_demodBitsVector.Value, ref m_demodBitsArray);
            // Formats other than Multiplexed are all passed to the display as false.
            bool isMulti =
                (DemodBitsFormatType) m_demodBitFormat.Value ==
                DemodBitsFormatType.Multiplexed;

            m_tdCdpResultDisplay3.SetDemodBits(m_demodBitsArray, isMulti);
            // Refresh repaints at once, while the update is still running on the UI thread.
            m_tdCdpResultDisplay3.Refresh();
        }

        private static void CopyToBoolArray(ListValue listValueTrace, ref bool[] trace)
        {
            int length = listValueTrace.Length;
            var listTrace = (double[])listValueTrace.ToArray();

            // The array is reused when the length is unchanged. For example, 5 bits followed by 5
            // bits reuses the array, and a later 8 allocates a new one; an empty vector gives a
            // zero-length array.
            if (trace == null || trace.Length != length)
            {
                trace = new bool[length];
            }

            for (int i = 0; i < length; i++)
            {
                // Any nonzero value counts as a set bit, including negative values and NaN.
                if (listTrace[i] != 0)
                {
                    trace[i] = true;
                }
                else
                {
                    trace[i] = false;
                }
            }

        }

    }

    /// <summary>
    /// name strings for the error graph
    /// </summary>
    public class NameStringErrorGraph
    {
        /// <summary>
        /// Display names for the error and power graph kinds, exposed as compile-time constants.
        /// </summary>
        public const string MagErrorGraph = "Mag Error";
        public const string PhaseErrorGraph = "Phase Error";
        public const string EvmGraph = "EVM";
        public const string CdpGraph = "Code Domain Power Graph";
        public const string CdeGraph = "Code Domain Error Graph";
        public const string SymbolPowerGraph = "Symbol Power Graph";
        public const string PolarGraph = "Polar";

    }
}
