/*
 * Builds the measurement setup soft-key panel for DTMB, adding a "Shoulder Offset" frequency key
 * to the keys the base panel provides. InitializeSoftKeyInfos creates and configures that key,
 * BindData binds it to the "ShoulderOffsetFrequency" parameter, and AddSoftkeys places it in the
 * layout. The key is enabled only while the "View Selection" parameter is ShoulderAttenuation.
 * ConnectEvents subscribes to that parameter so the enabled state follows view changes, and
 * DisconnectEvents removes the handler. BindData and the handler both dereference the key field,
 * so InitializeSoftKeyInfos must have run before either.
 */
using System;
using System.Resources;


using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using BT;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class DTMBMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        /// <summary>
        /// Holds the only key this class adds; it is null until InitializeSoftKeyInfos assigns it.
        /// </summary>
        private Agilent.SA.Application.IActiveFunctionSoftKeyInfo ShoulderOffsetFreqButton;

        public DTMBMeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }

        protected override void InitializeSoftKeyInfos()
        {
            // Call parent implementation
            base.InitializeSoftKeyInfos();

            Keysight.SA.Data.IEnumParameter viewSelectionParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("View Selection");
            
            ShoulderOffsetFreqButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(ShoulderOffsetFreqButton);
            ShoulderOffsetFreqButton.HelpContext = 6075;
            ShoulderOffsetFreqButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            ShoulderOffsetFreqButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Data;
            ShoulderOffsetFreqButton.LabelText1 = "Shoulder Offset";
            ShoulderOffsetFreqButton.Name = "_ShoulderOffsetFreqButton";
            ShoulderOffsetFreqButton.SelectedKeyState = false;
            ShoulderOffsetFreqButton.UserEnabled = true;

            // Sets the starting enabled state from the current view, so the key is usable only in
            // the Shoulder Attenuation view.
            ShoulderOffsetFreqButton.Enabled = ((enumViewSelectDTMB)viewSelectionParameter.Value == enumViewSelectDTMB.ShoulderAttenuation);

        }
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            Keysight.SA.Data.IEnumParameter viewSelectionParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("View Selection");
            // The handler recomputes the enabled state each time the view selection changes after
            // construction.
            viewSelectionParameter.AfterValueChanged += new EventHandler(dtmbCurrentView_ValueChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            Keysight.SA.Data.IEnumParameter viewSelectionParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("View Selection");
            // A new delegate over the same instance method compares equal to the one added in
            // ConnectEvents, so this removes that subscription.
            viewSelectionParameter.AfterValueChanged -= new EventHandler(dtmbCurrentView_ValueChanged);
        }

        void dtmbCurrentView_ValueChanged(object sender, EventArgs e)
        {
            Keysight.SA.Data.IEnumParameter viewSelectionParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("View Selection");
            // Uses the same test as in InitializeSoftKeyInfos, so the initial state and later
            // updates agree.
            ShoulderOffsetFreqButton.Enabled = ((enumViewSelectDTMB)viewSelectionParameter.Value == enumViewSelectDTMB.ShoulderAttenuation);
        }
        protected override void BindData()
        {
            base.BindData();

            // Changes made through the key edit this frequency parameter.
            ShoulderOffsetFreqButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("ShoulderOffsetFrequency");
        }

        /// <summary>
        /// The derived classes should use this method to arrange the soft keys.
        /// </summary>
        protected override void AddSoftkeys()
        {
            //00:00
            Add(AverageNumberButton);  
            //00:01
            Add(AverageModeButton);  
            //01:00
            Add(IntegBWButton);
            //01:01
            Add(ShoulderOffsetFreqButton);
            //Row2
            AddBlankKey();
            //12:00
            Add(PhaseNoiseOptionButton);
            //12:01
            Add(IfGainButton);
            //02:00
            Add(MethodButton);
            //02:01
            AddBlankKey();
            //Row3
            AddBlankKey();
            //03:00
            Add(PsdUnitButton);
            //03:01
            Add(MeasPresetButton);
        }

    }
}
