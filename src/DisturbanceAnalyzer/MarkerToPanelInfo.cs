/*
 * Builds the "marker to" panel, whose single immediate-action key sets the span from the selected
 * delta marker. CheckSelectMrkDelta enables the key only when the selected marker's type is
 * MarkerType.Ref. It runs at construction and after each SelectedMarker change, and its result is
 * also passed to the measurement's MarkerToStateFactory.UpdateEnable. A press on the enabled key
 * calls the dictionary's delta-to-span action with the selected marker number. A press on the
 * disabled key posts an execution error instead.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using PI = Agilent.SA.Application;
using RC = Agilent.SA.Application.ResourceCatalog;//for text
using DC = Agilent.SA.Measurements.DisturbanceAnalyzer;
using Agilent.Ts.BlockMemoryManager;
using _SA = Agilent.SA;
using _SAI = Agilent.SA.InstInterfaces;
using Data = Keysight.SA.Data;
namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    using Data = Keysight.SA.Data;
    class MarkerToPanelInfo : Agilent.SA.Application.SoftPanelInfo
    {
        protected Agilent.SA.Application.IImmediateActionSoftKeyInfo m_markerToDeltaToSpanBtn;

        /// <summary>
        /// Message lookup for the EMIReceiver resources, used only for the text of the
        /// disabled-press error.
        /// </summary>
        private _SAI::ISAResourceManager m_resources;

         private _SAI::ISAResourceManagerFactory factory ;
        
        private DanMeasurement m_meas;

        public MarkerToPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            // The args array must hold the measurement first; another type here throws
            // InvalidCastException.
            m_meas = (DanMeasurement)args[0];
            factory = _SAI.InstrumentServiceProvider.GetService<_SAI.ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            this.Name = "MarkerToPanelInfo";
            this.Title = RC.SoftpanelResources.MarkerTo;
            this.HelpContext = 47023;

            m_markerToDeltaToSpanBtn = AddImmediateActionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Normal, RC.SoftpanelResources.MarkerDeltaToSpan);
            m_markerToDeltaToSpanBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Action;
            m_markerToDeltaToSpanBtn.HelpContext = 47024;
            m_markerToDeltaToSpanBtn.Position = 0;
            // The key starts disabled; the CheckSelectMrkDelta call below sets its real state
            // before the panel is used.
            m_markerToDeltaToSpanBtn.Enabled = false;
            m_markerToDeltaToSpanBtn.Click = new EventHandler(OnMarkerToDeltaToSpanClick);
            // Presses while the key is disabled go to this handler and produce the error message
            // instead of the action.
            m_markerToDeltaToSpanBtn.DisabledClick = new EventHandler(OnMarkerToDeltaToSpanDisableClick);

            bool Eanble = CheckSelectMrkDelta();
            m_meas.MarkerToStateFactory.UpdateEnable(Eanble);
            AddEventInfo(_dataDictionary["SelectedMarker"], new EventHandler(SelectedMarkerValueChanged), "AfterValueChanged", true);
        }

        /// <summary>
        /// Passes the zero-based index to GetMarkerType. For example, if marker 2 is a delta (Ref)
        /// marker, the key is enabled and the method returns true; if it is Normal or Off, the key
        /// is disabled and it returns false. The method sets the key state and also returns the
        /// same flag for the caller.
        /// </summary>
        private bool CheckSelectMrkDelta()
        {
            bool Enable = false;

            int SelectedMarker = m_meas.MarkerDataHandler.GetSelectedMarker()-1;

            if (m_meas.MarkerDataHandler.GetMarkerType(SelectedMarker) == Agilent.SA.Measurements.MarkerDepInfos.MarkerType.Ref)
            {
                Enable = true;
                m_markerToDeltaToSpanBtn.Enabled = true;
            }
            else
            {
                Enable = false;
                m_markerToDeltaToSpanBtn.Enabled = false;             
            }

            return Enable;
        }


        #region internal method
        /// <summary>
        /// if the marker is enable.MarkerToState/Delta To Span to do the function are same
        /// </summary>
        private void OnMarkerToDeltaToSpanClick(object sender, EventArgs e)
        {
            // If the action entry or its callback is missing, the press does nothing.
            Data.ImmediateAction targetFunction = _dataDictionary.SafeGet<Data.ImmediateAction>("Mkr∆→Span");
            if (targetFunction != null)
            {
                if (targetFunction.CallbackDelegate != null)
                {
                    // The marker number is passed one-based, unlike the zero-based index given to
                    // GetMarkerType. DynamicInvoke requires the callback to take one argument
                    // compatible with int.
                    targetFunction.CallbackDelegate.DynamicInvoke(m_meas.MarkerDataHandler.GetSelectedMarker());
                }
            }

        }

        /// <summary>
        /// if the marker is disable. It will show error message
        /// </summary>
        private void OnMarkerToDeltaToSpanDisableClick(object sender, EventArgs e)
        {
            _SAI::IMessageService MsgSer = _SAI.InstrumentServiceProvider.GetService<_SAI.IMessageService>();

            if (MsgSer != null)
            {               
                // Reported with the SCPI execution-error status, using the resource message named
                // RequireDeltaMkr.
                MsgSer.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.RequireDeltaMkr"));
            }
        }
        #endregion internal method

        #region Handler
        /// <summary>
        /// Recomputes the key state for the newly selected marker and forwards it to
        /// MarkerToStateFactory, as the constructor does.
        /// </summary>
        private void SelectedMarkerValueChanged(object sender, EventArgs e)
        {
            bool Eanble = CheckSelectMrkDelta();
            m_meas.MarkerToStateFactory.UpdateEnable(Eanble);
        }
        #endregion


    }
}
