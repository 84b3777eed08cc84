namespace Agilent.SA.Measurements.FrequencyScan {
    using Agilent.SA.Application.Controls;
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Agilent.SA.InstInterfaces;
    using InstC = Agilent.SA.InstConfiguration;
    using Keysight.SA.Data;
    using Agilent.SA.Types;
    
    
    public partial class ScanTableSetupControl : Agilent.SA.Application.Controls.ResultControl {

        private void ConnectComboBoxes() {
            var highbandpreampexists = PreampBandUtilities.HighbandPreampExists(m_data);

            m_R1IntpreampComboBox.Parameter        = m_rangeIntPreamp[0];
            (m_R1IntpreampComboBox as ComboBox).DataSource = highbandpreampexists ? Enum.GetValues(typeof(PreampType)) : Enum.GetValues(typeof(PreampType)).Cast<PreampType>().Where(p => p != PreampType.Full).ToArray();

            m_R2IntpreampComboBox.Parameter        = m_rangeIntPreamp[1];
            (m_R2IntpreampComboBox as ComboBox).DataSource = highbandpreampexists ? Enum.GetValues(typeof(PreampType)) : Enum.GetValues(typeof(PreampType)).Cast<PreampType>().Where(p => p != PreampType.Full).ToArray();

            m_R3IntpreampComboBox.Parameter        = m_rangeIntPreamp[2];
            (m_R3IntpreampComboBox as ComboBox).DataSource = highbandpreampexists ? Enum.GetValues(typeof(PreampType)) : Enum.GetValues(typeof(PreampType)).Cast<PreampType>().Where(p => p != PreampType.Full).ToArray();

            m_R4IntpreampComboBox.Parameter        = m_rangeIntPreamp[3];
            (m_R4IntpreampComboBox as ComboBox).DataSource = highbandpreampexists ? Enum.GetValues(typeof(PreampType)) : Enum.GetValues(typeof(PreampType)).Cast<PreampType>().Where(p => p != PreampType.Full).ToArray();

            m_R5IntpreampComboBox.Parameter        = m_rangeIntPreamp[4];
            (m_R5IntpreampComboBox as ComboBox).DataSource = highbandpreampexists ? Enum.GetValues(typeof(PreampType)) : Enum.GetValues(typeof(PreampType)).Cast<PreampType>().Where(p => p != PreampType.Full).ToArray();

            if (m_rangeRFInput != null) {
                m_R1InputComboBox.Parameter        = m_rangeRFInput[0];
                (m_R1InputComboBox as ComboBox).DataSource = Enum.GetValues(typeof(RFInput));

                m_R2InputComboBox.Parameter        = m_rangeRFInput[1];
                (m_R2InputComboBox as ComboBox).DataSource = Enum.GetValues(typeof(RFInput));

                m_R3InputComboBox.Parameter        = m_rangeRFInput[2];
                (m_R3InputComboBox as ComboBox).DataSource = Enum.GetValues(typeof(RFInput));

                m_R4InputComboBox.Parameter        = m_rangeRFInput[3];
                (m_R4InputComboBox as ComboBox).DataSource = Enum.GetValues(typeof(RFInput));

                m_R5InputComboBox.Parameter        = m_rangeRFInput[4];
                (m_R5InputComboBox as ComboBox).DataSource = Enum.GetValues(typeof(RFInput));
            }

            m_R1AutorangeComboBox.Parameter        = m_rangeAutorange[0];
            (m_R1AutorangeComboBox as ComboBox).DataSource = Enum.GetValues(typeof(OnOff));

            m_R2AutorangeComboBox.Parameter        = m_rangeAutorange[1];
            (m_R2AutorangeComboBox as ComboBox).DataSource = Enum.GetValues(typeof(OnOff));

            m_R3AutorangeComboBox.Parameter        = m_rangeAutorange[2];
            (m_R3AutorangeComboBox as ComboBox).DataSource = Enum.GetValues(typeof(OnOff));

            m_R4AutorangeComboBox.Parameter        = m_rangeAutorange[3];
            (m_R4AutorangeComboBox as ComboBox).DataSource = Enum.GetValues(typeof(OnOff));

            m_R5AutorangeComboBox.Parameter        = m_rangeAutorange[4];
            (m_R5AutorangeComboBox as ComboBox).DataSource = Enum.GetValues(typeof(OnOff));

            m_R1AutoPreampComboBox.Parameter = m_rangeAutoPreamp[0];
            (m_R1AutoPreampComboBox as ComboBox).DataSource = Enum.GetValues(typeof(OnOff));

            m_R2AutoPreampComboBox.Parameter = m_rangeAutoPreamp[1];
            (m_R2AutoPreampComboBox as ComboBox).DataSource = Enum.GetValues(typeof(OnOff));

            m_R3AutoPreampComboBox.Parameter = m_rangeAutoPreamp[2];
            (m_R3AutoPreampComboBox as ComboBox).DataSource = Enum.GetValues(typeof(OnOff));

            m_R4AutoPreampComboBox.Parameter = m_rangeAutoPreamp[3];
            (m_R4AutoPreampComboBox as ComboBox).DataSource = Enum.GetValues(typeof(OnOff));

            m_R5AutoPreampComboBox.Parameter = m_rangeAutoPreamp[4];
            (m_R5AutoPreampComboBox as ComboBox).DataSource = Enum.GetValues(typeof(OnOff));
        }
    }
}
