/*
 * Builds a soft-key panel with three marker zoom keys: zoom in, zoom out one step, and zoom out
 * full. Each key handler stops the measurement, sets the stop flag, and then invokes the callback
 * stored on the matching data-dictionary action, passing the selected marker. The enabled state of
 * the keys and of the dictionary actions follows the zoom count parameter. UpdateAppearance runs
 * once while the keys are created and again on every change of that count. Pressing a disabled
 * zoom-out key posts an execution error message instead.
 */
using System;


using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.UIFramework;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Measurements;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api;

namespace Agilent.SA.Measurements.StripChart
{
    public class MarkerFuncPanelInfo : SoftPanelInfo
    {
        protected IImmediateActionSoftKeyInfo m_markerZoom;
        protected IImmediateActionSoftKeyInfo m_markerPreviousZoom;
        protected IImmediateActionSoftKeyInfo m_markerZoomOff;
        private StripChartMeasurement m_meas;
        private IBooleanParameter m_isStop;
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;
        /// <summary>
        /// Count seen on the previous UpdateAppearance call, starting at 0; used to detect a zoom
        /// out.
        /// </summary>
        private int m_lastMarkerZoomNum;

        public MarkerFuncPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // args[0] must be the strip chart measurement; any other type throws
            // InvalidCastException at this cast.
            m_meas = (StripChartMeasurement)args[0];
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            // This resource manager supplies the error text posted by the disabled-key handlers.
            m_resources = factory.GetResourceManager("EMIReceiver");
            this.Name = "MarkerZoomPanel";
            this.Title = SoftpanelResources.MarkerFunctionTitle;
            this.HelpContext = (int)HelpId.EmiReceiver_Panel_MarkerFunction;

            // This is an as cast, so a missing entry or one of another type leaves it null, and
            // the click handlers then fail when they set it.
            m_isStop = _dataDictionary[NameStrings.IsStop] as IBooleanParameter;
            
            // Keys are built before the change handler is attached, so the first UpdateAppearance
            // call comes from key creation.
            CreateMarkerZoomPanelPage();
            AddEventInfo(_dataDictionary[NameStrings.MarkerZoomNum], OnNumberOfMarkerZoomChanged, "AfterValueChanged", true);            
        }

        private void CreateMarkerZoomPanelPage()
        {
            // Zoom-in starts enabled, while the two zoom-out keys start disabled until
            // UpdateAppearance sees a count above zero.
            m_markerZoom = AddImmediateActionKey(ImmediateActionStyle.Configuration, SoftpanelResources.MarkerZoom);
            m_markerZoom.SetMultilineLabels(SoftpanelResources.MarkerZoom);
            m_markerZoom.ButtonStyle = ImmediateActionStyle.Configuration;
            m_markerZoom.HelpContext = (int)HelpId.EmiReceiver_Panel_MarkerFunction_MarkerZoom;
            m_markerZoom.Position = 0;
            m_markerZoom.Click = OnMarkerZoomClick;

            m_markerPreviousZoom = this.AddImmediateActionKey(ImmediateActionStyle.Action, SoftpanelResources.MarkerZoomOut);
            m_markerPreviousZoom.HelpContext = (int)HelpId.EmiReceiver_Panel_MarkerFunction_MarkerZoomOut;
            m_markerPreviousZoom.Position = 1;
            m_markerPreviousZoom.Enabled = false;
            m_markerPreviousZoom.Click = OnMarkerPreviousZoomClick;
            // Handlers wired to DisabledClick run when a disabled key is pressed, and post an
            // error instead of zooming.
            m_markerPreviousZoom.DisabledClick = OnMarkerPreviousZoomDisableClick;

            m_markerZoomOff = this.AddImmediateActionKey(ImmediateActionStyle.Action, SoftpanelResources.MarkerZoomOutFull);
            m_markerZoomOff.HelpContext = (int)HelpId.EmiReceiver_Panel_MarkerFunction_MarkerZoomOutFull;
            m_markerZoomOff.Position = 2;
            m_markerZoomOff.Enabled = false;
            m_markerZoomOff.Click = OnMarkerZoomOffClick;
            m_markerZoomOff.DisabledClick = OnMarkerZoomOffDisableClick;

            UpdateAppearance();
        }

        private void UpdateAppearance()
        {
            IIntParameter NMarkerZoom = _dataDictionary[NameStrings.MarkerZoomNum] as IIntParameter;;
            ImmediateAction PrevMarkerZoom = _dataDictionary[NameStrings.PrevMarkerZoom] as ImmediateAction;
            ImmediateAction MarkerZoomOff = _dataDictionary[NameStrings.MarkerZoomOff] as ImmediateAction;
            ImmediateAction MarkerZoom1 = _dataDictionary[NameStrings.MarkerZoom] as ImmediateAction;
            // Compares against the count from the last call before overwriting it. Going from 3 to
            // 2 sets zoomedOut, while 0 to 1 does not, so after a zoom in the zoom-in key keeps
            // whatever state OnMarkerZoomClick gave it.
            bool zoomedOut = NMarkerZoom.Value < m_lastMarkerZoomNum;
            m_lastMarkerZoomNum = NMarkerZoom.Value;
           
            // Panel keys and dictionary actions are kept in step so that both show the same
            // enabled state.
            if (NMarkerZoom.Value == 0)
            {
                m_markerPreviousZoom.Enabled = false;
                m_markerZoomOff.Enabled = false;
                PrevMarkerZoom.Enabled = false;
                MarkerZoomOff.Enabled = false;
                // Zoom-in is enabled again when the count returns to zero or drops to a coarser
                // level, after the limit check in OnMarkerZoomClick.
                m_markerZoom.Enabled = true;
                MarkerZoom1.Enabled = true;
            }
            else
            {
                m_markerPreviousZoom.Enabled = true;
                m_markerZoomOff.Enabled = true;
                PrevMarkerZoom.Enabled = true;
                MarkerZoomOff.Enabled = true;
                if (zoomedOut)
                {
                    m_markerZoom.Enabled = true;
                    MarkerZoom1.Enabled = true;
                }
            }
        }

        private void OnNumberOfMarkerZoomChanged(object sender, EventArgs e)
        {            
            UpdateAppearance();
        }

        private void OnMarkerZoomClick(object sender, EventArgs e)
        {
            ITimeParameter xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            ImmediateAction MarkerZoom1 = _dataDictionary[NameStrings.MarkerZoom] as ImmediateAction;

            // Stops the measurement and sets the stop flag before the zoom, as all three zoom
            // handlers do.
            m_meas.DoStop();
            m_isStop.Value = true;
            // Limit check on the current scale before zooming: at 1 s per division the test is
            // against 0.01 s, and if the minimum allowed scale is at least that, zoom-in is
            // disabled, though this zoom still runs.
            if (xScalePerDiv.MinValue >= xScalePerDiv.Value/100)
            {
                m_markerZoom.Enabled = false;
                MarkerZoom1.Enabled = false;
            }

            ImmediateAction MarkerZoom = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.MarkerZoom);
            // Both the action and its callback are checked for null, so a missing action skips the
            // zoom but leaves the measurement stopped.
            if ((MarkerZoom != null) && (MarkerZoom.CallbackDelegate != null))
            {
                // DynamicInvoke passes the selected marker as the single argument; a callback
                // taking a different number of parameters throws at run time.
                MarkerZoom.CallbackDelegate.DynamicInvoke(m_meas.MarkerDataHandler.GetSelectedMarker());
            }
        }

        private void OnMarkerPreviousZoomClick(object sender, EventArgs e)
        {
            m_meas.DoStop();
            m_isStop.Value = true;
            ImmediateAction PrevMarkerZoom = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.PrevMarkerZoom);
            if ((PrevMarkerZoom != null) && (PrevMarkerZoom.CallbackDelegate != null))
            {
                PrevMarkerZoom.CallbackDelegate.DynamicInvoke(m_meas.MarkerDataHandler.GetSelectedMarker());
            }
        }

        private void OnMarkerZoomOffClick(object sender, EventArgs e)
        {
            m_meas.DoStop();
            m_isStop.Value = true;
            ImmediateAction MarkerZoomOff = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.MarkerZoomOff);
            if ((MarkerZoomOff != null) && (MarkerZoomOff.CallbackDelegate != null))
            {
                MarkerZoomOff.CallbackDelegate.DynamicInvoke(m_meas.MarkerDataHandler.GetSelectedMarker());
            }
        }

        private void OnMarkerPreviousZoomDisableClick(object sender, EventArgs e)
        {            
            IMessageService message = InstrumentServiceProvider.GetService<IMessageService>();
            if (message != null)
            {
                // Both disabled zoom-out keys post the same message; nothing is posted if no
                // message service is registered.
                message.PostErrorMsg(ScpiStatusNumber.execution_error, m_resources.GetMessage("EMIReceiver.ZoomOff"));                   
            }
        }

        private void OnMarkerZoomOffDisableClick(object sender, EventArgs e)
        {
            IMessageService message = InstrumentServiceProvider.GetService<IMessageService>();            
            if (message != null)
            {
                message.PostErrorMsg(ScpiStatusNumber.execution_error, m_resources.GetMessage("EMIReceiver.ZoomOff"));   
            }
        }
    }
}
