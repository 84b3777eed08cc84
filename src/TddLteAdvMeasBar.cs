/*
 * Extends the LTE-Advanced bar with a TDD timeslot cell, and adds an average-count cell for SEM
 * variants of both the TDD and FDD bars. The timeslot text in E2 depends on the analysis slot, the
 * reference component carrier and that carrier's UL/DL allocation, so a change to any of them
 * redraws E2. The SEM subclasses read average state, count and percentage under keys given by the
 * caller and write them into F1 from DrawCounts.
 */
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements
{
	public class TddLteAdvMeasBar : LteAdvMeasBar
	{
		private IEnumParameter _analysisTimeslot;
		private IEnumParameterArray _uldlAllocArray;
		private IEnumParameter _refCC;




        public TddLteAdvMeasBar(Agilent.SA.Application.IMeasurement parentMeas, bool freqUseCarrierRef = true, bool activeTraceIndicatorSupported = false)
           : base(parentMeas, freqUseCarrierRef, activeTraceIndicatorSupported)
		{
			_analysisTimeslot = DataDictionary.SafeGet<IEnumParameter>("AnalysisSlot");
			_uldlAllocArray = DataDictionary.SafeGet<IEnumParameterArray>("ModeUlDlAlloc");
            _refCC = DataDictionary.SafeGet<IEnumParameter>("TddConfigRelativeToComponentCarrier");
		}

		public override void InitializeValueChangedEvents(Agilent.SA.Application.EventConnectionManager eventConnectManager)
		{
			base.InitializeValueChangedEvents(eventConnectManager);

			// AnalysisSlot, TddConfigRelativeToComponentCarrier and ModeUlDlAlloc are expected to
			// be in the dictionary; every allocation element gets the same handler, so a change
			// for any carrier redraws E2.
			eventConnectManager.Add (_analysisTimeslot, OnTddLteAnalysisSlot_ValueChanged);
			eventConnectManager.Add (_refCC, OnTddLteAnalysisSlot_ValueChanged);
			foreach (IEnumParameter p in _uldlAllocArray)
			{
				eventConnectManager.Add (p, OnTddLteAnalysisSlot_ValueChanged);
			}
			OnTddLteAnalysisSlot_ValueChanged(_analysisTimeslot, EventArgs.Empty);
		}

		private void OnTddLteAnalysisSlot_ValueChanged(object sender, EventArgs e)
		{
			Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke (this, () => {
				// The value of _refCC indexes _uldlAllocArray to pick the reference carrier's
				// allocation (for example, value 1 selects the second element), and SlotString
				// formats the analysis slot against it for time-division duplex.
				CellE2 = NameStringMeasBarLte.TimeSlot + 
					LteTddMeasBar.SlotString(_analysisTimeslot, _uldlAllocArray[(int)_refCC.Value], LteDuplexDivisionMode.TimeDivisionMultiplex);
			});
		}
	}

    public class TddLteAdvSemMeasBar : TddLteAdvMeasBar
    {
        private IBooleanParameter _averageState;
        private IIntParameter _averageNumber;
        private IDoubleParameter _averagePercentage;


        /// <summary>
        /// Passes freqUseCarrierRef as true, so the frequency cell shows the carrier reference
        /// frequency.
        /// </summary>
        public TddLteAdvSemMeasBar(Agilent.SA.Application.IMeasurement parentMeas, string avgStateKey, string avgNumberKey, string avgPcntKey)
            : base(parentMeas, true)
        {
            _averageState = DataDictionary.SafeGet<IBooleanParameter>(avgStateKey);
            _averageNumber = DataDictionary.SafeGet<IIntParameter>(avgNumberKey);
            _averagePercentage = DataDictionary.SafeGet<IDoubleParameter>(avgPcntKey);
        }

        /// <summary>
        /// With averaging on, F1 reads "Avg: " + percentage + "% of " + count, for example "Avg:
        /// 50% of 10" when the formatted values are 50 and 10; with averaging off, F1 is blank.
        /// </summary>
        public override void DrawCounts()
        {
            if (_averageState.Value)
            {
                CellF1 = "Avg: " + _averagePercentage.FormattedValue + "% of " + _averageNumber.FormattedValue;
            }
            else
            {
                CellF1 = "";
            }
        }
    }

    public class FddLteAdvSemMeasBar : LteAdvMeasBar
    {
        private IBooleanParameter _averageState;
        private IIntParameter _averageNumber;
        private IDoubleParameter _averagePercentage;


        public FddLteAdvSemMeasBar(Agilent.SA.Application.IMeasurement parentMeas, string avgStateKey, string avgNumberKey, string avgPcntKey)
            : base(parentMeas, true)
        {
            _averageState = DataDictionary.SafeGet<IBooleanParameter>(avgStateKey);
            _averageNumber = DataDictionary.SafeGet<IIntParameter>(avgNumberKey);
            _averagePercentage = DataDictionary.SafeGet<IDoubleParameter>(avgPcntKey);
        }

        /// <summary>
        /// Builds the same F1 text as the TDD SEM bar, on top of the FDD LTE-Advanced bar.
        /// </summary>
        public override void DrawCounts()
        {
            if (_averageState.Value)
            {
                CellF1 = "Avg: " + _averagePercentage.FormattedValue + "% of " + _averageNumber.FormattedValue;
            }
            else
            {
                CellF1 = "";
            }
        }
    }

}
