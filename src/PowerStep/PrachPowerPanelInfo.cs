/*
 * Builds the PRACH Power soft panel from six keys, all created in the constructor and each bound
 * by name to a data dictionary parameter, so editing a key edits that parameter directly. The
 * panel wires no events and keeps no state beyond the key fields.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.PowerStep
{
    /// <summary>
    /// Summary description for PrachPowerPanelInfo.
    /// </summary>
    internal class PrachPowerPanelInfo : SoftPanelInfo
    {
        #region Data Members
        /// <summary>
        /// Each field is assigned once, in AddKeys, and is kept only so that its key can be
        /// configured after creation.
        /// </summary>
        IActiveFunctionSoftKeyInfo m_PreambleSigBtn;
        IActiveFunctionSoftKeyInfo m_PRACHNoiseFloorBtn;
        IActiveFunctionSoftKeyInfo m_PreambleLengthBtn;
        IActiveFunctionSoftKeyInfo m_MessageLengthBtn;
        IActiveFunctionSoftKeyInfo m_MeasOffsetBtn;
        IActiveFunctionSoftKeyInfo m_OffPowerIntvlBtn;
        #endregion

        #region Constructor
        public PrachPowerPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            // Running AddKeys in the constructor means the panel is complete as soon as it exists.
            AddKeys();
        }
        #endregion

        private void AddKeys()
        {
            Title = "PRACH Power";
            Name = "_prachpower";
            this.HelpContext = 16084;

            //Preamble Sig
            m_PreambleSigBtn = SoftKeyInfoFactory.CreateInstance(m_PreambleSigBtn);
            // The factory receives the field while it is still null, so the field's declared type
            // selects which kind of key is created.
            m_PreambleSigBtn.Name = "m_PreambleSigBtn";
            // A ToggleFour key carries two bindings, the integer signature value and the boolean
            // that chooses between Auto and Man.
            m_PreambleSigBtn.ButtonStyle = ActiveFunctionStyle.ToggleFour;
            m_PreambleSigBtn.LabelText1 = "Preamble Sig";
            m_PreambleSigBtn.BinaryLeftText = "Auto";
            m_PreambleSigBtn.BinaryRightText = "Man";
            m_PreambleSigBtn.HelpContext = 16030;
            // The type argument on each SafeGet names the parameter's kind: the signature is an
            // int, the noise floor an amplitude, the preamble length a double, and the message
            // length a time.
            m_PreambleSigBtn.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("Preamble Sig");
            m_PreambleSigBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Preamble Sig Auto");
            this.Add(m_PreambleSigBtn);

            // PRACH Noise Floor
            m_PRACHNoiseFloorBtn = SoftKeyInfoFactory.CreateInstance(m_PRACHNoiseFloorBtn);
            m_PRACHNoiseFloorBtn.Name = "m_PRACHNoiseFloorBtn";
            // Edit keys have a single data binding, and their label is split across two lines with
            // LabelText1 and LabelText2.
            m_PRACHNoiseFloorBtn.ButtonStyle = ActiveFunctionStyle.Edit;
            m_PRACHNoiseFloorBtn.LabelText1 = "PRACH Noise";
            m_PRACHNoiseFloorBtn.LabelText2 = "Floor";
            m_PRACHNoiseFloorBtn.HelpContext = 16053;
            m_PRACHNoiseFloorBtn.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("PRACH Noise Floor");
            this.Add(m_PRACHNoiseFloorBtn);

            // Preamble Length
            m_PreambleLengthBtn = SoftKeyInfoFactory.CreateInstance(m_PreambleLengthBtn);
            m_PreambleLengthBtn.Name = "m_PreambleLengthBtn";
            m_PreambleLengthBtn.ButtonStyle = ActiveFunctionStyle.Edit;
            m_PreambleLengthBtn.LabelText1 = "Preamble";
            m_PreambleLengthBtn.LabelText2 = "Length";
            m_PreambleLengthBtn.HelpContext = 16032;
            m_PreambleLengthBtn.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("Preamble Length");
            this.Add(m_PreambleLengthBtn);

            // Message Length
            m_MessageLengthBtn = SoftKeyInfoFactory.CreateInstance(m_MessageLengthBtn);
            m_MessageLengthBtn.Name = "m_MessageLengthBtn";
            m_MessageLengthBtn.ButtonStyle = ActiveFunctionStyle.Edit;
            m_MessageLengthBtn.LabelText1 = "Message";
            m_MessageLengthBtn.LabelText2 = "Length";
            m_MessageLengthBtn.HelpContext = 16033;
            m_MessageLengthBtn.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.ITimeParameter>("Message Length");
            this.Add(m_MessageLengthBtn);

            // Meas Offset
            m_MeasOffsetBtn = SoftKeyInfoFactory.CreateInstance(m_MeasOffsetBtn);
            m_MeasOffsetBtn.Name = "m_MeasOffsetBtn";
            // Meas Offset and Off Power Intvl use EditAlwaysNoRb rather than the Edit style of the
            // keys above.
            m_MeasOffsetBtn.ButtonStyle = ActiveFunctionStyle.EditAlwaysNoRb;
            m_MeasOffsetBtn.LabelText1 = "Meas Offset";
            m_MeasOffsetBtn.HelpContext = 16034;
            m_MeasOffsetBtn.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("Meas Offset");
            this.Add(m_MeasOffsetBtn);

            // Off Power Interval
            m_OffPowerIntvlBtn = SoftKeyInfoFactory.CreateInstance(m_OffPowerIntvlBtn);
            m_OffPowerIntvlBtn.Name = "m_OffPowerIntvlBtn";
            m_OffPowerIntvlBtn.ButtonStyle = ActiveFunctionStyle.EditAlwaysNoRb;
            m_OffPowerIntvlBtn.LabelText1 = "Off Power Intvl";
            m_OffPowerIntvlBtn.HelpContext = 16035;
            m_OffPowerIntvlBtn.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("Off Power Intvl");
            this.Add(m_OffPowerIntvlBtn);
        }
    }
}
