using System;
using System.Linq;
using System.Text;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;
using Agilent.SA.Data;
using Agilent.SA.MeasCore;
using Agilent.SA.FrameworkCore;

namespace Agilent.SA.MeasPresentation.Common.MeasBar
{
    public static class MeasBarUtils
    {
        /// <summary>
        /// When the RF input power range is available it replaces the attenuation text entirely,
        /// and the attenuation arguments are then ignored.
        /// </summary>
        public static string GetAttenRangeValueStringForMeasBar(double totalAtten, double elecAtten, bool elecAttenOn, double rfInputPowerRange,
                                    PreAdjustAttenMethod preAdjustAttenMethod, bool singleAtten, bool rfInputPowerRangeAvailable)
        {
            if (rfInputPowerRangeAvailable)
                return GetRangeValueStringForMeasBar(rfInputPowerRange);
            else
                return GetAttenValueStringForMeasBar(totalAtten, elecAtten, elecAttenOn, preAdjustAttenMethod, singleAtten);
        }

        private static string GetAttenValueStringForMeasBar(double totalAtten, double elecAtten, bool elecAttenOn, PreAdjustAttenMethod preAdjustAttenMethod, bool singleAtten)
        {
            string retString = "";
            StringBuilder sb = new StringBuilder();
            string meas_attenString = "Atten: ";
            string sings_attenString = " dB";
            // With a single attenuator the electronic part is labelled in double quotes, e.g.
            // "Atten: 10 dB ("Elec" 4)".
            string dual_attenString = singleAtten ? " dB (\"Elec\" " : " dB (Elec ";// use double-" for Aux Attenuator  (" for int Att)
            bool useMechAttenOnly = preAdjustAttenMethod == PreAdjustAttenMethod.MinLoss;
            // With two attenuators, a disabled electronic attenuator also marks the text as
            // mechanical only; with a single one, only MinLoss does.
            if (!singleAtten)
                useMechAttenOnly |= !elecAttenOn;
            // elec atten only used when pre-adjust attenuator method is ElecLoss.
            // Otherwise, there may be an elec atten value available, we allow a toggle, but we don't show the value.
            if (useMechAttenOnly)
                sb.Append("#");
            sb.Append(meas_attenString);
            sb.Append(totalAtten);
            // The electronic value is appended only when it is on and the "#" prefix is not
            // shown.
            if (elecAttenOn && !useMechAttenOnly)
            {
                sb.Append(dual_attenString);
                sb.Append(elecAtten);
                sb.Append(")");
            }
            else
            {
                sb.Append(sings_attenString);
            }
            retString = sb.ToString();
            return retString;
        }

        private static string GetRangeValueStringForMeasBar(double rfInputPowerRange)
        {
            // The value is rounded before formatting, so -10.6 is shown as "Range: -11 dBm".
            double rfInputPowerRangeRounded = Math.Round(rfInputPowerRange);
            return string.Format("Range: {0} dBm", string.Format("{0:F0}", rfInputPowerRangeRounded));
        }
    }
}
