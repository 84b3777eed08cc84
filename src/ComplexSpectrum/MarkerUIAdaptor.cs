/*
 * Keeps a per-marker cache of twelve spectrum markers in MarkerInfo, fills it from the
 * measurement's data dictionary, and pushes it to the IQ waveform graph or the spectral graph
 * through MarkerUIUpdate. OnMarkerResolved, fired when the marker configuration resolves, copies
 * mode, trace, reference, band and X data for each marker that is on and raises the pending-UI
 * flag. DrawMarkers then refreshes X display values, queues per-marker configuration, the
 * selection, the Y values and finally a refresh of both graphs. Each marker's trace decides which
 * graph gets its updates: spectrum or spectrum-average traces go to the spectral graph and every
 * other trace goes to the IQ graph. A preset resets the cache to defaults and redraws it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Keysight.CCL.UI;
using Agilent.SA.HostInterfaces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Xsa.Presentation.Common.Spec;
using Xsa.Presentation;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    public class MarkerUIAdaptor
    {
        /// <summary>
        /// Does the actual drawing and keeps its own graph references, which the SpecGraph and
        /// IQGraph setters keep in step with this class.
        /// </summary>
        private MarkerUIUpdate m_MarkerUIUpdate;
        private MarkerFunctionUtils _markerFuncUtils;
        private IDataDictionary _data;

        //UI
        public Hashtable MarkerInfo = new Hashtable();

        //Data
        private Keysight.SA.Data.IDoubleParameterArray m_MarkerYValue;
        /// <summary>
        /// Each data array below is indexed by marker position 0 to 11, one slot per marker.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameterArray m_MarkerIValue;
        private Keysight.SA.Data.IDoubleParameterArray m_MarkerQValue;
        private Keysight.SA.Data.IDoubleParameterArray m_MarkerBandResultValue;
        private Keysight.SA.Data.IEnumParameterArray m_MarkerMode;
        private Keysight.SA.Data.IIntParameter m_MarkerSelected;
        private Keysight.SA.Data.IEnumParameterArray m_MarkerTrace;
        private Keysight.SA.Data.IIntParameterArray m_RelativeTo;
        private Keysight.SA.Data.IEnumParameterArray m_BandFunctionType;
        private Keysight.SA.Data.ITimeFreqParameterArray m_BandFunctionSpan;
        private Keysight.SA.Data.ITimeFreqParameterArray m_MarkerXValueAbs;
        private Keysight.SA.Data.ITimeFreqParameterArray m_MarkerXValue;
        private Keysight.SA.Data.ITimeFreqParameterArray m_MarkerXValueDisplay;
        private Keysight.SA.Data.IDoubleParameterArray m_MarkerXPositionAbs;
        private Keysight.SA.Data.IDoubleParameterArray m_MarkerYDisplayValue;
        private Keysight.SA.Data.IBooleanParameterArray m_ContinuousPeak;
        /// <summary>
        /// Set to true after each resolve so that other code knows the cached marker info has
        /// changed and the UI needs updating.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_PendingUpdateUI;

        /// <summary>
        /// One flag per marker: set by IndexThatChanged and cleared in OnMarkerResolved for each
        /// marker that is on.
        /// </summary>
        private bool[] m_IndexStatusArray;

        private Agilent.SA.Spectrum.SpectralGraph m_SpecGraph;
        /// <summary>
        /// Setting the graph also hands it to m_MarkerUIUpdate. It must be set before DrawMarkers,
        /// because the Y-value and refresh steps call through it without a null check.
        /// </summary>
        public Agilent.SA.Spectrum.SpectralGraph SpecGraph
        {
            get
            {
                return m_SpecGraph;
            }
            set
            {
                m_SpecGraph = value;
                m_MarkerUIUpdate.SpecGraph = m_SpecGraph;
            }
        }

        private Graph.IQWaveformGraph m_IQGraph;
        /// <summary>
        /// Same pairing as SpecGraph: the IQ graph reference is shared with m_MarkerUIUpdate, and
        /// it must be set before drawing.
        /// </summary>
        public Graph.IQWaveformGraph IQGraph
        {
            get
            {
                return m_IQGraph;
            }
            set
            {
                m_IQGraph = value;
                m_MarkerUIUpdate.IQGraph = m_IQGraph;
            }
        }

        private int m_IndexThatChanged;
        public int IndexThatChanged
        {
            get
            {
                return m_IndexThatChanged;
            }
            // The value is used directly as an index into the twelve-slot status array, so
            // anything outside 0 to 11 throws IndexOutOfRangeException.
            set
            {
                m_IndexThatChanged = value;
                m_IndexStatusArray[value] = true;
            }
        }

        /// <summary>
        /// Only read and written inside OnMarkerResolved, which sets it to true and then clears it.
        /// </summary>
        private bool m_MarkerConfigChanged;

        /// <summary>
        /// The data dictionary must already hold every named parameter fetched below, since each
        /// later method dereferences these fields without checks.
        /// </summary>
        public MarkerUIAdaptor(IDataDictionary data, MarkerFunctionUtils markerFuncUtils)
        {
            AssertUtil.DebugAssert("MarkerFunctionUtils", markerFuncUtils != null, "MarkerFunctionUtils cannot be null!");
            _markerFuncUtils = markerFuncUtils;
            // Sized to the fixed count of twelve markers used by every loop in this class.
            m_IndexStatusArray = new Boolean[12];
            m_MarkerUIUpdate = new MarkerUIUpdate();
            _data = data;

            // MarkerInfo maps the integer keys 0 to 11 to one Hashtable per marker. It also holds
            // two string keys for the selection, and MarkerUIUpdate reads this same table.
            for (int loop = 0; loop < 12; loop++)
            {
                Hashtable arrayInfo = new Hashtable();

                arrayInfo.Add("SPEC_DISP_BandSpan", double.NaN);
                arrayInfo.Add("SPEC_DISP_BandVal", double.NaN);
                arrayInfo.Add("SPEC_DISP_BandType", Measurements.eBandFunctionType.Off);
                arrayInfo.Add("SPEC_DISP_Trace", Agilent.SA.Vsa.MarkerTraceType.Trace1);
                arrayInfo.Add("SPEC_DISP_Mode", Measurements.eMarkerMode.Off);
                // The defaults here must match SetMarkerInfoToDefault, which writes the same
                // values on preset.
                arrayInfo.Add("SPEC_DISP_RelativeTo", 2);
                arrayInfo.Add("SPEC_DISP_Xvalue", double.NaN);
                arrayInfo.Add("SPEC_DISP_XvalueAbs", double.NaN);
                arrayInfo.Add("SPEC_DISP_XposAbs", 0);
                arrayInfo.Add("SPEC_DISP_Yvalue", double.NaN);
                arrayInfo.Add("SPEC_DISP_Ivalue", double.NaN);
                arrayInfo.Add("SPEC_DISP_Qvalue", double.NaN);
                arrayInfo.Add("SPEC_MarkerYDisplayValue", double.NaN);
                arrayInfo.Add("SPEC_DISP_ContinuosPeak", false);

                // The key is the boxed int loop, so later lookups must use an int index and not a
                // string or a long.
                MarkerInfo.Add(loop, arrayInfo);
                m_IndexStatusArray[loop] = false;
            }

            //Get Spec Data 
            m_MarkerYValue = data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("SPEC_MarkerYValue");
            m_MarkerIValue = data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("SPEC_MarkerIValue");
            m_MarkerQValue = data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("SPEC_MarkerQValue");
            m_MarkerBandResultValue = data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("SPEC_MarkerFunctionResult");
            m_MarkerXValueAbs = data.SafeGet<Keysight.SA.Data.ITimeFreqParameterArray>("SPEC_MarkerXValueAbs");
            m_MarkerXValue = data.SafeGet<Keysight.SA.Data.ITimeFreqParameterArray>("SPEC_MarkerXValue");
            m_MarkerXValueDisplay = data.SafeGet<Keysight.SA.Data.ITimeFreqParameterArray>("SPEC_MarkerXValueDisplay");
            m_MarkerXPositionAbs = data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("SPEC_MarkerXPositionAbs");
            m_MarkerMode = data.SafeGet<Keysight.SA.Data.IEnumParameterArray>("SPEC_MarkerMode");
            m_MarkerSelected = data.SafeGet<Keysight.SA.Data.IIntParameter>("SPEC_SelectedMarker");
            m_MarkerTrace = data.SafeGet<Keysight.SA.Data.IEnumParameterArray>("SPEC_MarkerTrace");
            m_RelativeTo = data.SafeGet<Keysight.SA.Data.IIntParameterArray>("SPEC_RelativeTo");
            m_BandFunctionType = data.SafeGet<Keysight.SA.Data.IEnumParameterArray>("SPEC_MarkerFunctionType");
            m_BandFunctionSpan = data.SafeGet<Keysight.SA.Data.ITimeFreqParameterArray>("SPEC_MarkerFunctionBandWidth");
            m_MarkerYDisplayValue = data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("SPEC_MarkerYDisplayValue");
            m_ContinuousPeak = data.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("ContinuousPeak");

            // Single flag rather than an array; OnMarkerResolved sets it after refreshing the
            // cache.
            m_PendingUpdateUI = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("SPEC_PendingUpdateUI");

            // The stored selection is 1-based, unlike the per-marker keys, which start at 0.
            MarkerInfo.Add("SPEC_DISP_SelectedIndex", 1);
            MarkerInfo.Add("SPEC_DISP_SelectedIndexTrace", Agilent.SA.Vsa.MarkerTraceType.Trace1);
        }

        /// <summary>
        /// Subscribes to preset and marker-resolved events; pair every call with DisconnectEvents
        /// on the same measurement or the handlers stay attached.
        /// </summary>
        public void ConnectEvents(ComplexSpectrumMeas parentMeas)
        {
            parentMeas.DataDictionary.Presetted += OnPresetted;
            parentMeas.MarkerParamGroup.ConfigResolvedDepInfo.MarkerConfigResolvedEvent += OnMarkerResolved;
        }

        public void DisconnectEvents(ComplexSpectrumMeas parentMeas)
        {
            parentMeas.DataDictionary.Presetted -= OnPresetted;
            parentMeas.MarkerParamGroup.ConfigResolvedDepInfo.MarkerConfigResolvedEvent -= OnMarkerResolved;
        }

        /// <summary>
        /// The order matters: X display values are recomputed before the per-marker configuration
        /// reads them, and the refresh is queued last, after all the config, selection and Y-value
        /// work.
        /// </summary>
        public void DrawMarkers()
        {
            //Update Marker X display value
            UpdateMarkerXDisplay();

            for (int i = 0; i < 12; i++)
            {
                DoMarkerConfig(i);
            }

            //Selected On / Off / Marker Value
            DoSelectedMarker();

            //Marker Y value
            UpdateMarkerYValue();

            //Marker Refresh
            DoMarkerRefresh();
        }

        #region Update Marker X display
        //Update marker X display
        public void UpdateMarkerXDisplay()
        {
            // Recomputes the displayed X values in the data dictionary before the graphs are
            // updated.
            _markerFuncUtils.UpdateMarkerDisplayValues(_data);
        }
        #endregion

        #region Get Updated Marker Info
        //Get marker information and save to UI 
        public void OnMarkerResolved(object sender, EventArgs selectedArgs)
        {
            // The raw selection is stored unchanged, so a value of 0 or less, meaning no marker,
            // stays visible to MarkerUIUpdate.
            int selectedIndex = m_MarkerSelected.Value;

            MarkerInfo["SPEC_DISP_SelectedIndex"] = selectedIndex;

            // Clamping only affects the trace lookup: with no selection (0), the trace of marker 1
            // at array slot 0 is used, which avoids index -1.
            if (selectedIndex <= 0)//For no marker selected
                selectedIndex = 1;

            Agilent.SA.Vsa.MarkerTraceType selectedIndexTrace = (Agilent.SA.Vsa.MarkerTraceType)m_MarkerTrace[selectedIndex - 1].Value;
            MarkerInfo["SPEC_DISP_SelectedIndexTrace"] = selectedIndexTrace;

            // Because the flag is set right here, the block below runs on every resolve.
            m_MarkerConfigChanged = true;

            if (m_MarkerConfigChanged)
            {
                for (int i = 0; i < 12; i++)//Update Marker Info for marker i
                {
                    Hashtable arrayInfo = (Hashtable)MarkerInfo[i];

                    // The mode is copied for every marker, so a marker turned off is seen as Off
                    // even though its other entries keep their last values.
                    Measurements.eMarkerMode mode = (Measurements.eMarkerMode)m_MarkerMode[i].Value;
                    arrayInfo["SPEC_DISP_Mode"] = mode;

                    // Markers that are off skip the copy, so their cached trace, X and band values
                    // stay as they were until the marker is turned back on.
                    if (mode != Measurements.eMarkerMode.Off)
                    {
                        Agilent.SA.Vsa.MarkerTraceType trace = (Agilent.SA.Vsa.MarkerTraceType)m_MarkerTrace[i].Value;
                        arrayInfo["SPEC_DISP_Trace"] = trace;

                        // Converted to int so the cache always holds a boxed int, matching the
                        // default value of 2.
                        int relative = ConvertUtil.SafeConvertToInt32(m_RelativeTo[i].Value);
                        arrayInfo["SPEC_DISP_RelativeTo"] = relative;

                        eBandFunctionType bandType = (eBandFunctionType)m_BandFunctionType[i].Value;
                        arrayInfo["SPEC_DISP_BandType"] = bandType;

                        double bandSpan = (double)m_BandFunctionSpan[i].Value;
                        arrayInfo["SPEC_DISP_BandSpan"] = bandSpan;

                        double mxValue = (double)m_MarkerXValue[i].Value;
                        double mxValueAbs = (double)m_MarkerXValueAbs[i].Value;
                        int mxPosAbs = ConvertUtil.SafeConvertToInt32(m_MarkerXPositionAbs[i].Value);

                        arrayInfo["SPEC_DISP_Xvalue"] = mxValue;
                        arrayInfo["SPEC_DISP_XvalueAbs"] = mxValueAbs;
                        arrayInfo["SPEC_DISP_XposAbs"] = mxPosAbs;

                        arrayInfo["SPEC_DISP_ContinuosPeak"] = m_ContinuousPeak[i].Value;

                        // A resolved marker's change flag is cleared here because the cache now
                        // reflects the parameter data.
                        m_IndexStatusArray[i] = false;

                    }
                }

                // The pending flag is raised only after all twelve markers are copied.
                m_PendingUpdateUI.Value = true;

                m_MarkerConfigChanged = false;
            }
        }
        #endregion

        #region Marker Y Value
        /// <summary>
        /// Reads the cached mode and trace, not the data arrays, so OnMarkerResolved must have run
        /// for changes to be honoured here.
        /// </summary>
        private void UpdateMarkerYValue()
        {
            for (int i = 0; i < 12; i++)
            {
                // The loop variable of a C# for loop is one shared variable, so the delegates
                // capture this per-iteration copy; otherwise a queued delegate could see i after
                // it reached 12.
                int index = i;
                Hashtable arrayInfo = (Hashtable)MarkerInfo[i];

                if ((Measurements.eMarkerMode)arrayInfo["SPEC_DISP_Mode"] != Measurements.eMarkerMode.Off)
                {
                    // The display value is stored right away, but the Y, I, Q and band values are
                    // read inside the delegate, when it runs.
                    arrayInfo["SPEC_MarkerYDisplayValue"] = (double)m_MarkerYDisplayValue[i].Value;

                    MarkerTraceType traceType = (MarkerTraceType)arrayInfo["SPEC_DISP_Trace"];
                    // Non-spectrum traces use the four-argument overload, which has no band
                    // result; spectrum traces also pass the band-function result.
                    if (!MarkerCommon.IsTraceSpecOrSpecAvg(traceType))
                    {
                        MethodInvoker DoOnce = delegate
                        {
                            DoMarkerYValue(index, (double)m_MarkerYValue[index].Value, (double)m_MarkerIValue[index].Value, (double)m_MarkerQValue[index].Value);
                        };

                        m_IQGraph.SafeBeginInvoke(DoOnce);
                    }
                    else
                    {
                        MethodInvoker DoOnce = delegate
                        {
                            DoMarkerYValue(index, (double)m_MarkerYValue[index].Value, (double)m_MarkerIValue[index].Value, (double)m_MarkerQValue[index].Value, (double)m_MarkerBandResultValue[index].Value);
                        };

                        m_SpecGraph.SafeBeginInvoke(DoOnce);
                    }
                }
            }
        }
        #endregion


        #region Preset Marker Info
        /// <summary>
        /// Preset redraws only when both graphs exist, because SetMarkerInfoToDefault queues work
        /// on both.
        /// </summary>
        public void OnPresetted(object sender, EventArgs e)
        {
            if (m_SpecGraph != null && m_IQGraph != null)
            {
                //Preset Marker Value to default
                SetMarkerInfoToDefault();
            }
        }

        /// <summary>
        /// Resets every per-marker entry to the constructor defaults except the continuous-peak
        /// flag, which keeps its value, and then queues a config redraw for each marker.
        /// </summary>
        private void SetMarkerInfoToDefault()
        {
            //Data update
            for (int i = 0; i < 12; i++)
            {
                Hashtable arrayInfo = (Hashtable)MarkerInfo[i];

                //Marker data
                arrayInfo["SPEC_DISP_BandSpan"] = double.NaN;
                arrayInfo["SPEC_DISP_BandVal"] = double.NaN;
                arrayInfo["SPEC_DISP_BandType"] = Measurements.eBandFunctionType.Off;
                arrayInfo["SPEC_DISP_Trace"] = Agilent.SA.Vsa.MarkerTraceType.Trace1;
                arrayInfo["SPEC_DISP_Mode"] = Measurements.eMarkerMode.Off;
                arrayInfo["SPEC_DISP_RelativeTo"] = 2;
                arrayInfo["SPEC_DISP_Xvalue"] = double.NaN;
                arrayInfo["SPEC_DISP_XvalueAbs"] = double.NaN;
                arrayInfo["SPEC_DISP_XposAbs"] = 0;
                arrayInfo["SPEC_DISP_Yvalue"] = double.NaN; ;
                arrayInfo["SPEC_DISP_Ivalue"] = double.NaN; ;
                arrayInfo["SPEC_DISP_Qvalue"] = double.NaN; ;
                // The trace was just reset to Trace1, so the DoMarkerConfig call below chooses its
                // graph from that default.
                arrayInfo["SPEC_MarkerYDisplayValue"] = double.NaN;

                //Update Marker Info
                DoMarkerConfig(i);
            }

            //Selection
            DoSelectedMarker();
            // The selection keys are reset after DoSelectedMarker has chosen its graph from the
            // current selected-marker parameter.
            MarkerInfo["SPEC_DISP_SelectedIndex"] = 1;
            MarkerInfo["SPEC_DISP_SelectedIndexTrace"] = Agilent.SA.Vsa.MarkerTraceType.Trace1;
        }
        #endregion

        #region Marker UI Update
        //Update Marker X Label Value
        private void DoMarkerConfig(int index)
        {
            // The graph is chosen from the cached trace, so a trace change only moves a marker
            // once OnMarkerResolved has updated the cache.
            Hashtable arrayInfo = (Hashtable)MarkerInfo[index];
            MarkerTraceType trace = (MarkerTraceType)arrayInfo["SPEC_DISP_Trace"];

            // IQ traces use the IQ X-value, reference and mode updaters. Spectrum traces use the
            // Spec variants and also update the marker hat.
            if (!MarkerCommon.IsTraceSpecOrSpecAvg(trace))
            {
                // If the target graph is missing, nothing is queued for this marker; the other
                // markers are still processed by the caller's loop.
                if (m_IQGraph == null) return;

                MethodInvoker DoOnce = delegate
                {
                    m_MarkerUIUpdate.UpdateMarkerTrace(MarkerInfo, index);
                    m_MarkerUIUpdate.UpdateMarkerXValueIQ(MarkerInfo, index);
                    m_MarkerUIUpdate.UpdateMarkerBandSpan(MarkerInfo, index);
                    m_MarkerUIUpdate.UpdateMarkerFuncType(MarkerInfo, index);
                    m_MarkerUIUpdate.UpdateMarkerRelativeToIQ(MarkerInfo, index);
                    m_MarkerUIUpdate.UpdateMarkerModeIQ(MarkerInfo, index);
                };

                m_IQGraph.SafeBeginInvoke(DoOnce);
            }
            else
            {
                if (m_SpecGraph == null) return;
                MethodInvoker DoOnce = delegate
                {
                    m_MarkerUIUpdate.UpdateMarkerTrace(MarkerInfo, index);
                    m_MarkerUIUpdate.UpdateMarkerXValueSpec(MarkerInfo, index);
                    m_MarkerUIUpdate.UpdateMarkerBandSpan(MarkerInfo, index);
                    m_MarkerUIUpdate.UpdateMarkerFuncType(MarkerInfo, index);
                    m_MarkerUIUpdate.UpdateMarkerRelativeToSpec(MarkerInfo, index);
                    m_MarkerUIUpdate.UpdateMarkerModeSpec(MarkerInfo, index);
                    m_MarkerUIUpdate.UpdateMarkerHatSpec(MarkerInfo, index);
                };

                m_SpecGraph.SafeBeginInvoke(DoOnce);
            }
        }

        private void DoSelectedMarker()
        {
            // Converts the 1-based selection to a 0-based key; no selection (0 or less) falls back
            // to key 0, marker 1.
            int selectedIndex = m_MarkerSelected.Value - 1;
            if (selectedIndex < 0)//For no marker selected
                selectedIndex = 0;

            // Only the selected marker's trace matters here, to pick the graph that receives the
            // selection update.
            Hashtable arrayInfo = (Hashtable)MarkerInfo[selectedIndex];
            MarkerTraceType trace = (MarkerTraceType)arrayInfo["SPEC_DISP_Trace"];

            if (MarkerCommon.IsTraceSpecOrSpecAvg(trace))
            {
                MethodInvoker DoOnce = delegate
                {
                    m_MarkerUIUpdate.UpdateMarkerSelected(MarkerInfo);
                };

                m_IQGraph.SafeBeginInvoke(DoOnce);
            }
            else
            {
                MethodInvoker DoOnce = delegate
                {
                    m_MarkerUIUpdate.UpdateMarkerSelected(MarkerInfo);
                };

                m_SpecGraph.SafeBeginInvoke(DoOnce);
            }
        }

        private void DoMarkerYValue(int index, double yVal, double iVal, double qVal)
        {
            // Forwards with a fixed band value, so the IQ path always stores the same constant in
            // SPEC_DISP_BandVal.
            DoMarkerYValue(index, yVal, iVal, qVal, -999.999);
        }

        /// <summary>
        /// Writes the values into the cache first and then queues the graph redraw, so the updater
        /// reads the new values.
        /// </summary>
        private void DoMarkerYValue(int index, double yVal, double iVal, double qVal, double bandVal)
        {
            Hashtable arrayInfo = (Hashtable)MarkerInfo[index];
            MarkerTraceType trace = (MarkerTraceType)arrayInfo["SPEC_DISP_Trace"];
            Measurements.eMarkerMode mode = (Measurements.eMarkerMode)arrayInfo["SPEC_DISP_Mode"];

            // Checks the cached mode again, because this runs later on the graph side and the
            // marker may have been turned off since it was queued.
            if (mode == Measurements.eMarkerMode.Off) return;

            if (!MarkerCommon.IsTraceSpecOrSpecAvg(trace))
            {
                arrayInfo["SPEC_DISP_Yvalue"] = yVal;
                arrayInfo["SPEC_DISP_Ivalue"] = iVal;
                arrayInfo["SPEC_DISP_Qvalue"] = qVal;
                arrayInfo["SPEC_DISP_BandVal"] = bandVal;

                MethodInvoker DoOnce = delegate
                {
                    m_MarkerUIUpdate.UpdateMarkerYValueIQ(MarkerInfo, index);
                };

                m_IQGraph.SafeBeginInvoke(DoOnce);
            }
            else
            {
                arrayInfo["SPEC_DISP_Yvalue"] = yVal;
                arrayInfo["SPEC_DISP_BandVal"] = bandVal;

                MethodInvoker DoOnce = delegate
                {
                    m_MarkerUIUpdate.UpdateMarkerYValueSpec(MarkerInfo, index);
                };

                m_SpecGraph.SafeBeginInvoke(DoOnce);
            }
        }

        /// <summary>
        /// Refreshes both graphs at once, whatever trace each marker is on, so this requires both
        /// graph references to be set.
        /// </summary>
        private void DoMarkerRefresh()
        {
            MethodInvoker DoOnceIQ = delegate
            {
                m_MarkerUIUpdate.RefreshIQMarkers();
            };

            MethodInvoker DoOnceSpec = delegate
            {
                m_MarkerUIUpdate.RefreshSpecMarkers();
            };

            // Queued after all config, selection and Y-value work from DrawMarkers.
            m_IQGraph.SafeBeginInvoke(DoOnceIQ);
            m_SpecGraph.SafeBeginInvoke(DoOnceSpec);
        }
        #endregion
    }
}
