/*
 * Hosts a VSA measurement's display: a measurement bar on top and a single trace view, with
 * hardkeys routed to the matching soft panels. The constructor builds and binds the bar, creates
 * and activates the trace view, and subscribes to two preset events. A mode preset sets a pending
 * flag and reattaches a one-shot swap handler. The application preset then calls PresetDefaultView
 * when the measurement is current or the flag is pending, and the swap handler calls
 * OnFirstShowing once the measurement becomes current. Derived classes use SetResults, SetFormats
 * and XScaleTrace, which write trace settings into the data dictionary by 1-based trace number.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.UI.VSA.Common.Constants;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using System.Resources;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.VSA.Display 
{
	using MarkerPanel = Agilent.SA.UI.VSA.Common.MarkerPanel;
	[DesignerCategory("")]
	public class VsaMeasViewContainer : MeasurementViewContainer
	{
		/// <summary>
		/// The only view this container creates; its result and draw-engine controls are handed to
		/// the measurement in ConnectMeasurementToDisplay.
		/// </summary>
		Measurements.VSA.Display.Views.VsaTraceView _measView;
		/// <summary>
		/// Set by OnModePreset after a mode recall or log-on finish and cleared by
		/// OnMeasurementPreset, so the default view is preset even when this measurement is not
		/// current at that moment.
		/// </summary>
		bool _needsViewPreset = false;

		public VsaMeasViewContainer(IMeasurement theMeas, IApplicationView parentView) : base(theMeas, parentView)
		{
            // The bar must exist before InitializeComponent, which sets its cells, docking and
            // size and adds it to Controls; BindData then runs on the laid-out bar.
            MeasurementBar = CreateMeasurementBar();
			InitializeComponent();
			VsaMeasurementBar.BindData(theMeas);
			UpdateAssociations();
			InitializeViews();
			TerminationProvider = new VsaTerminationProvider(theMeas.DataDictionary);
			DefaultPanel = new SoftPanelActivationInfo(typeof(FrequencyPanel));

			((ISaveRecallable)((IDataContainer)theMeas.ParentApplication).DataDictionary).Presetted += new EventHandler (OnModePreset);
			// The mode dictionary's Presetted event goes to OnModePreset and the application's
			// goes to OnMeasurementPreset; together they decide when PresetDefaultView runs.
			theMeas.ParentApplication.Presetted += new System.EventHandler(this.OnMeasurementPreset);
		}

		/// <summary>
		/// Expects e to be a SaveRecallTypeArgs.
		/// </summary>
		private void OnModePreset(Object sender, System.EventArgs e)
		{
			// Attach the swapped routine
			_measurement.ParentApplication.MeasurementSwappedEvent -= new EventHandler(OnMeasurementSwapped);
			// Removing before adding keeps at most one swap handler attached however many presets
			// occur; OnMeasurementSwapped detaches itself after it acts, and this re-arms it.
			_measurement.ParentApplication.MeasurementSwappedEvent += new EventHandler(OnMeasurementSwapped);
			// Either ModeRecallFinish or LogOnFinished marks a pending view preset; other
			// save/recall types leave the flag as it was.
			if ((((SaveRecallTypeArgs)e).Type & (SaveRecallType.ModeRecallFinish | SaveRecallType.LogOnFinished)) != 0)
				_needsViewPreset = true;
		}

		/// <summary>
		/// Called from this class's constructor, before a derived constructor body has run, so an
		/// override must not depend on state set there.
		/// </summary>
		protected virtual VsaMeasBar CreateMeasurementBar()
		{
		    return new VsaMeasBar(EventConnectionManager);
		}

		/// <summary>
		/// Null when the bar built by CreateMeasurementBar is not a VsaMeasBar.
		/// </summary>
		protected VsaMeasBar VsaMeasurementBar
		{
		    get { return MeasurementBar as VsaMeasBar; }
		}

	    #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// _measBar
			// 
            this.MeasurementBar.BarState = MeasurementBar.MeasBarState.Normal;
            this.MeasurementBar.CellA0 = "CellA0";
            this.MeasurementBar.CellA0Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellA1 = "CellA1";
            this.MeasurementBar.CellA1Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellA2 = "CellA2";
            this.MeasurementBar.CellA2Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellA3 = "CellA3";
            this.MeasurementBar.CellA3Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellAB = "PASS";
            this.MeasurementBar.CellABStyle = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellB0 = "CellB0";
            this.MeasurementBar.CellB0Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellB1 = "CellB1";
            this.MeasurementBar.CellB1Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellB2 = "CellB2";
            this.MeasurementBar.CellB2Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellB3 = "CellB3";
            this.MeasurementBar.CellB3Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellE0 = "CellE0";
            this.MeasurementBar.CellE0Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellE1 = "CellE1";
            this.MeasurementBar.CellE1Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellE2 = "CellE2";
            this.MeasurementBar.CellE2Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellF0 = "CellF0";
            this.MeasurementBar.CellF0Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellF1 = "CellF1";
            this.MeasurementBar.CellF1Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellF2 = "CellF2";
            this.MeasurementBar.CellF2Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellG0 = "CellG0";
            this.MeasurementBar.CellG0Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellG1 = "CellG1";
            this.MeasurementBar.CellG1Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellG2 = "CellG2";
            this.MeasurementBar.CellG2Style = System.Drawing.FontStyle.Regular;
            this.MeasurementBar.CellVisible = false;
            this.MeasurementBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.MeasurementBar.Floppy = false;
            this.MeasurementBar.Images = true;
            this.MeasurementBar.Location = new System.Drawing.Point(0, 0);
            this.MeasurementBar.Name = "_measBar";
            this.MeasurementBar.Single = false;
            this.MeasurementBar.Size = new System.Drawing.Size(856, 58);
			this.MeasurementBar.TabIndex = 0;
            this.MeasurementBar.UseCellAB = true;
			// 
			// VsaMeasViewContainer
			// 
			this.Controls.Add(this.MeasurementBar);
			this.Name = "VsaMeasViewContainer";
            this.Size = new System.Drawing.Size(856, 528);
			this.ResumeLayout(false);

		} 
		#endregion

		
		
		/// <summary>
		/// Runs on every measurement swap while attached, but acts only once this container's
		/// measurement is a VsaMeasurementBase and is current; it then detaches, so OnFirstShowing
		/// runs once per mode preset.
		/// </summary>
		private void OnMeasurementSwapped(Object sender, System.EventArgs e)
		{	
			VsaMeasurementBase vsaMeas = _measurement as VsaMeasurementBase;
			if (vsaMeas != null && vsaMeas.IsCurrentMeas)
			{
				// no need to attach this function again
				ParentView.Application.MeasurementSwappedEvent -= new System.EventHandler(this.OnMeasurementSwapped);
				OnFirstShowing ();
			}
		}

		/// <summary>
		/// Empty hook; runs the first time the measurement is current after each mode preset.
		/// </summary>
		protected virtual void OnFirstShowing ()
		{
			// To be implemented in the derived meas class
		}
		

		#region IMeasViewContainer Members
		/// <summary>
		/// Called by the constructor and needed before ConnectMeasurementToDisplay, which reads
		/// _measView. The view is added and made active before Initialize receives the measurement.
		/// </summary>
		public void InitializeViews()
		{
			_measView = new Measurements.VSA.Display.Views.VsaTraceView(DataDictionary);
			_measView.ViewName = "VsaTraceView";
			AddView(_measView);
			ActiveView(_measView);
			_measView.Initialize(Measurement);
		}

		/// <summary>
		/// Requires the measurement to be a VsaMeasurementBase; the UI synchronizer is passed
		/// through with the view's controls.
		/// </summary>
		public void ConnectMeasurementToDisplay(ISynchronizeInvoke uiSync)
		{
			(Measurement as VsaMeasurementBase).ConnectDisplay(_measView.ResultControls, _measView.DrawEngineControls, uiSync);
		}
		#endregion

		#region keys redirection - panel switching
		protected override void ProcessFrequencyKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FrequencyPanel)));
		}
		protected override void ProcessSpanKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpanPanel)));
		}
		protected override void ProcessAmplitudeKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AmptdPanel)));
		}
		protected override void ProcessZoomKey()
		{
			// Does nothing when no view is active.
			if (_activeView != null)
			{
				_activeView.ZoomWindow();
			}
		}
		protected override void ProcessInputOutputKey()
		{
			var meas = Measurement as MeasurementBase;
			// Measurements that are not MeasurementBase get no panel at all.
			if (meas != null)
			{
				// The two calls differ only in the second panel argument: Enabled when amplitude
				// correction is on, Disabled otherwise.
				if (AmplitudeCorrectionUtilities.IsAmplitudeCorrectionEnabled(meas.MeasConfig))
				{
					PanelBase.SetContext(new SoftPanelActivationInfo(typeof(InputOutputPanel), new object[] { this, KeyState.Enabled, null, null, KeyState.Disabled, KeyState.Disabled }));
				}
				else
				{
					PanelBase.SetContext(new SoftPanelActivationInfo(typeof(InputOutputPanel), new object[] { this, KeyState.Disabled, null, null, KeyState.Disabled, KeyState.Disabled }));
				}
			}
		}
		protected override void ProcessViewDisplayKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanel), new object[] { this }));
		}

		protected override void ProcessTraceKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanel)));
		}
		protected override void ProcessMeasSetupKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanel)));
		}
		protected override void ProcessBWKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BwPanel)));
		}
		protected override void ProcessTriggerKey()
		{
			// With playback on, the trigger key opens the playback trigger panel instead of the
			// normal one; PlaybackOn must be a boolean parameter for this cast.
			var playbackOnParameter = (IBooleanParameter) DataDictionary[NameStringRecord.PlaybackOn];
			if (playbackOnParameter.Value)
			{
				PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlaybackTriggerPanel)));

			}
			else
			{
				PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanel)));
			}
		}
		protected override void ProcessSweepKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SweepControlPanel)));
		}
		protected override void ProcessMarkerKey()
		{
			// Because borders around the marker soft keys change depending on
			// whether or not a marker is off/on, we need some extra logic 
			// when switching to the marker panel.
			SoftPanelInfo info = PanelBase.GetCurrentInformation();
			// Pressing Marker while the marker panel is already shown turns on the lowest unused
			// marker before the panel is reactivated.
			if (info != null && info.GetType() == typeof(MarkerPanel))
			{
				MarkerPanel markerPanel = info as MarkerPanel;
				if (markerPanel != null)
				{
					markerPanel.TurnOnLowestUnusedMarker();
				}
			}

		    var panelParam = new object[] {this};
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanel), panelParam));
		}

		protected override void ProcessPeakSearchKey()
		{
			// If the peak search panel is already active, then we want to 
			// treat the hardkey as mirroring the softkey behavior, if 
			// a different type of panel is active then we want to switch to
			// the peak search panel
			SoftPanelInfo info = PanelBase.GetCurrentInformation();
			
			// With no current panel neither branch runs and the key only opens the peak search
			// panel.
			if (info != null)
			{
				if (info.GetType() == typeof(MarkerPeakSearchPanel))
				{
				    IDataDictionary dataDict = DataDictionary;
					// Already on the peak search panel, the hardkey performs a move-to-peak on the
					// selected marker.
					int selectedMarker = ((IParameter<int>)(dataDict[NameStringMarker.SelectedMarker] as IIntParameter)).Value;
					((VsaImmediateActionInt)dataDict[NameStringMarker.MarkerMovePeak]).DoCallback(selectedMarker);
				}
				else
				{
                    IIntParameter selectedMarkerParam = DataDictionary[NameStringMarker.SelectedMarker] as IIntParameter;
                    IParameterArray parameterArray = DataDictionary[NameStringMarker.MarkerMode] as IParameterArray;
                    // Markers are numbered from 1 while the mode array is indexed from 0; selected
                    // marker 2 reads element 1.
                    IEnumParameter selectedParameter = parameterArray[((IParameter<int>)selectedMarkerParam).Value - 1] as IEnumParameter;

					// A marker not in Position mode posts the HowToPeak advisory; the panel still
					// opens below.
					if ((MarkerMode)(selectedParameter.Value) != MarkerMode.Position) 
					{
                        var messageServce = InstrumentServiceProvider.GetService<IMessageService>();
                        var res = new ResourceManager(typeof(VsaMeasViewContainer));
                        string message = res.GetString("HowToPeak");
                        messageServce.PostAdvisoryMsg(message);
					}
				}
			}

            var panelData = new object[] { this };
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPeakSearchPanel), panelData));
		}
		protected override void ProcessNextMarkerKey()
		{
            var panelData = new object[] { this };
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerToPanel), panelData));
		}
		protected override void ProcessMarkerFunctionKey()
		{
            var panelData = new object[] { this };
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerFunctionPanel), panelData));
		}

		#endregion

		protected void OnMeasurementPreset(Object sender, EventArgs e)
		{
			// Here the sender, not the event args, carries the SaveRecallType; only the same two
			// finish types as in OnModePreset can trigger a view preset.
			if ((((SaveRecallType)sender)&(SaveRecallType.ModeRecallFinish|SaveRecallType.LogOnFinished)) != 0)
			{
				var thisMeas = Measurement as VsaMeasurementBase;
				// The flag lets a non-current measurement receive the preset once; clearing it
				// first means a later preset needs another mode preset to set it again.
				if (thisMeas.IsCurrentMeas || _needsViewPreset)
				{
					// This is done here to enforce initialization order, which might not be what we want
					_needsViewPreset = false;
					PresetDefaultView();
				}
			}
		}
		/// <summary>
		/// Empty hook; runs from OnMeasurementPreset under the conditions checked there.
		/// </summary>
		protected virtual void PresetDefaultView()
		{
		}

		protected void SetFormats(YCoordinateType[] formats)
		{
			int index = 0;
		    IEnumParameter yPara;
			// Formats go to traces in order from 1: formats {a, b} set the Y coordinate of trace 1
			// to a and trace 2 to b; other traces keep their format.
			for (int i = 0; i < formats.Length; i++)
			{
				yPara = MeasUtil.StateIndex1(DataDictionary, NameStringTrace.YCoordinate, ++index) as IEnumParameter;
				yPara.Value = formats[i];
			}
		}

		/// <summary>
		/// Goes through SetResults(results), so the layout is always chosen from results.Length
		/// before the formats are applied.
		/// </summary>
		protected void SetResults(string[] results, params YCoordinateType[] formats)
		{
			SetResults(results);
			SetFormats(formats);
		}

		protected void SetResults(string[] results, YCoordinateType[] formats, bool chooseLayout)
		{
			SetResults(results, chooseLayout);
			SetFormats(formats);
		}

		protected void SetResults(string[] results)
		{
			SetResults(results, true);
		}

		protected void SetResults(string[] results, bool chooseLayout)
		{
			int index = 0;
            string keyString;
		    IStringParameter dataNameParameter;

			if (chooseLayout)
			{
				IEnumParameter layoutParameter = DataDictionary[NameStringMeas.DisplayLayout] as IEnumParameter;
				// Layout follows the number of results: 1 to 4 each map to a fixed layout, while 0
				// or more than 4 show all traces.
				switch (results.Length)
				{
					case 1:
						layoutParameter.Value = DisplayLayoutType.OneWnd;  //One window/One Trace
						break;
					case 2:
						layoutParameter.Value = DisplayLayoutType.OneWndTwoTrc; //One window/Two Traces
						break;
					case 3:
						layoutParameter.Value = DisplayLayoutType.TwoWndOneTrcTwoWndTwoTrc; //Two window/One Trace, Two Window Two Traces
						break;
					case 4:
						layoutParameter.Value = DisplayLayoutType.FourWnd; //Four window/Four Traces
						break;
					default:
						layoutParameter.Value = DisplayLayoutType.AllTrc; //All Traces
						break;
				}
			}
			// Results fill traces from 1 upward; afterwards index equals results.Length.
			for (int i = 0; i < results.Length; i++)
			{
			    keyString = TraceStateFactory.KeyTrc(NameStringTrace.DataName, ++index, "");
				dataNameParameter = DataDictionary[keyString] as IStringParameter;
				dataNameParameter.Value = results[i];
			}
			// Traces beyond the results are marked No Data: with 3 results and NumTraces 4, trace
			// 4 gets No Data. If results outnumber traces this loop does not run.
			int traces = (int) DataDictionary[NameStringTrace.NumTraces];

			for (index += 1; index <= traces; index++)
			{
				keyString = TraceStateFactory.KeyTrc(NameStringTrace.DataName, index, "");
				dataNameParameter = DataDictionary[keyString] as IStringParameter;
				dataNameParameter.Value = "No Data";
			}
			// Trace 1 becomes active whatever the count, including when results is empty.
			var activeTraceParameter = DataDictionary[NameStringTraces.ActiveTrace] as IIntParameter;
			activeTraceParameter.Value = 1;
		}
 
		/// <summary>
		/// Writes only the auto-scale flag of trace trc, numbered from 1 as in the other helpers.
		/// </summary>
		protected void XScaleTrace(int trc, bool autoScale)
		{
			var xScaleParameter = (IBooleanParameter) MeasUtil.StateIndex1(DataDictionary, NameStringTrace.XScaleAuto, trc);
		    xScaleParameter.Value = autoScale;
		}

		/// <summary>
		/// Writes the left and right X limits of trace trc; the auto-scale flag is not changed
		/// here.
		/// </summary>
		protected void XScaleTrace(int trc, double xMin, double xMax)
		{
			var xLeftParameter = (IDoubleParameter) MeasUtil.StateIndex1(DataDictionary, NameStringTrace.XLeft, trc);
			xLeftParameter.Value = xMin;
			var xRightParameter = (IDoubleParameter) MeasUtil.StateIndex1(DataDictionary, NameStringTrace.XRight, trc);
			xRightParameter.Value = xMax;
		}
	}
}
