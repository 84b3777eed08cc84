/*
 * Adds two edit keys to the base measurement setup panel, for the shoulder offset start and stop
 * frequencies, and sets where they sit in the panel's key order. InitializeSoftKeyInfos creates
 * and labels the keys, and BindData ties them to the "ShoulderOffsetStartFrequency" and
 * "ShoulderOffsetStopFrequency" parameters. A handler on the "View Selection" parameter enables
 * both keys only when the selected view is Shoulder_Attenuation. ConnectEvents attaches that
 * handler and DisconnectEvents detaches it, as a pair.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.FrameworkCommon;
using Agilent.SA.FrameworkPresentation.Definitions;
using Agilent.SA.GpsaInstrument;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;
using Keysight.SA.Infrastructure.Interface;
using Keysight.SA.Infrastructure.Markers;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class ISDBTMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        #region Fields
        private IActiveFunctionSoftKeyInfo ShoulderOffsetStartFreqButton; 
        private IActiveFunctionSoftKeyInfo ShoulderOffsetStopFreqButton; 
        #endregion

        public ISDBTMeasSetupPanelInfo(IDataDictionary data, object[] args):
            base(data, args)
		{
		}

        #region ACP Measurement Control soft panel framework

        /// <summary>
        /// Initialize SoftKeys
        /// </summary>
        protected override void InitializeSoftKeyInfos()
        {
            // Call base class
            base.InitializeSoftKeyInfos();

            // The field is passed in before it has been assigned, and the instance the factory
            // returns replaces it.
            ShoulderOffsetStartFreqButton = SoftKeyInfoFactory.CreateInstance(ShoulderOffsetStartFreqButton);
            ShoulderOffsetStopFreqButton = SoftKeyInfoFactory.CreateInstance(ShoulderOffsetStopFreqButton);

            ShoulderOffsetStartFreqButton.ButtonStyle = ActiveFunctionStyle.EditActiveFunctionStyle;
            // The stop key uses the neighbouring help topic.
            ShoulderOffsetStartFreqButton.HelpContext = 6073;
            ShoulderOffsetStartFreqButton.KeyState = SoftKeyStates.NormalState;
            ShoulderOffsetStartFreqButton.LabelText1 = "Shoulder Offset";
            ShoulderOffsetStartFreqButton.LabelText2 = "Start";
            ShoulderOffsetStartFreqButton.Name = "ShoulderOffsetStartFreqButton";
            ShoulderOffsetStartFreqButton.UserEnabled = true;

            ShoulderOffsetStopFreqButton.ButtonStyle = ActiveFunctionStyle.EditActiveFunctionStyle;
            ShoulderOffsetStopFreqButton.HelpContext = 6074;
            ShoulderOffsetStopFreqButton.KeyState = SoftKeyStates.NormalState;
            ShoulderOffsetStopFreqButton.LabelText1 = "Shoulder Offset";
            ShoulderOffsetStopFreqButton.LabelText2 = "Stop";
            ShoulderOffsetStopFreqButton.Name = "ShoulderOffsetStopFreqButton";
            ShoulderOffsetStopFreqButton.UserEnabled = true;
        }

        /// <summary>
        /// The base class connects its own events first, and this subscription is added after them.
        /// </summary>
        protected override void ConnectEvents()
        {
            // Call base class
            base.ConnectEvents();

            // The result of SafeGet is used without a null check, so the dictionary must hold a
            // "View Selection" enum parameter.
            IEnumParameter parmViewSelection = _dataDictionary.SafeGet<IEnumParameter>("View Selection");
            parmViewSelection.AfterValueChanged += new EventHandler(isdbtCurrentView_ValueChanged);
        }

        protected override void DisconnectEvents()
        {
            // Call base class
            base.DisconnectEvents();

            IEnumParameter parmViewSelection = _dataDictionary.SafeGet<IEnumParameter>("View Selection");
            // This detaches the handler added in ConnectEvents even though it is a new delegate
            // instance, because delegates compare equal by target and method.
            parmViewSelection.AfterValueChanged -= new EventHandler(isdbtCurrentView_ValueChanged);
        }

        private void isdbtCurrentView_ValueChanged(object sender, EventArgs e)
        {
            IEnumParameter parmViewSelection = _dataDictionary.SafeGet<IEnumParameter>("View Selection");
            // Both keys use the same test. For example, a change to Rf_Spectrum disables both
            // keys, and a change back to Shoulder_Attenuation enables both.
            this.ShoulderOffsetStartFreqButton.Enabled = (enumViewSelectISDBT)parmViewSelection.Value == enumViewSelectISDBT.Shoulder_Attenuation;
            this.ShoulderOffsetStopFreqButton.Enabled = (enumViewSelectISDBT)parmViewSelection.Value == enumViewSelectISDBT.Shoulder_Attenuation;
        }

        protected override void BindData()
        {
            // Call base class
            base.BindData();

            // Bind data
            this.ShoulderOffsetStartFreqButton.SelectedDataParameter = this._dataDictionary.SafeGet<IFrequencyParameter>("ShoulderOffsetStartFrequency");
            // Both keys must already exist when this runs, so InitializeSoftKeyInfos has to run
            // before BindData.
            this.ShoulderOffsetStopFreqButton.SelectedDataParameter = this._dataDictionary.SafeGet<IFrequencyParameter>("ShoulderOffsetStopFrequency");
        }
        #endregion

        #region Overridden Methods

        //Methods used to add soft keys to the softkey framework.  The soft keys are
        //added in the order that they appear in the list.

        protected override void AddSoftkeys()
        {
            base.Add(AverageNumberButton);
            base.Add(AverageModeButton);
            base.Add(IntegBWButton);
            // Keys appear in the order they are added, so the shoulder start and stop keys follow
            // the integration bandwidth key.
            base.Add(ShoulderOffsetStartFreqButton);
            base.Add(ShoulderOffsetStopFreqButton);
            base.Add(PhaseNoiseOptionButton);
            base.Add(IfGainButton);
            base.Add(MethodButton);
            // The two blank keys push PsdUnit and MeasPreset into later slots on the panel.
            AddBlankKey();
            AddBlankKey();
            base.Add(PsdUnitButton);
            base.Add(MeasPresetButton);
        }

        #endregion

    }
}
