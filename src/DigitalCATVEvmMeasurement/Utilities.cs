/*
 * Two static helpers. One reads a parameter's formatted text from a data dictionary by key. The
 * other returns the default or the current value of a list parameter.
 */
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Instrument.Shared;
using Keysight.Ccl.Api.UI;
using System;
using Agilent.SA.Vector;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.DataManagement.PlatformDatabase;
using Agilent.SA.MeasCore;
using Agilent.Common.MemoryManager;
using System.Linq;

namespace  Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    public class Utilities
    {
        public static string GetFormattedValue(IDataDictionary dic, String dataKey)
        {
            IParameter param = null;
            // The lock keeps the Contains check and the lookup consistent. FormattedValue is read
            // after the lock is released, and a missing key gives an empty string.
            lock (dic.SyncRoot)
            {
                if (dic.Contains(dataKey))
                {
                    param = (IParameter)dic[dataKey];
                }
            }
            return param != null ? param.FormattedValue : string.Empty;
        }
        public static ListValue GetListValueFromMapParameters(SAListParameter<double> list, bool isDefault)
        {
            if (isDefault)
            {
                return list.DefaultValue;
            }
            else
            {
                return list.Value;
            }
        }
    }
}
