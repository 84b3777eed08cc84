/*
 * Drives the marker zoom soft panel and its three keys: zoom, previous zoom and zoom off. Each
 * click stops the DanMeasurement, sets the Stop parameter to true, and invokes the callback held
 * by the matching ImmediateAction in the data dictionary, passing the selected marker. Key enable
 * states follow the MarkerZoomNum count. UpdateAppearance runs once during construction and again
 * whenever that count changes, comparing it with the last value it saw. Each softkey and its
 * dictionary action are enabled or disabled together.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using System.Windows;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Panel info for MarkerZoomPanel.
    /// </summary>
    public class MarkerFunctionPanelInfo : SoftPanelInfo
    {
        #region data

        #region controls

        /// <summary>
        /// Zoom soft key.
        /// </summary>
        protected IImmediateActionSoftKeyInfo m_markerZoom;

        /// <summary>
        /// Zoom previous soft key.
        /// </summary>
        protected IImmediateActionSoftKeyInfo m_markerPreviousZoom;

        /// <summary>
        /// Zoom off soft key.
        /// </summary>
        protected IImmediateActionSoftKeyInfo m_markerZoomOff;
        #endregion

        #endregion

        #region member functions

        /// <summary>
        /// Taken from args[0]; used to stop the measurement and to fetch the selected marker handed
        /// to every zoom callback.
        /// </summary>
        private DanMeasurement m_meas;
        /// <summary>
        /// The Stop boolean, read once in the constructor; each zoom click sets it to true right
        /// after stopping the measurement.
        /// </summary>
        private IBooleanParameter m_isPausing;

        private ISAResourceManager m_resources;
        ISAResourceManagerFactory factory;
        /// <summary>
        /// MarkerZoomNum as seen by the previous UpdateAppearance call; it starts at 0, so the
        /// first call never counts as a zoom out.
        /// </summary>
        private int m_lastMarkerZoomNum;
        #endregion

        #region constructor

        /// <summary>
        /// Constructor for the MarkerFunctionPanelInfo.
        /// </summary>
        /// <param name="data">IDataDictionary.</param>
        /// <param name="args">args[0]: DanMeasurement.</param>
        public MarkerFunctionPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // A direct cast, so an object of another type at index 0 throws here.
            m_meas = (DanMeasurement)args[0];
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
            this.Name = "MarkerZoomPanel";
            this.Title = SoftpanelResources.MarkerFunctionTitle;
            this.HelpContext = 47019;

            m_isPausing = _dataDictionary[NameStrings.Stop] as IBooleanParameter;
            CreateMarkerZoomPanelPage();

            // Registered after CreateMarkerZoomPanelPage has created the keys, since
            // UpdateAppearance writes to them.
            this.AddEventInfo(this._dataDictionary[NameStrings.MarkerZoomNum], new EventHandler(MarkerZoomNumValueChanged), "AfterValueChanged", true);            
        }
        #endregion

        #region member functions

        /// <summary>
        /// Creates the Marker Zoom SpectrumPanel page.
        /// </summary>
        private void CreateMarkerZoomPanelPage()
        {
            m_markerZoom = this.AddImmediateActionKey(Agilent.SA.AppCommon.ImmediateActionStyle.Normal, SoftpanelResources.MarkerZoom);
            m_markerZoom.HelpContext = 47020;
            m_markerZoom.Position = 0;
            m_markerZoom.Click += new EventHandler(this.OnMarkerZoomClick);

            m_markerPreviousZoom = this.AddImmediateActionKey(Agilent.SA.AppCommon.ImmediateActionStyle.ReturnToPrevious, SoftpanelResources.MarkerZoomOut);
            m_markerPreviousZoom.HelpContext = 47021;
            m_markerPreviousZoom.Position = 1;
            // Both undo keys start disabled; the UpdateAppearance call at the end of this method
            // enables them if MarkerZoomNum is already above zero.
            m_markerPreviousZoom.Enabled = false;
            m_markerPreviousZoom.Click += new EventHandler(this.OnMarkerPreviousZoomClick);
            // Pressing either undo key while it is disabled posts an execution error instead of
            // doing nothing.
            m_markerPreviousZoom.DisabledClick += new EventHandler(this.OnMarkerPreviousZoomDisableClick);

            m_markerZoomOff = this.AddImmediateActionKey(Agilent.SA.AppCommon.ImmediateActionStyle.ReturnToPrevious, SoftpanelResources.MarkerZoomOutFull);
            m_markerZoomOff.HelpContext = 47022;
            m_markerZoomOff.Position = 2;
            m_markerZoomOff.Enabled = false;
            m_markerZoomOff.Click += new EventHandler(this.OnMarkerZoomOffClick);
            m_markerZoomOff.DisabledClick += new EventHandler(this.OnMarkerZoomOffDisableClick);
           
            UpdateAppearance();
        }

        /// <summary>
        /// Example: a count going from 2 to 1 is a zoom out, so all three keys are enabled; going
        /// from 1 to 2 enables the two undo keys and leaves Zoom as the last zoom click set it; a
        /// count of 0 disables both undo keys and enables Zoom.
        /// </summary>
        private void UpdateAppearance()
        {
            IIntParameter markerZoomNum = _dataDictionary[NameStrings.MarkerZoomNum] as IIntParameter;
            ImmediateAction prevZoomAction = _dataDictionary[NameStrings.PrevMarkerZoom] as ImmediateAction;
            ImmediateAction zoomOffAction = _dataDictionary[NameStrings.MarkerZoomOff] as ImmediateAction;
            ImmediateAction zoomAction = _dataDictionary[NameStrings.MarkerZoom] as ImmediateAction;
            // Must be computed before the next line overwrites m_lastMarkerZoomNum with the
            // current value.
            bool zoomedOut = markerZoomNum.Value < m_lastMarkerZoomNum;
            m_lastMarkerZoomNum = markerZoomNum.Value;
            // When the count is not zero, Zoom keeps the state set by the last zoom click, since
            // it may have been disabled at the resolution limit, until the count drops again.
            if (markerZoomNum.Value == 0)
            {
                m_markerPreviousZoom.Enabled = false;
                m_markerZoomOff.Enabled = false;
                prevZoomAction.Enabled = false;
                zoomOffAction.Enabled = false;
                m_markerZoom.Enabled = true;
                zoomAction.Enabled = true;
            }
            else
            {
                m_markerPreviousZoom.Enabled = true;
                m_markerZoomOff.Enabled = true;
                prevZoomAction.Enabled = true;
                zoomOffAction.Enabled = true;
                if (zoomedOut)
                {
                    m_markerZoom.Enabled = true;
                    zoomAction.Enabled = true;
                }
            }
        }

        private void MarkerZoomNumValueChanged(object sender, EventArgs e)
        {
            UpdateAppearance();
        }
        /// <summary>
        /// Event handler for the Marker Zoom softkey
        /// </summary>
        /// <param name="sender">sender of the event.</param>
        /// <param name="e">EventArgs.</param>
        private void OnMarkerZoomClick(object sender, EventArgs e)
        {
            ITimeParameter xScalePerDiv = _dataDictionary.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            ImmediateAction zoomAction = _dataDictionary[NameStrings.MarkerZoom] as ImmediateAction;
            // Stops the measurement and sets the pause flag before the callback runs, in the same
            // order as the other two click handlers.
            m_meas.DoStop();
            m_isPausing.Value = true;
            // Zoom is disabled once the minimum X scale per division reaches one hundredth of the
            // current value. Example: at 1 s per division the threshold is 0.01 s, so a minimum of
            // 0.01 s disables Zoom while 0.005 s leaves it enabled. The check uses the scale from
            // before this zoom's callback runs.
            if (xScalePerDiv.MinValue >= xScalePerDiv.Value / 100.0)
            {
                m_markerZoom.Enabled = false;
                zoomAction.Enabled = false;
            }

            // The MarkerZoom entry is read again through SafeGet; nothing is invoked if the entry
            // or its callback is missing.
            ImmediateAction zoomActionTFS = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.MarkerZoom);
            if (zoomActionTFS != null)
            {
                if (zoomActionTFS.CallbackDelegate != null)
                {
                    // DynamicInvoke passes the selected marker as the only argument; an exception
                    // thrown by the callback arrives wrapped in a TargetInvocationException.
                    zoomActionTFS.CallbackDelegate.DynamicInvoke(new object[] { m_meas.MarkerDataHandler.GetSelectedMarker() });
                }
            }            
        }

        /// <summary>
        /// Event handler for the previous marker Zoom softkey
        /// </summary>
        /// <param name="sender">sender of the event.</param>
        /// <param name="e">EventArgs.</param>
        private void OnMarkerPreviousZoomClick(object sender, EventArgs e)
        {
            m_meas.DoStop();
            m_isPausing.Value = true;
            // After the same stop-and-pause steps, runs the PrevMarkerZoom callback on the
            // selected marker, skipping it if the entry or its delegate is missing.
            ImmediateAction prevZoomActionTFS = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.PrevMarkerZoom);
            if (prevZoomActionTFS != null)
            {
                if (prevZoomActionTFS.CallbackDelegate != null)
                {
                    prevZoomActionTFS.CallbackDelegate.DynamicInvoke(new object[] { m_meas.MarkerDataHandler.GetSelectedMarker() });
                }
            }
        }

        /// <summary>
        /// Event handler for the marker Zoom Out softkey
        /// </summary>
        /// <param name="sender">sender of the event.</param>
        /// <param name="e">EventArgs.</param>
        private void OnMarkerZoomOffClick(object sender, EventArgs e)
        {
            m_meas.DoStop();
            m_isPausing.Value = true;
            // After the same stop-and-pause steps, runs the MarkerZoomOff callback on the selected
            // marker, with the same checks for a missing entry or delegate.
            ImmediateAction zoomOffActionTFS = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.MarkerZoomOff);
            if (zoomOffActionTFS != null)
            {
                if (zoomOffActionTFS.CallbackDelegate != null)
                {
                    zoomOffActionTFS.CallbackDelegate.DynamicInvoke(new object[] { m_meas.MarkerDataHandler.GetSelectedMarker() });
                }
            }
        }        

        /// <summary>
        /// Event handler for the marker previous Zoom softkey disabled
        /// </summary>
        /// <param name="sender">sender of the event.</param>
        /// <param name="e">EventArgs.</param>
        private void OnMarkerPreviousZoomDisableClick(object sender, EventArgs e)
        {
            // Raised only while the previous-zoom key is disabled, which UpdateAppearance does
            // when MarkerZoomNum is 0; nothing is posted if no message service is registered.
            IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
            if (msgSvc != null)
            {
                msgSvc.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.ZoomOff"));
            }
        }

        /// <summary>
        /// Event handler for the marker Zoom Out softkey disabled.
        /// </summary>
        /// <param name="sender">sender of the event.</param>
        /// <param name="e">EventArgs.</param>
        private void OnMarkerZoomOffDisableClick(object sender, EventArgs e)
        {
            // Posts the same ZoomOff execution error as the previous-zoom handler, and also does
            // nothing without a message service.
            IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
            if (msgSvc != null)
            {
                msgSvc.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.ZoomOff"));
            }
        }
        #endregion
    }
}
