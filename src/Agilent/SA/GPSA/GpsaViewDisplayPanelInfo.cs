/*
 * Builds the view/display soft panel from three groups of keys: four one-of-N view keys bound to
 * the ViewMenu parameter, a display-trace active-function key and a color-adjust branch. These
 * keys join the panel only when the advanced display check passes or no license is required.
 * Changes to the view type, the trace selection axis type or the active context are posted to the
 * parent control's thread. There they show or hide the spectrogram-only keys and rebind the
 * display-trace key to the first displayed trace's frequency or time marker. The nested panel adds
 * a display-line key and a branch to the display-lines panel.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using System;
using System.Windows.Forms;

namespace Agilent.SA.GPSA
{
	public class GpsaViewDisplayPanelInfo : ViewDisplayPanelInfo
	{
		protected IOneOfNSelectionSoftKeyInfo m_sweptMeasView;
		protected IOneOfNSelectionSoftKeyInfo m_spectrogramView;
		protected IOneOfNSelectionSoftKeyInfo m_traceZoomView;
		protected IOneOfNSelectionSoftKeyInfo m_zoneSpanView;
		protected IActiveFunctionSoftKeyInfo m_displayTrace;
		protected IBranchSoftKeyInfo m_colorAdjustKeyInfo;

		protected IIntParameterArray m_traceMarker;
		protected IEnumParameter m_viewType;
		protected IEnumParameter m_traceSelectionAxisType;
		protected ITimeParameterArray m_traceMarkerTime;
		/// <summary>
		/// This flag is read only inside InitializePanelViews during construction, so changing it
		/// later alters neither key visibility nor which keys were added.
		/// </summary>
		protected bool m_isEdpLicRequired = true;

		public GpsaViewDisplayPanelInfo(IDataDictionary data, Object[] args) : base(data, args)
		{
			HelpContext = 3458;
			m_traceMarker = _dataDictionary.SafeGet<IIntParameterArray>("TraceMarkers");
			m_viewType = _dataDictionary.SafeGet<IEnumParameter>("ViewType");
			m_traceSelectionAxisType = _dataDictionary.SafeGet<IEnumParameter>("TraceSelectionAxisType");
			m_traceMarkerTime = _dataDictionary.SafeGet<ITimeParameterArray>("TraceMarkerTimeUIs");

			// The marker and view-type parameters above must be loaded before this virtual call,
			// because the view setup reads m_viewType and UpdateTraceSelection indexes the marker
			// arrays.
			InitializePanelViews();
			// The four view keys form one selection group tied to ViewMenu, and each key's
			// ButtonData holds its GpsaViewMenu value.
			OneOfNInfoList oneOfNInfoViewList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_sweptMeasView, m_spectrogramView, m_traceZoomView, m_zoneSpanView });
			oneOfNInfoViewList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("ViewMenu");
			OneOfNInfoListCollection.Add(oneOfNInfoViewList);
		}

		protected virtual void InitializePanelViews()
		{
			m_sweptMeasView = SoftKeyInfoFactory.CreateInstance(m_sweptMeasView);
			m_spectrogramView = SoftKeyInfoFactory.CreateInstance(m_spectrogramView);
			m_traceZoomView = SoftKeyInfoFactory.CreateInstance(m_traceZoomView);
			m_zoneSpanView = SoftKeyInfoFactory.CreateInstance(m_zoneSpanView);
			m_displayTrace = SoftKeyInfoFactory.CreateInstance(m_displayTrace);
			m_colorAdjustKeyInfo = SoftKeyInfoFactory.CreateInstance(m_colorAdjustKeyInfo);

			// This short-circuits, so when no license is required the licensing query is skipped
			// and the result is true.
			bool isEdpLicenseEnabled = !m_isEdpLicRequired || Deps.ViewDisplayCommon.IsAdvancedDisplayLicensed(_dataDictionary);

			// Swept Meas Button information
			m_sweptMeasView.ButtonStyle = ImmediateActionStyle.Normal;
			m_sweptMeasView.Enabled = true;
			m_sweptMeasView.HelpContext = 3455;
			m_sweptMeasView.KeyState = SoftKeyStates.Normal;
			m_sweptMeasView.Name = "m_sweptMeasView";
			m_sweptMeasView.LabelText1 = Application.ResourceCatalog.SoftpanelResources.Normal;
			m_sweptMeasView.UserEnabled = false;
			m_sweptMeasView.Visible = true;
			m_sweptMeasView.ButtonData = GpsaViewMenu.Standard;

			// Spectrogram View Button Information
			m_spectrogramView.ButtonStyle = ImmediateActionStyle.Normal;
			m_spectrogramView.Enabled = true;
			m_spectrogramView.HelpContext = 3457;
			m_spectrogramView.KeyState = SoftKeyStates.Normal;
			m_spectrogramView.Name = "m_spectrogramView";
			m_spectrogramView.LabelText1 = Application.ResourceCatalog.SoftpanelResources.Spectrogram;
			m_spectrogramView.UserEnabled = false;
			m_spectrogramView.Visible = isEdpLicenseEnabled;
			m_spectrogramView.ButtonData = GpsaViewMenu.Spectrogram;

			// Trace Zoom View Button Information
			m_traceZoomView.ButtonStyle = ImmediateActionStyle.Normal;
			m_traceZoomView.Enabled = true;
			m_traceZoomView.HelpContext = 3879;
			m_traceZoomView.KeyState = SoftKeyStates.Normal;
			m_traceZoomView.Name = "m_traceZoomView";
			m_traceZoomView.LabelText1 = Application.ResourceCatalog.SoftpanelResources.TraceZoom;
			m_traceZoomView.UserEnabled = false;
			m_traceZoomView.Visible = isEdpLicenseEnabled;
			m_traceZoomView.ButtonData = GpsaViewMenu.TraceZoom;

			// Zone Span Button Information
			m_zoneSpanView.ButtonStyle = ImmediateActionStyle.Normal;
			m_zoneSpanView.Enabled = true;
			m_zoneSpanView.HelpContext = 3880;
			m_zoneSpanView.KeyState = SoftKeyStates.Normal;
			m_zoneSpanView.Name = "m_zoneSpanView";
			m_zoneSpanView.LabelText1 = Application.ResourceCatalog.SoftpanelResources.ZoneSpan;
			m_zoneSpanView.UserEnabled = false;
			m_zoneSpanView.Visible = isEdpLicenseEnabled;
			m_zoneSpanView.ButtonData = GpsaViewMenu.ZoneSpan;

			m_displayTrace.ButtonStyle = ActiveFunctionStyle.Normal;
			m_displayTrace.Enabled = true;
            m_displayTrace.HelpContext = 3881;
			m_displayTrace.Name = "m_displayTrace";
			m_displayTrace.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.DisplayTrace);
			m_displayTrace.UserEnabled = true;
			// The display-trace key starts visible only in the spectrogram view, and OnViewChanged
			// keeps this in step later.
			m_displayTrace.Visible = (GpsaViewType)m_viewType.Value == GpsaViewType.Spectrogram;
			// This binds the display-trace key to a marker parameter now, so it holds one before
			// any event fires.
			UpdateTraceSelection();

			m_colorAdjustKeyInfo.ButtonStyle = BranchStyle.Normal;
			m_colorAdjustKeyInfo.Enabled = true;
			m_colorAdjustKeyInfo.HelpContext = 3887;
			m_colorAdjustKeyInfo.Name = "Color Adjust";
			m_colorAdjustKeyInfo.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.ColorAdjust);
			m_colorAdjustKeyInfo.LabelText2 = "";
			m_colorAdjustKeyInfo.UserEnabled = true;
			// The color-adjust key follows the same visibility rule as the display-trace key.
			m_colorAdjustKeyInfo.Visible = (GpsaViewType)m_viewType.Value == GpsaViewType.Spectrogram;
			m_colorAdjustKeyInfo.BranchContext = new SoftPanelActivationInfo(typeof(ColorAdjustSoftPanelInfo), new object[] { _dataDictionary });

			// View Display Panel
			Display.HelpContext = 3440;
			// The nested GpsaDisplayPanelInfo is opened with both the dictionary and the
			// measurement view, because its constructor needs the view's own dictionary.
			Display.BranchContext = new SoftPanelActivationInfo(typeof(GpsaDisplayPanelInfo), new object[] { _dataDictionary, _measView });

			HelpContext = 3439;

            // Show the key-associated UI only if the advanced display license is enabled
            if (isEdpLicenseEnabled)
            {
                Add(m_sweptMeasView);
                Add(m_spectrogramView);
				Add(m_traceZoomView);
				Add(m_zoneSpanView);
				Add(m_displayTrace);
				Add(m_colorAdjustKeyInfo);
			}
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// Each handler subscribed here is removed in DisconnectEvents, so repeated
			// connect/disconnect cycles do not stack handlers.
			m_viewType.AfterValueChanged += OnViewChanged;
			m_traceSelectionAxisType.AfterValueChanged += OnTraceSelectionAxisTypeChanged;
			ActiveContext += OnActiveContextChanged;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			m_traceSelectionAxisType.AfterValueChanged -= OnTraceSelectionAxisTypeChanged;
			m_viewType.AfterValueChanged -= OnViewChanged;
			ActiveContext -= OnActiveContextChanged;
		}

		protected virtual void OnViewChanged(object sender, EventArgs e)
		{
			// The work is posted to ParentControl's thread rather than run on the thread that
			// raised AfterValueChanged, so the key updates happen asynchronously there.
			System.Windows.Forms.MethodInvoker inv = (delegate()
			{				
				m_colorAdjustKeyInfo.Visible = (GpsaViewType)m_viewType.Value == GpsaViewType.Spectrogram;
				m_displayTrace.Visible = (GpsaViewType)m_viewType.Value == GpsaViewType.Spectrogram;
				UpdateDisplayTrace();
				
			});
			// The same posting pattern is used by the other two handlers below.
			Utils.ControlsHelper.SafeBeginInvoke(ParentControl, inv);
		}

		protected virtual void OnActiveContextChanged(object sender, EventArgs e)
		{
			System.Windows.Forms.MethodInvoker inv = (delegate()
			{
				UpdateDisplayTrace();
			});
			Utils.ControlsHelper.SafeBeginInvoke(ParentControl, inv);
		}

		protected virtual void OnTraceSelectionAxisTypeChanged(object sender, EventArgs e)
		{
			System.Windows.Forms.MethodInvoker inv = (delegate()
			{
				UpdateDisplayTrace();
			});
			Utils.ControlsHelper.SafeBeginInvoke(ParentControl, inv);
		}

		protected virtual void UpdateDisplayTrace()
        {
            // Only the spectrogram view makes the display-trace key the active function; in other
            // views ActiveFunction is left as it is, but the marker binding is still refreshed.
            if ((GpsaViewType)m_viewType.Value == GpsaViewType.Spectrogram)
            {
                ActiveFunction = m_displayTrace;
            }
            UpdateTraceSelection();
        }

		protected virtual void UpdateTraceSelection()
		{
			UpdateTraceSelectionAxisType(m_displayTrace);
		}

		/// <summary>
		/// The first element of TraceNumberDisplayTraces indexes the marker arrays. For example, if
		/// it holds 3 on a Frequency axis, the key binds to m_traceMarker[3]. Any other axis type
		/// binds to m_traceMarkerTime[3]. A null key does nothing.
		/// </summary>
		protected void UpdateTraceSelectionAxisType(IActiveFunctionSoftKeyInfo displaySoftKeyInfo)
		{
			if (displaySoftKeyInfo != null)
			{
				IIntParameterArray traceNumberDisplayTraces = _dataDictionary.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
				if ((TraceSelectionAxisType)m_traceSelectionAxisType.Value == TraceSelectionAxisType.Frequency)
				{					
					displaySoftKeyInfo.SelectedDataParameter = m_traceMarker[traceNumberDisplayTraces[0].Value];
				}
				else
				{					
					displaySoftKeyInfo.SelectedDataParameter = m_traceMarkerTime[traceNumberDisplayTraces[0].Value];
				}
			}
		}

		public class GpsaDisplayPanelInfo : DisplayPanelInfo
		{
			IBranchSoftKeyInfo _dispLinesBranch;

			public GpsaDisplayPanelInfo(IDataDictionary data, MeasurementViewContainer theView) : base(data, theView)
			{
				// If the base panel supplied no display-line key, the display-lines branch is not
				// added either.
				if (DisplayLineSoftkey == null)
					return;
				DisplayLineSoftkey.Visible = true;
				// The state and value come from element 0 of the defined-line arrays in the view's
				// own dictionary, not the panel's.
				DisplayLineSoftkey.SelectedBooleanParameter = theView.DataDictionary.SafeGet<IBooleanParameterArray>("Defined Line State Array")[0];
				DisplayLineSoftkey.SelectedDataParameter = theView.DataDictionary.SafeGet<IDoubleParameterArray>("Defined Line Array")[0];
				// Display Points
				_dispLinesBranch = AddBranchKey(BranchStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.DisplayLines, null, null);
				_dispLinesBranch.BranchContext = new SoftPanelActivationInfo(typeof(DisplayLinePanelInfo));
				_dispLinesBranch.HelpContext = 44384;
			}
		}
	}
}
