using System;

using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.UI.VSA.Common
{
    public class UiUtils
    {
        public static String FormatFreq(double val)
        {
            IFrequencyParameter f = new FrequencyParameter();    // use a tmp parameter to get the proper formatting
            // A relative accuracy of 10 sets the number of digits shown in the formatted
            // frequency.
            f.Accuracy = (Accuracy)AccuracyFactory.Relative(10); // Relative accuracy used for the formatting
            f.Value = val;
            return f.FormattedValue;
        }

    }
}
