using System;
using System.Diagnostics;
using System.Resources;
using System.Text;
using System.Windows;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.VSA;
using MessageService = Agilent.SA.Application.MessageService;

namespace Agilent.SA.UI.VSA.Common
{
    /// <summary>
    /// Abstract panel that is common to all panels that use a marker
    /// </summary>
    public abstract class MarkerDependentPanel : VsaPanelBase
    {
        private int _lastMkr;       
        private IMeasurementViewContainer _mvc;

        public MarkerDependentPanel(IDataDictionary data, object[] args )
            : base(data, args)
        {
            _mvc = args[0] as IMeasurementViewContainer;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (_dataDictionary == null)
                return;

            // Update panel for current marker
            IIntParameter activeMkr = _dataDictionary[NameStringMarker.SelectedMarker] as IIntParameter;
            activeMkr.AfterValueChanged += new EventHandler(OnActiveMarkerChanged);
            // Run once immediately so the panel matches the marker that is already selected.
            OnActiveMarkerChanged(activeMkr, null);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (_dataDictionary == null)
                return;

            IIntParameter activeMkr = _dataDictionary[NameStringMarker.SelectedMarker] as IIntParameter;
            if (activeMkr != null)
                activeMkr.AfterValueChanged -= new EventHandler(OnActiveMarkerChanged);

            // The mode handler was only attached to the last tracked marker, so only that one is
            // detached.
            if (_lastMkr > 0)
            {
                IEnumParameter oldMarkerMode = MkrKey(NameStringMarker.MarkerMode, _lastMkr) as IEnumParameter;
                if (oldMarkerMode != null)
                    oldMarkerMode.AfterValueChanged -= new EventHandler(OnMarkerModeChanged);
            }
        }

        /// <summary>
        /// Get the index of the currently selected marker
        /// </summary>
        protected int ActiveMkrInx
        {
            get
            {
                IIntParameter selectedMkr = _dataDictionary[NameStringMarker.SelectedMarker] as IIntParameter;
                // Falls back to marker 1 when the parameter is absent, matching the 1-based
                // indices used elsewhere.
                if (selectedMkr == null)
                    return 1;
                return selectedMkr.Value;
            }
            set { _dataDictionary.SafeGet<IIntParameter>(NameStringMarker.SelectedMarker).Value = value; }
        }

        /// <summary>
        /// Get the index of the active trace
        /// </summary>
        protected int ActiveTrcInx
        {
            get
            {
                IIntParameter selectedTrace = _dataDictionary[NameStringTraces.ActiveTrace] as IIntParameter;
                if (selectedTrace == null)
                    return 1;
                return selectedTrace.Value;
            }
        }

        /// <summary>
        /// Are all markers off?
        /// </summary>
        protected bool AllMarkersOff
        {
            get
            {
                // Marker indices run from 1 to NumMarkers inclusive; MkrKey turns them into
                // 0-based array slots.
                for (int i = 1; i <= NumMarkers; i++)
                {
                    IEnumParameter markerMode = MkrKey(NameStringMarker.MarkerMode, i) as IEnumParameter;
                    MarkerMode mode = (MarkerMode)markerMode.Value;
                    if (mode != MarkerMode.Off)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns the first marker that's not on
        /// </summary>
        protected int FirstUnusedMarker
        {
            get
            {
                for (int i = 1; i <= NumMarkers; i++)
                {
                    IEnumParameter markerMode = MkrKey(NameStringMarker.MarkerMode, i) as IEnumParameter;
                    MarkerMode mode = (MarkerMode)markerMode.Value;
                    if (mode == MarkerMode.Off)
                        return i;
                }
                // Zero means every marker is already in use; callers test for a value greater than
                // zero.
                return 0;
            }
        }

        /// <summary>
        /// Is any marker visible for the active trace?
        /// </summary>
        protected bool IsMarkerVisible()
        {
            return IsMarkerVisible(ActiveTrcInx);
        }

        /// <summary>
        /// Is any marker visible for the indicated trace?
        /// </summary>
        protected bool IsMarkerVisible(int iTrc)
        {
            // Only markers that are on count, and each is compared against its own trace number.
            for (int iMkr = 1; iMkr <= NumMarkers; iMkr++)
            {
                IEnumParameter markerMode = MkrKey(NameStringMarker.MarkerMode, iMkr) as IEnumParameter;
                MarkerMode mode = (MarkerMode)markerMode.Value;
                if (mode != MarkerMode.Off)
                {
                    IIntParameter mkrTraceNum = MkrKey(NameStringMarker.MarkerTraceNum, iMkr) as IIntParameter;
                    if (mkrTraceNum.Value == iTrc)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if the active marker is on
        /// </summary>
        protected bool IsMkrOn
        {
            get { return Marker.IsVisible; }
        }

        /// <summary>
        /// Returns true if the x-axis is frequency and this is not a mkr delta
        /// </summary>
        protected bool IsXFreq
        {
            // Both the trace x-axis and the marker x units must be frequency, so a delta marker
            // does not count.
            get { return this.Trace.IsMkrFreq && Marker.IsXDataUnits; }
        }

        /// <summary>
        /// Return true if this is a delta marker
        /// </summary>
        protected bool IsXDelta
        {
            get { return this.Marker.IsRelative; }
        }

        protected IMeasurementViewContainer MeasViewContainer
        {
            get
            {
                if (_mvc == null)
                  _mvc = ((object[])this.ConstructorArgs)[0] as IMeasurementViewContainer;
                return _mvc;
            }
        }

        #region Private Helpers

        /// <summary>
        /// The PSM key for this indexed marker object
        /// </summary>
        protected IParameter MkrKey(string key, int iMkr)
        {
            var paramArray = _dataDictionary[key] as IParameterArray;
            if (paramArray != null)
                return paramArray[iMkr - 1];
            return null;
        }

        /// <summary>
        /// The PSM key for this indexed marker object
        /// </summary>
        protected IParameter MkrKey(string key)
        {
            return MkrKey(key, ActiveMkrInx);
        }

        /// <summary>
        /// Interface to active marker and marker view
        /// </summary>
        protected IMarkerView Marker
        {
            get
            {
                IVsaMeasurementBase meas = MeasViewContainer.Measurement as IVsaMeasurementBase;
                // Markers are indexed from 0 while ActiveMkrInx starts at 1.
                return meas.Markers[ActiveMkrInx - 1];
            }
        }

        /// <summary>
        /// Number of active markers
        /// </summary>
        protected int NumMarkers
        {
            get { return (int)_dataDictionary[NameStringMarker.NumMarkers]; }
        }

        protected override void OnActiveContext(object sender, EventArgs e)
        {
            base.OnActiveContext(sender, e);

            if (!IsReturning)
            {
                //X softkeys enter this panel so the active function should always be the alpha for this panel
                if ( AllMarkersOff )
                    TurnOnMarker();
            }
            // Clears the one-shot context so the marker check runs only on fresh entry.
            base.ActiveContext = null;
        }

        /// <summary>
        /// Event handler for marker frequency branch soft key
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected void OnFreqDisabledClick(object sender, EventArgs args)
        {
            ResourceManager res = this.Resources(this.GetType());
            MessageService.PostAdvisoryMsg(res.GetString("FreqDomainRequired"));
        }

        /// <summary>
        /// Event handler for delta frequency branch soft key
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected void OnDeltaDisabledClick(object sender, EventArgs args)
        {
            ResourceManager res = this.Resources(this.GetType());
            // A non-frequency axis is reported first because a delta marker would not help there.
            if (!IsXFreq)
                MessageService.PostAdvisoryMsg(res.GetString("FreqDomainRequired"));
            else
                MessageService.PostAdvisoryMsg(res.GetString("DeltaMarkerRequired"));
        }

        /// <summary>
        /// Turns on the active marker if it's not already visible
        /// </summary>
        protected virtual void TurnOnMarker()
        {
            TurnOnMarker(ActiveMkrInx);
        }

        /// <summary>
        /// Turns on the indicated marker if it's not already visible
        /// </summary>
        /// <param name="iMkr">Marker to turn on</param>
        protected virtual void TurnOnMarker(int iMkr)
        {
            TurnOnMarker(iMkr, MarkerMode.On);
        }

        /// <summary>
        /// Turns on the indicated marker if it's not already visible
        /// </summary>
        /// <param name="iMkr">Marker to turn on</param>
        protected virtual void TurnOnMarker(int iMkr, MarkerMode mode)
        {
            IEnumParameter markerMode = MkrKey(NameStringMarker.MarkerMode, iMkr) as IEnumParameter;
            MarkerMode currMode = (MarkerMode)markerMode.Value;
            // Only a marker that is off changes; it is placed on the active trace so it appears
            // where the user is looking.
            if (currMode == MarkerMode.Off)
            {
                IIntParameter mkrTrcNum = MkrKey(NameStringMarker.MarkerTraceNum, iMkr) as IIntParameter;
                markerMode.Value = mode;
                mkrTrcNum.Value = ActiveTrcInx;
            }
        }

        /// <summary>
        /// If not all of the markers are visible then turn on the lowest unused marker
        /// </summary>
        internal void TurnOnLowestUnusedMarker()
        {
            int iMkr = FirstUnusedMarker;
            // Acts only when a free marker exists and the active trace shows no marker yet.
            if ((iMkr > 0) && !IsMarkerVisible())
            {
                TurnOnMarker(iMkr);
                // Selecting the marker must follow turning it on, and the mode handler is then run
                // by hand so the active function points at it.
                ActiveMkrInx = iMkr;
                OnMarkerModeChanged(MkrKey(NameStringMarker.MarkerMode), null);
            }
        }

        /// <summary>
        /// Index of the trace that's associated with the current marker
        /// </summary>
        protected int TraceIndex
        {
            // The marker trace number is 1-based; this returns a 0-based index into the traces.
            get { return ((IIntParameter)MkrKey(NameStringMarker.MarkerTraceNum)).Value - 1; }
        }

        /// <summary>
        /// Interface to trace we're dealing with
        /// </summary>
        ITraceView Trace
        {
            get
            {
                IVsaMeasurementBase meas = MeasViewContainer.Measurement as IVsaMeasurementBase;
                return meas.Traces[TraceIndex];
            }
        }

        /// <summary>
        /// If a different marker becomes active then this function gets called.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnActiveMarkerChanged(object sender, EventArgs e)
        {
            // Moves the mode subscription from the previous marker to the new one so that only one
            // marker is watched at a time.
            if (_lastMkr > 0)
                MkrKey(NameStringMarker.MarkerMode, _lastMkr).AfterValueChanged -= OnMarkerModeChanged;
            _lastMkr = ActiveMkrInx;
            MkrKey(NameStringMarker.MarkerMode).AfterValueChanged += OnMarkerModeChanged;

            // Check if new marker is on
            if (!IsMarkerVisible() && !IsMkrOn)
                TurnOnMarker();
            else
                OnMarkerModeChanged(MkrKey(NameStringMarker.MarkerMode), null);
        }

        /// <summary>
        /// If the marker mode changes then this is called eventually even if it's just a branch to here for the active marker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnMarkerModeChanged(object sender, EventArgs e)
        {
            SetDefaultActiveFunction();
        }

        private void SetDefaultActiveFunction()
        {
            if (SoftPanel != null && SoftPanel.ActiveFunction != null)
            {
                IEnumParameter markerMode = MkrKey(NameStringMarker.MarkerMode) as IEnumParameter; // Always use active selected marker
                MarkerMode mode = (MarkerMode)markerMode.Value;
                // An off or delta marker leaves no x value to edit, so the active function is
                // cleared.
                if (mode == MarkerMode.Off || mode == MarkerMode.Delta)
                    SoftPanel.ActiveFunction.SelectedObject = null;
                else
                    SoftPanel.ActiveFunction.SelectedObject = MkrKey(NameStringMarker.MarkerXScpi);
            }
        }

        #endregion
    }
}
