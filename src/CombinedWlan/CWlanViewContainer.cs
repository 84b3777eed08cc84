/*
 * Hosts the combined WLAN measurement's screens (a result table, a parameter editor, a parameter
 * list, an RF envelope graph and a power view) and routes front-panel keys, knob turns and
 * parameter changes to them. The constructor reads parameters from the measurement's data
 * dictionary, then builds the measurement bar, the soft panels and the views in that order. The
 * "View Selection" enum parameter is the shared state: SwitchView uses it to pick the active view,
 * DrawResults uses it to pick what to redraw, and the Span and Amplitude keys use it to pick their
 * panels. Handlers for parameter changes do their work through ControlsHelper.SafeBeginInvoke
 * rather than inline, and DrawResults runs under the measurement's SyncRoot. Showing and hiding
 * the container prepares or releases resources in the RF envelope and power views.
 */
using System;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Instruments.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CombinedWlan
{
    [DesignerCategory("")]
    public class CWlanViewContainer : MeasurementViewContainer
    {
        #region Field declarations

        /// <summary>
        /// Cast from the IMeasurement given to the constructor; it supplies the data dictionary,
        /// the SAM manager, the sync root and the update status used by DrawResults.
        /// </summary>
        private WlanCombinedMeasurement m_ParentMeas;
		private IDataDictionary m_data;
		/// <summary>
		/// Help context ids passed to the blank soft panels that the core keys open.
		/// </summary>
		private int m_Help_BW;
		private int m_Help_Freq;
		private int m_Help_Marker;
		private int m_Help_MarkerFunc;
		private int m_Help_MarkerTo;
		private int m_Help_MeasSetup;
		private int m_Help_PeakSearch;

		CWlanMeasBar m_measBar = null;
		SAMManager m_manager;
        /// <summary>
        /// Knob counts per scrolled line in the result view, used by DoRpg; declared as double so
        /// the division there is not integer division.
        /// </summary>
        const double RBG_SENSITIVITY = 18;

        /// <summary>
        /// Its value, not CurrentView, decides which view SwitchView activates, what DrawResults
        /// draws, and whether the Span and Amplitude keys open the RF envelope panels.
        /// </summary>
        IEnumParameter m_viewSwitch;

		private int m_Help_TraceDector;
		private int m_Help_SweepControl;
		private IBooleanParameter m_enforceAtten;
		private IBooleanParameter m_intPreampOnOff;
		private IEnumParameter m_intPreampBand;
		private IBooleanParameter m_isPausing;

		/// <summary>
		/// Built here instead of read from the dictionary; it holds TxOutputLimitState AND
		/// TxOutputSpecOn, computed once in InitializeDataObjects, and gates whether the
		/// measurement bar shows a verdict.
		/// </summary>
		private IBooleanParameter m_LimitTest;
		private IBooleanParameter m_PassFail;

        private InternalPreampPanel m_intPreampPanel;
        private CWlanRfEnvelopeView m_RfEnvelopeView;
        private CWlanPowerView m_CWlanPowerView;
        private SAMParameterView m_parameterView;
        private AdvancedTableEditorView m_parameterEditorView;
        private SAMResultView m_resultView;

		private System.ComponentModel.Container components = null;
        #endregion

        #region .ctor

        /// <summary>
        /// The measurement bar reads the dictionary, so the data objects come first; the soft
        /// panels are made before the views.
        /// </summary>
        public CWlanViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // A direct cast, so a measurement of any other type throws InvalidCastException here.
            m_ParentMeas = (WlanCombinedMeasurement)theMeas;
            m_data = m_ParentMeas.DataDictionary;
            m_manager = m_ParentMeas.SAMManager;
            // Must exist before InitializeDataObjects, which sets its Value and subscribes to it.
            m_LimitTest = new BooleanParameter("LimitTest", false);
            InitializeDataObjects();
            // A new selected row rebuilds the parameter soft panel, and a new radio standard
            // re-applies the current view selection.
            EventConnectionManager.Add(m_data.SafeGet<IIntParameter>(SAMParameterNameString.SelectedRowNum), SelectedRowNum_ValueChanged);
            EventConnectionManager.Add(m_data.SafeGet<IEnumParameter>("RadioStd"), RadioFormat_ValueChanged);

            // Created before UpdatePassFailOnMeasbar, which writes into its CellAB.
            m_measBar = new CWlanMeasBar(m_ParentMeas, false, false, true);
            this.Controls.Add(m_measBar);
            MeasurementBar = m_measBar;
            UpdateAssociations();
            m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);
            UpdatePassFailOnMeasbar();

            SetupHelpContext();
            InitializeDisplayContext();
            CreateSoftPanels();
            CreateViews();
        }

        public override bool MeasBarVisible
        {
            set
            {
                
                base.MeasBarVisible = value;
            }
        }

        public override bool ScreenAnnotationVisible
        {
            set
            {
                base.ScreenAnnotationVisible = value;
            }
        }

        public override bool TraceAnnotationVisible
        {
            set
            {
                base.TraceAnnotationVisible = value;
            }
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
		{
            if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region HI
		private void InitializeDataObjects()
		{
            m_viewSwitch = (IEnumParameter)m_data.SafeGet("View Selection");
            EventConnectionManager.Add(m_viewSwitch, ViewSwitch_ValueChanged);
			
			m_isPausing = (IBooleanParameter)m_data.SafeGet("m_isPausing");
            // The & on two bools evaluates both and yields their AND, so for example true & false
            // gives false and the bar cell stays blank.
            m_LimitTest.Value = ((IBooleanParameter)m_data.SafeGet("TxOutputLimitState")).Value & ((IBooleanParameter)m_data.SafeGet("TxOutputSpecOn")).Value;
            EventConnectionManager.Add(m_LimitTest, PassFail_ValueChanged);

            // Both this flag and m_LimitTest feed the same handler, so a change to either
            // re-evaluates the verdict.
            m_PassFail = (IBooleanParameter)m_data.SafeGet("PassFail");
            EventConnectionManager.Add(m_PassFail, PassFail_ValueChanged);


            m_enforceAtten= (IBooleanParameter)m_data.SafeGet("_EnforceAutoAtten");
			// On/off and band are written together by IntPreampStateButton_Click.
			m_intPreampOnOff = (IBooleanParameter)m_data.SafeGet("Internal Preamp");
			m_intPreampBand = (IEnumParameter)m_data.SafeGet("Internal Preamp Band");
        }
		private void SetupHelpContext()
		{
   		}
		private void InitializeDisplayContext()
		{
   		}
		private void CreateSoftPanels()
		{
			// All three buttons share one handler, which tells them apart by their ButtonData.
			m_intPreampPanel = new InternalPreampPanel(m_data);
            m_intPreampPanel.OffButton.Click += new EventHandler(IntPreampStateButton_Click);
            m_intPreampPanel.LowButton.Click += new EventHandler(IntPreampStateButton_Click);
            m_intPreampPanel.FullButton.Click += new EventHandler(IntPreampStateButton_Click);


            DefaultPanel = new SoftPanelActivationInfo(typeof(CWlanViewDisplayPanelInfo), new object[] { m_ParentMeas });
		}
		#endregion

		#region Create Input View
		/// <summary>
		///  Create View 
		/// </summary>
		private void CreateViews()
		{
            // Views are registered in this order, and the result view is activated last, so it is
            // shown first until the view selection changes.
            m_resultView = new SAMResultView(m_manager);
            m_resultView.ViewName = "Result View";
            m_resultView.Dock = System.Windows.Forms.DockStyle.Fill;
            AddView(m_resultView);
            m_parameterEditorView = new AdvancedTableEditorView(m_ParentMeas);
            m_parameterEditorView.ViewName = "Parameter Editor View";
            m_parameterEditorView.Dock = System.Windows.Forms.DockStyle.Fill;
            AddView(m_parameterEditorView);
            m_parameterView = new SAMParameterView(m_ParentMeas);
            m_parameterView.ViewName = "Parameter View";
            m_parameterView.Dock = System.Windows.Forms.DockStyle.Fill;
            AddView(m_parameterView);

            m_RfEnvelopeView = new CWlanRfEnvelopeView(m_data);
            m_RfEnvelopeView.ViewName = "RF Envelope";
            m_RfEnvelopeView.Dock = System.Windows.Forms.DockStyle.Fill;
            AddView(m_RfEnvelopeView);

            m_CWlanPowerView = new CWlanPowerView(m_data);
            m_CWlanPowerView.ViewName = "Power View";
            m_CWlanPowerView.Dock = System.Windows.Forms.DockStyle.Fill;
            AddView(m_CWlanPowerView);


            ActiveView(m_resultView);
        }
		#endregion

		#region SoftButttons Event Handling
		private void IntPreampStateButton_Click(object sender, EventArgs e)
		{
			SoftKeyBase button = (SoftKeyBase)sender;
			// ButtonData is compared as an int against InternalPreampState members; a value
			// matching none changes no parameter.
			switch ((int)button.ButtonData)
			{
				case (int)InternalPreampState.Off:
					m_intPreampOnOff.Value = false;
					break;
				case (int)InternalPreampState.Low:
					// The band is set before the preamp is switched on; Off only clears the on/off
					// flag and leaves the band as it was.
					m_intPreampBand.Value = PreampBand.Low;
					m_intPreampOnOff.Value = true;
					break;
				case (int)InternalPreampState.Full:
					m_intPreampBand.Value = PreampBand.Full;
					m_intPreampOnOff.Value = true;
					break;
			}
			// Runs after every button, matched or not, returning to the panel shown before.
			PanelBase.Previous();
		}

        #endregion

        #region CoreKeyHandling

		protected override void ProcessNextMarkerKey()
		{
			// Core keys without a WLAN menu of their own open a blank panel titled with the key's
			// resource string and its help id.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.MarkerTo, m_Help_MarkerTo));
		}

		protected override void ProcessMarkerFunctionKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.MarkerFunction, m_Help_MarkerFunc));
		}

		protected override void ProcessMarkerKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), "Marker", m_Help_Marker));
		}

		protected override void ProcessPeakSearchKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.PeakSearch, m_Help_PeakSearch));
		}

		protected override void ProcessFrequencyKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), "Freq Channel", m_Help_Freq));
		}

		protected override void ProcessMeasSetupKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.MeasSetup, m_Help_MeasSetup));
        }

        protected override void ProcessNextWindowKey()
        {
            base.ProcessNextWindowKey();
            // After cycling windows, an open Y-scale panel is re-checked so its RF envelope
            // controls stay hidden outside that view.
            UpdateXorYScalePanel();
        }

        private void UpdateXorYScalePanel()
        {
            // Acts only when the current soft panel is the WLAN Y-scale panel; any other panel is
            // left as it is.
            SoftPanelInfo panel = PanelBase.GetCurrentInformation();
            if (panel is CwlanAmpYScalePanelInfo)
            {
                CwlanAmpYScalePanelInfo p = panel as CwlanAmpYScalePanelInfo;
                DoHKEYAmplitude(p);
            }
        }

        protected override void ProcessSpanKey()
		{
           
            if (ActiveViewIsRfEnvelope())
            {

                // Only the RF envelope selection gets a real X-scale panel, built on the data
                // dictionary; other views get a blank Span panel.
                PanelBase.SetContext(new RfEnvXScaleInfo(m_data)); 
                
            }
            else
			 PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.Span));
		}

		protected override void ProcessAmplitudeKey()
		{
            bool isRfEnvelope = ActiveViewIsRfEnvelope();
            if (isRfEnvelope)
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CwlanAmpYScalePanelInfo), new object[] { this, isRfEnvelope })); 
            else
			 PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.AmplitudeYScale));
		}

		protected override void ProcessBWKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.BandWidth, m_Help_BW));
		}
		
		protected override void ProcessTraceKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.TraceDetector, m_Help_TraceDector));
		}

		protected override void ProcessViewDisplayKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CWlanViewDisplayPanelInfo), new object[]{this}, 1));
		}

		protected override void ProcessTriggerKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), m_data, true, false, true));
		}
		protected override void ProcessSweepKey()
		{
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.SweepControl, m_Help_SweepControl));
    	}
		protected override void ProcessUpKey()
        {
           // In the result and parameter views Up scrolls one line back and Down one line forward;
           // other views use the base handling.
           if (CurrentView == m_resultView)
            {
                m_resultView.ResultControl.ScrollLine(-1);
            } 
            else if (CurrentView == m_parameterView)
            {
                m_parameterView.ResultControl.ScrollLine(-1);
            }
            else
                base.ProcessUpKey();
        }

        protected override void ProcessDownKey()
        {
            if (CurrentView == m_resultView)
            {
                m_resultView.ResultControl.ScrollLine(1);
            }
            else if (CurrentView == m_parameterView)
            {
                m_parameterView.ResultControl.ScrollLine(1);
            }
            else
                base.ProcessDownKey();

        }

        protected override void ProcessRightKey()
        {
            // In the result view Right and Left scroll like Down and Up; every other view, the
            // parameter view included, uses the base handling.
            if (CurrentView == m_resultView)
            {
                m_resultView.ResultControl.ScrollLine(1);
            }
            else if (CurrentView == m_parameterView)
            {
                base.ProcessRightKey();
            }
            else
                base.ProcessRightKey();

        }

        protected override void ProcessLeftKey()
        {
            if (CurrentView == m_resultView)
            {
                m_resultView.ResultControl.ScrollLine(-1);
            }
            else if (CurrentView == m_parameterView)
            {
                base.ProcessLeftKey();
            }
            else
                base.ProcessLeftKey();
        }


        public override void DoRpg(int rpgCount)
        {
            // The scroll is queued through ControlsHelper.SafeBeginInvoke with rpgCount captured,
            // instead of running inline.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                if (CurrentView == m_resultView)
                {
                    // Rounds away from zero so any nonzero count moves at least one line: -5 gives
                    // floor(-0.28) = -1, 5 gives ceil(0.28) = 1, 40 gives ceil(2.22) = 3, and 0
                    // gives 0.
                    if (rpgCount < 0)
                    {
                        m_resultView.ResultControl.ScrollLine((int)Math.Floor(rpgCount / RBG_SENSITIVITY));
                    }   
                    else
                        m_resultView.ResultControl.ScrollLine((int)Math.Ceiling(rpgCount / RBG_SENSITIVITY));
                }
                else if (CurrentView == m_parameterView)
                {
                    base.DoRpg(rpgCount);
                }
                else
                    base.DoRpg(rpgCount);

            }
            );
        }

        public override void DoMouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }

        #endregion

        #region Private Methods
        private bool ActiveViewIsRfEnvelope()
        {
            bool retVal = false;
            // Reads the view selection parameter, so this answer can differ from CurrentView while
            // a switch is still queued.
            if ((ViewSelect)m_viewSwitch.Value == ViewSelect.RfEnvelope)
            {
                retVal = true;
            }
            return retVal;
        }

        internal void DoHKEYAmplitude(CwlanAmpYScalePanelInfo yScalePanelInfo)
        {
            // Outside the RF envelope selection, hides reference value, scale per division,
            // reference position and auto scaling; a null panel is ignored.
            if (!ActiveViewIsRfEnvelope() && yScalePanelInfo != null)
            {
                yScalePanelInfo.RefValue.Visible = false;
                yScalePanelInfo.ScalePerDiv.Visible = false;
                yScalePanelInfo.RefPosition.Visible = false;
                yScalePanelInfo.AutoScaling.Visible = false;
            }
        }
        #endregion

        #region HandleDataObjects

        private void ViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate 
            {

                SwitchView();
            }
            );
        }

        private void SwitchView()
        {
            // Any ViewSelect value other than the three handled leaves the active view unchanged.
            ViewSelect viewType = (ViewSelect)m_viewSwitch.Value;
            switch (viewType)
            {
                case ViewSelect.Results:
                    ActiveView(m_resultView);
                    break;

                case ViewSelect.RfEnvelope:
                    ActiveView(m_RfEnvelopeView);
                    break;

                case ViewSelect.Parameter:

                    ActiveView(m_parameterView);
                    IIntParameter selectedNum = m_data.SafeGet<IIntParameter>(SAMParameterNameString.SelectedRowNum);
                    // The selected row number is used minus one as the table index, so row 3 reads
                    // the command entry and key at index 2.
                    object command_parameter = m_manager.ScpiCommandTable.GetByIndex(selectedNum.Value - 1);
                    object key = m_manager.ScpiCommandTable.GetKey(selectedNum.Value - 1);
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SAMParamViewSoftPanel), m_data, command_parameter, key));
                    break;
            }
        }

		#endregion 

		#region Viewrefresh
		#region Measurement
		protected override void DrawResults()
		{
			// The measurement's SyncRoot is held for the whole redraw, including the flag reset
			// below.
			lock (m_ParentMeas.SyncRoot)
			{
				ViewSelect viewType;
				// Without the view selection parameter nothing is drawn.
				if (m_viewSwitch != null)
				{
					viewType = (ViewSelect)m_viewSwitch.Value;
				}
				else
					return;

				// To get current meaurement status.
				bool isMeasUpdating = m_ParentMeas.GetStatusForUpdate();

				// The per-view full draw happens only while the measurement reports an update.
				if (isMeasUpdating)
				{
					switch (viewType)
					{
						case ViewSelect.Results:
							m_resultView.ResultControl.DrawResults();
							break;

						case ViewSelect.RfEnvelope:
							m_RfEnvelopeView.UpdateResults();
							break;

						case ViewSelect.Parameter:
							m_parameterView.ResultControl.DrawValues();
							break;
					}
				}

				// The manager's ResultsRedraw flag is consumed: the result control is rebuilt once
				// and the flag cleared, so later calls skip this until it is set again.
				if (m_manager.ResultsRedraw == true)
				{
					m_resultView.ResultControl.UpdateSamResultControl();
					m_manager.ResultsRedraw = false;
				}

				// Runs on every call, updating the table or parameter values even when the
				// measurement is not updating.
				switch (viewType)
				{
					case ViewSelect.Results:
						m_resultView.ResultControl.UpdateTable();
						break;

					case ViewSelect.Parameter:
						m_parameterView.ResultControl.DrawValues();
						break;
				}
			}
		}

		#endregion

		#endregion

		#region Handle limit state on-off field: Pass Fail

		private void PassFail_ValueChanged(object sender, EventArgs e)
		{
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdatePassFailOnMeasbar();
            }
            );
		}

		private void UpdatePassFailOnMeasbar()
		{
			// Limit test on gives PASS or FAIL from the PassFail flag; limit test off writes a
			// single space to blank the cell.
			if (m_LimitTest.Value)
			{
				if (m_PassFail.Value)
				{
					m_measBar.CellAB = "PASS";
				}
				else
				{
					m_measBar.CellAB = "FAIL";
				}
			}
			else
			{
				m_measBar.CellAB = " ";
			}
		}
		#endregion 

		#region Parameter Event Hander
		/// <summary>
		/// A radio standard change re-applies the current view selection, which for the parameter
		/// view also rebuilds its soft panel.
		/// </summary>
		private void RadioFormat_ValueChanged(object sender, EventArgs e)
		{
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                SwitchView();
            }
            );
		}

        private void SelectedRowNum_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The new row is applied only while the parameter soft panel or the display panel
                // is current; otherwise this handler changes nothing.
                if (PanelBase.CurrentContextInfo is SAMParamViewSoftPanel || PanelBase.CurrentContextInfo is CWlanViewDisplayPanelInfo)
                {
                    // The blank panel is set and the selected object cleared before the panel for
                    // the new row is built.
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankKeyInfo), null));
                    ActiveFunction.SelectedObject = null;

                    IIntParameter selectedNum = m_data.SafeGet<IIntParameter>(SAMParameterNameString.SelectedRowNum);
                    object command_parameter = m_manager.ScpiCommandTable.GetByIndex(selectedNum.Value - 1);
                    object key = m_manager.ScpiCommandTable.GetKey(selectedNum.Value - 1);
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SAMParamViewSoftPanel), m_data, command_parameter, key));
                }
            }
            );
        }

        #endregion

        #region Utilities

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Resources are prepared on show and released on hide before the base handling runs.
            if (Visible)
                PrepareResources();
            else
                ReleaseResources();

            base.OnVisibleChanged(e);
        }

        private void ReleaseResources()
        {
            // For the RF envelope view, release forwards to its graph control, while prepare has
            // an empty body.
            m_RfEnvelopeView.ReleaseResources();
            m_CWlanPowerView.ReleaseResources();
        }

        private void PrepareResources()
        {
            m_RfEnvelopeView.PrepareResources();
            m_CWlanPowerView.PrepareResources();
        }

        private delegate void VoidProcessDelegate();
        #endregion
    }
}
