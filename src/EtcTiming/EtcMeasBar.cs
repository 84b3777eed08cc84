/*
 * Keeps the averaging-buffer cell of the ETC timing measurement bar in step with the measurement's
 * average state, counter and number. InitializeDataObject fetches three averaging parameters from
 * the data dictionary. InitializeValueChangedEvents subscribes each of them, and the measurement's
 * counter-surpassed event, to one refresh handler. That handler rebuilds the cell text on the UI
 * thread from the measurement object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.EtcTiming
{
	[DesignerCategory("")]
	public class EtcMeasBar : CommonMeasBar
	{
		IMeasurement parentMeas;

		/// <summary>
		/// Averaging on/off state
		/// </summary>
		private IBooleanParameter _AverageState;
		/// <summary>
		/// Counts averages during a particular measurement loop
		/// </summary>
		private IIntParameter _AverageCount;
		/// <summary>
		/// Number of averages in the enabled average buffer
		/// </summary>
		private IIntParameter _AverageNumber;

		#region Constructor
		
		public EtcMeasBar(IMeasurement parentMeas)
			: base(parentMeas,false,false,NameStringMeasBar.CenterFreq,false)
		{
			this.parentMeas = parentMeas;		
		}
		#endregion Constructor

		#region functions

		protected override void InitializeDataObject()
		{
			base.InitializeDataObject();
			_AverageCount = DataDictionary.SafeGet<IIntParameter>("Average Counter");
			_AverageNumber = DataDictionary.SafeGet<IIntParameter>("Average Number");
			_AverageState = DataDictionary.SafeGet<IBooleanParameter>("Average State");
		}

		#region CallBacks and Data Events
		/// <summary>
		/// Each parameter is removed before it is added, so repeated initialization leaves one
		/// registration. The handler then runs once so the cell shows the current state without
		/// waiting for a change.
		/// </summary>
		public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
		{
			base.InitializeValueChangedEvents(eventConnectManager);
			EventHandler buffer = new EventHandler(BufferCounts_ValueChanged);
			if (_AverageCount != null)
			{
				eventConnectManager.Remove(_AverageCount);
				eventConnectManager.Add(_AverageCount, buffer);
				BufferCounts_ValueChanged(_AverageCount, EventArgs.Empty);
			}

			if (_AverageNumber != null)
			{
				eventConnectManager.Remove(_AverageNumber);
				eventConnectManager.Add(_AverageNumber, buffer);
				BufferCounts_ValueChanged(_AverageNumber, EventArgs.Empty);
			}

			if (_AverageState != null)
			{
				eventConnectManager.Remove(_AverageState);
				eventConnectManager.Add(_AverageState, buffer);
				BufferCounts_ValueChanged(_AverageState, EventArgs.Empty);
			}
		    parentMeas.CounterSurpassed -= AverageCounts_ValueChanged;
			parentMeas.CounterSurpassed += BufferCounts_ValueChanged;
		}
		/// <summary>
		/// Does nothing until the control has a window handle. A call from another thread is
		/// re-posted with BeginInvoke, so CellF1 is only set on the UI thread.
		/// </summary>
		public void BufferCounts_ValueChanged(object sender, EventArgs e)
		{
			if (IsHandleCreated)
			{
				if (InvokeRequired)
				{
					BeginInvoke(new EventHandler(BufferCounts_ValueChanged));
					return;
				}
				CellF1 = GetAvgHoldAnnotation(parentMeas);
			}
		}
		/// <summary>
		/// Returns a string to the manage the indicator shown in the Buffer cell of Measurement bar.. 
		/// </summary>
		private string GetAvgHoldAnnotation(IMeasurement meas)
		{
		    // Reads the measurement's own averaging parameters, not the cached fields. With
		    // averaging on and counter 3 of 10 the cell shows "Buffer: 3/10", and a counter of 0
		    // gives "Buffer: --/10". A surpassed counter of 12 gives "Buffer:>12/10", and
		    // averaging off blanks the cell.
		    if (meas.AverageState.Value)
		    {
		        if (meas.IsCounterSurpassed)
		        {
		            return "Buffer:>" + meas.AverageCounter.Value + "/" + meas.AverageNumber.Value;
		        }

                //Last measurement has been completed Eg -- Measurement counter =1 and Avg number =1
                if (meas.AverageCounter.Value == 0)
		        {
		            return "Buffer: --/" + meas.AverageNumber.Value;
		        }
		        return "Buffer: " + meas.AverageCounter.Value + "/" + meas.AverageNumber.Value;
		    }

		    return string.Empty;
		}
		#endregion
		#endregion functions
	}
}
