/*
 * Builds the "Marker To" soft panel, which holds one key that runs the marker-delta-to-span action
 * for the selected marker. The constructor takes the measurement from args[0] and creates the key
 * disabled. It then subscribes to the "SelectedMarker" parameter and runs the delta check once, so
 * the key and the measurement's MarkerToStateFactory start in step with the current marker. Each
 * later change of the selected marker reruns the same check. A click on the enabled key invokes a
 * data-dictionary action, and a click on the disabled key posts an execution error instead.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.StripChart
{
    internal class MarkerToPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Read only by the disabled-click handler, which uses it to load the delta-marker error
        /// text.
        /// </summary>
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;

        private StripChartMeasurement m_meas;
        protected IImmediateActionSoftKeyInfo m_markerToDeltaToSpanBtn;

        public MarkerToPanelInfo(IDataDictionary data, object[] args):base(data, args)
        {
            // args[0] must be a StripChartMeasurement, or this cast throws before any key is
            // built.
            m_meas = (StripChartMeasurement)args[0];
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            Name = "MarkerToPanelInfo";
            Title = SoftpanelResources.MarkerTo;
            HelpContext = 32424;

            // Mkr∆→Span button
            m_markerToDeltaToSpanBtn = AddImmediateActionKey(ImmediateActionStyle.Blue,"Mkr"+ '\u2206' + "\x2192"+ "Span");
            m_markerToDeltaToSpanBtn.KeyState = SoftKeyStates.Off;
            m_markerToDeltaToSpanBtn.HelpContext = 32425;
            m_markerToDeltaToSpanBtn.Position = 4;
            // Starts disabled; the CheckSelectMrkDelta call at the end of the constructor then
            // sets the real state from the selected marker.
            m_markerToDeltaToSpanBtn.Enabled = false;
            m_markerToDeltaToSpanBtn.Click = OnMarkerToDeltaToSpanClick;
            m_markerToDeltaToSpanBtn.DisabledClick = OnMarkerToDeltaToSpanDisableClick;

            // Reruns the delta check after every change of "SelectedMarker", so the key never lags
            // a marker switch.
            AddEventInfo(_dataDictionary["SelectedMarker"], SelectedMarkerValueChanged, "AfterValueChanged",true);

            // Must come after the key is created, because the check writes
            // m_markerToDeltaToSpanBtn.Enabled.
            bool enable = CheckSelectMrkDelta();
            m_meas.MarkerToStateFactory.UpdateEnable(enable);
        }

        private bool CheckSelectMrkDelta()
        {
            bool enable = false;

            // GetSelectedMarker is one-based while GetMarkerType takes a zero-based index, so
            // marker 1 maps to index 0.
            int i = (int)m_meas.MarkerDataHandler.GetSelectedMarker()-1;
            // Only a DELTA marker enables the key; every other marker type disables it, and the
            // result is also returned for the state factory.
            if(m_meas.MarkerDataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.DELTA)
            {
                enable = true;
                m_markerToDeltaToSpanBtn.Enabled = true;
            }
            else
            {
                enable = false;
                m_markerToDeltaToSpanBtn.Enabled = false;
            }
            return enable;
        }

        private void OnMarkerToDeltaToSpanClick(object sender, EventArgs e)
        {
            // The lookup key is built from the same characters as the button label, so the action
            // is found under the label text.
            ImmediateAction markerToBtn = _dataDictionary.SafeGet<ImmediateAction>("Mkr"+ '\u2206' + "\x2192"+ "Span");
            if (markerToBtn != null && markerToBtn.CallbackDelegate != null)
            {
                // Passes the one-based marker number, not the zero-based index used in
                // CheckSelectMrkDelta.
                markerToBtn.CallbackDelegate.DynamicInvoke(new object[]{m_meas.MarkerDataHandler.GetSelectedMarker()});
            }
        }

        private void OnMarkerToDeltaToSpanDisableClick(object sender, EventArgs e)
        {
            IMessageService messager = InstrumentServiceProvider.GetService<IMessageService>();
            if(messager != null)
            {
                // Skipped without error when no message service is registered.
                messager.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.RequireDeltaMkr"));
            }
        }

        private void SelectedMarkerValueChanged(object sender, EventArgs e)
        {
            bool enable = CheckSelectMrkDelta();
            m_meas.MarkerToStateFactory.UpdateEnable(enable);
        }
   }
}
