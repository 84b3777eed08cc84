/*
 * Static helpers for WCDMA display code: converting a time offset from chips to seconds or
 * microseconds, reading the radio device and MS sync type from a measurement data dictionary to
 * tell base-station and PRACH preamble EVM setups apart, and fetching a result control's default
 * graph.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasData;
using Agilent.SA.Types;
using Syncfusion.Collections.Generic;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.WcdmaEnums;

namespace Agilent.SA.Measurements.WcdmaRho
{
    public class DisplayUtilities
    {
        #region Display Specific Utility Functions

        /// <summary>
        /// Example: rawTime 3840 with chipRate 3.84e6 gives 0.001 seconds, or 1000 when isUsec is
        /// true; any unit other than Chips returns rawTime unchanged.
        /// </summary>
        public static double UnitControlTimeOffset(double rawTime, double chipRate, TimeOffsetUnit unit, bool isUsec)
        {
            if (unit == TimeOffsetUnit.Chips)
            {
                if (isUsec)
                    return (rawTime / chipRate) * 1e6;
                else
                    return rawTime / chipRate;
            }
            else
                return rawTime;
        }
        public static bool IsBase(IDataDictionary data)
        {
            RadioDevice theRadioDevice = (RadioDevice)DDUtil.ExtractEnumVal(data, "Radio Device");
            bool isBase = (theRadioDevice == RadioDevice.Bs);

            return isBase;
        }

        public static bool IsPrachPreambleEVM(IDataDictionary data)
        {
            bool bIsPreamble;
            WcdmaEnums.DemodSyncTypeMs theSyncType = (WcdmaEnums.DemodSyncTypeMs)DDUtil.ExtractEnumVal(data, "Sync Type for MS");
            // Preamble EVM needs both a non-base radio device and the PrachPat MS sync type, so a
            // base station is never treated as preamble.
            if(!(IsBase(data)) && theSyncType == WcdmaEnums.DemodSyncTypeMs.PrachPat )
                bIsPreamble = true;
            else
                bIsPreamble =  false;

            return bIsPreamble;
        }

        /// <summary>The graph a result control draws its results on (none for no control).</summary>
        public static Agilent.SA.Graph.DisplayBase GetGraph(Agilent.SA.Application.Controls.ResultControl control)
        {
            return control == null ? null : control.DefaultGraph;
        }

        #endregion
    }
}
