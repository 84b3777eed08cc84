/*
 * Extends the peak search panel for a digital video measurement. The constructor type-checks the
 * extra constructor arguments. CreateKeys then uses the current view's name to decide whether the
 * peak table and criteria buttons are shown, and only after that builds the keys.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Dsp;
using Agilent.SA.Measurements.Common;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.ModAccuracyMeasurement
{
    public class DVBPeakSearchPanelInfo : PeakSearchPanelInfo
    {
        public DVBPeakSearchPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Only indices 16 and 17 are checked, and only when args is long enough to hold them;
            // any later index falls to the empty default.
            for (int index = 16; args.Length > index; index++)
            {
                switch (index)
                {
                    case 16:
                    case 17:
                        AssertUtil.DebugAssert("PeakSearchPanelInfo", args[index] is int);
                        break;
                    default:
                        break;
                }
            }

            // args is indexed here without a length check, so callers must pass at least 19
            // arguments, with a MeasurementViewContainer at index 18.
            AssertUtil.DebugAssert("PeakSearchPanelInfo", args[18] is MeasurementViewContainer);
        }

        protected override void CreateKeys(object[] args)
        {
            MeasurementViewContainer measurementViewContainer = (MeasurementViewContainer)args[18];

            // The match is a case-sensitive substring test on the view name. The flag is assigned
            // before the base call so that it already holds this view's value when base key
            // creation runs.
            _DisplayPeakTableAndCriteriaButtonsForDigitalVideo =
                    measurementViewContainer.CurrentView.ViewName.Contains("Impulse Response") ||
                    measurementViewContainer.CurrentView.ViewName.Contains("Peak Table");

            base.CreateKeys(args);
        }
    }
}
