/*
 * Turns the measurement's flat power, timing and phase float vector into one table row per code
 * channel and hands the rows to the RhoCdma2kTimingPhaseMetricGraph it hosts. FormDisplayData
 * first finds the pilot row. It then walks the other rows to flag timing and phase limit failures
 * and to remember which row holds each maximum. The constructor fetches the data-dictionary
 * parameters and forms the data once when a measurement is given; UpdateResults forms it again and
 * pushes it through SetResults. Paging events scroll the graph's result table, and size changes
 * keep the table 50 pixels shorter than the graph.
 */
using System;
using System.Windows.Forms;

using Agilent.Sa.System;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;

using Agilent.SA.Measurements.CodeDomainCdma2k;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    /// <summary>
    /// The cdma2000 per-channel power, timing and phase results class.
    /// </summary>
    /// 
	[System.ComponentModel.DesignerCategory("")]
	public class RhoCdma2kTimingPhaseResultControl : ResultControl
	{
    /// <summary>
    /// Locates one highlighted cell for SetResults. XIndex is a fixed value per metric set in
    /// FormDisplayData, and YIndex is the row in the result list that holds that metric's maximum.
    /// </summary>
    public struct ResultIndex
    {
        private int m_xIndex;

        public int XIndex
        {
            set
            {
                m_xIndex = value;
            }
            get
            {
                return m_xIndex;
            }
        }
        private int m_yIndex;

        public int YIndex
        {
            set
            {
                m_yIndex = value;
            }
            get
            {
                return m_yIndex;
            }
        }
    }
    private delegate void PagingUpdateDel(object sender, EventArgs e);
    private System.ComponentModel.Container components;
    /// <summary>
    /// Built in InitializeComponent, so it exists before the constructor subscribes to its
    /// SizeChanged event and assigns it as DefaultMetrics.
    /// </summary>
    public RhoCdma2kTimingPhaseMetricGraph m_rhoCdma2kTimingPhaseResultDisplay;
    private IDataDictionary m_Data;
    private Agilent.SA.Application.IMeasurement m_ParentMeas;
    /// <summary>
    /// Flat vector of six floats per channel, in the order code level, code number, power, timing,
    /// phase, CDE.
    /// </summary>
    private SAListParameter<float> m_PowerTimingPhaseVector;
    /// <summary>
    /// Sentinel for the maximum searches: a running maximum still equal to it means no non-pilot
    /// row has been seen yet.
    /// </summary>
    double INITIALIZE_VALUE = 999.0;
    private RhoCdma2kTimingPhaseMetricGraph.ResultRecord[] m_resultList;
    /// <summary>
    /// Holds four entries after FormDisplayData, in the order power, timing, phase, CDE.
    /// </summary>
    private ResultIndex[] m_MaxList;
    /// <summary>
    /// This list and the phase list below hold one entry per row: 1 where the row's timing or phase
    /// magnitude reaches its limit, 0 otherwise. The pilot row is always 0.
    /// </summary>
    private int[] m_TimingFailList;
    private int[] m_PhaseFailList;
    private IDoubleParameter m_TimingLimit;
    private IDoubleParameter m_PhaseLimit;
    private IEnumParameter<RadioDevice> m_radioDevice;
		/// <summary>
		/// The measurement may be null, as when the view's parameterless constructor builds this
		/// control; then no parameters are fetched and FormDisplayData is not run.
		/// </summary>
		public RhoCdma2kTimingPhaseResultControl(Agilent.SA.Application.IMeasurement parent)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// assign parent to local
			m_ParentMeas = parent;
			// set data objects; a control made without a measurement (by the view's parameterless
			// constructor) reads none and starts with an empty table.
			if (m_ParentMeas != null)
			{
				m_Data = ((IDataContainer)m_ParentMeas).DataDictionary;
                m_radioDevice = m_Data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
                m_PowerTimingPhaseVector = m_Data.SafeGet<SAListParameter<float>>("Power Timing Phase Results Vector");
                m_TimingLimit = m_Data.SafeGet<IDoubleParameter>("Timing Error Limit");
                m_PhaseLimit = m_Data.SafeGet<IDoubleParameter>("Phase Error Limit");
			}
            DefaultMetrics = m_rhoCdma2kTimingPhaseResultDisplay;
            m_rhoCdma2kTimingPhaseResultDisplay.SizeChanged += this.m_rhoCdma2kTimingPhaseResultDisplay_SizeChanged;
            if (m_ParentMeas != null)
                FormDisplayData();
        }
        //phase error units: mrad
        private void FormDisplayData()
        {
            // Reads m_radioDevice, m_Data and the limit parameters, which only the constructor
            // fills, so it needs a control that was built with a measurement.
            RadioDevice radioDevice = m_radioDevice.Value;
            bool bMS = (radioDevice == RadioDevice.MS);
            // The vector parameter is fetched again, so each call works from the dictionary's
            // current parameter.
            m_PowerTimingPhaseVector = m_Data.SafeGet<SAListParameter<float>>("Power Timing Phase Results Vector");
            float[] powerTimingPhaseVector = (float[])m_PowerTimingPhaseVector.Value.ToArray();
            // Integer division drops a trailing partial record: a vector of 20 floats gives 3
            // rows, and its last 2 floats are ignored. An empty vector gives zero rows, empty
            // arrays and a max list whose YIndex values stay at their defaults.
            int nCount = m_PowerTimingPhaseVector.Value.Length / 6;
            m_resultList = new RhoCdma2kTimingPhaseMetricGraph.ResultRecord[nCount];
            m_MaxList = new ResultIndex[4];
            m_TimingFailList = new int[nCount];
            m_PhaseFailList = new int[nCount];
            RhoCdma2kTimingPhaseMetricGraph.ResultRecord resultRecord;
            double maxPower = INITIALIZE_VALUE;
            double maxTiming = INITIALIZE_VALUE;
            double maxPhase = INITIALIZE_VALUE;
            double maxCDE = INITIALIZE_VALUE;
            // The XIndex values 1, 2, 4 and 6 are fixed per metric and passed on unchanged through
            // m_MaxList.
            ResultIndex maxPower_index = new ResultIndex();
            maxPower_index.XIndex = 1;
            ResultIndex maxTiming_index = new ResultIndex();
            maxTiming_index.XIndex = 2;
            ResultIndex maxPhase_index = new ResultIndex();
            maxPhase_index.XIndex = 4;
            ResultIndex maxCDE_index = new ResultIndex();
            maxCDE_index.XIndex = 6;
            double T1 = 0;
            double P1 = 0;
            int pilotIndex = -1;
            // The first pass only finds the pilot: the first row with code number 0 and code level
            // 64 for an MS radio device, or code level 32 otherwise. It stops at the first match,
            // so a later row with the same code is handled as an ordinary channel.
            for (int i = 0; i < nCount; i++)
            {
                resultRecord = new RhoCdma2kTimingPhaseMetricGraph.ResultRecord();
                int start = 6 * i;
                resultRecord.CodeLevel = ((float)powerTimingPhaseVector[start]).ToString("F0");
                resultRecord.CodeNumber = ((float)powerTimingPhaseVector[start + 1]).ToString("F0");
                if(bMS)
                {
                    if (powerTimingPhaseVector[start] == 64 && powerTimingPhaseVector[start + 1] == 0)
                    {
                        resultRecord.Power = ((float)powerTimingPhaseVector[start + 2]).ToString("F3");
                        T1 = (float)powerTimingPhaseVector[start + 3];
                        resultRecord.Timing = T1.ToString("F3");
                        P1 = (float)powerTimingPhaseVector[start + 4];
                        resultRecord.Phase = P1.ToString("F3");
                        resultRecord.CDE = ((float)powerTimingPhaseVector[start + 5]).ToString("F3");
                        // The pilot row is never checked against the limits and never competes for
                        // a maximum.
                        m_TimingFailList[i] = 0;
                        m_PhaseFailList[i] = 0;
                        pilotIndex = i;
                        m_resultList[i] = resultRecord;
                        break;
                    }
                }
                else
                {
                    if (powerTimingPhaseVector[start] == 32 && powerTimingPhaseVector[start + 1] == 0)
                    {
                        resultRecord.Power = ((float)powerTimingPhaseVector[start + 2]).ToString("F3");
                        T1 = (float)powerTimingPhaseVector[start + 3];
                        resultRecord.Timing = T1.ToString("F3");
                        P1 = (float)powerTimingPhaseVector[start + 4];
                        resultRecord.Phase = P1.ToString("F3");
                        resultRecord.CDE = ((float)powerTimingPhaseVector[start + 5]).ToString("F3");
                        m_TimingFailList[i] = 0;
                        m_PhaseFailList[i] = 0;
                        pilotIndex = i;
                        m_resultList[i] = resultRecord;
                        break;
                    }
                }
            }
            // If the pilot is row 0, the default maximum row is 1; otherwise it is 0. If no pilot
            // is found, pilotIndex stays -1 and every row is handled as an ordinary channel.
            if (pilotIndex == 0)
            {
                maxTiming_index.YIndex = 1;
                maxPhase_index.YIndex = 1;
                maxCDE_index.YIndex = 1;
                maxPower_index.YIndex = 1;
            }
            else
            {
                maxTiming_index.YIndex = 0;
                maxPhase_index.YIndex = 0;
                maxCDE_index.YIndex = 0;
                maxPower_index.YIndex = 0;
            }
            // The second pass fills every non-pilot row. The first such row seeds each running
            // maximum without setting its index, which is why the default YIndex above points at
            // that same row. Later rows replace a maximum on an equal or greater value, so ties go
            // to the later row.
            for (int i = 0; i < nCount; i++)
            {
                resultRecord = new RhoCdma2kTimingPhaseMetricGraph.ResultRecord();
                int start = 6 * i;
                resultRecord.CodeLevel = ((float)powerTimingPhaseVector[start]).ToString("F0");
                resultRecord.CodeNumber = ((float)powerTimingPhaseVector[start + 1]).ToString("F0");
                if (i != pilotIndex)
                {
                    // Power and CDE compete by signed value, so the highest value wins, which for
                    // negative levels is the one closest to zero.
                    if (maxPower == INITIALIZE_VALUE)
                        maxPower = (float)powerTimingPhaseVector[start + 2];
                    else if (maxPower <= (float)powerTimingPhaseVector[start + 2])
                    {
                        maxPower = (float)powerTimingPhaseVector[start + 2];
                        maxPower_index.YIndex = i;
                    }
                    resultRecord.Power = ((float)powerTimingPhaseVector[start + 2]).ToString("F3");
                    // Timing and phase compete by magnitude but keep their sign: for timings -3.0,
                    // then 2.5, then -3.5, maxTiming ends as -3.5 and YIndex points at that row.
                    if (maxTiming == INITIALIZE_VALUE)
                        maxTiming = (float)powerTimingPhaseVector[start + 3];
                    else if (Math.Abs(maxTiming) <= Math.Abs((float)powerTimingPhaseVector[start + 3]))
                    {
                        maxTiming = (float)powerTimingPhaseVector[start + 3];
                        maxTiming_index.YIndex = i;
                    }
                    resultRecord.Timing = ((float)powerTimingPhaseVector[start + 3]).ToString("F3");
                    // The limit is multiplied by 1e9 before it is compared with the vector's
                    // timing. A limit of 5e-8 becomes 50, and a timing of -52.3 fails because 52.3
                    // >= 50. A value equal to the limit also fails.
                    if (Math.Abs((float)powerTimingPhaseVector[start + 3]) >= m_TimingLimit.Value * 1e9)
                        m_TimingFailList[i] = 1;
                    else
                        m_TimingFailList[i] = 0;
                    if (maxPhase == INITIALIZE_VALUE)
                        maxPhase = (float)powerTimingPhaseVector[start + 4];
                    else if (Math.Abs(maxPhase) <= Math.Abs((float)powerTimingPhaseVector[start + 4]))
                    {
                        maxPhase = (float)powerTimingPhaseVector[start + 4];
                        maxPhase_index.YIndex = i;
                    }
                    resultRecord.Phase = ((float)powerTimingPhaseVector[start + 4]).ToString("F3");
                    // Phase is compared with the limit as it stands, with no scaling; reaching the
                    // limit counts as a failure.
                    if (Math.Abs((float)powerTimingPhaseVector[start + 4]) >= m_PhaseLimit.Value)
                        m_PhaseFailList[i] = 1;
                    else
                        m_PhaseFailList[i] = 0;
                    if (maxCDE == INITIALIZE_VALUE)
                        maxCDE = (float)powerTimingPhaseVector[start + 5];
                    else if (maxCDE <= (float)powerTimingPhaseVector[start + 5])
                    {
                        maxCDE = (float)powerTimingPhaseVector[start + 5];
                        maxCDE_index.YIndex = i;
                    }
                    resultRecord.CDE = ((float)powerTimingPhaseVector[start + 5]).ToString("F3");
                    m_resultList[i] = resultRecord;
                }
            }
            // SetResults receives the maxima in this order: power, timing, phase, CDE.
            m_MaxList[0] = maxPower_index;
            m_MaxList[1] = maxTiming_index;
            m_MaxList[2] = maxPhase_index;
            m_MaxList[3] = maxCDE_index;
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_rhoCdma2kTimingPhaseResultDisplay = new RhoCdma2kTimingPhaseMetricGraph();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(860, 200);
			// 
			// m_rhoCdma2kTimingPhaseResultDisplay
			// 
			this.m_rhoCdma2kTimingPhaseResultDisplay.BackColor = System.Drawing.Color.Black;
			this.m_rhoCdma2kTimingPhaseResultDisplay.CausesValidation = false;
			this.m_rhoCdma2kTimingPhaseResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_rhoCdma2kTimingPhaseResultDisplay.Location = new System.Drawing.Point(0, 0);
			this.m_rhoCdma2kTimingPhaseResultDisplay.Name = "m_rhoCdma2kTimingPhaseResultDisplay";
			this.m_rhoCdma2kTimingPhaseResultDisplay.Size = new System.Drawing.Size(860, 200);
			this.m_rhoCdma2kTimingPhaseResultDisplay.TabIndex = 1;
			// 
			// RhoCdma2kTimingPhaseResultDisplay
			// 
			this.Controls.Add(this.m_rhoCdma2kTimingPhaseResultDisplay);
			this.Name = "RhoCdma2kTimingPhaseResultDisplay";
			this.Size = new System.Drawing.Size(860, 200);
			this.ResumeLayout(false);

		}
    /// <summary>
    /// Keeps the table's width and makes it 50 pixels shorter than the graph: a graph 200 pixels
    /// high gives a table 150 pixels high.
    /// </summary>
    private void m_rhoCdma2kTimingPhaseResultDisplay_SizeChanged(object sender, EventArgs e)
    {
        int priorWidth = m_rhoCdma2kTimingPhaseResultDisplay.ResultTable.Width;
        int priorHeight = m_rhoCdma2kTimingPhaseResultDisplay.Size.Height;
            m_rhoCdma2kTimingPhaseResultDisplay.ResultTable.Size = new
                System.Drawing.Size(priorWidth, priorHeight - 50);
    }
    private void UpdateResultTable(RhoCdma2kTimingPhaseMetricGraph.ResultRecord[] resultRecords, ResultIndex[] maxList, int[] timingPassFailList, int[] phasePassFailList)
    {
        m_rhoCdma2kTimingPhaseResultDisplay.SetResults(resultRecords, maxList, timingPassFailList, phasePassFailList);
    }
    /// <summary>
    /// Rebuilds every array from the current vector before pushing it, so the table gets rows
    /// formed from the latest data.
    /// </summary>
    public void UpdateResults()
    {
        FormDisplayData();
        UpdateResultTable(m_resultList, m_MaxList, m_TimingFailList, m_PhaseFailList);
    }
    /// <summary>
    /// Ignores events that are not PagingEventArgs. Otherwise it wraps the scroll in a
    /// MethodInvoker and passes it, with this control, to ControlsHelper.SafeBeginInvoke instead of
    /// scrolling inside the handler.
    /// </summary>
    public void OnPagingUpdate(object sender, EventArgs e)
    {
        PagingEventArgs pagingEvent = e as PagingEventArgs;
        if (pagingEvent != null)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
          {
              switch (pagingEvent.PagingTypeValue)
              {
                  case PagingEventArgs.PagingType.InitialPage:
                      {
                          m_rhoCdma2kTimingPhaseResultDisplay.ResultTable.Scroll(ScrollType.InitialPage);
                          break;
                      }
                  case PagingEventArgs.PagingType.EndPage:
                      {
                          m_rhoCdma2kTimingPhaseResultDisplay.ResultTable.Scroll(ScrollType.EndPage);
                          break;
                      }
                  case PagingEventArgs.PagingType.LargeDown:
                      {
                          m_rhoCdma2kTimingPhaseResultDisplay.ResultTable.Scroll(ScrollType.LargeDown);
                          break;
                      }
                  case PagingEventArgs.PagingType.LargeUp:
                      {
                          m_rhoCdma2kTimingPhaseResultDisplay.ResultTable.Scroll(ScrollType.LargeUp);
                          break;
                      }
                  case PagingEventArgs.PagingType.SmallDown:
                      {
                          m_rhoCdma2kTimingPhaseResultDisplay.ResultTable.Scroll(ScrollType.SmallDown);
                          break;
                      }
                  case PagingEventArgs.PagingType.SmallUp:
                      {
                          m_rhoCdma2kTimingPhaseResultDisplay.ResultTable.Scroll(ScrollType.SmallUp);
                          break;
                      }
                  // Any paging type not listed scrolls one small step down.
                  default:
                      {
                          m_rhoCdma2kTimingPhaseResultDisplay.ResultTable.Scroll(ScrollType.SmallDown);
                          break;
                      }
              }
          }
            ));
        }
    }
    /// <summary>
    /// Get/Set for commonly used objects.
    /// </summary>
    public Agilent.SA.Application.IMeasurement ParentMeas
    {
        get
        {
            return m_ParentMeas;
        }
        set
        {
            // Only m_Data is refreshed here; the radio device, vector and limit parameters fetched
            // in the constructor stay as they were.
            m_ParentMeas = value; SetDataObjects();
        }
    }
    /// <summary>
    /// A null measurement leaves m_Data unchanged rather than clearing it.
    /// </summary>
    private void SetDataObjects()
    {
        if (m_ParentMeas != null)
            m_Data = ((IDataContainer)m_ParentMeas).DataDictionary;
    }
    /// <summary>
    /// Returns the same graph instance as the public m_rhoCdma2kTimingPhaseResultDisplay field.
    /// </summary>
    public RhoCdma2kTimingPhaseMetricGraph TimingPhaseTable
    {
        get
        {
            return m_rhoCdma2kTimingPhaseResultDisplay;
        }
    }
  } // End class
} // End namespace
