/*
 * Shows a table of zones, one row per zone with its index, type, symbol offset and length; the
 * downlink table also has an STC column. There are two stacked list displays: the downlink one is
 * built in InitializeComponent and the uplink one in the constructor. LinkChanged brings one of
 * them to the front from the "Radio Device" parameter. ControlActivate subscribes to the
 * dirty-marker, map-update and radio-device events and ControlInactivate removes them. The
 * m_MapUpdated flag is set by the map-update event and cleared by DrawResults, so rows are only
 * re-created after the map changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Dsp;
using Agilent.SA.Utils;
using UI = Keysight.Ccl.Api.UI;
using Keysight.Ccl.Csa.UserControls.SingleClickEdit.Proxy;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    [DesignerCategory("")]
    public class ZoneListControl : ResultControl
    {
        #region Members and Constructors
        public delegate void ZoneListUpdate();
        private ZoneListDisplay m_DownlinkZoneListDisplay;
        private ZoneListDisplay m_UplinkZoneListDisplay;
        /// <summary>
        /// Starts true so that the first DrawResults can create rows that match the zone count.
        /// </summary>
        private bool m_MapUpdated = true;

        private IContainer components;
        private IDataDictionary m_data;
        private IMeasurement m_ParentMeas;
        private MeasurementViewContainer m_ParentDisplay;
        private IResultsView m_ParentView;

        /// <summary>
        /// Runs only InitializeComponent, so only the downlink display exists and m_data stays
        /// unset.
        /// </summary>
        private ZoneListControl()
        {
            this.InitializeComponent();
        }
        public ZoneListControl(IMeasurement parent, MeasurementViewContainer display, IResultsView view)
        {
            this.InitializeComponent();
            this.SuspendLayout();


            // Styled and sized the same as the downlink display from InitializeComponent, so the
            // two overlap exactly at the origin.
            m_UplinkZoneListDisplay = new ZoneListDisplay(false);
            m_UplinkZoneListDisplay.BackColor = System.Drawing.Color.Black;
            m_UplinkZoneListDisplay.Location = new System.Drawing.Point(0, 0);
                       
            m_UplinkZoneListDisplay.MetricsAquaColor = System.Drawing.Color.Aqua;
            m_UplinkZoneListDisplay.MetricsBackColor = System.Drawing.Color.Black;
            m_UplinkZoneListDisplay.MetricsRedColor = System.Drawing.Color.Red;
            m_UplinkZoneListDisplay.MetricsTextColor = System.Drawing.Color.White;
            m_UplinkZoneListDisplay.MetricsYellowColor = System.Drawing.Color.Yellow;
            m_UplinkZoneListDisplay.Name = "m_UplinkZoneListDisplay";
            m_UplinkZoneListDisplay.Size = new System.Drawing.Size(568, 336);
            m_UplinkZoneListDisplay.TabIndex = 1;
            m_UplinkZoneListDisplay.Visible = true;
            m_UplinkZoneListDisplay.Enabled = true;

            this.Controls.Add(m_UplinkZoneListDisplay);
            // Child index 0 is the front of the z-order; InitializeComponent puts the downlink
            // display and the border at index 0, so the uplink display starts behind them until
            // LinkChanged reorders them.
            this.Controls.SetChildIndex(m_UplinkZoneListDisplay, 1);
            this.ResumeLayout(false);

            // Every handler and DrawResults reads parameters through this dictionary.
            m_data = parent.DataDictionary;
            
            this.m_ParentMeas = parent;
            this.m_ParentDisplay = display;
            this.m_ParentView = view;
            // Metrics default to the downlink display even while the uplink display is in front.
            this.DefaultMetrics = m_DownlinkZoneListDisplay;
        }           

        protected override void Dispose( bool disposing )
        {
            if (disposing)
                if(components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        public void ControlActivate()
        {
            // After subscribing, each handler is called once directly, so the display shows the
            // current state without waiting for a change.
            m_data.SafeGet<IBooleanParameter>("DirtyMarker").AfterValueChanged += new EventHandler(dirtyMarker_ValueChanged);

            if (m_ParentMeas is IOfdmaMapChanger)
                ((IOfdmaMapChanger)m_ParentMeas).OfdmaMapUpdated += new EventHandler(OnZoneListUpdated);

            //Watch Radio Device/Mode change
            IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)m_data["Radio Device"];
            radioDevice.AfterValueChanged += new EventHandler(LinkChanged);

            dirtyMarker_ValueChanged(this, EventArgs.Empty);
            OnZoneListUpdated(this, EventArgs.Empty);
            LinkChanged(this, EventArgs.Empty);
        }
        public void ControlInactivate()
        {
            // Removing a freshly built delegate works because delegate equality compares the
            // target and the method.
            m_data.SafeGet<IBooleanParameter>("DirtyMarker").AfterValueChanged -= new EventHandler(dirtyMarker_ValueChanged);
            if (m_ParentMeas is IOfdmaMapChanger)
                ((IOfdmaMapChanger)m_ParentMeas).OfdmaMapUpdated -= new EventHandler(OnZoneListUpdated);

            IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)m_data["Radio Device"];
            radioDevice.AfterValueChanged -= new EventHandler(LinkChanged);
        }

        /// <summary>
        /// The work goes through ControlsHelper.SafeBeginInvoke with this control, so the display
        /// is only touched inside the lambda. Only the downlink display has its dirty marker shown
        /// or hidden.
        /// </summary>
        private void dirtyMarker_ValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                var diryMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_DownlinkZoneListDisplay.DirtyMarker.Visible = diryMarker.Value;
                m_DownlinkZoneListDisplay.Invalidate(false);
            }));
        }

        private void LinkChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                var radioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
                // A BS radio device selects the downlink table; any other value brings the uplink
                // table to the front.
                bool isDownlink = radioDevice.Value.Equals(RadioDevice.BS);
                if (isDownlink)
                {
                    m_DownlinkZoneListDisplay.BringToFront();
                }
                else
                {
                    m_UplinkZoneListDisplay.BringToFront();
                }
            }));
        }
     
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
        }

        #endregion

        #region Public Methods and Properties
        public ZoneListDisplay DownlinkZoneListDisplay
        {
            get { return m_DownlinkZoneListDisplay; }
        }
        public ZoneListDisplay UplinkZoneListDisplay
        {
            get { return m_UplinkZoneListDisplay; }
        }
        #endregion

        #region Non-public methods

        /// <summary>
        /// Only sets the flag; the rows are rebuilt on the next DrawResults.
        /// </summary>
        private void OnZoneListUpdated(object sender, EventArgs e)
        {
            m_MapUpdated = true;
        }

        /// <summary>
        /// With the frame-map method the zone lists come from the map, and rows are rebuilt only
        /// when the map changed and the row count differs. For example, if the map holds 3 zones
        /// but the view has 2 rows, the rows are cleared and 3 blank rows are added before filling.
        /// The row whose 1-based number equals SetupZoneNumber is highlighted: a value of 2 marks
        /// index 1, shown as "#2".
        /// </summary>
        public void DrawResults()
        {
            var isOfdma = ((IEnumParameter<RadioDevice>)m_data["Radio Device"]).Value.Equals(RadioDevice.BS);
            var zoneParam = m_data.SafeGet<IIntParameter>("SetupZoneNumber").Value;

            IListParameter zoneTypeList = null;
            IListParameter symOffsetList = null;
            IListParameter lengthList = null;
            IListParameter stcTypeList = null;
            IListParameter stcMatrixList = null;
            
            // Analysis methods other than the three checked below draw nothing and leave
            // m_MapUpdated as it is.
            IEnumParameter burstAnalysisMethod = m_data.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");

            if (burstAnalysisMethod.Value.Equals(BurstAnalysisMethod.AnalysisFromFrameMap))
            {
                // The map lists are read under DataObject.SyncRoot so that all of them come from
                // the same state.
                lock (DataObject.SyncRoot())
                {
                    IEnumParameter burstMapSelect = m_data.SafeGet<IEnumParameter>("SetupBurstMapSelect");
                    // isNextFrame is passed to every GetListValueFromMapParameters call and picks
                    // which frame's values are returned.
                    bool isNextFrame = burstMapSelect.Value.Equals(BurstMapSelection.NextFrame);

                    // This prefix goes in front of every map parameter name below.
                    string autoManPrefix = Utilities.GetAutoManPrefix(m_data);

                    if (isOfdma)
                    {
                        zoneTypeList = m_data.SafeGet<IListParameter>(autoManPrefix + "DemodOfdmaMap_DL_ZoneType");
                        symOffsetList = m_data.SafeGet<IListParameter>(autoManPrefix + "DemodOfdmaMap_DL_SymOffset");
                        lengthList = m_data.SafeGet<IListParameter>(autoManPrefix + "DemodOfdmaMap_DL_Len");
                        stcTypeList = m_data.SafeGet<IListParameter>(autoManPrefix + "DemodOfdmaMap_DL_StcType");
                        stcMatrixList = m_data.SafeGet<IListParameter>(autoManPrefix + "DemodOfdmaMap_DL_StcMatrix");
                    }
                    else
                    {
                        // The uplink side reads no STC lists, so stcTypeList and stcMatrixList
                        // stay null.
                        zoneTypeList = m_data.SafeGet<IListParameter>(autoManPrefix + "DemodOfdmaMap_UL_ZoneType");
                        symOffsetList = m_data.SafeGet<IListParameter>(autoManPrefix + "DemodOfdmaMap_UL_SymOffset");
                        lengthList = m_data.SafeGet<IListParameter>(autoManPrefix + "DemodOfdmaMap_UL_Len");
 
                    }

                    // The flag is cleared even when the count already matched, so a later count
                    // change only resizes after the next map-update event.
                    if (m_MapUpdated)
                    {
                        if (isOfdma)
                        {
                            if (m_DownlinkZoneListDisplay.ZoneListView.Items.Count != Utilities.GetListValueFromMapParameters(zoneTypeList, isNextFrame).Length)
                            {
                                NewDownlinkListViewItems(Utilities.GetListValueFromMapParameters(zoneTypeList, isNextFrame).Length);
                            }
                        }
                        else
                        {
                            if (m_UplinkZoneListDisplay.ZoneListView.Items.Count != Utilities.GetListValueFromMapParameters(zoneTypeList, isNextFrame).Length)
                            {
                                NewUplinkListViewItems(Utilities.GetListValueFromMapParameters(zoneTypeList, isNextFrame).Length);
                            }
                        }
                        m_MapUpdated = false;
                    }
                    

                    for (int i = 0; i < Utilities.GetListValueFromMapParameters(zoneTypeList, isNextFrame).Length; i++)
                    {
                        if (isOfdma)
                        {
                            // Each list and the row count are checked against i, so a shorter list
                            // skips that row instead of indexing out of range.
                            if (Utilities.GetListValueFromMapParameters(zoneTypeList, isNextFrame).Length > i && Utilities.GetListValueFromMapParameters(symOffsetList, isNextFrame).Length > i && Utilities.GetListValueFromMapParameters(lengthList, isNextFrame).Length > i && m_DownlinkZoneListDisplay.ZoneListView.Items.Count > i)
                            {
                                // zoneParam is 1-based, so it is compared with i + 1.
                                AddDownlinkZoneInfo(i, Utilities.GetListValueFromMapParameters(zoneTypeList, isNextFrame)[i].ToString(), (int)Utilities.GetListValueFromMapParameters(symOffsetList, isNextFrame)[i], (int)Utilities.GetListValueFromMapParameters(lengthList, isNextFrame)[i], SetDownlinkStcInfo(stcTypeList, stcMatrixList, i, isNextFrame), (zoneParam == (i + 1)));
                            }
                        }
                        else
                        {
                            if (Utilities.GetListValueFromMapParameters(zoneTypeList, isNextFrame).Length > i && Utilities.GetListValueFromMapParameters(symOffsetList, isNextFrame).Length > i && Utilities.GetListValueFromMapParameters(lengthList, isNextFrame).Length > i && m_UplinkZoneListDisplay.ZoneListView.Items.Count > i)
                            {
                                AddUplinkZoneInfo(i, Utilities.GetListValueFromMapParameters(zoneTypeList, isNextFrame)[i].ToString(), (int)Utilities.GetListValueFromMapParameters(symOffsetList, isNextFrame)[i], (int)Utilities.GetListValueFromMapParameters(lengthList, isNextFrame)[i], (zoneParam == (i + 1)));
                            }
                        }
                    }
                }
            }
            else if (burstAnalysisMethod.Value.Equals(BurstAnalysisMethod.Advanced) || burstAnalysisMethod.Value.Equals(BurstAnalysisMethod.AutoPowerThresholds))
            {
                // These methods always show a single zone. Its offset and length come from
                // SetupZoneOffset and SetupZoneInterval, and the row is always highlighted.
                if (isOfdma)
                {
                    if (m_MapUpdated && m_DownlinkZoneListDisplay.ZoneListView.Items.Count != 1)
                    {
                        NewDownlinkListViewItems(1);
                    }

                    // The STC lists are still null here, so SetDownlinkStcInfo returns an empty
                    // string.
                    AddDownlinkZoneInfo(0, VsaOFDMADownlinkZoneType.DL_PUSC1.ToString(), m_data.SafeGet<IIntParameter>("SetupZoneOffset").Value, m_data.SafeGet<IIntParameter>("SetupZoneInterval").Value, SetDownlinkStcInfo(stcTypeList, stcMatrixList, 0, false), true);
                }
                else
                {
                    if (m_MapUpdated && m_UplinkZoneListDisplay.ZoneListView.Items.Count != 1)
                    {
                        NewUplinkListViewItems(1);
                    }

                    AddUplinkZoneInfo(0, VsaOFDMADownlinkZoneType.DL_PUSC1.ToString(), m_data.SafeGet<IIntParameter>("SetupZoneOffset").Value, m_data.SafeGet<IIntParameter>("SetupZoneInterval").Value, true);
                }

                // Cleared after the row is filled, so a later resize needs another map-update
                // event.
                m_MapUpdated = false;
            }
           
        }

        /// <summary>
        /// Fills the existing row at zoneID, so the caller must already have created that many
        /// rows. A selected row swaps the metric colors: white text on black becomes black text on
        /// white.
        /// </summary>
        private void AddDownlinkZoneInfo(int zoneID, string zoneType, int offset, int length, string stc, bool selected)
        {
            string index = string.Format("#{0}", (zoneID + 1));

            string[] line = { index, zoneType, offset.ToString(), length.ToString(), stc };
            for (int i = 0; i < line.Length; i++)
            {
                m_DownlinkZoneListDisplay.ZoneListView.Items[zoneID].SubItems[i].Text = line[i];
            }
            
            if (selected)
            {
                m_DownlinkZoneListDisplay.ZoneListView.Items[zoneID].ForeColor = m_DownlinkZoneListDisplay.MetricsBackColor;
                m_DownlinkZoneListDisplay.ZoneListView.Items[zoneID].BackColor = m_DownlinkZoneListDisplay.MetricsTextColor;
            }
            else
            {
                m_DownlinkZoneListDisplay.ZoneListView.Items[zoneID].ForeColor = m_DownlinkZoneListDisplay.MetricsTextColor;
                m_DownlinkZoneListDisplay.ZoneListView.Items[zoneID].BackColor = m_DownlinkZoneListDisplay.MetricsBackColor;
            }
            //  Update the zone line view
            m_DownlinkZoneListDisplay.ZoneListView.UpdateItem(zoneID);
        }

        /// <summary>
        /// Same as the downlink version but with only four columns and no STC text.
        /// </summary>
        private void AddUplinkZoneInfo(int zoneID, string zoneType, int offset, int length, bool selected)
        {
            string index = string.Format("#{0}", (zoneID + 1));

            string[] line = { index, zoneType, offset.ToString(), length.ToString() };
            for (int i = 0; i < line.Length; i++)
            {
                m_UplinkZoneListDisplay.ZoneListView.Items[zoneID].SubItems[i].Text = line[i];
            }

            if (selected)
            {
                m_UplinkZoneListDisplay.ZoneListView.Items[zoneID].ForeColor = m_UplinkZoneListDisplay.MetricsBackColor;
                m_UplinkZoneListDisplay.ZoneListView.Items[zoneID].BackColor = m_UplinkZoneListDisplay.MetricsTextColor;
            }
            else
            {
                m_UplinkZoneListDisplay.ZoneListView.Items[zoneID].ForeColor = m_UplinkZoneListDisplay.MetricsTextColor;
                m_UplinkZoneListDisplay.ZoneListView.Items[zoneID].BackColor = m_UplinkZoneListDisplay.MetricsBackColor;
            }
            //  Update the zone line view
            m_UplinkZoneListDisplay.ZoneListView.UpdateItem(zoneID);
        }

        /// <summary>
        /// Clears all rows and adds the given number of blank rows, each with five empty sub-items,
        /// one per downlink column; 0 leaves the list empty.
        /// </summary>
        private void NewDownlinkListViewItems(int lines)
        {
            string[] stArr = { "", "", "","","" };

            m_DownlinkZoneListDisplay.ZoneListView.Items.Clear();
            for (int i = 0; i < lines; i++)
            {
                m_DownlinkZoneListDisplay.ZoneListView.Items.Add(new System.Windows.Forms.ListViewItem(stArr));
            }
            m_DownlinkZoneListDisplay.Refresh();
        }

        /// <summary>
        /// Uplink rows get four empty sub-items, one fewer than downlink, because there is no STC
        /// column.
        /// </summary>
        private void NewUplinkListViewItems(int lines)
        {
            String[] stArr = { "", "", "" ,""};
            
            m_UplinkZoneListDisplay.ZoneListView.Items.Clear();
            for (int i = 0; i < lines; i++)
            {
                m_UplinkZoneListDisplay.ZoneListView.Items.Add(new System.Windows.Forms.ListViewItem(stArr));
            }
            m_UplinkZoneListDisplay.Refresh();
        }

        /// <summary>
        /// Builds the STC label from the antenna type and the matrix. For example, Stc3X1 with
        /// MatrixB gives "3-Ant Mat.B", and None gives "". A null list, or an index past the end of
        /// the list, falls back to None for the type and MatrixA for the matrix. A type value not
        /// named in the first switch adds no antenna text but still gets the matrix suffix.
        /// </summary>
        private string SetDownlinkStcInfo(IListParameter stcTypeList, IListParameter stcMatrixList, int index, bool isNextFrame)
        {
            string stc = string.Empty;

            VsaOFDMADownlinkZoneStcType stcType;
            if (stcTypeList != null)
            {
                // Values come from the selected frame; an index past the STC list gives None.
                var stcTypes = Utilities.GetListValueFromMapParameters(stcTypeList, isNextFrame);
                stcType = index < stcTypes.Length ? (VsaOFDMADownlinkZoneStcType)Convert.ChangeType(stcTypes[index], typeof(VsaOFDMADownlinkZoneStcType)) : VsaOFDMADownlinkZoneStcType.None;
            }
            else
            {
                stcType = VsaOFDMADownlinkZoneStcType.None;
            }
            
            VsaOFDMADownlinkZoneStcMatrix stcMatrix;
            if (stcMatrixList != null)
            {
                // Values come from the same frame that isNextFrame picks for the other zone lists.
                var stcMatrices = Utilities.GetListValueFromMapParameters(stcMatrixList, isNextFrame);
                stcMatrix = index < stcMatrices.Length ? (VsaOFDMADownlinkZoneStcMatrix)Convert.ChangeType(stcMatrices[index], typeof(VsaOFDMADownlinkZoneStcMatrix)) : VsaOFDMADownlinkZoneStcMatrix.MatrixA;
            }
            else
            {
                stcMatrix = VsaOFDMADownlinkZoneStcMatrix.MatrixA;
            }

            switch (stcType)
            {
                case VsaOFDMADownlinkZoneStcType.Stc2X1:
                    stc = "2-Ant ";
                    break;
                case VsaOFDMADownlinkZoneStcType.Stc3X1:
                    stc = "3-Ant ";
                    break;
                case VsaOFDMADownlinkZoneStcType.Stc4X1:
                    stc = "4-Ant ";
                    break;
                case VsaOFDMADownlinkZoneStcType.None:
                    return stc;
            }
            
            switch (stcMatrix)
            {
                case VsaOFDMADownlinkZoneStcMatrix.MatrixA:
                    stc += "Mat.A";
                    break;
                case VsaOFDMADownlinkZoneStcMatrix.MatrixB:
                    stc += "Mat.B";
                    break;
                case VsaOFDMADownlinkZoneStcMatrix.MatrixC:
                    stc += "Mat.C";
                    break;
            }
            
            return stc;
        }
        #endregion

        /// <summary>
        /// Creates the downlink display before the constructor adds the uplink display, so both
        /// constructors have a downlink display. After the calls to SetChildIndex, the border is at
        /// the front, then the downlink display.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_DownlinkZoneListDisplay = new ZoneListDisplay();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(568, 336);
            // 
            // m_ZoneListDisplay
            // 
            this.m_DownlinkZoneListDisplay.BackColor = System.Drawing.Color.Black;
            this.m_DownlinkZoneListDisplay.Location = new System.Drawing.Point(0, 0);
            this.m_DownlinkZoneListDisplay.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_DownlinkZoneListDisplay.MetricsBackColor = System.Drawing.Color.Black;
            this.m_DownlinkZoneListDisplay.MetricsRedColor = System.Drawing.Color.Red;
            this.m_DownlinkZoneListDisplay.MetricsTextColor = System.Drawing.Color.White;
            this.m_DownlinkZoneListDisplay.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_DownlinkZoneListDisplay.Name = "m_ZoneListDisplay";
            this.m_DownlinkZoneListDisplay.Size = new System.Drawing.Size(568, 336);
            this.m_DownlinkZoneListDisplay.TabIndex = 1;
            // 
            // ZoneListControl
            // 
            this.Controls.Add(this.m_DownlinkZoneListDisplay);
            this.Name = "ZoneListControl";
            this.Size = new System.Drawing.Size(568, 336);
            this.Controls.SetChildIndex(this.m_DownlinkZoneListDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
    }
}
