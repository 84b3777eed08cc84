/*
 * Looks up an IParameter in a data dictionary by key, holding the dictionary's SyncRoot lock so
 * the Contains check and the indexer read happen together.
 */
using System;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    public class Utilities
    {
        public static string GetFormattedValue(IDataDictionary dic, string dataKey)
        {
            IParameter parameter = null;
            lock (dic.SyncRoot)
            {
                if ( dic.Contains( dataKey ) )
                {
                    parameter = (IParameter)dic[dataKey];
                }
            }
            // The formatted value is read after the lock is released; an absent key gives an empty
            // string rather than null.
            if (parameter != null)
            {
                return parameter.FormattedValue;
            }
            return string.Empty;
        }

        public static IParameter GetParameter(IDataDictionary dic, string dataKey)
        {
            IParameter parameter = null;
            lock (dic.SyncRoot)
            {
                if ( dic.Contains( dataKey ) )
                {
                    parameter = (IParameter)dic[dataKey];
                }
            }
            // Null when the key is absent.
            return parameter;
        }
    }
}
