/*
 * Hosts a VSA measurement's display with one trace view, connects it to a VsaMeasurementBaseEx and
 * routes hardkeys to soft panels. The constructor stores the measurement, calls the overridable
 * CreateViews, initializes the view with the measurement and subscribes to the application preset.
 * A preset after a mode recall or log-on finish calls PresetDefaultView when the measurement is
 * current, or on the first such preset because the pending flag starts true. Marker keys and
 * View/Display open working panels; the other overridden hardkeys open blank panels titled for the
 * key with the help context.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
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
	public class VsaMeasViewContainerEx : MeasurementViewContainer
	{
		/// <summary>
		/// The measurement given to the constructor; InitializeViews and the termination provider
		/// read it.
		/// </summary>
		protected IMeasurement _parentMeas = null;
		/// <summary>
		/// Null when the measurement is not a VsaMeasurementBaseEx.
		/// </summary>
		protected VsaMeasurementBaseEx _vsaMeas = null;

		/// <summary>
		/// Assigned by CreateViews; InitializeViews and ConnectMeasurementToDisplay both use it.
		/// </summary>
		protected Measurements.VSA.Display.Views.VsaTraceView m_measView;
		protected IEnumParameter _viewSelect;
		MeasStatus _measOpStatus = new MeasStatus();

		/// <summary>
		/// Starts true, so the first qualifying preset presets the default view even for a
		/// non-current measurement; OnMeasurementPreset clears it.
		/// </summary>
		protected bool _needsViewPreset = true;

		#region Help stuff
		//Help map info
		protected int _helpContext = -1;
		private const int ParameterList_HelpmapId = 41275; //'HelpTopic mapping for Parameter List popup.
		private const int Value_HelpmapId = 41276; //'HelpTopic mapping for Description popup.
		#endregion

	
		public IEnumerable<ICategory> ResultCategories { get; protected set; }
		const double RBG_SENSITIVITY = 8.0;
		
		/// <summary>
		/// CreateViews must run before InitializeViews, which uses the view it makes; both are
		/// virtual-path calls made before a derived constructor body runs.
		/// </summary>
		public VsaMeasViewContainerEx(IMeasurement parentMeas, IApplicationView parentAppView) : base(parentMeas, parentAppView)
		{
			_parentMeas = parentMeas;
			_vsaMeas = parentMeas as VsaMeasurementBaseEx;
			CreateViews();

			InitializeViews();           

			TerminationProvider = new VsaTerminationProvider(_parentMeas.DataDictionary);

			_parentMeas.ParentApplication.Presetted += new System.EventHandler(this.OnMeasurementPreset);
		}

		/// <summary>
		/// Requires CreateViews to have assigned m_measView.
		/// </summary>
		private void InitializeViews()	
		{
			m_measView.Initialize(_parentMeas);
		}

		protected virtual void CreateResultCategories()
		{
			// To be implemented in the derived meas class
		}

		protected virtual void AddRowRelatedParameterEvents()
		{
			// To be implemented in the derived meas class
		}

		#region IMeasViewContainer Members
		/// <summary>
		/// An override must assign m_measView, which the constructor initializes right after this
		/// call; the view name must match the case in DrawResults for drawing to dispatch.
		/// </summary>
		protected virtual void CreateViews()
		{
			m_measView = new Agilent.SA.Measurements.VSA.Display.Views.VsaTraceView(DataDictionary);
			m_measView.ViewName = "VsaTraceView";

			AddView(m_measView);
			ActiveView(m_measView);
			
		}

		/// <summary>
		/// Requires the measurement to be a VsaMeasurementBaseEx; the trailing false is passed to
		/// ConnectDisplay as given.
		/// </summary>
		public void ConnectMeasurementToDisplay (System.ComponentModel.ISynchronizeInvoke uiSync)
		{
			(Measurement as VsaMeasurementBaseEx).ConnectDisplay(m_measView.ResultControls, 
																m_measView.DrawEngineControls, 
																uiSync, false);
		}


		#endregion

		protected void OnMeasurementPreset(Object sender, EventArgs e)
		{
			// The sender carries the SaveRecallType; only a mode recall finish or a log-on finish
			// can trigger a view preset.
			if ((((SaveRecallType)sender)&(SaveRecallType.ModeRecallFinish|SaveRecallType.LogOnFinished)) != 0)
			{
				var thisMeas = Measurement as VsaMeasurementBaseEx;
				// True on the first qualifying preset; afterwards only a current measurement is
				// preset, since nothing shown sets the flag back.
				if (thisMeas.IsCurrentMeas || _needsViewPreset)
				{
					// This is done here to enforce initialization order, which might not be what we want
					_needsViewPreset = false;
					PresetDefaultView();
				}
			}
		}
		protected virtual void PresetDefaultView()
		{
		}

		protected void SetFormats(YCoordinateType[] formats)
		{
			int index = 0;
			IEnumParameter yPara;
			// Formats go to traces in order from 1: formats {a, b} set trace 1 to a and trace 2 to
			// b; other traces keep theirs.
			for (int i = 0; i < formats.Length; i++)
			{
				yPara = MeasUtil.StateIndex1(DataDictionary, NameStringTrace.YCoordinate, ++index) as IEnumParameter;
				yPara.Value = formats[i];
			}
		}

		protected void SetResults(string[] results, YCoordinateType[] formats)
		{
			// Always chooses the layout from results.Length, then applies the formats.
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

		/// <summary>
		/// Virtual here, so an override also changes the three overloads above, which all route
		/// through it.
		/// </summary>
		protected virtual void SetResults(string[] results, bool chooseLayout)
		{
			int index = 0;
	        string keyString;
			IStringParameter dataNameParameter;

			if (chooseLayout)
			{
				IEnumParameter layoutParameter = DataDictionary[NameStringMeas.DisplayLayout] as IEnumParameter;
				// One to four results each pick a fixed layout; 0 or more than 4 fall to showing
				// all traces.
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
			// With 2 results and NumTraces 4, traces 3 and 4 get No Data; if results outnumber
			// traces the loop does not run.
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
		/// Writes only the auto-scale flag of trace trc, numbered from 1.
		/// </summary>
		protected void XScaleTrace(int trc, bool autoScale)
		{
			IBooleanParameter xScaleParameter = (IBooleanParameter)MeasUtil.StateIndex1(DataDictionary, NameStringTrace.XScaleAuto, trc);
			xScaleParameter.Value = autoScale;
		}

		/// <summary>
		/// Writes the left and right X limits of trace trc; the auto-scale flag is not changed
		/// here.
		/// </summary>
		protected void XScaleTrace(int trc, double xMin, double xMax)
		{
			IDoubleParameter xLeftParameter = (IDoubleParameter)MeasUtil.StateIndex1(DataDictionary, NameStringTrace.XLeft, trc);
			xLeftParameter.Value = xMin;
			IDoubleParameter xRightParameter = (IDoubleParameter) MeasUtil.StateIndex1(DataDictionary, NameStringTrace.XRight, trc);
			xRightParameter.Value = xMax;
		}


		/// <summary>
		/// View-name constants; VsaTraceView equals the name CreateViews gives its view and the
		/// case DrawResults dispatches on.
		/// </summary>
		[DesignerCategory("")]
		public class NameStrings
		{
			public const string SummaryViewName = "Summary View";
			public const string ResultViewName = "Result View";
			public const string ParameterViewName = "Parameter View";
			public const string VsaTraceView = "VsaTraceView";
		}


		#region OnGenericEvent handlers
		/// <summary>
		/// Dispatches on the current view's name; only VsaTraceView has a case, so any other view
		/// name draws nothing here.
		/// </summary>
		protected override void DrawResults()
		{
			string currentViewName = CurrentView.ViewName;
			switch (currentViewName)
			{
				case "VsaTraceView":
					DrawVsaTraceView();
					break;
			}
		}
			
		private void DrawVsaTraceView()
		{
		}

		#endregion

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
                    // Markers are numbered from 1 and the mode array from 0; selected marker 3
                    // reads element 2.
                    IEnumParameter selectedParameter = parameterArray[((IParameter<int>)selectedMarkerParam).Value - 1] as IEnumParameter;

					if ((MarkerMode)(selectedParameter.Value) != MarkerMode.Position) 
					{
                        var messageServce = InstrumentServiceProvider.GetService<IMessageService>();
                        // Resources are looked up under VsaMeasViewContainer, so the HowToPeak
                        // text is the same one the other container posts.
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
		protected override void ProcessFrequencyKey()
		{
			// Frequency and Trigger use a literal title while the other blank panels take theirs
			// from SoftpanelResources; each carries the help context.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { "Frequency", _helpContext }));
		}
		protected override void ProcessMeasSetupKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.MeasSetup, _helpContext }));
		}
		protected override void ProcessSpanKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.Span, _helpContext }));
		}
		protected override void ProcessAmplitudeKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.AmplitudeYScale, _helpContext }));
		}
		protected override void ProcessBWKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.BandWidth, _helpContext }));
		}

		protected override void ProcessTraceKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.TraceDetector, _helpContext }));
		}

		protected override void ProcessViewDisplayKey()
		{
			// Unlike the blank-panel keys, View/Display opens a working panel, given this
			// container, a null argument and the help context.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SAMViewDisplayPanelInfo), new object[] { this, null, _helpContext }, 1));
		}

		protected override void ProcessTriggerKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { "Trigger", _helpContext }));
		}
		protected override void ProcessSweepKey()
		{
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.SweepControl, _helpContext }));
		}

	} //end class
}
