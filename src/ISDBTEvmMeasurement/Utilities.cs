/*
 * Reads a parameter's display text from a data dictionary by key, returning an empty string when
 * the key is absent.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Dsp;
using Agilent.SA.Types;
using Agilent.SA.Graph.ISDBTUtilities;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    public class Utilities
    {
        public static string GetFormattedValue(IDataDictionary dic, string datakey)
        {
            IParameter para = null;
            // The lookup runs under the dictionary's lock; FormattedValue is read after the lock
            // is released.
            lock (dic.SyncRoot)
            {
                if (dic.Contains(datakey))
                {
                    para = dic.SafeGet<IParameter>(datakey);
                }
            }
            if (para != null)
                return para.FormattedValue;
            return String.Empty;
        }
    }
}
