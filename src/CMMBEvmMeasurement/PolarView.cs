/*
 * Displays an IQ polar measurement as two panels: numeric EVM, MER, magnitude-error and
 * phase-error metrics on the left, and a polar graph on the right. PolarNumericResult reads every
 * value by string key from the parent measurement's data dictionary and writes it into labels on
 * an inner display control. PolarView builds both panels, hands activation and inactivation to
 * each of them, and draws them in turn. Between activation and inactivation, the numeric panel
 * follows the "DirtyMarker" parameter through a change handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Measurements.CommonResults;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System.Collections;
using Agilent.SA.Instrument;

using FrameworkPresentation;
using MeasEvmPresentation;

using Agilent.SA.Instrument.Shared;
namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
	/// <summary>
	/// Left-hand panel that shows the numeric results and the MER pass/fail indicator.
	/// </summary>
	[DesignerCategory("")]
	public class PolarNumericResult : ResultControl
	{
		private System.ComponentModel.IContainer components;
		private DTVEvmIqPolarNumericDisplay m_IqPolarNumericResult;
		private IMeasurement m_ParentMeas;
		private CMMBEvmViewContainer m_ParentDisplay;
		/// <summary>
		/// Taken from the parent measurement in the constructor; every read in this class goes
		/// through SafeGet with a string key.
		/// </summary>
		private IDataDictionary m_data;

		/// <summary>
		/// Passed to PassFailIndicator.Update when the MER test indicator is coloured.
		/// </summary>
		private Themes m_DisplayTheme;

		public PolarNumericResult(IMeasurement parent, CMMBEvmViewContainer display)
		{
			InitializeComponent();
			m_ParentMeas = parent;
			m_ParentDisplay = display;
			m_data = m_ParentMeas.DataDictionary;

			// Must come after InitializeComponent, which creates m_IqPolarNumericResult; before
			// that call the field is null.
			DefaultMetrics = m_IqPolarNumericResult;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_IqPolarNumericResult = new Agilent.SA.Graph.DTVEvmIqPolarNumericDisplay();
			this.m_IqPolarNumericResult.DirtyMarkerFont = new System.Drawing.Font("Arial", 30);
            this.Controls.Add(this.m_IqPolarNumericResult);
			this.Controls.SetChildIndex(this.m_IqPolarNumericResult, 0);

        }

		/// <summary>
		/// Subscribes first, then calls the handler once directly, so the dirty marker matches the
		/// current value without waiting for a change.
		/// </summary>
		public void ControlActivate()
		{
			IBooleanParameter dirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			dirty.AfterValueChanged += dirtyMarker_ValueChanged;
			dirtyMarker_ValueChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Removes the handler added by ControlActivate; the two calls are meant to be paired,
		/// since activating twice would attach the handler twice.
		/// </summary>
		public void ControlInactivate()
		{
			IBooleanParameter dirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			dirty.AfterValueChanged -= dirtyMarker_ValueChanged;
		}

		/// <summary>
		/// draws the DTVEvm IQ numeric results
		/// </summary>
		public void DrawResults()
		{
			UpdateColors();
			// Placeholders are shown when the logical channel is invalid, or when the measurement
			// type is PreambleSync and no frame sync was found. For example, PreambleSync with
			// IsFrameSync false blanks every metric to "---" and disables the MER test indicator,
			// whatever InvalidLCH holds.
			if (m_data.SafeGet<IBooleanParameter>("InvalidLCH").Value ||
				(m_data.SafeGet<IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.PreambleSync)
                        && !m_data.SafeGet<IBooleanParameter>("IsFrameSync").Value))
			{
				m_IqPolarNumericResult.MERrms.Text = "---";
				m_IqPolarNumericResult.MERpk.Text = "---";
				m_IqPolarNumericResult.MERpk_Position.Text = "---";
				m_IqPolarNumericResult.EVMrms.Text = "---";
				m_IqPolarNumericResult.EVMpk.Text = "---";
				m_IqPolarNumericResult.EVMpk_Position.Text = "---";
				m_IqPolarNumericResult.MErms.Text = "---";
				m_IqPolarNumericResult.MEpk.Text = "---";
				m_IqPolarNumericResult.MEpk_Position.Text = "---";
				m_IqPolarNumericResult.PErms.Text = "---";
				m_IqPolarNumericResult.PEpk.Text = "---";
				m_IqPolarNumericResult.PEpk_Position.Text = "---";
                m_IqPolarNumericResult.FErms.Text = "---";
                m_IqPolarNumericResult.channelPower.Text = "---";
				m_IqPolarNumericResult.MERTest.Enabled = false;
			}
			else
			{
				// Each text comes from Utilities.GetFormattedValue. The peak-position labels are
				// prefixed with "at carrier ", while frequency error and channel power are
				// assigned unchanged.
				m_IqPolarNumericResult.MERrms.Text = string.Format("{0:S}", Utilities.GetFormattedValue( m_data,"MER" ));
				m_IqPolarNumericResult.MERpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MERpk"));
				m_IqPolarNumericResult.MERpk_Position.Text = String.Format("at carrier {0:S}",Utilities.GetFormattedValue(m_data, "MERpkPos"));
				m_IqPolarNumericResult.EVMrms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "EVM"));
				m_IqPolarNumericResult.EVMpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "EVMpk"));
				m_IqPolarNumericResult.EVMpk_Position.Text = String.Format("at carrier {0:S}",Utilities.GetFormattedValue(m_data, "EVMpkPos"));
				m_IqPolarNumericResult.MErms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MagErms"));
				m_IqPolarNumericResult.MEpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "MagEpk"));
				m_IqPolarNumericResult.MEpk_Position.Text = String.Format("at carrier {0:S}",Utilities.GetFormattedValue(m_data, "MagEpkPos"));
				m_IqPolarNumericResult.PErms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "PErms"));
				m_IqPolarNumericResult.PEpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "PEpk"));
				m_IqPolarNumericResult.PEpk_Position.Text = String.Format("at carrier {0:S}",Utilities.GetFormattedValue(m_data, "PEpkPos"));
                m_IqPolarNumericResult.FErms.Text = Utilities.GetFormattedValue(m_data, "FrequencyError");
                m_IqPolarNumericResult.channelPower.Text = Utilities.GetFormattedValue(m_data, "ChannelPower");
				m_IqPolarNumericResult.MERTest.Enabled = true;
				// The enum parameter's value is cast to LimitTestResult to choose the indicator
				// state.
				var meter = m_data.SafeGet<IEnumParameter>( "MERTest" );
				PassFailIndicator.Update( m_IqPolarNumericResult.MERTest, (LimitTestResult)meter.Value, m_DisplayTheme );
			}
			// The repaint is requested before the annotation check, so it still happens when the
			// method returns early below.
			this.Invalidate();

			// The indicator is visible only when both ScreenAnnotState and SystemAnnotations are
			// true. This check runs after either branch, so it also controls the indicator in the
			// placeholder case.
			if (!m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value || 
				!m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
			{
				m_IqPolarNumericResult.MERTest.Visible = false;
				return;
			}
			m_IqPolarNumericResult.MERTest.Visible = true;
		}

		/// <summary>
		/// The parameter is read again instead of using sender, so the direct call from
		/// ControlActivate, which passes this and EventArgs.Empty, gives the same result. The label
		/// update is posted through SafeBeginInvoke rather than run inline.
		/// </summary>
		private void dirtyMarker_ValueChanged(object sender, EventArgs e)
		{
			this.SafeBeginInvoke(delegate 
			{
				IBooleanParameter dirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
				m_IqPolarNumericResult.DirtyMarker.Visible = dirty.Value;
				m_IqPolarNumericResult.Invalidate(false);
            });
		}

		/// <summary>
		/// Applies the display's MetricsTextColor to the rms, peak and position labels; FErms and
		/// channelPower are not recoloured here. Setting the panel's BackColor to MetricsBackColor
		/// replaces the colour AssignResultControls set, once DrawResults has run.
		/// </summary>
		private void UpdateColors()
		{
            m_IqPolarNumericResult.EVMrms.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
			m_IqPolarNumericResult.MErms.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
			m_IqPolarNumericResult.MERrms.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
			m_IqPolarNumericResult.PErms.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
            m_IqPolarNumericResult.EVMpk.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
			m_IqPolarNumericResult.MEpk.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
			m_IqPolarNumericResult.MERpk.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
			m_IqPolarNumericResult.PEpk.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
			m_IqPolarNumericResult.EVMpk_Position.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
			m_IqPolarNumericResult.MEpk_Position.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
			m_IqPolarNumericResult.MERpk_Position.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
			m_IqPolarNumericResult.PEpk_Position.ForeColor = m_IqPolarNumericResult.MetricsTextColor;
            BackColor = m_IqPolarNumericResult.MetricsBackColor;
		}
	}

	/// <summary>
	/// Two-pane view that hosts the numeric panel on the left and the polar graph on the right.
	/// </summary>
	[DesignerCategory("")]
	public class PolarView : DualVerticalResultsView, IGraphContainer
	{
		private System.ComponentModel.IContainer components;
		private PolarNumericResult m_PolarNumericResult;
		private PolarGraphResult m_PolarGraphResult;
		private IMeasurement m_ParentMeas;
		private CMMBEvmViewContainer m_ParentDisplay;

		/// <summary>
		/// The parent fields are stored before AssignResultControls, because both child
		/// constructors receive them.
		/// </summary>
		public PolarView(IMeasurement parent, CMMBEvmViewContainer display)
		{
			m_ParentMeas = parent;
			m_ParentDisplay = display;
			InitializeComponent();
			AssignResultControls();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PolarView));
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			this._dockingManager.SetEnableDocking(this._leftView, true);
			this._leftView.Name = "_leftView";
			this._leftView.Size = new System.Drawing.Size(264, 666);
			this._dockingManager.SetEnableDocking(this._rightView, true);
			this._rightView.Name = "_rightView";
			this._rightView.Size = new System.Drawing.Size(568, 666);
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
			this._dockingManager.SetDockLabel(this._leftView, "_leftView");
			this._dockingManager.SetDockIcon(this._leftView, -1);
			this._dockingManager.SetFloatOnly(this._leftView, false);
			this._dockingManager.SetAutoHideOnLoad(this._leftView, false);
			this._dockingManager.SetHiddenOnLoad(this._leftView, false);
			this._dockingManager.SetDockLabel(this._rightView, "_rightView");
			this._dockingManager.SetDockIcon(this._rightView, -1);
			this._dockingManager.SetFloatOnly(this._rightView, false);
			this._dockingManager.SetAutoHideOnLoad(this._rightView, false);
			this._dockingManager.SetHiddenOnLoad(this._rightView, false);
			this.Name = "IqMeasuredPolarView";
			this.Size = new System.Drawing.Size(888, 688);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

		}

		/// <summary>
		/// The graph panel also receives this view. Setting CurrentWindow to the graph panel makes
		/// it, not the numeric panel, the view's current window.
		/// </summary>
		private void AssignResultControls()
		{
			m_PolarNumericResult = new PolarNumericResult(m_ParentMeas, m_ParentDisplay);
			m_PolarGraphResult = new PolarGraphResult(m_ParentMeas, m_ParentDisplay, this);

			LeftResult = m_PolarNumericResult;
			RightResult = m_PolarGraphResult;
			m_PolarNumericResult.BackColor = System.Drawing.SystemColors.ControlText;
			m_PolarNumericResult.Dock = System.Windows.Forms.DockStyle.Fill;
			CurrentWindow = m_PolarGraphResult;
		}

		/// <summary>
		/// Base activation runs first, then the graph panel, then the numeric panel, which hooks
		/// its dirty-marker handler.
		/// </summary>
		protected override void Activate()
		{
			base.Activate();
			m_PolarGraphResult.ControlActivate();
			m_PolarNumericResult.ControlActivate();
		}

		/// <summary>
		/// Mirrors Activate: the base first, then each child removes its own subscriptions.
		/// </summary>
		protected override void InActivate()
		{
			base.InActivate();
			m_PolarGraphResult.ControlInactivate();
			m_PolarNumericResult.ControlInactivate();
		}

		/// <summary>
		/// Draws results
		/// </summary>
		public void DrawResults()
		{
			// Numeric values are refreshed before the graph; each panel reads the shared data
			// dictionary on its own.
			m_PolarNumericResult.DrawResults();
			m_PolarGraphResult.DrawResults();
		}

		/// <summary>
		/// Each get returns a new, empty list, so adding to it has no effect on the view.
		/// </summary>
		public System.Collections.ArrayList Graphs
		{
			get
			{
				return new ArrayList();
			}
		}

	    /// <summary>
	    /// Polar Graph Result
	    /// </summary>
	    public PolarGraphResult PolarGraphResultControl
	    {
	        // Exposes the graph panel created in AssignResultControls; it is null only before the
	        // constructor finishes.
	        get { return m_PolarGraphResult; }
	    }

        /// <summary>
        /// PolarNumericResult
        /// </summary>
	    public PolarNumericResult PolarNumericResultControl
	    {
	        get { return m_PolarNumericResult; }
	    }
    }
}
