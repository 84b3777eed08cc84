/*
 * Builds a two-key panel of upper and lower ICFT limits whose labels and button styles follow the
 * RadioMode enum parameter. The constructor creates the keys, stores RadioMode in _radio, and
 * picks the Title once from the mode current at that moment. ConnectEvents subscribes to RadioMode
 * changes and runs the handler immediately so the keys match the current mode, and
 * DisconnectEvents removes that subscription. The handler changes only key labels and styles,
 * never the Title.
 */
namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    using System;

    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.FrameworkCore.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measure.BitwiseMeas;
    using Agilent.SA.Measurements.BiasAnalysisMeasurement;
    using Keysight.SA.Data;

    internal class LimitsIcftPanelInfo : SoftPanelInfo
    {
        protected IActiveFunctionSoftKeyInfo m_IcftUpper;
        protected IActiveFunctionSoftKeyInfo m_IcftLower;

        /// <summary>
        /// RadioMode is read in the constructor and watched between ConnectEvents and
        /// DisconnectEvents, so it must be assigned before ConnectEvents runs.
        /// </summary>
        private IEnumParameter _radio;

        public LimitsIcftPanelInfo(IDataDictionary dd)
        :base(dd)
        {
            InitializeSoftkeys();

            // This is fetched after InitializeSoftkeys, which does not read it, but before the
            // Title is chosen below.
            _radio  = _dataDictionary.SafeGet<IEnumParameter>("RadioMode");

            Name = "LimitsIcftPanelInfo";
            HelpContext = 36491;
            // Any mode other than BASIC, ENHANCED included, gives the title Freq Offset.
            if ((BtModeStateFactory.RadioStd)_radio.Value == BtModeStateFactory.RadioStd.BASIC)
            {
                Title = "ICFT";
            }
            else
            {
                Title = "Freq Offset";
            }
        }

        private void InitializeSoftkeys()
        {
            m_IcftUpper = SoftKeyInfoFactory.CreateInstance(m_IcftUpper);
            m_IcftLower = SoftKeyInfoFactory.CreateInstance(m_IcftLower);

            m_IcftUpper.ButtonStyle = ActiveFunctionStyle.ValueOrDeltaModeAware;
            m_IcftUpper.Enabled = true;
            m_IcftUpper.HelpContext = 36413;
            m_IcftUpper.LabelText1 = "ICFT Upper";
            m_IcftUpper.Name = "m_IcftUpper";
            m_IcftUpper.Position = 0;
            m_IcftUpper.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("ICFTUpper");
            m_IcftUpper.UserEnabled = true;
            m_IcftUpper.Visible = true;
            
            m_IcftLower.ButtonStyle = ActiveFunctionStyle.ValueOrDeltaModeAware;
            m_IcftLower.Enabled = true;
            m_IcftLower.HelpContext = 36414;
            m_IcftLower.LabelText1 = "ICFT Lower";
            m_IcftLower.Name = "m_IcftLower";
            m_IcftLower.Position = 1;
            m_IcftLower.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("ICFTLower");
            m_IcftLower.UserEnabled = true;
            m_IcftLower.Visible = true;


            Add(m_IcftUpper);
            Add(m_IcftLower);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            _radio.AfterValueChanged += RadioValueChanged;
            // Calling the handler right away applies the current mode, because without it the keys
            // would keep their BASIC-style setup from InitializeSoftkeys until RadioMode next
            // changed.
            RadioValueChanged(this, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _radio.AfterValueChanged -= RadioValueChanged;
        }

        /// <summary>
        /// ENHANCED switches both keys to a two-line Freq Offset caption with Upper or Lower
        /// underneath. BASIC restores the single-line ICFT caption and style but leaves LabelText2
        /// unchanged. Any other mode value leaves the keys as they were.
        /// </summary>
        private void RadioValueChanged(Object sender, EventArgs e)
        {
            if ((BtModeStateFactory.RadioStd)_radio.Value == BtModeStateFactory.RadioStd.ENHANCED)
            {
                // MultipleLabels lets the Upper or Lower word sit on the second label line set
                // below.
                m_IcftUpper.ButtonStyle = ActiveFunctionStyle.MultipleLabels;
                m_IcftLower.ButtonStyle = ActiveFunctionStyle.MultipleLabels;
                

                m_IcftUpper.LabelText1 = "Freq Offset";
                m_IcftUpper.LabelText2 = "Upper";

                m_IcftLower.LabelText1 = "Freq Offset";
                m_IcftLower.LabelText2 = "Lower";
              

            }
            else if ((BtModeStateFactory.RadioStd)_radio.Value == BtModeStateFactory.RadioStd.BASIC)
            {
                m_IcftUpper.ButtonStyle = ActiveFunctionStyle.ValueOrDeltaModeAware;
                m_IcftLower.ButtonStyle = ActiveFunctionStyle.ValueOrDeltaModeAware;

                m_IcftUpper.LabelText1 = "ICFT Upper";
                m_IcftLower.LabelText1 = "ICFT Lower";
               
            }
        }
    }
}
