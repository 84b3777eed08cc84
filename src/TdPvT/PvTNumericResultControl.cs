/*
 * Shows the numeric results of a TD-SCDMA power-versus-time measurement as a per-slot table and a
 * set of power and time annotations. Initialize looks up the measurement's result parameters by
 * key in its data dictionary and subscribes to the dirty-marker flag. UpdateResults then reads the
 * slot count, fills one table row per slot from the slot lists, and pushes the table and the
 * scalar results to the embedded display. Until Initialize has bound the parameters, UpdateResults
 * returns without doing anything. Dirty-marker changes arrive off the GUI thread and are marshaled
 * before they touch the display.
 */
using System;
using System.Drawing;
using System.Linq;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.TdPvT;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.Dsp;

namespace Agilent.SA.Measurements.TdPvT
{
    [DesignerCategory("")]
    public class PvTNumericResultControl : ResultControl
    {
        private Container components = null;
        private PvTNumericResultDisplayTDSCDMA m_pvTNumericResultWindow;
        private IDataDictionary m_data;
        private TdscdmaPvTMeasurement m_parentMeas;
        
        private EventConnectionManager m_eventConnectionMgr;
        private IBooleanParameter m_dirtyMarkerFlag;
        private IAmplitudeParameter m_meanPower;
        private IAmplitudeParameter m_offPower;
        private IAmplitudeParameter m_maxPower;
        private IAmplitudeParameter m_minPower;
        private ITimeParameter m_burstWidthTime;
        private ITimeParameter m_triggerDiffTime;
        private ITimeParameter m_rampUpTime;
        private ITimeParameter m_rampDownTime;
        private SAListParameter<double> m_slotAvgPwrResult;
        private SAListParameter<double> m_slotWidthResult;
        private IIntParameter m_numOfSlotsInTrace;
        private IIntParameterArray m_slotIndexResult;

        /// <summary>
        /// Table rows are kept across updates and replaced only when the slot count changes;
        /// UpdateTableElement overwrites rows in place by index.
        /// </summary>
        private PvTNumericResultTableMemberTDSCDMA[] m_resultTableElements;

        #region General Method

        /// <summary>
        /// The caller's connection manager is stored here and used later, in
        /// InitializeEventConnectionMgr, to subscribe to the dirty-marker parameter.
        /// </summary>
        public PvTNumericResultControl(EventConnectionManager eventConnectionMgr)
        {
            m_eventConnectionMgr = eventConnectionMgr;
            // This call is required by the Windows.Forms designer.
            InitializeComponent();

            // cache a local copy of the metrics.
            this.DefaultMetrics = m_pvTNumericResultWindow;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }                
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pvTNumericResultWindow = new Agilent.SA.Graph.PvTNumericResultDisplayTDSCDMA();
            this.SuspendLayout();
            // 
            // m_pvTNumericResultWindow
            // 
            this.m_pvTNumericResultWindow.BackColor = System.Drawing.Color.Black;            
            this.m_pvTNumericResultWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pvTNumericResultWindow.Location = new System.Drawing.Point(0, 0);
            this.m_pvTNumericResultWindow.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_pvTNumericResultWindow.MetricsBackColor = System.Drawing.Color.Black;
            this.m_pvTNumericResultWindow.MetricsRedColor = System.Drawing.Color.Red;
            this.m_pvTNumericResultWindow.MetricsTextColor = System.Drawing.Color.White;
            this.m_pvTNumericResultWindow.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_pvTNumericResultWindow.Name = "m_pvTNumericResultWindow";
            this.m_pvTNumericResultWindow.Size = new System.Drawing.Size(528, 400);
            this.m_pvTNumericResultWindow.TabIndex = 0;

            // 
            // PvTNumericResultControl
            // 
            this.Controls.Add(m_pvTNumericResultWindow);
            this.Name = "PvTNumericResultControl";
            this.Size = new System.Drawing.Size(528, 400);
            this.ResumeLayout(false);
        }
        #endregion

        public void Initialize(IMeasurement theMeas)
        {
            // With the `as` cast, a measurement of any other type leaves m_parentMeas null.
            // BindData must run before InitializeEventConnectionMgr because the subscription uses
            // the dirty-marker parameter that BindData looks up.
            m_parentMeas = theMeas as TdscdmaPvTMeasurement;
            BindData();
            InitializeEventConnectionMgr();
        }
        private void BindData()
        {
            IDataContainer container = m_parentMeas as IDataContainer;
            m_data = container.DataDictionary;

            // Each lookup uses `as`, so a missing key or a parameter of another type leaves its
            // field null. UpdateResults guards against this only for the slot count and the three
            // slot lists.
            m_dirtyMarkerFlag = m_data["DirtyMarker"] as IBooleanParameter;
            m_numOfSlotsInTrace  = m_data["PVT_NumOfSlotsInTrace"] as IIntParameter;
            m_slotIndexResult = m_data["PVT_SlotIndexTrace"] as IIntParameterArray;
            m_meanPower = m_data["PVT_MeanPower"] as IAmplitudeParameter;
            m_offPower = m_data["PVT_OffPower"] as IAmplitudeParameter;
            m_maxPower = m_data["PVT_MaxPower"] as IAmplitudeParameter;
            m_minPower = m_data["PVT_MinPower"] as IAmplitudeParameter;
            m_burstWidthTime = m_data["PVT_BurstWidthTime"] as ITimeParameter;
            m_triggerDiffTime = m_data["PVT_TriggerDiff"] as ITimeParameter;
            m_rampUpTime = m_data["PVT_RampUp"] as ITimeParameter;
            m_rampDownTime = m_data["PVT_RampDown"] as ITimeParameter;
            m_slotAvgPwrResult = m_data["PVT_SlotAvgPwrTrace"] as SAListParameter<double>;
            m_slotWidthResult = m_data["PVT_SlotWidthTrace"] as SAListParameter<double>;
        }

        private void InitializeEventConnectionMgr()
        {            
            m_eventConnectionMgr.Add(m_dirtyMarkerFlag, new EventHandler(OnDirtyMarkerFlag_ValueChanged));
            }
        #endregion


        public void UpdateResults()
        {
            // Returns before reading Value, because the count parameter is null when nothing has
            // been bound.
            if (m_numOfSlotsInTrace == null)
            {
                // the measurement has been deleted and the parameters are all null
                return;
            }

            int numSlots = m_numOfSlotsInTrace.Value;

            // If the count stays at 7, the existing array is reused. If it changes from 7 to 3, a
            // new three-row array replaces it.
            if (m_resultTableElements == null || m_resultTableElements.Length != numSlots)
            {
                // The reallocation happens before the list checks below, so the array can be
                // resized even when the update then stops early.
                m_resultTableElements = new PvTNumericResultTableMemberTDSCDMA[numSlots];
            }

            if (m_slotAvgPwrResult == null
                || m_slotWidthResult == null
                || m_slotIndexResult == null)
            {
                // the measurement has been deleted and the parameters are all null
                return;
            }

            // If the count is 7 but the average-power list holds only 5 values, the method returns
            // and the display keeps showing the previous table.
            if (m_slotAvgPwrResult.Value.Length < numSlots
                || m_slotWidthResult.Value.Length < numSlots
                || m_slotIndexResult.Value.Count < numSlots)
            {
                // the result arrays are not yet as long as the slot count
                return;
            }

            for (int i = 0; i < numSlots; i++)
            {
                // The array is passed by ref, but only its rows are written; the field keeps
                // pointing to the same array.
                UpdateTableElement(ref m_resultTableElements, i);
            }
            
            m_pvTNumericResultWindow.SetSlotTableValue(m_resultTableElements);

            //Update different annotations
            m_pvTNumericResultWindow.MeanPowerAnnotValue.FormatedString = m_meanPower.FormattedValue;
            m_pvTNumericResultWindow.OffPowerAnnotValue.FormatedString = m_offPower.FormattedValue;
            m_pvTNumericResultWindow.MaxPowerAnnotValue.FormatedString = m_maxPower.FormattedValue;
            m_pvTNumericResultWindow.MinPowerAnnotValue.FormatedString =m_minPower.FormattedValue;

            m_pvTNumericResultWindow.BurstWidthTimeAnnotValue = m_burstWidthTime.Value;
            m_pvTNumericResultWindow.TriggerDiffTimeAnnotValue = m_triggerDiffTime.Value;
            m_pvTNumericResultWindow.RampUpTimeAnnotValue = m_rampUpTime.Value;
            m_pvTNumericResultWindow.RampDownTimeAnnotValue = m_rampDownTime.Value;
        }          


        private string GetRegionNameString(int slotIndexInTrace)
        {
            // The slot index list holds integer PvTSlot values. Enum ToString gives the member
            // name, or the plain number if the value matches no defined member.
            int burstEnum = m_slotIndexResult[slotIndexInTrace].Value;
            return string.Format("{0}", ((PvTSlot)burstEnum).ToString());
        }

        private void UpdateTableElement(ref PvTNumericResultTableMemberTDSCDMA[] tableElements, int index)
        {
            tableElements[index].SlotName = GetRegionNameString(index);
            // Row index, average-power index and width index all use the same i, so the three
            // lists must line up slot by slot.
            tableElements[index].AvgPwrAbs = (double)m_slotAvgPwrResult.Value[index];
            tableElements[index].SlotWidth = (double)m_slotWidthResult.Value[index];
        }

        /// <summary>
        /// A flag whether we want to show the dirty marker when instrument settings are dirty.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {   
            // since this is not called from the GUI thread, need to marshal it.
            this.SafeBeginInvoke(new System.Windows.Forms.MethodInvoker(delegate()
                {
                    // The flag is read when the delegate runs on the GUI thread, not when the
                    // event fired, so it shows the latest value. Invalidate(false) repaints the
                    // display without invalidating its child controls.
                    m_pvTNumericResultWindow.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                    m_pvTNumericResultWindow.Invalidate(false);
                }));
        }
        /// <summary>
        /// Gives callers direct access to the embedded display, for example to reach its metrics or
        /// annotations.
        /// </summary>
        public PvTNumericResultDisplayTDSCDMA PvTNumericResultWindow
        {
            get { return this.m_pvTNumericResultWindow; }
        }
    }

}
