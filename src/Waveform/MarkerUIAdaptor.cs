/*
 * Keeps a per-marker snapshot of up to twelve waveform markers and pushes it to the RF envelope
 * graph and the IQ graph. Marker settings are read from named parameters in the data dictionary,
 * and results are written back as one flag. OnMarkerResolved copies each active marker's
 * configuration into the MarkerInfo tables and raises the pending-UI flag. DrawMarkers then posts,
 * in order, the configuration, the selected marker, the Y values and a final refresh. Each piece
 * of work goes to whichever graph the marker's trace belongs to, through
 * ControlsHelper.SafeBeginInvoke. A preset restores every table to the defaults used at
 * construction.
 */
using System;
using System.Collections;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System.Windows.Forms;
using Agilent.SA.Serialize;
using DrawEngine = Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.Waveform
{


    /// <summary>
    /// Bridges marker parameters in the data dictionary to MarkerUIUpdate, which reads the shared
    /// MarkerInfo tables when its posted work runs.
    /// </summary>
    public class MarkerUIAdaptor
	{
        private const int MaxMarkers = 12;

        private MarkerUIUpdate m_MarkerUIUpdate;

        IDataDictionary m_data;
        IDoubleParameterArray m_MarkerYValue;
        IDoubleParameterArray m_MarkerIValue;
        IDoubleParameterArray m_MarkerQValue;
        IDoubleParameterArray m_MarkerBandResultValue;
        IEnumParameterArray m_MarkerMode;
        IIntParameter m_MarkerSelected;
        IEnumParameterArray m_MarkerTrace;
        IIntParameterArray m_RelativeTo;
        IEnumParameterArray m_BandFunctionType;
        ITimeParameterArray m_BandFunctionSpan;
        ITimeParameterArray m_MarkerXValueAbs;
        ITimeParameterArray m_MarkerXValue;
        ITimeParameterArray m_MarkerXPositionAbs;

		// Added for calculating absolute Y positions for display.
		IDoubleParameterArray m_MarkerYDisplayValue;
        IBooleanParameter m_PendingUpdateUI;
        IQWaveformOrgGraph m_RfEnvGraph;
        IQWaveformGraph m_IQGraph;

        /// <summary>
        /// One flag per marker, set through IndexThatChanged and cleared for each non-Off marker
        /// when OnMarkerResolved copies its configuration.
        /// </summary>
        bool[] m_IndexStatusArray;
        /// <summary>
        /// Specify index that changed
        /// </summary>
        public int IndexThatChanged 
        { 
            get
            {
                return m_IndexThatChanged;
            }
            set
            {
                m_IndexThatChanged = value;
                // The value must lie in 0 to 11, otherwise the array access throws
                // IndexOutOfRangeException.
                m_IndexStatusArray[value] = true;
            }
        }
        int m_IndexThatChanged;
        bool m_MarkerConfigChanged;
        /// <summary>
        /// Keys 0 to 11 hold one Hashtable per marker, keyed by NS_MarkerDisplay fields, and two
        /// extra keys hold the selected marker number and its trace.
        /// </summary>
        public Hashtable MarkerInfo = new Hashtable();
        public MarkerUIAdaptor(IDataDictionary data)
        {
            m_data = data;
            m_IndexStatusArray = new bool[MaxMarkers];
            m_MarkerUIUpdate = new MarkerUIUpdate();
            for (int i = 0; i < MaxMarkers; i++)
            {
                Hashtable infoTable = new Hashtable();
                // These defaults match SetMarkerInfoToDefault, so a preset returns each table to
                // this same state; XposAbs is stored as an int, the other values as doubles or
                // enums.
                infoTable.Add(NS_MarkerDisplay.BandSpan, Double.NaN);
                infoTable.Add(NS_MarkerDisplay.BandVal, Double.NaN);
                infoTable.Add(NS_MarkerDisplay.BandType, eBandFunctionType.OFF);
                infoTable.Add(NS_MarkerDisplay.Trace, MarkerTraceType.RFEnvelope);
                infoTable.Add(NS_MarkerDisplay.Mode, eMarkerMode.Off);
                infoTable.Add(NS_MarkerDisplay.RelativeTo, 2);
                infoTable.Add(NS_MarkerDisplay.Xvalue, Double.NaN);
                infoTable.Add(NS_MarkerDisplay.XvalueAbs, Double.NaN);
                infoTable.Add(NS_MarkerDisplay.XposAbs, 0);
                infoTable.Add(NS_MarkerDisplay.Yvalue, Double.NaN);
                infoTable.Add(NS_MarkerDisplay.Ivalue, Double.NaN);
                infoTable.Add(NS_MarkerDisplay.Qvalue, Double.NaN);
                infoTable.Add(NS_MarkerDisplay.MarkerYDisplayValue, Double.NaN);
                
                MarkerInfo.Add(i, infoTable);

                m_IndexStatusArray[i] = false;
            }

            // Each parameter array is indexed by zero-based marker position, while
            // WAV_SelectedMarker holds a one-based marker number.
            m_MarkerYValue = data.SafeGet<IDoubleParameterArray>("WAV_MarkerYValue");
            m_MarkerIValue = data.SafeGet<IDoubleParameterArray>("WAV_MarkerIValue");
            m_MarkerQValue = data.SafeGet<IDoubleParameterArray>("WAV_MarkerQValue");
            m_MarkerBandResultValue = data.SafeGet<IDoubleParameterArray>("WAV_MarkerFunctionResult");
            m_MarkerXValueAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXValueAbs");
            m_MarkerXValue = data.SafeGet<ITimeParameterArray>("WAV_MarkerXValue");
            m_MarkerXPositionAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXPositionAbs");
            m_MarkerMode = data.SafeGet<IEnumParameterArray>("WAV_MarkerMode");
            m_MarkerSelected = data.SafeGet<IIntParameter>("WAV_SelectedMarker");
            m_MarkerTrace = data.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");
            m_RelativeTo = data.SafeGet<IIntParameterArray>("WAV_RelativeTo");
            m_BandFunctionType = data.SafeGet<IEnumParameterArray>("WAV_MarkerFunctionType");
            m_BandFunctionSpan = data.SafeGet<ITimeParameterArray>("WAV_MarkerFunctionBandWidth");
			m_MarkerYDisplayValue = data.SafeGet<IDoubleParameterArray>("WAV_MarkerYDisplayValue");
			m_PendingUpdateUI = data.SafeGet<IBooleanParameter>("WAV_PendingUpdateUI");

            // The selected marker starts as number 1 on the RF envelope trace, again matching the
            // preset state.
            MarkerInfo.Add(NS_MarkerDisplay.SelectedIndex, 1);
            MarkerInfo.Add(NS_MarkerDisplay.SelectedIndexTrace, MarkerTraceType.RFEnvelope);
           
        }


        public IQWaveformOrgGraph RfEnvGraph
        {
            get { return m_RfEnvGraph; }
            set
            {
                // The graph is forwarded to MarkerUIUpdate as well, and work posted while this is
                // null is dropped by RfEnvGraphSafeBeginInvoke.
                m_RfEnvGraph = value;
                m_MarkerUIUpdate.RfEnvGraph = m_RfEnvGraph;
            }
        }

        public IQWaveformGraph IQGraph
        {

            get { return m_IQGraph; }
            set
            {
                m_IQGraph = value;
                m_MarkerUIUpdate.IQGraph = m_IQGraph;
            }
        }

        public void DrawMarkers()
        {   
            // All configuration work is posted before the selected marker, Y values and refresh,
            // so that later work finds each marker already set up.
            for (int i = 0; i < MaxMarkers; i++)
            {
                DoMarkerConfig(i);
            }
            DoSelectedMarker();
            UpdateMarkerYValue();
            DoMarkerRefresh();
        }

        public void ConnectEvents(WaveformMeas parentMeas)
        {
            // Handlers attached here must be removed with DisconnectEvents using the same
            // measurement, or this adaptor stays subscribed.
            parentMeas.DataDictionary.Presetted += this.OnPresetted;
            parentMeas.MarkerParamGroup.ConfigResolvedDepInfo.MarkerConfigResolvedEvent += this.OnMarkerResolved;
        }

        public void DisconnectEvents(WaveformMeas parentMeas)
        {
            parentMeas.DataDictionary.Presetted -= this.OnPresetted;
            parentMeas.MarkerParamGroup.ConfigResolvedDepInfo.MarkerConfigResolvedEvent -= this.OnMarkerResolved;
        }

        public void OnMarkerResolved(Object sender, EventArgs selectedArgs)
        {
            int selectedValue = m_MarkerSelected.Value;
            // The raw selected number is stored unchanged; only the trace lookup clamps it, so a
            // value of 0 stores 0 but reads marker 1's trace.
            MarkerInfo[NS_MarkerDisplay.SelectedIndex] = selectedValue;

            if (selectedValue <= 0)
            {
                selectedValue = 1;
            }
            // For example, a selected value of 3 reads m_MarkerTrace[2], the third marker.
            MarkerTraceType selectedTrace = (MarkerTraceType)(m_MarkerTrace[selectedValue - 1].Value);
            MarkerInfo[NS_MarkerDisplay.SelectedIndexTrace] = selectedTrace;

            m_MarkerConfigChanged = true;

            if (m_MarkerConfigChanged)
            {
                // Only the mode is refreshed for markers that are Off; their other entries keep
                // the last values copied while they were on.
                for (int i = 0; i < MaxMarkers; i++)
                {
                    Hashtable info = (Hashtable)MarkerInfo[i];

                    eMarkerMode tmpMarkerMode = (eMarkerMode)(m_MarkerMode[i].Value);
                    info[NS_MarkerDisplay.Mode] = tmpMarkerMode;

                    if (tmpMarkerMode != eMarkerMode.Off)
                    {
                        MarkerTraceType tmpTraceType = (MarkerTraceType)(m_MarkerTrace[i].Value);
                        info[NS_MarkerDisplay.Trace] = tmpTraceType;
                        int relativeTo = ConvertUtil.SafeConvertToInt32(m_RelativeTo[i].Value);
                        info[NS_MarkerDisplay.RelativeTo] = relativeTo;
                        eBandFunctionType bandFuncType =
                            (eBandFunctionType)(m_BandFunctionType[i].Value);
                        info[NS_MarkerDisplay.BandType] = bandFuncType;
                        double bandSpan = m_BandFunctionSpan[i].Value;
                        info[NS_MarkerDisplay.BandSpan] = bandSpan;

                        double xpos = m_MarkerXValue[i].Value;
                        double xposAbs = m_MarkerXValueAbs[i].Value;
                        // The absolute position is converted to an int count of points, unlike the
                        // time values beside it, which stay as doubles.
                        int markerPositionPoints = ConvertUtil.SafeConvertToInt32(m_MarkerXPositionAbs[i].Value);
                        info[NS_MarkerDisplay.Xvalue] = xpos;
                        info[NS_MarkerDisplay.XvalueAbs] = xposAbs;
                        info[NS_MarkerDisplay.XposAbs] = markerPositionPoints;

                        m_IndexStatusArray[i] = false;

                    }
                }
                // Raises the data dictionary's pending-UI flag once, after all twelve tables are
                // refreshed.
                m_PendingUpdateUI.Value = true;
                m_MarkerConfigChanged = false;
            }
        }

        private void UpdateMarkerYValue()
        {
			for (int i = 0; i < MaxMarkers; i++)
			{
				// The loop variable is copied into a local so that each posted delegate keeps its
				// own marker index rather than the shared loop counter.
				int index = i;
				Hashtable info = (Hashtable)MarkerInfo[index];
				if ((eMarkerMode)info[NS_MarkerDisplay.Mode] != eMarkerMode.Off)
				{
					// Set the displayed marker Y value from the data object.
					info[NS_MarkerDisplay.MarkerYDisplayValue] = (double)(m_MarkerYDisplayValue[index].Value);

					MarkerTraceType traceType = (MarkerTraceType)info[NS_MarkerDisplay.Trace];
					if (traceType != MarkerTraceType.RFEnvelope)
				{
					// Non-envelope markers use the overload without a band result, which stores
					// -999 as the band value.
					MethodInvoker m = delegate
					{
						DoMarkerYValue(index, m_MarkerYValue[index].Value, m_MarkerIValue[index].Value,
							m_MarkerQValue[index].Value);
					};
					IQGraphSafeBeginInvoke(m);
				}
				else
				{
					MethodInvoker current = delegate
					{
						// The RF envelope path passes the band function result from
						// WAV_MarkerFunctionResult.
						DoMarkerYValue(index, m_MarkerYValue[index].Value, m_MarkerIValue[index].Value,
							m_MarkerQValue[index].Value, m_MarkerBandResultValue[index].Value);
					};
					RfEnvGraphSafeBeginInvoke(current);
				}
			}
		}
		}

		public void OnPresetted(Object sender, EventArgs e)
		{
			// Resets only the local tables and reposts them to the graphs; the data dictionary
			// parameters are not written here.
			SetMarkerInfoToDefault();
		}

		private void SetMarkerInfoToDefault()
		{
			for (int i = 0; i < MaxMarkers; i++)
			{
				Hashtable info = (Hashtable)MarkerInfo[i];

				info[NS_MarkerDisplay.BandSpan] = Double.NaN;
				info[NS_MarkerDisplay.BandVal] = Double.NaN;
				info[NS_MarkerDisplay.BandType] = eBandFunctionType.OFF;
				info[NS_MarkerDisplay.Trace] = MarkerTraceType.RFEnvelope;
				info[NS_MarkerDisplay.Mode] = eMarkerMode.Off;
				info[NS_MarkerDisplay.RelativeTo] = 2;
				info[NS_MarkerDisplay.Xvalue] = Double.NaN;
				info[NS_MarkerDisplay.XvalueAbs] = Double.NaN;
				info[NS_MarkerDisplay.XposAbs] = 0;
				info[NS_MarkerDisplay.Yvalue] = Double.NaN;
				info[NS_MarkerDisplay.Ivalue] = Double.NaN;
				info[NS_MarkerDisplay.Qvalue] = Double.NaN;
				info[NS_MarkerDisplay.MarkerYDisplayValue] = Double.NaN;
				// Each marker's defaults are posted right after they are written, so both graphs
				// show it as Off on the RF envelope trace.
				DoMarkerConfig(i);
			}
			DoSelectedMarker();
			// These keys are reset after DoSelectedMarker has already posted its work, and that
			// work reads MarkerInfo only when it runs.
			MarkerInfo[NS_MarkerDisplay.SelectedIndex] = 1;
			MarkerInfo[NS_MarkerDisplay.SelectedIndexTrace] = MarkerTraceType.RFEnvelope;
		}

        private void DoMarkerConfig(int index)
		{
			// The trace type in the table decides which graph receives the work, so a marker moved
			// to another trace is only configured on its new graph.
			Hashtable markerInfo = (Hashtable)MarkerInfo[index];

			MarkerTraceType traceType = (MarkerTraceType)markerInfo[NS_MarkerDisplay.Trace];

			if (traceType != MarkerTraceType.RFEnvelope)
			{
				// IQ markers use the IQ-specific X value, relative-to and mode updates, while the
				// trace, band span and function type updates are shared with the RF envelope path.
				MethodInvoker m = delegate
				{
					m_MarkerUIUpdate.UpdateMarkerTrace(MarkerInfo, index);
					m_MarkerUIUpdate.UpdateMarkerXValueIQ(MarkerInfo, index);
					m_MarkerUIUpdate.UpdateMarkerBandSpan(MarkerInfo, index);
					m_MarkerUIUpdate.UpdateMarkerFuncType(MarkerInfo, index);
					m_MarkerUIUpdate.UpdateMarkerRelativeToIQ(MarkerInfo, index);

					m_MarkerUIUpdate.UpdateMarkerModeIQ(MarkerInfo, index);
				};
				IQGraphSafeBeginInvoke(m);
			}
			else
			{
				MethodInvoker current = delegate
				{
					m_MarkerUIUpdate.UpdateMarkerTrace(MarkerInfo, index);
					m_MarkerUIUpdate.UpdateMarkerXValueRfEnv(MarkerInfo, index);
					m_MarkerUIUpdate.UpdateMarkerBandSpan(MarkerInfo, index);
					m_MarkerUIUpdate.UpdateMarkerFuncType(MarkerInfo, index);
					m_MarkerUIUpdate.UpdateMarkerRelativeToRfEnv(MarkerInfo, index);

					// The mode update runs last in both paths, after position and band settings
					// are in place.
					m_MarkerUIUpdate.UpdateMarkerModeRfEnv(MarkerInfo, index);
				};
				RfEnvGraphSafeBeginInvoke(current);
			}
		}
		private void DoSelectedMarker()
		{
			// As in OnMarkerResolved, a selected value of 0 or less falls back to marker 1 for the
			// trace lookup.
			int index = (m_MarkerSelected.Value - 1);
			if (index < 0)
			{
				index = 0;
			}
			// The trace of the selected marker picks the graph that receives UpdateMarkerSelected,
			// which is handed the whole MarkerInfo table.
			Hashtable markerInfo = (Hashtable)MarkerInfo[index];

			MarkerTraceType traceType = (MarkerTraceType)markerInfo[NS_MarkerDisplay.Trace];
			if (traceType != MarkerTraceType.RFEnvelope)
			{
				MethodInvoker m = delegate
				{
					m_MarkerUIUpdate.UpdateMarkerSelected(MarkerInfo);
				};
				IQGraphSafeBeginInvoke(m);
			}
			else
			{
				MethodInvoker current = delegate
				{
					m_MarkerUIUpdate.UpdateMarkerSelected(MarkerInfo);
				};
				RfEnvGraphSafeBeginInvoke(current);
			}
		}

        private void DoMarkerYValue(int index, double yVal, double iVal, double qVal)
        {
            // -999 is the band value stored for markers that have no band result passed in.
            DoMarkerYValue(index, yVal, iVal, qVal, -999d);
        }

        private void DoMarkerYValue(int index, double yVal, double iVal, double qVal, double bandVal)
		{
			Hashtable markerInfo = (Hashtable)MarkerInfo[index];

			MarkerTraceType traceType = (MarkerTraceType)markerInfo[NS_MarkerDisplay.Trace];
			eMarkerMode mode = (eMarkerMode)markerInfo[NS_MarkerDisplay.Mode];

			// Markers that are Off keep their stored Y values and post nothing.
			if (mode == eMarkerMode.Off)
			{
				return;
			}

			if (traceType != MarkerTraceType.RFEnvelope)
			{
				markerInfo[NS_MarkerDisplay.Yvalue] = yVal;
				markerInfo[NS_MarkerDisplay.Ivalue] = iVal;
				markerInfo[NS_MarkerDisplay.Qvalue] = qVal;
                markerInfo[NS_MarkerDisplay.BandVal] = bandVal;
				MethodInvoker m = delegate
				{
					m_MarkerUIUpdate.UpdateMarkerYValueIQ(MarkerInfo, index);
				};
				IQGraphSafeBeginInvoke(m);
			}
			else
			{
				markerInfo[NS_MarkerDisplay.Yvalue] = yVal;
                markerInfo[NS_MarkerDisplay.BandVal] = bandVal; 
                MethodInvoker current = delegate
				{
					m_MarkerUIUpdate.UpdateMarkerYValueRfEnv(MarkerInfo, index);
				};
				RfEnvGraphSafeBeginInvoke(current);
			}
		}

		/// <summary>
		/// Refresh is posted to both graphs whatever the traces are, after the per-marker work
		/// queued by DrawMarkers.
		/// </summary>
		private void DoMarkerRefresh()
		{
			MethodInvoker m = delegate
			{
				m_MarkerUIUpdate.RefreshIQMarkers();
			};
			MethodInvoker current = delegate
			{
				m_MarkerUIUpdate.RefreshRfEnvMarkers();
			};
            IQGraphSafeBeginInvoke(m);
            RfEnvGraphSafeBeginInvoke(current);
		}

		/// <summary>
		/// Wraps BeginInvoke for the rfEnvGraph
		/// </summary>
		/// <param name="method"></param>
		private void RfEnvGraphSafeBeginInvoke(MethodInvoker method)
		{
			// With no RF envelope graph assigned, the work is discarded rather than queued for
			// later.
			if (m_RfEnvGraph != null)
			{
				ControlsHelper.SafeBeginInvoke(m_RfEnvGraph, method);
			}
		}

		/// <summary>
		/// Wraps BeginInvoke for the IQGraph
		/// </summary>
		/// <param name="method"></param>
		private void IQGraphSafeBeginInvoke(MethodInvoker method)
		{
			// With no IQ graph assigned, the work is discarded, so values written to MarkerInfo
			// stay unseen until the next draw.
			if (m_IQGraph != null)
			{
				ControlsHelper.SafeBeginInvoke(m_IQGraph, method);
			}
		}
	}
}
