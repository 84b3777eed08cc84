/*
 * Reads a measurement result from a data dictionary as display text, returning an empty string
 * when the key is absent.
 */
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Data.Viewmodel;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Utilities class
    /// </summary>
    public class Utilities
    {
        public static string GetFormattedValue(IDataDictionary dic, string datakey)
        {
            IParameter param = null;
            // Contains and the indexer run under the dictionary's SyncRoot lock, so other code
            // that also locks it cannot remove the key between the check and the fetch. A stored
            // null also yields the empty string.
            lock (dic.SyncRoot)
            {
                if (dic.Contains(datakey))
                {
                    param = (IParameter)dic[datakey];
                }
            }
            if (param != null)
            {
                return param.FormattedValue;
            }
            return string.Empty;
        }
    }
}
