/*
 * Hosts the power-step measurement screen: it binds the measurement's data dictionary, builds the
 * RF envelope and phase error display pairs, and chooses a layout for them from the view type
 * parameter. Parameter change events are queued onto this control through
 * ControlsHelper.SafeBeginInvoke. These handlers raise table "update needed" flags, re-layout the
 * screen or swap the metric window. DrawResults later reads and clears those flags while it holds
 * the measurement's SyncRoot. Hardkey overrides open the matching soft panel, or raise the marker
 * events for whoever subscribes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Common;
using Agilent.SA.MAC.PowerStep;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.SystemInternal;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.Vsa.DataLib;
using Agilent.SA.CommonMeas.Presentation;
using Agilent.SA.Graph;
using Agilent.SA.Graph.SaGraphObjects;

namespace Agilent.SA.Measurements.PowerStep
{
    [DesignerCategory("")]
    public class PowerStepViewContainer : MeasurementViewContainer
	{
		/// <summary>
		/// Container for designer components; it is disposed first in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// The measurement's data dictionary. Every cached parameter below is looked up from it, so
		/// it must be assigned before InitializeDataObject runs.
		/// </summary>
		IDataDictionary m_data;
		PowerStepMeas m_parentMeas;

		protected SOAppsTerminationProvider m_soAppsTerminationProvider;

		private CommonMeasBar m_measBar;

		private IEnumParameter m_viewType;
		private IEnumParameter m_rfBurstLevelType;
		private IEnumParameter m_measType;
		private IEnumParameter m_measMethod;
		private IEnumParameter m_slotFormat;
		private IEnumParameter m_symbolBoundary;
		private IDoubleParameter m_captureIntvl;
		private IEnumParameter m_ifFilterShape;
		private IBooleanParameter m_rrcFilterState;
		private IBooleanParameter m_rrcFilterAuto;
		private IBooleanParameter m_isPausing;
		
		private MarkerPanelsContainer m_markerPanelsContainer;

		public event EventHandler MarkerHkeyPressed;
		public event EventHandler MarkerPeakSearchHkeyPressed;
		public event EventHandler MarkerToHkeyPressed;
		public event EventHandler MarkerFunctionHkeyPressed;

		private MarkerParamsFacade m_markerParamsFacade;

		public event EventHandler TraceRefreshed;

		/// <summary>
		/// Sets only the name and size. It binds no data and builds no displays or bars, so most
		/// members would fail on this instance.
		/// </summary>
		public PowerStepViewContainer()
		{
			InitializeComponent();
		}

		public PowerStepViewContainer(IMeasurement theMeas, IApplicationView parentView)
		: base(theMeas, parentView)
		{
			// The cast throws if the measurement is not a PowerStepMeas. The constructor relies on
			// that type for SyncRoot and for the dialogs it opens.
			m_parentMeas = (PowerStepMeas)theMeas;
			m_data = ((IDataContainer)m_parentMeas).DataDictionary;
			
			// The termination provider reads the same dictionary, so it is created as soon as
			// m_data is known.
			m_soAppsTerminationProvider = new SOAppsTerminationProvider(m_data);
            TerminationProvider = m_soAppsTerminationProvider;

			InitializeComponent();
			// Parameters must be cached before handlers are attached or the layout is chosen,
			// because both read these fields.
			InitializeDataObject();
			CreateSoftPanels();

			// UpdateAssociations and the bar's own event wiring come after the bar is added and
			// assigned as MeasurementBar.
			m_measBar = new CommonMeasBar((IMeasurement)m_parentMeas, false, true, true);
			
			this.Controls.Add(m_measBar);
			MeasurementBar = m_measBar; 
			UpdateAssociations(); 
			InitializeValueChangedEvents();
			m_measBar.InitializeValueChangedEvents(EventConnectionManager);			
			UseSplitterLayout();
			// AddDisplays must precede UpdateLayout, which puts these windows into layouts. It
			// must also precede the marker setup, whose graph properties reach into the windows.
			AddDisplays();
			UpdateLayout();

			m_markerParamsFacade = new MarkerParamsFacade(
				m_parentMeas, RFEnvelopeGraph, PhaseErrorGraph, this);
			m_markerPanelsContainer = new MarkerPanelsContainer((IMeasurement)m_parentMeas,
				parentView.PanelBase, RFEnvelopeGraph, PhaseErrorGraph,
				m_markerParamsFacade, this);
			// The facade and the panels container refer to each other, so the facade is completed
			// only after the container exists.
			m_markerParamsFacade.Initialize(m_markerPanelsContainer);

			IsDynamic = false;
		}

		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_markerPanelsContainer != null)
                {
                    m_markerPanelsContainer.Dispose();
                    m_markerPanelsContainer = null;
                }

                if (m_measBar != null)
                {
                    // The bar's active-function selection is cleared before the bar is disposed.
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                }
            }
            
			base.Dispose( disposing ); 
		} 

		#region Component Designer generated code
		
		private void InitializeComponent()
		{
			this.Name = NameStringDisplay.PowerStepViewContainer;
			this.Size = new System.Drawing.Size(784, 536);
		}
		#endregion
		
		/// <summary>
		/// Caches the parameters that the handlers and layout code read. An exception from any
		/// lookup or cast is logged. Fields assigned before the failure keep their values, and
		/// those after it stay null.
		/// </summary>
		void InitializeDataObject()
		{
			try
			{
				m_viewType = 
					m_data.SafeGet<IEnumParameter>(NameStringDisplay.ViewType);

				m_ifFilterShape = 
					m_data.SafeGet<IEnumParameter>("Filter Type");
				
				// Unlike the SafeGet calls, these are direct indexer lookups with casts, so a
				// wrong parameter type throws InvalidCastException here.
				m_measType = (IEnumParameter)m_data["Meas Type"];
				m_measMethod = (IEnumParameter)m_data["Meas Method"];
				m_rrcFilterState = (IBooleanParameter)m_data["RRC Filter State"];
				m_rrcFilterAuto = (IBooleanParameter)m_data["RRC Filter Auto"];
				m_slotFormat = (IEnumParameter)m_data["Slot Format"];
				m_symbolBoundary = (IEnumParameter)m_data["Symbol Boundary MS"];
				m_captureIntvl = (IDoubleParameter)m_data["Capture Interval"];
				m_rfBurstLevelType = (IEnumParameter)m_data["RFBurst Trigger Level Type"];
				
				// The same key string is passed to the sweep panel in ProcessSweepKey.
				m_isPausing = m_data.SafeGet<IBooleanParameter>("m_isPausing");
				
			}
			catch(Exception ex)
			{
				MessageLogger.Instance.Publish(
					"PowerStepViewContainer.InitializeDataObject",
					System.Diagnostics.EventLogEntryType.Error,
					ex.ToString()
					);
			}
		}

		/// <summary>
		/// Attaches handlers through EventConnectionManager. If one lookup or Add throws, the error
		/// is logged and the handlers after it are not attached.
		/// </summary>
		void InitializeValueChangedEvents()
		{
			try
			{
				EventConnectionManager.Add(m_measType, 
					new EventHandler(OnMeasType_ValueChanged));

				EventConnectionManager.Add(m_measMethod, 
					new EventHandler(OnMeasMethod_ValueChanged));
				
				EventConnectionManager.Add(m_viewType,
					new EventHandler(OnViewType_ValueChanged));

				// The dirty-marker, measuring and slot-number parameters are not cached in fields;
				// their handlers look them up again when they run.
				IBooleanParameter dirtyMkrEnable = m_data.SafeGet<IBooleanParameter>(
					"DirtyMarker");
				EventConnectionManager.Add(
					dirtyMkrEnable, new EventHandler(OnDirtyMarkerFlag_ValueChanged));

				IBooleanParameter isMeasuring = m_data.SafeGet<IBooleanParameter>(
					"Measuring Flag");
				EventConnectionManager.Add(
					isMeasuring, new EventHandler(OnMeasuringFlag_ValueChanged));

				IEnumParameter slotNum = m_data.SafeGet<IEnumParameter>(
					"Slot Number");
				EventConnectionManager.Add(
					slotNum, new EventHandler(OnSlotNumber_ValueChanged));
			}
			catch(Exception ex)
			{
				MessageLogger.Instance.Publish(
					"PowerStepViewContainer.InitializeValueChangedEvents",
					System.Diagnostics.EventLogEntryType.Error,
					ex.ToString()
					);
			}
		}

		#region SoftPanel Handling

		private void CreateSoftPanels()
		{
			try
			{					
				CreateAutoCoupleMenu();
				CreateSourceMenu();
				// Runs only if both menu builders return without throwing.
				SetSoftPanelAutoControl(true);
			}
			catch(Exception ex)
			{
				MessageLogger.Instance.Publish(
					"PowerStepViewContainer.CreateSoftPanel",
					System.Diagnostics.EventLogEntryType.Error,
					ex.ToString()
					);
			}
			
			// Placed outside the try, so the default frequency panel is set even when menu
			// creation fails.
			DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo),
				new object[]{Measurement, true, false});	
		}
		
		void CreateAutoCoupleMenu()
		{
		}

		void CreateSourceMenu()
		{
		}

		#endregion

		#region Create sub-windows (Displays, LayoutCreators, Tables)

		/// <summary>
		/// Creates the four result windows and initializes each one with the measurement. Each
		/// control name equals its result name.
		/// </summary>
		void AddDisplays()
		{
			_rfEnvelopeTraceWindow = new RFEnvelopeTraceResult();
			_rfEnvelopeTraceWindow.Name = _rfEnvelopeTraceWindow.ResultName =
				"_rfEnvelopeTraceWindow";
			_rfEnvelopeTraceWindow.Initialize(m_parentMeas);

			_rfEnvelopeTextWindow = new RFEnvelopeTextResult();
			_rfEnvelopeTextWindow.Name = _rfEnvelopeTextWindow.ResultName =
				"_rfEnvelopeTextWindow";
			_rfEnvelopeTextWindow.Initialize(m_parentMeas);

			_phaseErrTraceWindow = new PhaseErrTraceResult();
			_phaseErrTraceWindow.Name = _phaseErrTraceWindow.ResultName =
				"_phaseErrTraceWindow";
			_phaseErrTraceWindow.Initialize(m_parentMeas);

			_phaseErrTextWindow = new PhaseErrTextResult();
			_phaseErrTextWindow.Name = _phaseErrTextWindow.ResultName =
				"_phaseErrTextWindow";
			_phaseErrTextWindow.Initialize(m_parentMeas);
		}

		/// <summary>
		/// Builds a layout the first time a view family is shown and reuses it afterwards. Then it
		/// activates that layout and resizes. View type values outside the four handled cases leave
		/// the active layout unchanged.
		/// </summary>
		void UpdateLayout()
		{
			List<Control> displayList = new List<Control>();
			// Re-reads the view type parameter, so SetSize and DrawResults see the current value.
			m_viewType = m_data.SafeGetValue<IEnumParameter>(NameStringDisplay.ViewType);
			switch ((EnumViewType)m_viewType.Value)
			{
				case EnumViewType.PowerAndModulation:
				case EnumViewType.SlotPwr:
				case EnumViewType.SlotPwrTable:
					// displayList is filled only when the named layout does not exist yet, so
					// windows are never added to a layout twice.
					if (!FindLayout("PconRfEnvelope"))
					{
						displayList.Add(_rfEnvelopeTraceWindow);
						displayList.Add(_rfEnvelopeTextWindow);
						AddLayout("PconRfEnvelope", LayoutType.Vertical, displayList);
					}
					ActiveLayout("PconRfEnvelope");
					break;
				
				case EnumViewType.PhaseError:
					if (!FindLayout("PconPhaseError"))
					{
						displayList.Add(_phaseErrTraceWindow);
						displayList.Add(_phaseErrTextWindow);
						AddLayout("PconPhaseError", LayoutType.Vertical, displayList);
					}
					ActiveLayout("PconPhaseError");
					break;
					
			}
			SetSize();
		}

		/// <summary>
		/// Gives the active trace window 60% of the client height and the text window the rest. For
		/// example, a height of 536 gives 321 to the trace (536 × 0.6 = 321.6, truncated) and 215
		/// to the text. Nothing is sized until m_viewType is cached.
		/// </summary>
		protected override void SetSize()
		{
			int w = this.ViewClientSize.Width;
			int h = this.ViewClientSize.Height;
			// The truncating cast leaves any rounding remainder in h - trac_h. The two heights
			// therefore always add up to h.
			int trac_h = (int)(h * 0.6);

			if (m_viewType != null)
			{
				switch ((EnumViewType)m_viewType.Value)
				{
					case EnumViewType.PowerAndModulation:
					case EnumViewType.SlotPwr:
					case EnumViewType.SlotPwrTable:
						if (_rfEnvelopeTraceWindow != null)
						{
							_rfEnvelopeTraceWindow.DesiredSize = new Size(w, trac_h);
						}

						if (_rfEnvelopeTextWindow != null)
						{
							_rfEnvelopeTextWindow.DesiredSize = new Size(w, h - trac_h);
						}
						break;
					case EnumViewType.PhaseError:
						if (_phaseErrTraceWindow != null)
						{
							_phaseErrTraceWindow.DesiredSize = new Size(w, trac_h);
						}

						if (_phaseErrTextWindow != null)
						{
							_phaseErrTextWindow.DesiredSize = new Size(w, h - trac_h);
						}
						break;
				}

				SizeLayout();
			}
		}

		#endregion

		#region Key Process Methods

		protected override void ProcessFrequencyKey()
		{
			// The Frequency key makes Center Frequency the active function before it opens the
			// frequency panel.
			ActiveFunction.SelectedObject = 
				m_data.SafeGet<IFrequencyParameter>("Center Frequency");

			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo),
				new object[]{Measurement, true, false}));
		}
	
		protected override void ProcessSpanKey()
		{
			DoHKEYSpan();
		}

		private void DoHKEYSpan()
		{
				PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PsXScalePanelInfo)));
		}

		protected override void ProcessAmplitudeKey()
		{
			DoHKEYAmplitude();
		}

		private void DoHKEYAmplitude() 
		{
			// The y-scale panel gets this container as its only argument.
			object[] o = new object[]{ this, };
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PowerStepYScalePanelInfo), o));
		}

		protected override void ProcessAutoCoupleKey()
		{
			base.ProcessAutoCoupleKey();
		}

		protected override void ProcessSourceKey()
		{
		}
		
		protected override void ProcessTriggerKey()
		{
			// _dataDictionary is the dictionary inherited from the base class. ProcessKeys, by
			// contrast, uses the m_data field.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), 
				new object[]{_dataDictionary, true, true, true}));
		}

		protected override void ProcessSweepKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo),
				new object[]{_dataDictionary, "m_isPausing", 16081, 16079}));
		}
		protected override void ProcessViewDisplayKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PsViewDisplayPanelInfo), new object[]{_dataDictionary, this}));
		}

		protected override void ProcessTraceKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[]{SoftpanelResources.TraceDetector, 16083}));
		}
	
		protected override void ProcessBWKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BwPanelInfo)));
		}

		protected override void ProcessMarkerKey()
		{
			// The marker hardkeys do nothing here except raise events. With no subscriber,
			// pressing the key has no effect.
			if (MarkerHkeyPressed != null)
			{
				MarkerHkeyPressed(this, new EventArgs());
			}
		}

		protected override void ProcessNextMarkerKey()
		{
			if (MarkerToHkeyPressed != null)
			{
				MarkerToHkeyPressed(this, new EventArgs());
			}
		}

		protected override void ProcessPeakSearchKey()
		{
			// In help mode the key shows help topic 16065 and returns. Neither the base peak
			// search nor the event runs.
			if (AppHelpProvider.State)
			{
				AppHelpProvider.Show(16065);
				return;
			}
			base.ProcessPeakSearchKey();

			if (MarkerPeakSearchHkeyPressed != null)
			{
				MarkerPeakSearchHkeyPressed(this, new EventArgs());
			}
		}

		protected override void ProcessMarkerFunctionKey()
		{
			if (MarkerFunctionHkeyPressed != null)
			{
				MarkerFunctionHkeyPressed(this, new EventArgs());
			}
		}

		protected override void ProcessMeasSetupKey()
		{
			// Refreshes the theme color, then opens the measurement setup panel.
			UpdateMenus();
			SetContextMeasSetupMenu();
		}

        // Delegate the keyboard input to SoftPanel's control.
        protected override void ProcessNumericKeys(System.Windows.Forms.Keys keyData)
        {
            if (this.ActiveFunction != null && this.ActiveFunction.SelectedObject != null)
            {
                // Digits typed while Scramble Code Hex is the active function go to a hex entry
                // panel instead of the normal numeric entry.
                if (this.ActiveFunction.SelectedObject.Equals(this._dataDictionary["Scramble Code Hex"]))
                {
					// If no panel context is current, the key is dropped.
					if (this.PanelBase.CurrentContextInfo != null)
					{
						HexInputPanelInfo hexInputPanelInfo = this.PanelBase.CurrentContextInfo as HexInputPanelInfo;
						if (hexInputPanelInfo != null)
						{
                            hexInputPanelInfo.NumericKeyHandling(keyData);
                        }
                        else
                        {
                            // The first digit opens the hex panel and is not passed on. Only later
                            // digits reach NumericKeyHandling.
                            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(HexInputPanelInfo), new object[]{_dataDictionary,
                                this, "Scramble Code Hex", "Scramble Code", -1, 6}));
                        }
                    }
                }
                else
                {
                    base.ProcessNumericKeys(keyData);
                }
            }
            else
                base.ProcessNumericKeys(keyData);
        }

        // Delegate the keyboard input to SoftPanel's control.
        protected override void ProcessEnterKey()
        {
            if (this.ActiveFunction != null && this.ActiveFunction.SelectedObject != null)
            {
                // Enter on the hex parameter is consumed. It commits only when the hex panel is
                // the current context; otherwise it does nothing.
                if (this.ActiveFunction.SelectedObject.Equals(this._dataDictionary["Scramble Code Hex"]))
                {
                    if (this.PanelBase.CurrentContextInfo != null)
                    {
                        HexInputPanelInfo hexInputPanelInfo = this.PanelBase.CurrentContextInfo as HexInputPanelInfo;
                        if (hexInputPanelInfo != null)
                        {
                            hexInputPanelInfo.EnterKeyHandling();
                        }
                    }
                }
                else
                {
                    base.ProcessEnterKey();
                }
            }
            else
                base.ProcessEnterKey();
        }

        // Delegate the keyboard input to SoftPanel's control.
        public override void ProcessKeys(Keys e)
        {
            // Up and Down are swallowed while the hex parameter is active. All other keys go to
            // the base handler.
            if (e == Keys.Down || e == Keys.Up)
            {
                if (this.ActiveFunction != null && this.ActiveFunction.SelectedObject != null)
                { 
                    if (this.ActiveFunction.SelectedObject.Equals(this.m_data["Scramble Code Hex"]))
                    {
                        return;
                    }
                }
            }

            base.ProcessKeys(e);
        }

		#endregion

		private void OnViewType_ValueChanged(object sender, EventArgs e)
		{
			// The re-layout is queued on this control rather than run directly in the parameter's
			// change callback.
			MethodInvoker mi = new MethodInvoker(UpdateLayout);
			ControlsHelper.SafeBeginInvoke(this, mi);
		}
		
		/// <summary>
		/// Process measurement type change.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e">Event args</param>
		void OnMeasType_ValueChanged(object sender, EventArgs e)
		{
			// The order matters. The capture interval is corrected first, then the theme and the
			// setup panel are refreshed, and the metric window is swapped last.
			MethodInvoker changeMeasTypeDelegate = new MethodInvoker(delegate()
			{
				CheckCaptureInterval();
				UpdateMenus();
				UpdateMeasSetupMenu();
				SwitchMetricWindow();
			});
			ControlsHelper.SafeBeginInvoke(this, changeMeasTypeDelegate);
		}

		private void CheckCaptureInterval()
		{
			// In Modulation, a capture interval of exactly 8 is reset to 4. Any other value, and
			// any value in other measurement types, is left as it is.
			if ((MeasTypeEnum)m_measType.Value == MeasTypeEnum.Modulation &&
			    m_captureIntvl.Value == 8)
			{
				m_captureIntvl.Value = 4;
			}
		}

		void UpdateMenus()
		{
			UpdateThemeColor();
		}
		
		private void SetContextMeasSetupMenu()
		{
			PanelBase.SetContext(
				new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo),
				new object[]{_dataDictionary, Measurement as PowerStepMeas, this}));		
		}

		private void UpdateMeasSetupMenu()
		{
			// Reopens the setup panel only if it is the one showing. It steps back to the previous
			// context and rebuilds the panel, so the panel reflects the new measurement type.
			if (this.PanelBase.CurrentContextInfo != null && this.PanelBase.CurrentContextInfo is MeasSetupPanelInfo)
			{
				PanelBase.Previous();
				SetContextMeasSetupMenu();
			}		
		}

		/// <summary>
		/// Switch Metric Window.
		/// </summary>
		private void SwitchMetricWindow()
		{
			// PRACH shows the PRACH power results; every other type shows the slot power results.
			// The chosen window is moved to child index 0 and becomes DefaultMetrics.
			if ((MeasTypeEnum)m_measType.Value == MeasTypeEnum.PRACH)
			{
				RfEnvelopeTextWindow.Controls.Add(RfEnvelopeTextWindow.m_prachPowerResultsWindow);
				RfEnvelopeTextWindow.Controls.SetChildIndex(RfEnvelopeTextWindow.m_prachPowerResultsWindow, 0);			
				RfEnvelopeTextWindow.DefaultMetrics = RfEnvelopeTextWindow.m_prachPowerResultsWindow;
			}
			else
			{
				RfEnvelopeTextWindow.Controls.Add(RfEnvelopeTextWindow.m_slotPowerResultsWindow);
				RfEnvelopeTextWindow.Controls.SetChildIndex(RfEnvelopeTextWindow.m_slotPowerResultsWindow, 0);
				RfEnvelopeTextWindow.DefaultMetrics = RfEnvelopeTextWindow.m_slotPowerResultsWindow;
			}
		}

		/// <summary>
		/// Runs directly in the parameter callback, not queued on the control. While RRC Filter
		/// Auto is on, any non-default method turns the RRC filter on and the default method turns
		/// it off. When Auto is off, the filter state is left alone.
		/// </summary>
		void OnMeasMethod_ValueChanged(object sender, EventArgs e)
		{
			MeasMethodEnum method = (MeasMethodEnum)m_measMethod.Value;
			if (method != default(MeasMethodEnum))
			{
				if (m_rrcFilterAuto.Value)
				{
					m_rrcFilterState.Value = true;
				}
			}
			else
			{
				if (m_rrcFilterAuto.Value)
				{
					m_rrcFilterState.Value = false;
				}
			}
		}

		/// <summary>
		/// Shows or hides the dirty marker on all five graphs and tables in both view families,
		/// then invalidates each one so it repaints.
		/// </summary>
		void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
		{
			MethodInvoker dlgt = new MethodInvoker(delegate()
			{
				bool mkrEnable = 
					m_data.SafeGet<IBooleanParameter>("DirtyMarker").Value;
				RFEnvelopeGraph.DirtyMarker.Visible = mkrEnable;
				SlotPowerTextWindow.DirtyMarker.Visible = mkrEnable;
				PRACHPowerTextWindow.DirtyMarker.Visible = mkrEnable;
				PhaseErrorGraph.DirtyMarker.Visible = mkrEnable;
				PhaseErrorTextWindow.DirtyMarker.Visible = mkrEnable;
				RFEnvelopeGraph.Invalidate(false);
				SlotPowerTextWindow.Invalidate(false);
				PRACHPowerTextWindow.Invalidate(false);
				PhaseErrorGraph.Invalidate(false);
				PhaseErrorTextWindow.Invalidate(false);
			});
			ControlsHelper.SafeBeginInvoke(this, dlgt);
		}

		/// <summary>
		/// A slot change always marks the power table for refresh. It marks the phase table only in
		/// Modulation. DrawResults clears these flags after it redraws.
		/// </summary>
		private void OnSlotNumber_ValueChanged(object sender, EventArgs e)
		{
			MethodInvoker dlgt = new MethodInvoker(delegate()
			{
				if ((MeasTypeEnum)m_measType.Value == MeasTypeEnum.Modulation)
				{
					m_data.SafeGet<IBooleanParameter>("Phase Table Update Needed").Value = true;
				}

				// Update PowerTable.
				m_data.SafeGet<IBooleanParameter>("Power Table Update Needed").Value = true;
			});
			ControlsHelper.SafeBeginInvoke(this, dlgt);
		}
		
		/// <summary>
		/// Same flagging as a slot change, triggered when the measuring flag changes.
		/// </summary>
		void OnMeasuringFlag_ValueChanged(object sender, EventArgs e)
		{
			MethodInvoker dlgt = new MethodInvoker(delegate()
			{
				if ((MeasTypeEnum)m_measType.Value == MeasTypeEnum.Modulation)
				{
					m_data.SafeGet<IBooleanParameter>("Phase Table Update Needed").Value = true;
				}

				// Update PowerTable.
				m_data.SafeGet<IBooleanParameter>("Power Table Update Needed").Value = true;
			});
			ControlsHelper.SafeBeginInvoke(this, dlgt);
		}
		
		/// <summary>
		/// Holds the measurement's SyncRoot while it redraws, so results are not read while the
		/// measurement holds the same lock. TraceRefreshed is raised inside the lock.
		/// </summary>
		protected override void DrawResults()
		{
			lock (m_parentMeas.SyncRoot)
			{
				switch ((EnumViewType)m_viewType.Value)
				{
					case EnumViewType.PhaseError:
						UpdateViewForPhaseErrorView();
						break;
					case EnumViewType.PowerAndModulation:
					case EnumViewType.SlotPwr:
					case EnumViewType.SlotPwrTable:
					// Any view type that is not PhaseError, including unknown values, draws the RF
					// envelope view.
					default:
						UpdateViewForRFEnvelopeView();
						break;
				}

				if (TraceRefreshed != null)
					TraceRefreshed(this, EventArgs.Empty);
			}
		}

		private void UpdateViewForPhaseErrorView()
		{
			// The trace redraws on every call, but the table redraws only when its update flag is
			// set. The flag is then cleared, so the next draw skips the table until a handler sets
			// it again.
			PhaseErrTraceWindow.UpdateResults();
			
			IBooleanParameter updateData = 
				m_data.SafeGet<IBooleanParameter>("Phase Table Update Needed");
			if (updateData.Value)
			{
				PhaseErrTextWindow.UpdateResults();
				updateData.Value = false;
			}
		}

		private void UpdateViewForRFEnvelopeView()
		{			
			// Same pattern as the phase error view, but using the power table flag.
			RfEnvelopeTraceWindow.UpdateResults();
			
			IBooleanParameter updateDate = 
				m_data.SafeGet<IBooleanParameter>("Power Table Update Needed");
			if (updateDate.Value)
			{
				RfEnvelopeTextWindow.UpdateResults();
				updateDate.Value = false;
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			// Trace resources are released when the view is hidden. Nothing here reacquires them
			// when it is shown again.
			if (!Visible)
			{
				ReleaseResources();
			}
		}

		void ReleaseResources()
		{
			// Both trace windows are released, whichever view is active.
			RfEnvelopeTraceWindow.ReleaseResources();
			PhaseErrTraceWindow.ReleaseResources();
		}

		public PhaseErrTraceResult PhaseErrTraceWindow
		{
			get
			{
				return _phaseErrTraceWindow;
			}

			set
			{
				_phaseErrTraceWindow = value;
			}
		}

		public PhaseErrTextResult PhaseErrTextWindow
		{
			get
			{
				return _phaseErrTextWindow;
			}

			set
			{
				_phaseErrTextWindow = value;
			}
		}

		/// <summary>
		/// Reaches into the trace window, so it throws NullReferenceException if AddDisplays has
		/// not run. The same holds for the other graph and table accessors below.
		/// </summary>
		public PconPhaseErrorGraph PhaseErrorGraph
		{
			get
			{
				return PhaseErrTraceWindow.m_phaseErrorTraceGraph;
			}
		}

		public PconSlotPhaseResultDisplay PhaseErrorTextWindow
		{
			get
			{
				return PhaseErrTextWindow.m_slotPhaseResultsWindow;
			}
		}

		public RFEnvelopeTraceResult RfEnvelopeTraceWindow
		{
			get
			{
				return _rfEnvelopeTraceWindow;
			}

			set
			{
				_rfEnvelopeTraceWindow = value;
			}
		}

		public RFEnvelopeTextResult RfEnvelopeTextWindow
		{
			get
			{
				return _rfEnvelopeTextWindow;
			}

			set
			{
				_rfEnvelopeTextWindow = value;
			}
		}

		public PconRfEnvelopeGraph RFEnvelopeGraph
		{
			get
			{
				return RfEnvelopeTraceWindow.m_rfEnvelopeTraceGraph;
			}
		}

		public PconSlotPowerResultDisplay SlotPowerTextWindow
		{
			get
			{
				return RfEnvelopeTextWindow.m_slotPowerResultsWindow;
			}
		}

		public PconPRACHPowerResultDisplay PRACHPowerTextWindow
		{
			get
			{
				// This window is added to the text window's controls only when SwitchMetricWindow
				// selects it.
				return RfEnvelopeTextWindow.m_prachPowerResultsWindow;
			}
		}

		private PhaseErrTraceResult _phaseErrTraceWindow;

		private PhaseErrTextResult _phaseErrTextWindow;

		private RFEnvelopeTraceResult _rfEnvelopeTraceWindow;

		private RFEnvelopeTextResult _rfEnvelopeTextWindow;
	}
}
