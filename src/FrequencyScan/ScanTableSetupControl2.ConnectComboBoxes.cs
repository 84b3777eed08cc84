/*
 * Binds the per-row combo boxes for scan-table rows 6 to 10 to their parameters and fills each
 * with its allowed choices. Each row N uses index N-1 of a per-column parameter array, so row 6
 * reads index 5 and row 10 reads index 9. Internal preamp lists depend on whether a highband
 * preamp exists, RF input rows are bound only when their parameter array is present, and the
 * autorange and auto-preamp columns offer OnOff values.
 */
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using System;
using System.Linq;
using Agilent.SA.Types;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FrequencyScan
{
    partial class ScanTableSetupControl2
    {
        /// <summary>
        /// Every array indexed here must hold at least ten entries, or indexing 5 through 9 throws;
        /// m_rangeRFInput is the only array checked for null first.
        /// </summary>
        private void ConnectComboBoxes()
        {
            // Checked once and reused for all five preamp rows, so every one of them offers the
            // same choices.
            var intPreampExists = PreampBandUtilities.HighbandPreampExists(m_data);

            // Internal preamp.
            m_R6IntpreampComboBox.Parameter = m_rangeIntPreamp[5];
            // Without a highband preamp the list is every PreampType value except Full, kept in
            // enum order; with one, every value including Full is offered.
            m_R6IntpreampComboBox.DataSource = intPreampExists ? Enum.GetValues(typeof(PreampType)) : Enum.GetValues(typeof(PreampType)).Cast<PreampType>().Where(p => p != PreampType.Full).ToArray();

            // Rows 7 to 10 repeat row 6's pattern, shifting the array index by one per row.
            m_R7IntpreampComboBox.Parameter = m_rangeIntPreamp[6];
            m_R7IntpreampComboBox.DataSource = intPreampExists ? Enum.GetValues(typeof(PreampType)) : Enum.GetValues(typeof(PreampType)).Cast<PreampType>().Where(p => p != PreampType.Full).ToArray();

            m_R8IntpreampComboBox.Parameter = m_rangeIntPreamp[7];
            m_R8IntpreampComboBox.DataSource = intPreampExists ? Enum.GetValues(typeof(PreampType)) : Enum.GetValues(typeof(PreampType)).Cast<PreampType>().Where(p => p != PreampType.Full).ToArray();

            m_R9IntpreampComboBox.Parameter = m_rangeIntPreamp[8];
            m_R9IntpreampComboBox.DataSource = intPreampExists ? Enum.GetValues(typeof(PreampType)) : Enum.GetValues(typeof(PreampType)).Cast<PreampType>().Where(p => p != PreampType.Full).ToArray();

            m_R10IntpreampComboBox.Parameter = m_rangeIntPreamp[9];
            m_R10IntpreampComboBox.DataSource = intPreampExists ? Enum.GetValues(typeof(PreampType)) : Enum.GetValues(typeof(PreampType)).Cast<PreampType>().Where(p => p != PreampType.Full).ToArray();

            // RF Inputs.
            if (m_rangeRFInput != null)
            {
                // When m_rangeRFInput is null, all five input boxes keep whatever Parameter and
                // DataSource they had before, and the autorange and auto-preamp columns below are
                // still bound.
                m_R6InputComboBox.Parameter = m_rangeRFInput[5];
                m_R6InputComboBox.DataSource = Enum.GetValues(typeof(RFInput));

                m_R7InputComboBox.Parameter = m_rangeRFInput[6];
                m_R7InputComboBox.DataSource = Enum.GetValues(typeof(RFInput));

                m_R8InputComboBox.Parameter = m_rangeRFInput[7];
                m_R8InputComboBox.DataSource = Enum.GetValues(typeof(RFInput));

                m_R9InputComboBox.Parameter = m_rangeRFInput[8];
                m_R9InputComboBox.DataSource = Enum.GetValues(typeof(RFInput));

                m_R10InputComboBox.Parameter = m_rangeRFInput[9];
                m_R10InputComboBox.DataSource = Enum.GetValues(typeof(RFInput));
            }

            // Autorange
            m_R6AutorangeComboBox.Parameter = m_rangeAutorange[5];
            // Autorange choices are the OnOff values, with no filtering by hardware.
            m_R6AutorangeComboBox.DataSource = Enum.GetValues(typeof(OnOff));

            m_R7AutorangeComboBox.Parameter = m_rangeAutorange[6];
            m_R7AutorangeComboBox.DataSource = Enum.GetValues(typeof(OnOff));

            m_R8AutorangeComboBox.Parameter = m_rangeAutorange[7];
            m_R8AutorangeComboBox.DataSource = Enum.GetValues(typeof(OnOff));

            m_R9AutorangeComboBox.Parameter = m_rangeAutorange[8];
            m_R9AutorangeComboBox.DataSource = Enum.GetValues(typeof(OnOff));

            m_R10AutorangeComboBox.Parameter = m_rangeAutorange[9];
            m_R10AutorangeComboBox.DataSource = Enum.GetValues(typeof(OnOff));

            // AutoPreamp
            m_R6AutoPreampComboBox.Parameter = m_rangeAutoPreamp[5];
            // Auto-preamp uses the same unfiltered OnOff list as autorange.
            m_R6AutoPreampComboBox.DataSource = Enum.GetValues(typeof(OnOff));

            m_R7AutoPreampComboBox.Parameter = m_rangeAutoPreamp[6];
            m_R7AutoPreampComboBox.DataSource = Enum.GetValues(typeof(OnOff));

            m_R8AutoPreampComboBox.Parameter = m_rangeAutoPreamp[7];
            m_R8AutoPreampComboBox.DataSource = Enum.GetValues(typeof(OnOff));

            m_R9AutoPreampComboBox.Parameter = m_rangeAutoPreamp[8];
            m_R9AutoPreampComboBox.DataSource = Enum.GetValues(typeof(OnOff));

            // Index 9 is the last row handled here.
            m_R10AutoPreampComboBox.Parameter = m_rangeAutoPreamp[9];
            m_R10AutoPreampComboBox.DataSource = Enum.GetValues(typeof(OnOff));
        }
    }
}
