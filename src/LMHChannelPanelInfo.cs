/*
 * Shows three radio-style keys that set the "LMHChannel" enum parameter to low, mid or high and
 * then return to the previous panel. Each key carries its channel value in ButtonData, and one
 * shared click handler writes that value. The number shown beside the mid and high keys is
 * recomputed from the measurement's SCPI name and the "RadioMode" parameter when the panel
 * connects and whenever the radio mode changes.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.SAApp.Presentation;

using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Implements the panel for selecting the low, mid or high channel.
    /// </summary>
    internal class LMHChannelPanelInfo : SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo _low = null;
        private IImmediateActionSoftKeyInfo _mid = null;
        private IImmediateActionSoftKeyInfo _high = null;
        /// <summary>
        /// Radio mode parameter; RadioChanged reads it only for measurements other than
        /// IBEMissions, IBSPurious and ACPower.
        /// </summary>
        IEnumParameter m_radioStd;
        /// <summary>
        /// The measurement whose ScpiName decides the supplemental text.
        /// </summary>
        IMeasurement _meas = null;

        /// <summary>
        /// Constructor for LMH channel panel
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        /// <param name="meas">Measurement</param>
        public LMHChannelPanelInfo(IDataDictionary data, IMeasurement meas)
            : base(data, data, meas)
        {
            _meas = meas;
            InitializePanel();
            m_radioStd = _dataDictionary.SafeGet<IEnumParameter>("RadioMode");
        }
        private void InitializePanel()
        {
            // One handler serves all three keys; it tells them apart through the sender's
            // ButtonData, not through the key fields.
            EventHandler BtnClick = new EventHandler(OnButtonClick);
            _low = SoftKeyInfoFactory.CreateInstance(_low);
            _low.ButtonStyle = ImmediateActionStyle.Radio;
            _low.ButtonData = BtModeStateFactory.LMHChannel.Low;
            _low.LabelText1 = "Low";
            // The low key always shows (0); the starting mid and high texts match the non-wide
            // case and are replaced by RadioChanged on connect.
            _low.SupplementalText = "(0)";
            _low.Click = BtnClick;
            _low.HelpContext = 35852;
            this.Add(_low);

            _mid = SoftKeyInfoFactory.CreateInstance(_mid);
            _mid.ButtonStyle = ImmediateActionStyle.Radio;
            _mid.ButtonData = BtModeStateFactory.LMHChannel.Mid;
            _mid.LabelText1 = "Mid";
            _mid.SupplementalText = "(39)";
            _mid.Click = BtnClick;
            _mid.HelpContext = 35852;
            this.Add(_mid);

            _high = SoftKeyInfoFactory.CreateInstance(_high);
            _high.ButtonStyle = ImmediateActionStyle.Radio;
            _high.ButtonData = BtModeStateFactory.LMHChannel.High;
            _high.LabelText1 = "High";
            _high.SupplementalText = "(78)";
            _high.Click = BtnClick;
            _high.HelpContext = 35852;
            this.Add(_high);

            base.Name = "LMHChannelPanelInfo";
            this.Title = "LMH Channel";
            this.HelpContext = 35852;

        }
        private void OnButtonClick(object sender, System.EventArgs e)
        {
            // ButtonData holds the enum value assigned in InitializePanel, so clicking Mid writes
            // BtModeStateFactory.LMHChannel.Mid into the parameter.
            ImmediateActionButton btn = sender as ImmediateActionButton;
            IEnumParameter LMHchannel = _dataDictionary.SafeGet<IEnumParameter>("LMHChannel");
            LMHchannel.Value = btn.ButtonData;

            SoftPanelContainer panelcontainer = (this.ParentControl as SoftPanelContainer);
            // The assertion reports a missing container in debug builds, and the null check skips
            // navigation in every build.
            AssertUtil.DebugAssert("SoftPanelContainer cannot be null", panelcontainer != null);
            if (panelcontainer != null)
            {
                panelcontainer.Previous();
            }
        }

        /// <summary>
        /// OnConnect -- overridden to do on panel as soon as this panel is shown.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_radioStd.AfterValueChanged += new EventHandler(RadioChanged);
            // Called once right away so the labels match the current radio mode and measurement as
            // soon as the panel is shown.
            RadioChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// OnDisconnect - overridden to do something when panel is switched or removed
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Removing a new delegate works because delegates compare equal when they share the
            // same target and method.
            m_radioStd.AfterValueChanged -= new EventHandler(RadioChanged);
        }
        //Update the channel numbers shown based on the radio standard
        private void RadioChanged(object sender, EventArgs e)
        {
            // With IQ input the labels keep whatever text they already had.
            if (Agilent.SA.Utils.IoUtils.InputPortValue == SignalInput.IQ)
            {
                return;
            }

            bool isWideState;
            // The measurement name wins over the radio mode: IBEMissions is always wide,
            // IBSPurious and ACPower never are, and any other measurement is wide only when the
            // radio mode is WPAN_3_0.
            if (_meas.ScpiName == "IBEMissions")
                isWideState = true;
            else if (_meas.ScpiName == "IBSPurious" || _meas.ScpiName == "ACPower")
                isWideState = false;
            else
            {
                if ((BtModeStateFactory.RadioStd)m_radioStd.Value == BtModeStateFactory.RadioStd.WPAN_3_0)
                    isWideState = true;
                else
                    isWideState = false;
            }

            // Wide shows Mid (20) and High (39); otherwise Mid (39) and High (78).
            if (isWideState)
            {
                _mid.SupplementalText = "(20)";
                _high.SupplementalText = "(39)";
            }
            else
            {
                _mid.SupplementalText = "(39)";
                _high.SupplementalText = "(78)";
            }
        }
    }
}
