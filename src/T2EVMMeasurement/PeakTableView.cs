using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.ModAccuracyMeasurement;
using Agilent.SA.Utils;
using Math = System.Math;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	[DesignerCategory("")]
	public class PeakTableView : DualVerticalResultsView
	{
		private System.ComponentModel.IContainer components;
		private IDataDictionary m_data = null;

		private PeakTableResult m_peakTableResult = null;
		private IBooleanParameter m_peakTableState = null;
		private PeakSortEnumParam m_peakSort = null;
		private PeakReadoutEnumParam m_peakReadout = null;
		private IRelativeAmplitudeParameter m_dspLineVal = null;
		private ITimeFreqParameterArray m_peakListX = null;
		private IRelativeAmplitudeParameterArray m_peakListY = null;
		private IStringParameterArray m_peakListT = null;
		private AmpvsTimeControl m_AmpvsTimeControl =null;
		private IMeasurement m_ParentMeas = null;
		private T2EVMViewContainer m_ParentDisplay =null;
		private ResultControl m_measGraphHost = null;
		private bool m_shutdown = false;
		bool m_isFreqDomain = false;

        bool[] m_peakXUpdate;
        bool[] m_peakYUpdate;
        bool[] m_peakTUpdate;
		public bool IsFreqDomain
		{
			get { return m_isFreqDomain; }
			set { m_isFreqDomain = value; }
		}

        bool m_activeView;

		delegate void PeakTableStateChangedDelegate();
		delegate void PeakElementDelegate(object sender, EventArgs e);
		delegate void ProcessResultsDelegate();
		delegate void SetActiveDelegate(IMeasurementViewContainer parent);
		public EventHandler ViewSwitched;

		public PeakTableView(IMeasurement parent,T2EVMViewContainer display)
		{
			InitializeComponent();
			m_ParentMeas = parent;
            m_ParentDisplay = display;
			// get reference to data cache/dictionary
			m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

			// Create graph host control
			m_measGraphHost = new ResultControl();


			// Create the PeakTable result
			m_peakTableResult = new PeakTableResult(m_ParentMeas, 4);

			LeftResult = m_peakTableResult;
			Proportion = WindowProportion.TopEqualsBottom;


			// Retrieve pointers to the PeaktTable parameters
			m_peakTableState = m_data.SafeGet<IBooleanParameter>("PeakTableOn");
			m_peakSort = m_data.SafeGet<PeakSortEnumParam>("PeakSort");
			m_peakReadout = m_data.SafeGet<PeakReadoutEnumParam>("PeakReadout");
			m_dspLineVal = m_data.SafeGet<IRelativeAmplitudeParameter>("DisplayLineValue");
			m_peakListX = m_data.SafeGet<ITimeFreqParameterArray>("PeakListX");
			m_peakListY = m_data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");
			m_peakListT = m_data.SafeGet<IStringParameterArray>("PeakListT");

			// Subscribe to events
			m_peakTableState.AfterValueChanged += OnPeakTableStateChanged;
            for (int i = 0; i < m_peakListX.Size; i++)
			{
				m_peakListX[i].FormattedValueChanged += PeakXElementHandler;
				m_peakListY[i].FormattedValueChanged += PeakYElementHandler;
				// Tx group handlers are attached only when the table has a Tx group column.
				// Without them, T rows are refreshed only by the initial marking.
				if (m_peakTableResult.Data.MaxColumns > (int)PeakTable.ColIndex.Column3_TxGroup)
				{
					m_peakListT[i].FormattedValueChanged += PeakTElementHandler;
				}
			}

			// All three flag arrays are sized from the X list, so the Y and T lists are read as
			// having at least as many elements.
			m_peakXUpdate = new bool[m_peakListX.Size];
			m_peakYUpdate = new bool[m_peakListX.Size];
			m_peakTUpdate = new bool[m_peakListX.Size];

			// Every row starts marked, so the first repaint fills the whole table. After that,
			// only rows whose element raised a change are rewritten.
			for (int i = 0; i < m_peakXUpdate.Length; i++)
			{
				m_peakXUpdate[i] = true;
				m_peakYUpdate[i] = true;
				m_peakTUpdate[i] = true;
			}

			//Assign the AmpvsTime Control to the PeakTableView
			AssignResultControls();
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
        #endregion
        protected override void Dispose(bool disposing)
        {
            // This is set before the base dispose so that callbacks already queued through
            // SafeBeginInvoke see it and return without touching the table.
            m_shutdown = true;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Measurement Lifecycle

		public void PrepareResources()
		{
		}

		public void ReleaseResources()
		{
			m_AmpvsTimeControl.ReleaseResources();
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

			// Put the AmpvsTimeControl on the Peak Table View, right pane
			m_AmpvsTimeControl = new AmpvsTimeControl(m_ParentMeas,m_ParentDisplay);

			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			// Layout is suspended while the control is docked and sized. It resumes without
			// forcing a layout pass.
			this.SuspendLayout();
			// 
			// m_DigitalVideoDecodingResultsMetrics
			// 
			this.m_AmpvsTimeControl.BackColor = System.Drawing.SystemColors.ControlText;
			this.m_AmpvsTimeControl.Location = new System.Drawing.Point(-3, -3);
			this.m_AmpvsTimeControl.Name = "m_DigitalVideoDecodingResultsMetrics";
			this.m_AmpvsTimeControl.TabIndex = 0;
			this.m_AmpvsTimeControl.Dock = DockStyle.Fill;

			this.Controls.Add(this.m_AmpvsTimeControl);
			this.Name = "AmpvsTimeControl";
			this.Size = new System.Drawing.Size(407, 541);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
			this.ResumeLayout(false);
			// The same control becomes both the right result and the current window.
			RightResult = m_AmpvsTimeControl;
			base.CurrentWindow = m_AmpvsTimeControl;
		}

		public AmpvsTimeControl AmpvsTimeControl
		{
			get { return m_AmpvsTimeControl; }
		}
		public void DrawResults()
		{
            
			m_AmpvsTimeControl.DrawResults();
            // When auto-tune is on and L1 decoding failed, every peak is set to NaN or "". The
            // formatting methods turn those into blank cells and DBNull data values, so no stale
            // peaks stay on screen.
            if (m_data.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value.Equals(true) &&
                m_data.SafeGet<IBooleanParameter>("L1DecodeErrFlag").Value.Equals(true))
            {
                for (int i = 0; i < m_peakListX.Size; i++)
                {
                    m_peakListX[i].Value = Double.NaN;
                    m_peakListY[i].Value = Double.NaN;
                    m_peakListT[i].Value = "";
                }
            }
		}

		#endregion

		#region PeakTableStateChanged

		private void OnPeakTableStateChanged(object sender, EventArgs e)
		{
			// Refresh handlers are attached while the table is on and detached when it is off.
			// Sort, readout and display line changes then cause refreshes only while the table is
			// shown.
			if (m_peakTableState.Value == true)
			{
				m_peakSort.AfterValueChanged += RefreshPeakData;
				m_peakReadout.AfterValueChanged += RefreshPeakData;
				m_dspLineVal.AfterValueChanged += RefreshPeakData;

				ControlsHelper.SafeBeginInvoke(this, ()=>RefreshPeakTable());
			}
			else
			{
				m_peakSort.AfterValueChanged -= RefreshPeakData;
				m_peakReadout.AfterValueChanged -= RefreshPeakData;
				m_dspLineVal.AfterValueChanged -= RefreshPeakData;
			}
		}

		private void RefreshPeakData(object sender, EventArgs e)
		{
			if (m_peakTableState.Value == true)
			{
				ControlsHelper.SafeBeginInvoke(this, ()=>RefreshPeakTable());
			}

		}

		private void RefreshPeakTable()
		{
			if (!m_shutdown)
			{

			}
		}
		#endregion

		#region painting/drawing graphs and results

		/// <summary>
		/// The paint handler here just means we are ready to refresh our result table.
		/// We don't need to do anything fancy, since we don't render on a "paint" event.
		/// We still need one to refresh our lists when a new peak data comes in.
		/// </summary>
		public void RefreshPaintHandler(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, ()=>RepaintPeakTableDisplay());
		}

		private void RepaintPeakTableDisplay()
		{

			// m_activeView is set only by AddDataDisplay, so nothing is drawn before the view has
			// been added.
			if (m_shutdown || !m_activeView)
			{
				return;
			}

			if (m_peakTableState.Value != true)
			{
			    return;
			}

			// This locks the result object while its rows and column text are rewritten.
			lock (m_peakTableResult)
			{
				UpdatePeakTable();
			}
		}

		/// <summary>
		/// Generate peak record rows
		/// </summary>
		private void UpdatePeakTable()
		{
            // The X scale and suffix come from the first peak only, so every row shares the unit
            // chosen for row 0.
            double xFactor;
            string xSuffix;
            GetXSuffix(m_data, out xFactor, out xSuffix, m_isFreqDomain);
            UpdateColumnHeaders(xSuffix, m_isFreqDomain);


            string xFormatString = "F2";

            // Each row's X, Y and T cells are formatted independently. A cell is rewritten only if
            // its own flag is set.
            for (int i = 0; i < m_peakXUpdate.Length; i++)
			{
				/// Format M,m or s string for X for peak value.
                FormatXResult(i, xFactor, xFormatString, m_isFreqDomain);

				/// Format dBm string for Y for peak value.
				FormatYResult(i);

				/// Format Superburst number.
				FormatTResult(i);
			}
		}

		/// <summary>
		/// Returns a multiplicative factor (scalar) for displaying Peak X axis, and also
		/// an X string (suffix) for "Time (s)" or "Distance (m)".
		/// </summary>
		/// <param name="data"></param>
		/// <param name="scalar"></param>
		/// <param name="xSuffix"></param>
		/// <param name="isFreqDomain"></param>
		public static void GetXSuffix(IDataDictionary data, out double scalar, out string xSuffix, bool isFreqDomain)
		{
			ITimeFreqParameterArray peakListX;
			double difference;

            // Frequency domain X plan: meters or kilometers
            if (isFreqDomain)
		    {
		        peakListX = data.SafeGet<ITimeFreqParameterArray>("PeakListX");
		        // Distances of 1000 or more switch to km. For example, 1500 m becomes 1500 * 0.001
		        // = 1.50 with the suffix "(km)". A NaN first peak fails the comparison and falls
		        // back to "(m)".
		        difference = Math.Abs(peakListX[0].Value);

				if (difference >= 1000)
				{
					xSuffix = "(km)";
					scalar = 0.001;
				}
				else
				{
					xSuffix = "(m)";
					scalar = 1.0;
				}
		        return;
		    }

			// Time domain X plan: can change every trace
			peakListX = data.SafeGet<ITimeFreqParameterArray>("PeakListX");

			// Time domain scaling...
			if (Math.Abs(peakListX[0].Value) < 1E-3)
			{
				xSuffix = "(us)";
				scalar = 1E6;
			}
			else if (Math.Abs(peakListX[0].Value) < 1)
			{
				xSuffix = "(ms)";
				scalar = 1E3;
			}
			else if (Math.Abs(peakListX[0].Value) < 1000)
			{
				xSuffix = "(s)";
				scalar = 1.0;
			}
			else
			{
				xSuffix = "(ks)";
				scalar = 1E-3;
			}
		}

		/// <summary>
		/// Determine the result display string's decimal places based on the span
		/// </summary>
		/// <param name="data"></param>
		/// <param name="scalar"></param>
		/// <param name="span"></param>
		/// <returns></returns>
		public static string GetXFormatString(IDataDictionary data, double scalar, double span)
		{
			string xFormatString;
			if (span > 0)
			{
				// Determine the test time precision
				double spanPrecision = Math.Pow(10.0, Math.Floor(Math.Log10(span / 1000.0)));
				// The cast truncates toward zero. A product above 1 gives a negative log, which
				// yields a negative "F" format.
				int decimalPlaces =(int) ( Math.Log10(1.0 / (scalar * spanPrecision)));
				xFormatString = "F" + decimalPlaces.ToString();
			}
			else
			{
				// A zero or negative span has no log, so a fixed two decimals is used.
				xFormatString = "F2";
			}

			return xFormatString;
		}


		private void UpdateColumnHeaders(string xSuffix, bool isFreqDomain)
		{
			// Update the peak table X column header string if required.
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
			string xHeaderString = sb.ToString();

			// Update the peak table Y column header string if required.
			string yHeaderString = "dB";

			// This one is easy, always "Tx Group"
			string tHeaderString = "Tx Group";

			// Update the PeakTable X column header String if needed
			if (m_peakTableResult.XColHeaderText.CompareTo(xHeaderString) != 0)
			{
				m_peakTableResult.XColHeaderText = xHeaderString;
				m_peakTableResult.Invalidate(true);
				for (int i = 0; i < m_peakXUpdate.Length; i++)
				{
					m_peakXUpdate[i] = true;
				}
			}

			// Update the PeakTable Y column header String if needed
			if (m_peakTableResult.YColHeaderText.CompareTo(yHeaderString) != 0)
			{
				m_peakTableResult.YColHeaderText = yHeaderString;
				m_peakTableResult.Invalidate(true);
				// Need to re-do all, since scalar may have changed without Peak update
				for (int i = 0; i < m_peakYUpdate.Length; i++)
				{
					m_peakYUpdate[i] = true;
				}
			}

			// Update the peak table T column (Tx Group) header if required
			if (m_peakTableResult.TColHeaderText.CompareTo(tHeaderString) != 0)
			{
				m_peakTableResult.TColHeaderText = tHeaderString;
				m_peakTableResult.Invalidate(true);
			}
		}

		/// <summary>
		/// Local function to generate X string and clear needs-update flag
		/// </summary>
		/// <param name="row"></param>
		/// <param name="scalar"></param>
		/// <param name="formatString"></param>
		/// <param name="isFreqDomain"></param>
		private void FormatXResult(int row, double scalar, string formatString, bool isFreqDomain)
		{
			// The flag is cleared only after both the data row and the displayed column have been
			// written.
			if (m_peakXUpdate[row] != false)
			{
                
				string xString = GetFinalXString(m_data, row, scalar, formatString, isFreqDomain);

				// Blank out DatabaseView too, if it is present.
				if (xString == "")
				{
					m_peakTableResult.Data.PeakTable.Rows[row][(int)PeakTable.ColIndex.Column1_TimeOrDistance] = DBNull.Value;
				}
				else
				{
					m_peakTableResult.Data.PeakTable.Rows[row][(int)PeakTable.ColIndex.Column1_TimeOrDistance] = xString;
				}

				// Note that this is also "somewhat-deferred" work
				m_peakTableResult.PkTableXCol.SetText(xString, row);
				m_peakXUpdate[row] = false;
			}
		}

		/// <summary>
		/// Local function to generate Y string and clear needs-update flag
		/// </summary>
		/// <param name="row"></param>
		private void FormatYResult(int row)
		{
			// This follows the same pattern as X: an empty result becomes DBNull and the flag is
			// cleared last.
			if (m_peakYUpdate[row] != false)
			{
				string yString = GetFormattedYString(m_data, row, m_peakTableResult.YColHeaderText);

				// Blank out DatabaseView too, if it is present.
				if (yString == "")
				{
					m_peakTableResult.Data.PeakTable.Rows[row][(int)PeakTable.ColIndex.Column2_dBm] = DBNull.Value;
				}
				else
				{
					m_peakTableResult.Data.PeakTable.Rows[row][(int)PeakTable.ColIndex.Column2_dBm] = yString;
				}

				// Note that this is also "somewhat-deferred" work
				m_peakTableResult.PkTableYCol.SetText(yString, row);
				m_peakYUpdate[row] = false;
			}
		}

		/// <summary>
		/// Local function to generate T string and clear needs-update flag
		/// </summary>
		/// <param name="row"></param>
		private void FormatTResult(int row)
		{
			// The Tx group string is passed through as is. An empty value blanks the cell the same
			// way as X and Y.
			if (m_peakTUpdate[row] != false)
			{
				string tString = GetFinalTString(m_data, row);

				// Blank out DatabaseView too, if it is present.
				if (tString == "")
				{
					m_peakTableResult.Data.PeakTable.Rows[row][(int)PeakTable.ColIndex.Column3_TxGroup] = DBNull.Value;
				}
				else
				{
					m_peakTableResult.Data.PeakTable.Rows[row][(int)PeakTable.ColIndex.Column3_TxGroup] = tString;
				}

				// Note that this is also "somewhat-deferred" work
				m_peakTableResult.PkTableTCol.SetText(tString, row);
				m_peakTUpdate[row] = false;
			}
		}

		/// <summary>
		/// Return the final X string to populate the peak table display
		/// </summary>
		/// <param name="row"></param>
		/// <param name="scalar"></param>
		/// <param name="formatString"></param>
		/// <returns></returns>
		public static string GetFinalXString(IDataDictionary data, int row, double scalar, string formatString, bool isFreqDomain)
		{
            // This method is called from the paint handler. So, it must run ultra-fast.
			/// Format X for peak value.
			string finalX = "";
			ITimeFreqParameterArray peakListX = data.SafeGet<ITimeFreqParameterArray>("PeakListX");

			// Blank out if value is not valid
			if (Double.IsNaN(peakListX[row].Value))
			{
				finalX = "";
			}
		    else
		    {
		        finalX = ((peakListX[row].Value * scalar)).ToString(formatString);
		    }

            return finalX;
		}

		/// <summary>
        /// Returns the Y string to populate the peak table display
        /// </summary>
        /// <param name="data"></param>
        /// <param name="row"></param>
        public static string GetFormattedYString(IDataDictionary data, int row, string pkTableHeaderText)
		{
			/// Format dBm for peak value.
			string finalY = "";
			IRelativeAmplitudeParameterArray peakListY = data.SafeGet<IRelativeAmplitudeParameterArray>("PeakListY");

			// Blank out if value is not valid
			if (Double.IsNaN(peakListY[row].Value))
			{
				finalY = "";
			}
			else
			{

				// Strip off the units (ie relative or absolute)
				int index = peakListY[row].FormattedValue.IndexOf(' ');
				string tmp1 = peakListY[row].FormattedValue;
				string units = tmp1.Substring(index + 1, tmp1.Length - index - 1);
				string yString = peakListY[row].FormattedValue.Remove(index, peakListY[row].FormattedValue.Length - index);
				finalY = yString;
			}

            return finalY;
		}

		/// <summary>
		/// Return the final T string to populate the peak table display
		/// </summary>
		/// <param name="data"></param>
		/// <param name="row"></param>
		/// <returns></returns>
		public static string GetFinalTString(IDataDictionary data, int row)
		{
			/// Format T (Tx group) for peak value.
			IStringParameterArray peakListT = data.SafeGet<IStringParameterArray>("PeakListT");
			// Value is a simple 'n', so this is very fast.
			return peakListT[row].Value;
		}
		#endregion

		#region updating structures

		private void PeakXElementHandler(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, ()=>PeakXChanged(sender, e));
		}

		private void PeakYElementHandler(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, ()=>PeakYChanged(sender, e));
		}

		private void PeakTElementHandler(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, ()=>PeakTChanged(sender, e));
		}

		private void PeakXChanged(object sender, EventArgs e)
		{
			// The handler only marks the row. Formatting waits for the next repaint, so bursts of
			// changes to one element collapse into a single rewrite.
			lock (m_peakXUpdate)
			{
				// Get index of source, we mark only that X row for update
				int index = m_peakListX.FindIndex(sender);
                m_peakXUpdate[index] = true;
			}
		}

		private void PeakYChanged(object sender, EventArgs e)
		{
			lock (m_peakYUpdate)
			{
				// Get index of source, we mark only that Y row for update
				int index = m_peakListY.FindIndex(sender);
                m_peakYUpdate[index] = true;
			}
		}
	    
		private void PeakTChanged(object sender, EventArgs e)
		{
			lock (m_peakTUpdate)
			{
				// Get index of source, we mark only that T row for update
				int index = m_peakListT.FindIndex(sender);
                m_peakTUpdate[index] = true;
			}
		}
		#endregion

		public void RemoveDataDisplay()
		{
		}

		private void SetProportion()
		{
			int w = ClientRectangle.Width; // the width of the whole VSA display window
			// The peak table gets 30% of the client width. For example, 1000 px gives 1000 * 300 /
			// 1000 = 300 px. Integer math truncates, so 999 px gives 299.
			LeftWidth = w * 300 / 1000;//reserve the space for the left result - Peak Table

		}

		public void AddDataDisplay ()
		{
            m_activeView = true;
			// Add the Control to the secondary pane ("Right Host")
			if (m_AmpvsTimeControl != null)
			{
				// This returns early when the control is already hosted, so repeated calls do not
				// add it twice or reassign the panes.
				if (m_measGraphHost.Controls.Contains(m_AmpvsTimeControl))
				{
					return;
				}

				m_AmpvsTimeControl.Dock = DockStyle.Fill;
				m_measGraphHost.Controls.Add(m_AmpvsTimeControl);

                RightResult = m_AmpvsTimeControl;
                CurrentWindow = m_AmpvsTimeControl;
			}
		}

		private void SetActive(IMeasurementViewContainer parent)
		{
			// The container is told about the view before the proportion is set. ViewSwitched is
			// raised last, once the layout is in place.
			parent.ActiveView(this);
			SetProportion();

						   
			if (this.ViewSwitched != null)
			  this.ViewSwitched(this, null);
		}

		// Called from menu to activate the view
		public void SetActiveView(IMeasurementViewContainer parent)
		{
			// Activation is queued through SafeBeginInvoke instead of running on the caller's
			// thread.
			ControlsHelper.SafeBeginInvoke(this, ()=>SetActive(parent));
		}
	}

}
