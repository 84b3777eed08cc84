/*
 * Shows the MSR CEVM measurement as one result table and routes front-panel keys either to soft
 * panels or to scrolling that table. The constructor builds the measurement bar, then hands the
 * table control of the already-created result view to a TableFormResultTableManager and subscribes
 * data-dictionary parameters to it. Parameters that change which rows exist call
 * SignalTableUpdate, while measurement result events and a true DirtyMarker call
 * SignalResultUpdate; DrawResults then draws the table. After each table update, and whenever
 * ResultMetricsCarrierIndex changes, the table is scrolled to the first row of the chosen carrier.
 * That row is found by counting the enabled result rows of every earlier measured carrier.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.DataProvider;
using Agilent.SA.Dsp.DspIntfs;
using Agilent.TMFramework.I2010.Foundations;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.MsrCevm
{
	[DesignerCategory("")]
	public class MsrCevmViewContainer : SAMViewContainer
	{
		/// <summary>
		/// Constructor argument cast to its concrete type; supplies the result categories, sync
		/// root, progress flag and ResultUpdated event used below.
		/// </summary>
		private MsrCevmMeasurement _cevmMeasurement;
		/// <summary>
		/// Only view of this container; created in CreateViews, and its table control is driven by
		/// _resultTableManager.
		/// </summary>
		private MsrCevmResultTableView _resultTableView;
		/// <summary>
		/// Owns the table rows; every redraw, row rebuild, selection and scroll in this class goes
		/// through it.
		/// </summary>
		private TableFormResultTableManager _resultTableManager;

		public MsrCevmViewContainer(Application.IMeasurement measurement, IApplicationView parentView,
											SoftPanelActivationInfo frequencyPanel)
			: base(measurement, parentView)
		{
			Name = this.GetType().ToString();

			// The cast throws InvalidCastException if another measurement type is passed in.
			_cevmMeasurement = (MsrCevmMeasurement)measurement;

			// The bar is added to Controls and assigned to MeasurementBar before
			// UpdateAssociations runs.
			MsrCevmMeasBar measBar = new MsrCevmMeasBar(measurement);
			Controls.Add(measBar);
			MeasurementBar = measBar;
			UpdateAssociations();

			// Registered through EventConnectionManager, so these handlers are connected and
			// disconnected along with the container's other handlers.
			measBar.InitializeValueChangedEvents(EventConnectionManager);

			TerminationProvider = new SOAppsTerminationProvider(((IDataContainer)measurement).DataDictionary);

			// Reads _resultTableView, so CreateViews must already have run. The manager must also
			// exist before any handler below can fire, because all of them call into it.
			InitializeResultTableManager();
			AddRowRelatedParameterEvents();

			var carrierIndexParameter = _dataDictionary.SafeGet<IIntParameter>("ResultMetricsCarrierIndex");
			EventHandler carrierIndexChangedHandler = new EventHandler(OnResultMetricsCarrierIndex_ValueChanged);
			EventConnectionManager.Add(carrierIndexParameter, carrierIndexChangedHandler);
			// Also hooked to the data-touched notification, so the table is scrolled again when
			// the index is touched, not only when its value changes.
			EventConnectionManager.AddToDataTouched(carrierIndexParameter, carrierIndexChangedHandler);

			var parameter = _dataDictionary.SafeGet<IEnumParameter>("Themes");
			EventConnectionManager.Add(parameter, OnThemeChanged);
			// Called once directly so the current theme is applied without waiting for the first
			// change.
			OnThemeChanged(parameter, EventArgs.Empty);

			var dirtyMarkerParameter = _dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
			EventConnectionManager.Add(dirtyMarkerParameter, OnDirtyMarker_ValueChanged);

			// Kept so ProcessFrequencyKey can reopen the same panel.
			DefaultPanel = frequencyPanel;
		}

		private void InitializeResultTableManager()
		{
			_resultTableManager = new TableFormResultTableManager(_cevmMeasurement.ResultCategories, _cevmMeasurement.ResultUpdateSyncRoot);
			_resultTableManager.ResultTableControl = _resultTableView.ResultControl.TableControl;
			_resultTableManager.ResultTableUpdated += OnResultTableManager_ResultTableUpdated;
			// Subscribed by event name; a ResultUpdated event from the measurement becomes a
			// result-refresh signal in OnResultUpdated.
			EventConnectionManager.Add(_cevmMeasurement, OnResultUpdated, "ResultUpdated");
		}

		private void AddRowRelatedParameterEvents()
		{
			// One shared handler for every parameter that decides how many rows the table has and
			// which rows they are.
			var parameterEventHandler = new EventHandler(OnRowRelatedParameter_ValueChanged);
			// The selection and display-selection lists cover every radio format and both link
			// directions. ScrollTableToSpecifiedCarrier counts a row only when both of its lists
			// enable it.
			EventConnectionManager.Add(_dataDictionary.SafeGet<IIntParameter>("NumOfCarriers"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("GsmResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("WcdmaResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("WcdmaUlResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("LteFddResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("LteFddUlResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("Cdma2kResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("EvdoFwdResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("EvdoRevResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("TdscdmaResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("LteTddDlResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("LteTddUlResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("GsmDisplayResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("WcdmaDisplayResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("WcdmaUlDisplayResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("LteFddDisplayResultSelectionlist"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("LteFddUlDisplayResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("Cdma2kDisplayResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("EvdoFwdDisplayResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("EvdoRevDisplayResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("TdscdmaDisplayResultSelectionList"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("LteTddDisplayResultSelectionlist"), parameterEventHandler);
			EventConnectionManager.Add(_dataDictionary.SafeGet<IListParameter>("LteTddUlDisplayResultSelectionList"), parameterEventHandler);

			// The radio device decides whether the BTS lists or the UE lists apply to each
			// carrier.
			EventConnectionManager.Add(_dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device"), parameterEventHandler);
			var enumParameterArrayRadioNetwork = _dataDictionary.SafeGet<IEnumParameterArray>("CarrierRadioFormat");
			// Array parameters are subscribed element by element, so a change to any single
			// carrier's format raises the handler.
			foreach (IEnumParameter enumParameterRadioNetwork in enumParameterArrayRadioNetwork)
			{
				EventConnectionManager.Add(enumParameterRadioNetwork, parameterEventHandler);
			}

			// Switching a carrier's measure flag on or off adds or removes its rows.
			var booleanParameterArray = _dataDictionary.SafeGet<IBooleanParameterArray>("MeasureCarrier");
			foreach (IBooleanParameter booleanParameter in booleanParameterArray)
			{
				EventConnectionManager.Add(booleanParameter, parameterEventHandler);
			}
		}

		protected override void CreateViews()
		{
			// The single result view fills the container and is made active at once.
			_resultTableView = new MsrCevmResultTableView();
			_resultTableView.ViewName = "Result View";
			_resultTableView.Dock = DockStyle.Fill;
			AddView(_resultTableView);

			ActiveView(_resultTableView);
		}


		protected override void Dispose(bool disposing)
		{
			// The view is disposed only on an explicit Dispose, then set to null so a second call
			// does not dispose it again.
			if (disposing)
			{
				if (_resultTableView != null)
				{
					_resultTableView.Dispose();
					_resultTableView = null;
				}
			}

			base.Dispose(disposing);
		}

		protected override void Activate()
		{
			base.Activate();
			// Rows are rebuilt on activation because Inactivate clears them.
			_resultTableManager.SignalTableUpdate();
		}

		protected override void Inactivate()
		{
			base.Inactivate();
			_resultTableManager.ClearRows();
		}

		/// <summary>
		/// There is only one view, so there is nothing to switch.
		/// </summary>
		protected override void SwitchView()
		{
			// nothing to do here
		}

		protected override void DrawResults()
		{
			// The flag is reset before DrawCounts, so the counts are redrawn once per progress
			// change and not on every draw.
			if (_cevmMeasurement.ProgressChanged)
			{
				_cevmMeasurement.ProgressChanged = false;
				((MsrCevmMeasBar)MeasurementBar).DrawCounts();
			}
			// Runs on every DrawResults call, whether or not progress changed.
			_resultTableManager.DrawResultTable();
		}

		private void OnRowRelatedParameter_ValueChanged(object sender, EventArgs e)
		{
			_resultTableManager.SignalTableUpdate();
		}

		private void OnResultMetricsCarrierIndex_ValueChanged(object sender, EventArgs e)
		{
			// The scroll is queued onto the control's thread through SafeBeginInvoke instead of
			// running inside the parameter event.
			ControlsHelper.SafeBeginInvoke(this, () => ScrollTableToSpecifiedCarrier((IIntParameter)sender));
		}

		private void OnResultTableManager_ResultTableUpdated(object sender, EventArgs e)
		{
			// Reapplies the current carrier index after each rebuild, so the table keeps showing
			// the chosen carrier.
			ScrollTableToSpecifiedCarrier(_dataDictionary.SafeGet<IIntParameter>("ResultMetricsCarrierIndex"));
		}

		private void ScrollTableToSpecifiedCarrier(IIntParameter carrierIndexParameter)
		{
			// The parameter is 1-based: a value of 3 gives array index 2.
			var index = carrierIndexParameter.Value - 1;

			var carrierRadioFormartEnumParameterArray = _dataDictionary.SafeGet<IEnumParameterArray>("CarrierRadioFormat");
			var carrierMeasureBooleanParameterArray = _dataDictionary.SafeGet<IBooleanParameterArray>("MeasureCarrier");

			// No scroll if the carrier lies beyond NumOfCarriers, has no radio format, or is not
			// being measured.
			if (index >= _dataDictionary.SafeGet<IIntParameter>("NumOfCarriers").Value
				|| (MsrRadioFormat)carrierRadioFormartEnumParameterArray[index].Value == MsrRadioFormat.None
				|| !carrierMeasureBooleanParameterArray[index].Value)
			{
				return;
			}

			var ret_device = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
			// Counts the rows that belong to earlier carriers; that count is passed to
			// ScrollTableTo.
			var rowNum = 0;
			for (var n = 0; n < index; n++)
			{
				// Carriers that are not measured add no rows.
				if (carrierMeasureBooleanParameterArray[n].Value)
				{
					string resultSelectionLstName = null;
					string displayResultSelectionLstName = null;
					switch ((MsrRadioFormat)carrierRadioFormartEnumParameterArray[n].Value)
					{
						case MsrRadioFormat.None:
							// Inside a switch, continue moves on to the next carrier, so a carrier
							// with no format adds no rows.
							continue;
						case MsrRadioFormat.Gsm:
							resultSelectionLstName = "GsmResultSelectionList";
							displayResultSelectionLstName = "GsmDisplayResultSelectionList";
							break;
						case MsrRadioFormat.Wcdma:
							// Any device other than BTS takes the UE (uplink/reverse) lists.
							if (ret_device == RadioDevice.BTS)
							{
								resultSelectionLstName = "WcdmaResultSelectionList";
								displayResultSelectionLstName = "WcdmaDisplayResultSelectionList";
							}
							else
							{ // RadioDevice.UE
								resultSelectionLstName = "WcdmaUlResultSelectionList";
								displayResultSelectionLstName = "WcdmaUlDisplayResultSelectionList";
							}
							break;
						case MsrRadioFormat.LteFdd:
							if (ret_device == RadioDevice.BTS)
							{
								resultSelectionLstName = "LteFddResultSelectionList";
								displayResultSelectionLstName = "LteFddDisplayResultSelectionlist";
							}
							else { // RadioDevice.UE
								resultSelectionLstName = "LteFddUlResultSelectionList";
								displayResultSelectionLstName = "LteFddUlDisplayResultSelectionList";
							}
							break;
						case MsrRadioFormat.Cdma2k:
							resultSelectionLstName = "Cdma2kResultSelectionList";
							displayResultSelectionLstName = "Cdma2kDisplayResultSelectionList";
							break;
						case MsrRadioFormat.Evdo:
							if (ret_device == RadioDevice.BTS)
							{
								resultSelectionLstName = "EvdoFwdResultSelectionList";
								displayResultSelectionLstName = "EvdoFwdDisplayResultSelectionList";
							}
							else { // RadioDevice.UE
								resultSelectionLstName = "EvdoRevResultSelectionList";
								displayResultSelectionLstName = "EvdoRevDisplayResultSelectionList";
							}
							break;
						case MsrRadioFormat.LteTdd:
							if (ret_device == RadioDevice.BTS)
							{
								resultSelectionLstName = "LteTddDlResultSelectionList";
								displayResultSelectionLstName = "LteTddDisplayResultSelectionlist";
							}
							else { // RadioDevice.UE
								resultSelectionLstName = "LteTddUlResultSelectionList";
								displayResultSelectionLstName = "LteTddUlDisplayResultSelectionList";
							}
							break;
						case MsrRadioFormat.Tdscdma:
							resultSelectionLstName = "TdscdmaResultSelectionList";
							displayResultSelectionLstName = "TdscdmaDisplayResultSelectionList";
							break;
					}

					var resultSelectionLst = _dataDictionary.SafeGet<IListParameter>(resultSelectionLstName).Value;
					var displayResultSelectionLst = _dataDictionary.SafeGet<IListParameter>(displayResultSelectionLstName).Value;

					// The shorter list bounds the count, and a row counts only when enabled in
					// both lists. Example: result [true, true, false] and display [true, false]
					// give count 2 and add one row.
					var count = Math.Min(resultSelectionLst.Length, displayResultSelectionLst.Length);
					for (int j = 0; j < count; j++)
					{
						if (resultSelectionLst[j] && displayResultSelectionLst[j])
						{
							rowNum++;
						}
					}
				}
			}

			// Example: carrier 0 is GSM with two rows enabled in both lists, carrier 1 is not
			// measured, and the target is carrier 3 (index 2). The scroll goes to row count 2.
			_resultTableManager.ScrollTableTo(rowNum);
		}

		private void OnThemeChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, () =>
			{
				// The theme is applied first and rows are rebuilt afterwards, both on the
				// control's thread, so the new theme takes effect in the rebuilt table.
				_resultTableView.ResultControl.ApplyTheme((Themes)((IEnumParameter)sender).Value);
				_resultTableManager.SignalTableUpdate();
			});
		}

		private void OnDirtyMarker_ValueChanged(object sender, EventArgs e)
		{
			IBooleanParameter p = sender as IBooleanParameter;
			// Only a change to true does anything; false, or a sender that is not an
			// IBooleanParameter, is ignored.
			if (p == null || !p.Value)
				return;
			// Sends the same signal as a ResultUpdated event from the measurement.
			_resultTableManager.SignalResultUpdate();
		}

		private void OnResultUpdated(Object sender, EventArgs e)
		{
			_resultTableManager.SignalResultUpdate();
		}

		public override void ProcessKeys(Keys e)
		{
			base.ProcessKeys(e);
			// Ctrl+A selects all table rows after the base class has handled the key.
			if (e == (Keys.A | Keys.Control))
			{
				_resultTableManager.SelectAllRows();
			}
		}

		protected override void ProcessAmplitudeKey()
		{
			// Opens the CEVM amplitude panel defined below, whose Y-scale controls are all hidden.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CevmAmplitudeYScalePanelInfo), this));
		}

		protected override void ProcessBWKey()
		{
			// Keys with no function in this measurement open a BlankPanelInfo with a title and a
			// help context.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.BandWidth, 45301));
		}

		protected override void ProcessSweepKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.SweepControl, 45315));
		}

		protected override void ProcessMarkerKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), "Marker", 45302));
		}

		protected override void ProcessMarkerFunctionKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerFunction, 45303));
		}

		protected override void ProcessNextMarkerKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerTo, 45304));
		}

		protected override void ProcessPeakSearchKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.PeakSearch, 45310));
		}

		protected override void ProcessSourceKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), "Source", 45313));
		}

		protected override void ProcessFrequencyKey()
		{
			// Reopens the frequency panel stored as DefaultPanel by the constructor.
			PanelBase.SetContext((SoftPanelActivationInfo)DefaultPanel);
		}

		protected override void ProcessViewDisplayKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanelInfo), this, new int[] { 45317, 45317 }));
		}

		protected override void ProcessTraceKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.TraceDetector, 45316));
		}

		protected override void ProcessMeasSetupKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo)));
		}

		protected override void ProcessSpanKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.Span, 45314));
		}

		protected override void ProcessTriggerKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), _cevmMeasurement.DataDictionary, false, false, true));
		}

		protected override void ProcessUpKey()
		{
			// Up and Down move the table one row at a time.
			_resultTableManager.ScrollTableBy(-1);
		}

		protected override void ProcessDownKey()
		{
			_resultTableManager.ScrollTableBy(1);
		}

		protected override void ProcessRightKey()
		{
			// Left and Right step the active numeric parameter rather than scrolling the table.
			RpgStep(1);
		}

		protected override void ProcessLeftKey()
		{
			RpgStep(-1);
		}

		private void RpgStep(int numberOfTicks)
		{
			// Does nothing when no function is active or its selected object is not an
			// INumericParameter.
			if (ActiveFunction != null)
			{
				var contextParameter = ActiveFunction.SelectedObject as INumericParameter;
				if (contextParameter != null)
					contextParameter.RpgStep(numberOfTicks);
			}
		}

		public override void DoRpg(int rpgCount)
		{
			// The knob scrolls the table by its count, with the sign giving the direction.
			_resultTableManager.ScrollTableBy(rpgCount);
		}
	}

    /// <summary>
    /// Amplitude panel for the CEVM table, with its own help context. It creates the four standard
    /// Y-scale controls and then hides all of them.
    /// </summary>
    public class CevmAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        /// <summary>
        /// Constructor used by the Applications
        /// </summary>
        public CevmAmplitudeYScalePanelInfo(IDataDictionary dic, object[] constructorArgs)
            :base(dic, constructorArgs)
        {
            HelpContext = 45320;
        }

        /// <summary>
        /// This method is overridden to use its base class standard Y-scale soft key controls.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            // All four controls must be created here, because Initialize sets Visible on each of
            // them.
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
        }

        /// <summary>
        /// This method is called by the base class to initialize.
        /// </summary>
        protected override void Initialize()
        {
            // All four controls stay hidden.
            RefValue.Visible = false;
            ScalePerDiv.Visible = false;
            RefPosition.Visible = false;
            AutoScaling.Visible = false;
        }
    }
}
