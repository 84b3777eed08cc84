/*
 * Shows the text and metrics panel of a multi-slot GSM power-versus-time result by copying
 * measurement parameters and results into one docked PvTGsmMultiSlotResultDisplay. Initialize must
 * run before UpdateResults. It binds the parameter fields from the measurement's data dictionary
 * and subscribes to the DirtyMarker parameter. UpdateResults pushes limit state, first error,
 * power control level, radio device, pulse shape, slot selection and per-slot modulation labels
 * into the display, but only after a valid burst was found. Dirty-marker changes go through
 * ControlsHelper.SafeBeginInvoke and toggle the display's marker visibility.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Keysight.SA.InstInterfaces;
using Keysight.SA.InstInterfaces.Optimization;
using Keysight.SA.MeasInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.FrameworkCore;
using Agilent.SA.Graph;
using Agilent.SA.GraphCommon;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Utils.Infrastructure;

namespace Agilent.SA.Measurements.PvT
{
    [DesignerCategory("")]
    public class PvTMultiSlotResultControl : PvTResultControlBase
    {
        private Container components;
        private bool m_isDisposed;

        private PvTGsmMultiSlotResultDisplay m_PvTGsmMultiSlotResultWindow;

        // Constructor

        public PvTMultiSlotResultControl()
        {
            InitializeComponent();
            // The display created in InitializeComponent becomes the base class's DefaultMetrics,
            // so InitializeComponent must run first or this would be null.
            DefaultMetrics = m_PvTGsmMultiSlotResultWindow;
        }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose call is a no-op.
            if (m_isDisposed) return;

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // The display is disposed only on the managed path, but the references below are
                // cleared on both paths.
                m_PvTGsmMultiSlotResultWindow.Dispose();
            }
            m_PvTGsmMultiSlotResultWindow = null;
            m_1stErrorTime = null;
            m_PowerControlLevel = null;
            m_PowerCtrlLvlState = null;
            m_CaptureNumFrames = null;

            base.Dispose(disposing);
            m_isDisposed = true;
        }



        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_PvTGsmMultiSlotResultWindow = new Agilent.SA.Graph.PvTGsmMultiSlotResultDisplay();
            this.SuspendLayout();
            // 
            // m_PvTGsmMultiSlotResultWindow
            // 
            this.m_PvTGsmMultiSlotResultWindow.BackColor = System.Drawing.Color.Black;
            this.m_PvTGsmMultiSlotResultWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PvTGsmMultiSlotResultWindow.Location = new System.Drawing.Point(0, 0);
            this.m_PvTGsmMultiSlotResultWindow.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_PvTGsmMultiSlotResultWindow.MetricsBackColor = System.Drawing.Color.Black;
            this.m_PvTGsmMultiSlotResultWindow.MetricsRedColor = System.Drawing.Color.Red;
            this.m_PvTGsmMultiSlotResultWindow.MetricsTextColor = System.Drawing.Color.White;
            this.m_PvTGsmMultiSlotResultWindow.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_PvTGsmMultiSlotResultWindow.Name = "m_PvTGsmMultiSlotResultWindow";
            this.m_PvTGsmMultiSlotResultWindow.Size = new System.Drawing.Size(528, 400);
            this.m_PvTGsmMultiSlotResultWindow.TabIndex = 0;
            // 
            // PvTGsmMultiSlotResultControl
            // 
            this.Controls.Add(this.m_PvTGsmMultiSlotResultWindow);
            this.Name = "PvTGsmMultiSlotResultControl";
            this.Size = new System.Drawing.Size(528, 400);
            this.ResumeLayout(false);
        }

        private ITimeParameter m_1stErrorTime;
        private IBooleanParameter m_LimitTest;
        private IIntParameter m_PowerControlLevel;
        private IBooleanParameter m_PowerCtrlLvlState;
        private IIntParameter m_CaptureNumFrames;
        private IIntParameter m_TimeSlot;
        private IBooleanParameter m_TimeSlotStateOn;
        private IEnumParameter<RadioDevice> m_RadioDevice;
        private IIntParameter m_AutoPowerCtrlLvl;
        private IEnumParameterArray m_GsmBurstModeArray;
        private IEnumParameter m_PulseShapeFilter;

        public override void Initialize(IMeasurement theMeas)
        {
            // Initialize after Dispose throws instead of binding to released fields.
            if (m_isDisposed) throw new ObjectDisposedException("PvTMultiSlotResultControl");

            base.Initialize(theMeas);
            // BindData reads m_data, so it runs after base.Initialize.
            BindData();

            InitializeEventConnectionMgr();
            // Calling the handler once with null arguments sets the marker's visibility from the
            // current value without waiting for a change.
            OnDirtyMarkerFlag_ValueChanged(this, null);
        }

        private void BindData()
        {
            // Each lookup is cast with "as", so a result of another type leaves the field null.
            // UpdateResults null-checks only the pulse shape, time slot state, time slot and burst
            // mode array fields, so the others must be present.
            m_1stErrorTime = DicUtil.SafeBind((IDictionary)m_data, "PVT_FirstErrorTime", typeof(ITimeParameter)) as ITimeParameter;
            m_LimitTest = DicUtil.SafeBind((IDictionary)m_data, "PvT_LimitTest", typeof(IBooleanParameter)) as IBooleanParameter;
            m_PowerControlLevel = DicUtil.SafeBind((IDictionary)m_data, "PwrCtrlLvl", typeof(IIntParameter)) as IIntParameter;
            m_PowerCtrlLvlState = DicUtil.SafeBind((IDictionary)m_data, "PwrCtrlLvlStateAutorange", typeof(IBooleanParameter)) as IBooleanParameter;
            m_CaptureNumFrames = DicUtil.SafeBind((IDictionary)m_data, "PvT_CaptureNumFrames", typeof(IIntParameter)) as IIntParameter;
            m_TimeSlot = DicUtil.SafeBind((IDictionary)m_data, "TimeSlot", typeof(IIntParameter)) as IIntParameter;
            m_TimeSlotStateOn = DicUtil.SafeBind((IDictionary)m_data, "TimeSlotStateOn", typeof(IBooleanParameter)) as IBooleanParameter;
            m_RadioDevice = DicUtil.SafeBind((IDictionary)m_data, "Radio Device", typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>;
            m_AutoPowerCtrlLvl = DicUtil.SafeBind((IDictionary)m_data, "PVT_AutoPowerCtrlLvl", typeof(IIntParameter)) as IIntParameter;
            m_GsmBurstModeArray = DicUtil.SafeBind((IDictionary)m_data, "PVT_GsmBurstModeArray", typeof(IEnumParameterArray)) as IEnumParameterArray;
            m_PulseShapeFilter = DicUtil.SafeBind((IDictionary)m_data, "HsrPulseShapeFilter", typeof(IEnumParameter)) as IEnumParameter;
        }

        private void InitializeEventConnectionMgr()
        {
            // Without a DirtyMarker entry nothing is subscribed, and the marker is set only by the
            // call in Initialize.
            var dirtyMarker = m_data["DirtyMarker"] as IBooleanParameter;
            if (dirtyMarker != null)
            {
                EventConnectionManager.Add(dirtyMarker, OnDirtyMarkerFlag_ValueChanged);
            }
        }

        /// <summary>
        /// Reused buffer of modulation labels for slot indexes 0 to 7, handed to the display on
        /// each update.
        /// </summary>
        string[] m_ModSchemeArray = new string[8];

        public override void UpdateResults()
        {
            if (m_isDisposed) throw new ObjectDisposedException("PvTMultiSlotResultControl");

            // Returning early leaves the display showing whatever it last received.
            var validBurst = m_data["PVT_GsmValidBurstFound"] as IBooleanParameter;
            if (validBurst == null)
                return;
            if (validBurst.Value == false)
                return;

            m_PvTGsmMultiSlotResultWindow.LimitTest = m_LimitTest.Value;
            // The limit-fail flag is optional; when it is absent, LimitsFail keeps its previous
            // value. After that, a first-error time of -999 is shown as NaN instead of as a time.
            var limitsFail = m_data["Calculate Climits Fail"] as IBooleanParameter;
            if (limitsFail != null)
                m_PvTGsmMultiSlotResultWindow.LimitsFail = limitsFail.Value;
            // Set First Error Pt;
            if (m_1stErrorTime.Value != -999)
                m_PvTGsmMultiSlotResultWindow.FirstErrorPt = m_1stErrorTime.Value;
            else
                m_PvTGsmMultiSlotResultWindow.FirstErrorPt = double.NaN;

            // With autorange on, the PCL shown is the detected PVT_AutoPowerCtrlLvl; otherwise it
            // is the user-set PwrCtrlLvl.
            m_PvTGsmMultiSlotResultWindow.AutoOn = m_PowerCtrlLvlState.Value;
            if (m_PowerCtrlLvlState.Value)
                m_PvTGsmMultiSlotResultWindow.Pcl = (double)m_AutoPowerCtrlLvl.Value;
            else
                m_PvTGsmMultiSlotResultWindow.Pcl = (double)m_PowerControlLevel.Value;

            // IsMs is true only for RadioDevice.MS; every other device gives false.
            if (m_RadioDevice.Value == RadioDevice.MS)
                m_PvTGsmMultiSlotResultWindow.IsMs = true;
            else
                m_PvTGsmMultiSlotResultWindow.IsMs = false;

            if (m_PulseShapeFilter != null)
            {
                // The raw enum value is cast to GsmHsrPulseShapeFilter so the helper can produce
                // its display text.
                var powerRampType = GsmCommonUtilities.ConvertEnumIntoDisplayableString((GsmHsrPulseShapeFilter)m_PulseShapeFilter.Value);
                m_PvTGsmMultiSlotResultWindow.SetPulseShapeFilter(powerRampType);
            }

            // Indexed per slot below, where -999 marks a slot without a result.
            double[] burstResults = m_parentMeas.ResultsGen.ScpiGsmIndex7Results;
            if (m_TimeSlotStateOn != null)
            {
                // The slot count comes from PvT_CaptureNumFrames. An invalid last slot is dropped,
                // but never below one: 4 gives 3, while 1 stays 1.
                int numSlots = m_CaptureNumFrames.Value;
                var lastSlotValid = m_data["PVT_GsmIsLastSlotValid"] as IBooleanParameter;
                if (lastSlotValid != null)
                {
                    if ((lastSlotValid.Value == false) && (numSlots > 1))
                        numSlots = numSlots - 1;
                }

                // With slot state off, the highlighted slot is PVT_SelectedSlotIndex, or 0 if that
                // is absent. With it on, the user TimeSlot is used, and nothing is set when
                // TimeSlot is unbound.
                if (m_TimeSlotStateOn.Value == false)
                {
                    var selectedBurst = m_data["PVT_SelectedSlotIndex"] as IIntParameter;
                    if (selectedBurst != null)
                        m_PvTGsmMultiSlotResultWindow.SetMultiSlotBurst(numSlots, selectedBurst.Value, burstResults);
                    else
                        m_PvTGsmMultiSlotResultWindow.SetMultiSlotBurst(numSlots, 0, burstResults);
                }
                else if (m_TimeSlot != null)
                    m_PvTGsmMultiSlotResultWindow.SetMultiSlotBurst(numSlots, m_TimeSlot.Value, burstResults);

                if (m_GsmBurstModeArray != null)
                {
                    // Clearing all labels first keeps labels from an earlier, larger slot count
                    // from lingering.
                    for (int i = 0; i < m_ModSchemeArray.Length; i++)
                        m_ModSchemeArray[i] = "";

                    // Only slots with a result get a label. For example, with 3 slots and
                    // burstResults[1] equal to -999, labels are written at 0 and 2, and index 1
                    // stays empty.
                    for (int i = 0; i < numSlots; i++)
                    {
                        if (burstResults[i] != -999)
                        {
                            m_ModSchemeArray[i] = GsmCommonUtilities.ConvertEnumIntoDisplayableString((GsmBurstMode)m_GsmBurstModeArray[i].Value);
                        }
                    }
                    m_PvTGsmMultiSlotResultWindow.SetModSchemeArray(m_ModSchemeArray);
                }
            }
        }

        /// <summary>
        /// Runs through SafeBeginInvoke so the event may be raised off the UI thread. It rereads
        /// DirtyMarker and repaints the display without invalidating its children.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e) =>
        ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
        {
          var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
          if (dirtyMarker != null)
          {
              m_PvTGsmMultiSlotResultWindow.DirtyMarker.Visible = dirtyMarker.Value;
              m_PvTGsmMultiSlotResultWindow.Invalidate(false);
          }
        }));
    }
}
