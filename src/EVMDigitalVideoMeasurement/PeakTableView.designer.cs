using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Status;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using System.Text;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.ModAccuracyMeasurement;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class PeakTableView : Agilent.SA.Application.Controls.DualVerticalResultsView
    {
        private System.ComponentModel.IContainer components = null;
        IDataDictionary m_data;
        private PeakTableResult m_peakTableResult;
        private IBooleanParameter m_peakTableState;
        private PeakSortEnumParam m_peakSort;
        private PeakReadoutEnumParam m_peakReadout;
        private IRelativeAmplitudeParameter m_dspLineVal;
        private ITimeFreqParameterArray m_peakListX;
        private IRelativeAmplitudeParameterArray m_peakListY;
        private AmpvsTimeControl m_AmpvsTimeControl = null;
        private bool m_isFreqDomain;
        public bool IsFreqDomain
        {
            get
            {
                return m_isFreqDomain;
            }
            set
            {
                m_isFreqDomain = value;
            }
        }
        private IMeasurement m_ParentMeas;
        private EVMDigitalVideoViewContainer m_ParentDisplay = null;
        private ResultControl m_measGraphHost;
        private bool m_shutdown = false;
        private bool[] m_peakXUpdate;
        private bool[] m_peakYUpdate;
        private bool m_activeView;

        public EventHandler ViewSwitched;

        public PeakTableView(IMeasurement parent, EVMDigitalVideoViewContainer display)
        {
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;
            m_measGraphHost = new Agilent.SA.Application.Controls.ResultControl();
            m_peakTableResult = new PeakTableResult(m_ParentMeas);
            this.LeftResult = m_peakTableResult;
            this.Proportion = WindowProportion.LeftSmall;

            m_peakTableState = m_data.SafeGet<IBooleanParameter>("PeakTableOn");
            m_peakSort = m_data.SafeGet<PeakSortEnumParam>("PeakSort");
            m_peakReadout = m_data.SafeGet<PeakReadoutEnumParam>("PeakReadout");
            m_dspLineVal = m_data.SafeGet<IRelativeAmplitudeParameter>("DisplayLineValue");
            m_peakListX = m_data.SafeGet<ITimeFreqParameterArray>("PeakListX");
            m_peakListY = m_data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");
            m_peakTableState.AfterValueChanged += new EventHandler(OnPeakTableStateChanged);
            for (int i = 0; i < m_peakListX.Size; i++)
            {
                m_peakListX[i].FormattedValueChanged += new EventHandler(PeakXElementHandler);
                m_peakListY[i].FormattedValueChanged += new EventHandler(PeakYElementHandler);
            }
            m_peakXUpdate = new bool[m_peakListX.Size];
            m_peakYUpdate = new bool[m_peakListX.Size];
            for (int i = 0; i < m_peakXUpdate.Length; i++)
            {
                m_peakXUpdate[i] = true;
                m_peakYUpdate[i] = true;
            }
            AssignResultControls();
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }



        protected override void Dispose(bool disposing)
        {
            m_shutdown = true;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        protected override void Activate()
        {
            base.Activate();
            m_AmpvsTimeControl.ControlActivate();
        }


        protected override void InActivate()
        {
            base.InActivate();
            m_AmpvsTimeControl.ControlInactivate();
        }


        private void AssignResultControls()
        {
            m_AmpvsTimeControl = new AmpvsTimeControl(m_ParentMeas, m_ParentDisplay);

            this._dockingManager.BeginInit();
            this.SuspendLayout();
            this.m_AmpvsTimeControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_AmpvsTimeControl.Location = new System.Drawing.Point(-3, -3);
            this.m_AmpvsTimeControl.Name = "m_DigitalVideoDecodingResultsMetrics";
            this.m_AmpvsTimeControl.TabIndex = 0;
            this.m_AmpvsTimeControl.Dock = DockStyle.Fill;
            this.Controls.Add(this.m_AmpvsTimeControl);
            this.Name = "AmpvsTimeControl";
            this.Size = new System.Drawing.Size(407, 541);
            this._dockingManager.EndInit();
            this.ResumeLayout(false);
            this.RightResult = this.m_AmpvsTimeControl;
            this.CurrentWindow = this.m_AmpvsTimeControl;
        }


        public AmpvsTimeControl AmpvsTimeControl
        {
            get
            {
                return m_AmpvsTimeControl;
            }
        }

        public void DrawResults()
        {
            DrawResults(true);
        }

        public void DrawResults(bool refresh)
        {
            if (refresh)
            {
                m_AmpvsTimeControl.DrawResults();
            }
        }

        public void ReleaseResources()
        {
            m_AmpvsTimeControl.ReleaseResources();
        }

        private void OnPeakTableStateChanged(Object sender, EventArgs e)
        {
            if (m_peakTableState.Value)
            {
                m_peakSort.AfterValueChanged += new EventHandler(RefreshPeakData);
                m_peakReadout.AfterValueChanged += new EventHandler(RefreshPeakData);
                m_dspLineVal.AfterValueChanged += new EventHandler(RefreshPeakData);
                this.SafeBeginInvoke(() => RefreshPeakTable());
            }
            else
            {
                m_peakSort.AfterValueChanged -= new EventHandler(RefreshPeakData);
                m_peakReadout.AfterValueChanged -= new EventHandler(RefreshPeakData);
                m_dspLineVal.AfterValueChanged -= new EventHandler(RefreshPeakData);
            }
        }


        private void RefreshPeakData(Object sender, EventArgs e)
        {
            if (m_peakTableState.Value)
            {
                this.SafeBeginInvoke(() => RefreshPeakTable());
            }
        }

        private delegate void PeakTableStateChangedDelegate();

        private void RefreshPeakTable()
        {
            if (m_shutdown)
            {
                return;
            }

        }

        public void RefreshPaintHandler(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() => RepaintPeakTableDisplay());
        }

        private delegate void ProcessResultsDelegate();

        private void RepaintPeakTableDisplay()
        {
            if (m_shutdown || !m_activeView)
            {
                return;
            }
            if (!m_peakTableState.Value)
            {
                return;
            }

            lock (m_peakTableResult)
            {
                UpdatePeakTable();
            }
        }


        private void UpdatePeakTable()
        {
            double scalar;
            string xSuffix;
            GetXSuffix(m_data, out scalar, out xSuffix, m_isFreqDomain);
            UpdateColumnHeaders(xSuffix, m_isFreqDomain);
            string xformatString = "F2";
            for (int i = 0; i < m_peakXUpdate.Length; i++)
            {
                FormatXResult(i, scalar, xformatString, m_isFreqDomain);
                FormatYResult(i);
            }
        }



        public static void GetXSuffix(IDataDictionary data, out double scalar, out string xSuffix, bool isFreqDomain)
        {
            if (isFreqDomain == true)
            {
                ITimeFreqParameterArray peakListX = data.SafeGet<ITimeFreqParameterArray>("PeakListX");
                double absXValue = Math.Abs(peakListX[0].Value);
                if (absXValue >= 1000)
                {
                    xSuffix = "(km)";
                    scalar = 1e-3;
                }
                else
                {
                    xSuffix = "(m)";
                    scalar = 1;
                }
            }
            else
            {
                ITimeFreqParameterArray peakListX = data.SafeGet<ITimeFreqParameterArray>("PeakListX");
                if (Math.Abs(peakListX[0].Value) < 0.001)
                {
                    xSuffix = "(us)";
                    scalar = 1e6;
                }
                else if (Math.Abs(peakListX[0].Value) < 1)
                {
                    xSuffix = "(ms)";
                    scalar = 1e3;
                }

                else if (Math.Abs(peakListX[0].Value) < 1000)
                {
                    xSuffix = "(s)";
                    scalar = 1;
                }
                else
                {
                    xSuffix = "(ks)";
                    scalar = 1e-3;
                }
            }
        }



        public static string GetXFormatString(IDataDictionary data, double scalar, double span)
        {
            string formatString;
            if (span > 0)
            {
                double step = Math.Pow(10, Math.Floor(Math.Log10(span / 1000)));
                int decimalPoints = (int)Math.Log10(1 / (scalar * step));
                formatString = "F" + decimalPoints.ToString();
            }
            else
            {
                formatString = "F2";
            }
            return formatString;
        }




        private void UpdateColumnHeaders(string xSuffix, bool isFreqDomain)
        {
            StringBuilder sb = new StringBuilder();
            if (isFreqDomain == true)
            {
                sb.Append("Distance "); 
            }
            else
            {
                sb.Append("Time ");
            }
            sb.Append(xSuffix);
            string xTitle = sb.ToString();
            string yTitle = "dB";

            if (m_peakTableResult.XColHeaderText.CompareTo(xTitle) != 0)
            {
                m_peakTableResult.XColHeaderText = xTitle;
                m_peakTableResult.Invalidate(true);
                for (int i = 0; i < m_peakXUpdate.Length; i++)
                    m_peakXUpdate[i] = true;
            }

            if (m_peakTableResult.YColHeaderText.CompareTo(yTitle) != 0)
            {
                m_peakTableResult.YColHeaderText = yTitle;
                m_peakTableResult.Invalidate(true);
                for (int i = 0; i < m_peakYUpdate.Length; i++)
                    m_peakYUpdate[i] = true;
            }
        }

        private void FormatXResult(int row, double scalar, string formatString, bool isFreqDomain)
        {
            if (m_peakXUpdate[row])
            {
                string formattedValue = GetFinalXString(m_data, row, scalar, formatString, isFreqDomain);
                if (string.IsNullOrEmpty(formattedValue))
                {
                    m_peakTableResult.Data.PeakTable.Rows[row][1] = DBNull.Value;
                }
                else
                {
                    m_peakTableResult.Data.PeakTable.Rows[row][1] = formattedValue;
                }
                m_peakTableResult.PkTableXCol.SetText(formattedValue, row);
                m_peakXUpdate[row] = false;
            }
        }

        private void FormatYResult(int row)
        {
            if (m_peakYUpdate[row])
            {
                string formattedValue = GetFormattedYString(m_data, row, m_peakTableResult.YColHeaderText);
                if (string.IsNullOrEmpty(formattedValue))
                {
                    m_peakTableResult.Data.PeakTable.Rows[row][2] = DBNull.Value;
                }
                else
                {
                    m_peakTableResult.Data.PeakTable.Rows[row][2] = formattedValue;
                }
                m_peakTableResult.PkTableYCol.SetText(formattedValue, row);
                m_peakYUpdate[row] = false;
            }
        }

        public static string GetFinalXString(IDataDictionary data, int row, double scalar, string formatString, bool isFreqDomain)
        {
            string formattedValue = "";
            ITimeFreqParameterArray peakListX = data.SafeGet<ITimeFreqParameterArray>("PeakListX");
            if (Double.IsNaN(peakListX[row].Value))
            {
                formattedValue = "";
            }
            else
            {
                formattedValue = (peakListX[row].Value * scalar).ToString(formatString);
            }
            return formattedValue;
        }


        public static string GetFormattedYString(IDataDictionary data, int row, string pkTableHeaderText)
        {
            string formattedValue = "";
            IRelativeAmplitudeParameterArray peakListY = data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");
            if (Double.IsNaN(peakListY[row].Value))
            {
                formattedValue = "";
            }
            else
            {
                int suffixStart = peakListY[row].FormattedValue.IndexOf(" ");
                formattedValue = peakListY[row].FormattedValue.Remove(suffixStart, peakListY[row].FormattedValue.Length - suffixStart);
            }
            return formattedValue;
        }

        private delegate void PeakElementDelegate(object sender, EventArgs e);

        private void PeakXElementHandler(object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(() => PeakXChanged(sender, e));
        }

        private void PeakYElementHandler(object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(() => PeakYChanged(sender, e));
        }

        private void PeakXChanged(Object sender, EventArgs e)
        {
            lock (m_peakXUpdate)
            {
                int changedParameterIndex = m_peakListX.FindIndex(sender);
                m_peakXUpdate[changedParameterIndex] = true;
            }
        }


        private void PeakYChanged(Object sender, EventArgs e)
        {
            lock (m_peakYUpdate)
            {
                int changedParameterIndex = m_peakListY.FindIndex(sender);
                m_peakYUpdate[changedParameterIndex] = true;
            }
        }


        public void RemoveDataDisplay()
        {
        }

        private void SetProportion()
        {

            int width = this.ClientRectangle.Width;
            LeftWidth = (width * 300) / 1000;

        }

        public void AddDataDisplay()
        {
            m_activeView = true;
            if (null != m_AmpvsTimeControl)
            {
                if (m_measGraphHost.Controls.Contains(m_AmpvsTimeControl))
                {
                    return;
                }
                m_AmpvsTimeControl.Dock = DockStyle.Fill;
                m_measGraphHost.Controls.Add(m_AmpvsTimeControl);
                this.RightResult = m_AmpvsTimeControl;
                this.CurrentWindow = m_AmpvsTimeControl;
            }
        }

        private delegate void SetActiveDelegate(IMeasurementViewContainer parent);

        private void SetActive(IMeasurementViewContainer parent)
        {
            parent.ActiveView(this);
            SetProportion();
            if (ViewSwitched != null)
            {
                ViewSwitched(this, null);
            }
        }

        public void SetActiveView(IMeasurementViewContainer parent)
        {
            this.SafeBeginInvoke(() =>
            {
                SetActive(parent);
            });
        }

    }
}
