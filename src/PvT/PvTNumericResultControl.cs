/*
 * A Windows Forms control that shows per-region power results in a numeric table with a few
 * summary annotations. Initialize binds named parameters from the measurement data, registers for
 * changes of the dirty marker flag and then syncs the marker once. UpdateResults reads the region
 * count, copies row i from index i of each parallel result list into a reused array of table
 * members, and passes that array to the display along with the power reference, first burst width
 * and first error point. Initialize must run before UpdateResults, which reads the fields that
 * BindData fills.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.Vsa;

namespace Agilent.SA.Measurements.PvT
{
    [DesignerCategory("")]
    public class PvTNumericResultControl : PvTResultControlBase
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The child display that this control fills and docks; it receives every table row,
        /// annotation and dirty marker change.
        /// </summary>
        private PvTNumericResultDisplay m_PvTNumericResultWindow;

        private IBooleanParameter m_dirtyMarkerFlag;        // dirty marker flag
        /// <summary>
        /// Region count for the current trace; UpdateResults builds one table row per region and
        /// requires each result list to hold at least this many entries.
        /// </summary>
        private IIntParameter m_NumOfRegionsInTrace;  
        /// <summary>
        /// Either a PvTRegion value, shown by its enum name, or -999, which UpdateResults shows as
        /// "---".
        /// </summary>
        private IIntParameter m_PowerRef;

        private ITimeParameter m_1stBurstWidthTime;
        private IIntParameter m_1stErrorPoint;

        private IIntParameterArray m_BurstIndexResult;
        private IIntParameterArray m_RegionIndexResult;
        private IBooleanParameterArray m_EnableStateResult;
        private SAListParameter<double> m_AvgPwrAbsResult;
        private SAListParameter<double> m_AvgPwrRelResult;
        private SAListParameter<double> m_MaxPkPwrAbsResult;
        private SAListParameter<double> m_MaxPkPwrRelResult;
        private SAListParameter<double> m_MinPkPwrAbsResult;
        private SAListParameter<double> m_MinPkPwrRelResult;
        private SAListParameter<double> m_RelToUpperLimitResult;
        private SAListParameter<double> m_RelToLowerLimitResult;
        /// <summary>
        /// Row buffer kept across updates and reallocated only when the region count changes.
        /// </summary>
        PvTNumericResultTableMember[] m_ResultTableElements;

        public PvTNumericResultControl()
        {
            InitializeComponent();
        }

        public PvTNumericResultControl(EventConnectionManager eventConnectionMgr)
            : base(eventConnectionMgr)
        {
            InitializeComponent();

            // Only this constructor sets DefaultMetrics; the parameterless one leaves it unset.
            DefaultMetrics = m_PvTNumericResultWindow;
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Runs after the designer container is released so the base class can finish its own
            // cleanup.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.m_PvTNumericResultWindow = new Agilent.SA.Graph.PvTNumericResultDisplay();
            this.SuspendLayout();
            // 
            // m_PvTNumericResultWindow
            // 
            this.m_PvTNumericResultWindow.BackColor = System.Drawing.Color.Black;
            this.m_PvTNumericResultWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PvTNumericResultWindow.Location = new System.Drawing.Point(0, 0);
            this.m_PvTNumericResultWindow.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_PvTNumericResultWindow.MetricsBackColor = System.Drawing.Color.Black;
            this.m_PvTNumericResultWindow.MetricsRedColor = System.Drawing.Color.Red;
            this.m_PvTNumericResultWindow.MetricsTextColor = System.Drawing.Color.White;
            this.m_PvTNumericResultWindow.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_PvTNumericResultWindow.Name = "m_PvTNumericResultWindow";
            this.m_PvTNumericResultWindow.Size = new System.Drawing.Size(528, 400);
            this.m_PvTNumericResultWindow.TabIndex = 0;
            // 
            // PvTNumericResultControl
            // 
            this.Controls.Add(this.m_PvTNumericResultWindow);
            this.Name = "PvTNumericResultControl";
            this.Size = new System.Drawing.Size(528, 400);
            this.ResumeLayout(false);

        }
        #endregion

        //----------------------------------------------------------------------------
        public override void Initialize(IMeasurement theMeas)
        {
            base.Initialize(theMeas);

            // Binding has to come before the event registration below, because that registration
            // passes the bound dirty marker parameter.
            BindData();

            //Create event connection manager
            InitializeEventConnectionMgr();

            // This is a good time to initialize our user interface.
            OnDirtyMarkerFlag_ValueChanged(this, null);
        }

        /// <summary>
        /// Looks up each result by its name in m_data. The "as" casts give null when the bound
        /// object is of another type, and UpdateResults checks every list field for null before it
        /// reads any of them.
        /// </summary>
        private void BindData()
        {
            //
            // Bind to the Measurement Data for unknown data requirements
            //
            m_dirtyMarkerFlag = DicUtil.SafeBind(m_data, "DirtyMarker", typeof(IBooleanParameter)) as IBooleanParameter;
            m_NumOfRegionsInTrace = DicUtil.SafeBind(m_data, "PVT_NumOfRegionsInTrace", typeof(IIntParameter)) as IIntParameter;
            m_RegionIndexResult = DicUtil.SafeBind(m_data, "PVT_RegionIndexTrace", typeof(IIntParameterArray)) as IIntParameterArray;
            m_PowerRef = DicUtil.SafeBind(m_data, "PVT_PowerRef", typeof(IIntParameter)) as IIntParameter;

            m_1stBurstWidthTime = DicUtil.SafeBind(m_data, "PVT_FirstBurstWidthTime", typeof(ITimeParameter)) as ITimeParameter;
            m_1stErrorPoint = DicUtil.SafeBind(m_data, "PVT_FirstErrorPoint", typeof(IIntParameter)) as IIntParameter;

            m_BurstIndexResult = DicUtil.SafeBind(m_data, "PVT_BurstIndexTrace", typeof(IIntParameterArray)) as IIntParameterArray;
            m_EnableStateResult = DicUtil.SafeBind(m_data, "PVT_EnableStateTrace", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
            m_AvgPwrAbsResult = m_data.SafeGet<SAListParameter<double>>("PVT_AvgPwrAbsTrace");
            m_AvgPwrRelResult = m_data.SafeGet<SAListParameter<double>>("PVT_AvgPwrRelTrace");
            m_MaxPkPwrAbsResult = m_data.SafeGet<SAListParameter<double>>("PVT_MaxPkPwrAbsTrace");
            m_MaxPkPwrRelResult = m_data.SafeGet<SAListParameter<double>>("PVT_MaxPkPwrRelTrace");
            m_MinPkPwrAbsResult = m_data.SafeGet<SAListParameter<double>>("PVT_MinPkPwrAbsTrace");
            m_MinPkPwrRelResult = m_data.SafeGet<SAListParameter<double>>("PVT_MinPkPwrRelTrace");
            m_RelToUpperLimitResult = m_data.SafeGet<SAListParameter<double>>("PVT_RelToUpperLimitTrace");
            m_RelToLowerLimitResult = m_data.SafeGet<SAListParameter<double>>("PVT_RelToLowerLimitTrace");
        }

        //----------------------------------------------------------------------------
        private void InitializeEventConnectionMgr()
        {
            // Subscribes the handler so that the marker's visibility follows every later change of
            // the flag.
            m_EventConnectionMgr.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
        }

        //-------------------------------------------------
        // UpdateResults  
        //-------------------------------------------------
        public override void UpdateResults()
        {
            int numOfRegions = m_NumOfRegionsInTrace.Value;
            // For example, 5 regions followed by 5 reuses the same array, while 5 followed by 7
            // allocates a new 7-element array. This resize runs before the checks below, so it
            // still happens when they return early.
            if (m_ResultTableElements == null || m_ResultTableElements.Length != numOfRegions)
            {
                m_ResultTableElements = new PvTNumericResultTableMember[numOfRegions];
            }
            // If any list is missing, the method returns before the display is updated, and the
            // display keeps its previous contents.
            if ((m_BurstIndexResult == null) ||
                  (m_EnableStateResult == null) ||
                  (m_AvgPwrAbsResult == null) ||
                  (m_AvgPwrRelResult == null) ||
                  (m_MaxPkPwrAbsResult == null) ||
                  (m_MaxPkPwrRelResult == null) ||
                  (m_MinPkPwrAbsResult == null) ||
                  (m_MinPkPwrRelResult == null) ||
                  (m_RegionIndexResult == null) ||
                  (m_RelToUpperLimitResult == null) ||
                  (m_RelToLowerLimitResult == null))
            {
                return;
            }
            // Each list needs at least numOfRegions entries. Longer lists pass this check, and
            // their extra entries are ignored. The integer and boolean arrays are measured by
            // Count, and the double lists by the Length of their Value.
            if ((m_BurstIndexResult.Value.Count < numOfRegions) ||
                (m_EnableStateResult.Value.Count < numOfRegions) ||
                (m_AvgPwrAbsResult.Value.Length < numOfRegions) ||
                (m_AvgPwrRelResult.Value.Length < numOfRegions) ||
                (m_MaxPkPwrAbsResult.Value.Length < numOfRegions) ||
                (m_MaxPkPwrRelResult.Value.Length < numOfRegions) ||
                (m_MinPkPwrAbsResult.Value.Length < numOfRegions) ||
                (m_MinPkPwrRelResult.Value.Length < numOfRegions) ||
                (m_RelToUpperLimitResult.Value.Length < numOfRegions) ||
                (m_RegionIndexResult.Value.Count < numOfRegions) ||
                (m_RelToLowerLimitResult.Value.Length < numOfRegions))
            {
                return;
            }

            for (int i = 0; i < numOfRegions; i++)
            {
                UpdateTableElement(ref m_ResultTableElements, i);
            }
            // The whole row array is passed in one call after every row has been filled.
            m_PvTNumericResultWindow.SetRegionPowerTableValue(m_ResultTableElements);

            // -999 is shown as "---" instead of being cast to a region name.
            if (m_PowerRef.Value == -999)
            {
                m_PvTNumericResultWindow.PowerRefAnnotValue = "---";
            }
            else
            {
                m_PvTNumericResultWindow.PowerRefAnnotValue = ((PvTRegion)m_PowerRef.Value).ToString();
            }
            // Both annotations are copied on every update, whatever value the power reference has.
            m_PvTNumericResultWindow.BurstWidthTimeAnnotValue = m_1stBurstWidthTime.Value;
            m_PvTNumericResultWindow.FirstErrorPointAnnotValue = m_1stErrorPoint.Value;
        }

        /// <summary>
        /// Builds the row label from the burst and region indices stored at the same position in
        /// the trace.
        /// </summary>
        private string GetRegionNameString(int regionIndexInTrace)
        {
            int burstIndex = m_BurstIndexResult[regionIndexInTrace].Value;
            int index = m_RegionIndexResult[regionIndexInTrace].Value;
            // The burst number is shown 1-based. A burst index of 0 with a region value whose enum
            // name is N gives "1 - N".
            return string.Format("{0} - {1}", (burstIndex + 1).ToString(), ((PvTRegion)(index)).ToString());
        }

        /// <summary>
        /// Fills one row from position index of each result list. It relies on the length checks in
        /// UpdateResults to keep index in range.
        /// </summary>
        private void UpdateTableElement(ref PvTNumericResultTableMember[] tableElements, int index)
        {
            tableElements[index].RegionName = GetRegionNameString(index);
            tableElements[index].EnableState = m_EnableStateResult[index].Value;
            tableElements[index].AvgPwrAbs = m_AvgPwrAbsResult.Value[index];
            tableElements[index].AvgPwrRel = m_AvgPwrRelResult.Value[index];
            tableElements[index].MaxPkPwrAbs = m_MaxPkPwrAbsResult.Value[index];
            tableElements[index].MaxPkPwrRel = m_MaxPkPwrRelResult.Value[index];
            tableElements[index].MinPkPwrAbs = m_MinPkPwrAbsResult.Value[index];
            tableElements[index].MinPkPwrRel = m_MinPkPwrRelResult.Value[index];
            tableElements[index].RelToUpperLimit = m_RelToUpperLimitResult.Value[index];
            tableElements[index].RelToLowerLimit = m_RelToLowerLimitResult.Value[index];

        }

        //----------------------------------------------------------------------------
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            // Handles both the flag's change event and the direct call from Initialize, which
            // passes a null EventArgs that is never read.
            this.SafeBeginInvoke(() =>
            {
                m_PvTNumericResultWindow.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                // Passing false repaints only the display itself and not its child controls.
                m_PvTNumericResultWindow.Invalidate(false);
            });

        }

        /// <summary>
        /// Gives callers read access to the child display without letting them replace it.
        /// </summary>
        public PvTNumericResultDisplay PvTNumericResultWindow
        {
            get
            {
                return m_PvTNumericResultWindow;
            }
        }

    }
}
