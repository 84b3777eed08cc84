/*
 * Moves and clears markers by writing into marker parameter arrays that the constructor fetches
 * once from the data dictionary. DoMarkerAllOff sets the state of every marker to false.
 * DoMarkerMax reads the trace the marker is assigned to, uses FindMaxMinIndex to find the index of
 * its largest point, and writes that index into the marker's x position. The marker arrays are
 * indexed from zero, but DoMarkerMax takes a one-based marker number.
 */
using System;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.MarkerDepInfos;

namespace Agilent.SA.Measurements.PowerStep
{
	public class MarkerImmediate
	{
		private ParamGroupMarker m_markerParamGroup;
		private IDataDictionary m_data;	// shortcut to data dictionary

		private IDoubleParameterArray m_markerXIndexArray;
		private IEnumParameterArray m_markerTypeArray;
		private IEnumParameterArray m_markerTraceArray;
		private IBooleanParameterArray _markerStateArray;
		/// <summary>
		/// Trace data lists, one per trace. DoMarkerMax reads entries 0 through 4 for trace1
		/// through trace5.
		/// </summary>
		private SAListParameterArray<double> m_traceArray;

		public MarkerImmediate(IDataDictionary data, ParamGroupMarker markerParamGroup)
		{
			m_data = data;
			m_markerParamGroup = markerParamGroup;

			m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerXPosition);
			m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>(NameStringMarker.MarkerType);
			m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>(NameStringMarker.MarkerTrace);
			m_traceArray = m_data.SafeGet<SAListParameterArray<double>>(NameStringTrace.TraceArray);

			_markerStateArray = m_data.SafeGet<IBooleanParameterArray>(NameStringMarker.MarkerState);
		}

		#region Marker Immediate
		/// <summary>
		/// This function perform the "Marker All Off" function.
		/// </summary>
		public void DoMarkerAllOff()
		{
			for (int i = 0; i < _markerStateArray.Size; i++)
			{
				_markerStateArray[i].Value = false;
			}
		}

		/// <summary>
		/// This function perform the "Marker Max" function.
		/// </summary>
		public void DoMarkerMax(int indexOneBase)
		{
			// The marker number is one-based and the arrays are zero-based, so marker 1 maps to
			// slot 0 and marker 3 to slot 2.
			int indexZeroBase = indexOneBase - 1;

			// Change the Marker Type from deltaFixed to normal
			if (((MarkerType)m_markerTypeArray[indexZeroBase].Value) == MarkerType.deltaFixed)
				m_markerTypeArray[indexZeroBase].Value = MarkerType.normal;

			// Get the Trace data
			EnumMarkerTraceType curEnumTraceType = (EnumMarkerTraceType)m_markerTraceArray[indexZeroBase].Value;

			// Stays 0 when the marker is assigned to a trace other than trace1 to trace5, so such
			// a marker is moved to position 0.
			double xValue = 0.0;

			if (curEnumTraceType == EnumMarkerTraceType.trace1)
			{
				// The trace list is turned into a double array before the search; the cast through
				// object expects the list to hold doubles.
				double[] trace = (double[])(object)((ListValue)m_traceArray[0].Value).ToArray();
				xValue = FindMaxMinIndex(trace, true);
			}

			else if (curEnumTraceType == EnumMarkerTraceType.trace2)
			{
				double[] trace = (double[])(object)((ListValue)m_traceArray[1].Value).ToArray();
				xValue = FindMaxMinIndex(trace, true);
			}

			else if (curEnumTraceType == EnumMarkerTraceType.trace3)
			{
				double[] trace = (double[])(object)((ListValue)m_traceArray[2].Value).ToArray();
				xValue = FindMaxMinIndex(trace, true);
			}

			else if (curEnumTraceType == EnumMarkerTraceType.trace4)
			{
				double[] trace = (double[])(object)((ListValue)m_traceArray[3].Value).ToArray();
				xValue = FindMaxMinIndex(trace, true);
			}

			else if (curEnumTraceType == EnumMarkerTraceType.trace5)
			{
				double[] trace = (double[])(object)((ListValue)m_traceArray[4].Value).ToArray();
				xValue = FindMaxMinIndex(trace, true);
			}

			// Set the x value
			m_markerXIndexArray[indexZeroBase].Value = xValue;	
		}

		/// <summary>
		/// Returns the zero-based index of the largest point when IsMax is true, otherwise the
		/// smallest point. Comparisons are strict, so on ties the first match wins: for {1, 5, 5}
		/// the max search returns 1. An empty trace returns 0.
		/// </summary>
		private int FindMaxMinIndex(double[] inputTrace, bool IsMax)
		{
			int n = inputTrace.Length;
			double maxMin = 0;
			int index = 0;
			
			if (IsMax == false)
			{
				// Starting from the largest double means any finite point below it replaces it, so
				// the first point normally sets the running minimum.
				maxMin = double.MaxValue;
				for (int i = 0; i < n; i++)
				{
					if (inputTrace[i] < maxMin)
					{
						maxMin = inputTrace[i];
						index = i;
					}
				}
			}
			else
			{
				// double.MinValue is the most negative double, so any finite point above it
				// becomes the running maximum.
				maxMin = double.MinValue;
				for (int i = 0; i < n; i++)
				{
					if (inputTrace[i] > maxMin)
					{
						maxMin = inputTrace[i];
						index = i;
					}
				}
			}

			return index;
		}
		#endregion

	}
}
