/*
 * Builds an IF gain soft panel with an Auto key and Low Gain and High Gain keys. The Low and High
 * keys form a one-of-N list bound to the boolean "IFGain" parameter. Either key sets "IFGainAuto"
 * to false and returns to the previous page, while Auto sets it to true and returns. The
 * active-context handler lights the Auto key while "IFGainAuto" is true.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    class IFGainPanelInfo : SoftPanelInfo
    {
        IImmediateActionSoftKeyInfo m_Auto_Button;
        IOneOfNSelectionSoftKeyInfo m_IFGainLowGain_Button;
        IOneOfNSelectionSoftKeyInfo m_IFGainHighGain_Button;

        public IFGainPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            // Must run before the list is built, because the list is filled from the button
            // fields, which are null until Initialize creates them.
            Initialize();
            OneOfNInfoList ifGainList = new OneOfNInfoList(new IOneOfNSelectionInfo[]
                                                                     {
                                                                         m_IFGainLowGain_Button, 
                                                                         m_IFGainHighGain_Button, 
                                                                     });
            // The double cast requires the "IFGain" entry to be an IBooleanParameter; any other
            // type throws InvalidCastException.
            ifGainList.BindParameter = (IParameter)(IBooleanParameter)(data.SafeGet("IFGain"));
            OneOfNInfoListCollection.Add(ifGainList);
            // Gives each selection key its value in the bound list: Low Gain stands for false and
            // High Gain for true.
            m_IFGainLowGain_Button.ButtonData = false;
            m_IFGainHighGain_Button.ButtonData = true;
        }

        /// <summary>
        /// Turning auto on does not touch "IFGain" itself; it only sets the auto flag and leaves
        /// the page.
        /// </summary>
        private void AutoClick(object sender, EventArgs e)
        {
            IBooleanParameter aparam = (IBooleanParameter)(_dataDictionary.SafeGet("IFGainAuto"));
            aparam.Value = true;
            ExitToPreviousPage();
        }

        /// <summary>
        /// Shared by both gain keys, so choosing a fixed gain always switches auto off.
        /// </summary>
        private void SelectionClick(object sender, EventArgs e)
        {
            IBooleanParameter aparam = (IBooleanParameter)(_dataDictionary.SafeGet("IFGainAuto"));
            aparam.Value = false;
            ExitToPreviousPage();
        }

        /// <summary>
        /// ParentControl must be a SoftPanelContainer. Otherwise the "as" cast yields null and the
        /// Previous call throws.
        /// </summary>
        private void ExitToPreviousPage()
        {
            ((ParentControl as Agilent.SA.AppCommon.SoftPanelContainer)).Previous();
        }

        /// <summary>
        /// The Auto key's state mirrors the current "IFGainAuto" value: Active when it is true,
        /// Normal otherwise.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            IBooleanParameter _ifgainAuto = (IBooleanParameter)(_dataDictionary.SafeGet("IFGainAuto"));
            if (_ifgainAuto.Value)
            {
                m_Auto_Button.KeyState = AppCommon.SoftKeyStates.Active;
            }
            else
            {
                m_Auto_Button.KeyState = AppCommon.SoftKeyStates.Normal;
            }
        }

        /// <summary>
        /// Creates the three keys from the factory, styles them and wires their click handlers.
        /// They are added in the order Auto, Low, High.
        /// </summary>
        private void Initialize()
        {
            m_Auto_Button = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_Auto_Button);
            m_IFGainLowGain_Button = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_IFGainLowGain_Button);
            m_IFGainHighGain_Button = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_IFGainHighGain_Button);

            // Auto Gain Button
            m_Auto_Button.ButtonStyle = AppCommon.ImmediateActionStyle.ImmediateActionStyle;
            m_Auto_Button.KeyState = AppCommon.SoftKeyStates.Normal;
            m_Auto_Button.LabelText1 = "Auto";
            m_Auto_Button.Name = "m_Auto_Button";
            m_Auto_Button.HelpContext = 36470;
            m_Auto_Button.Click = new EventHandler(AutoClick);

            //IF Gain Low Gain Button
            m_IFGainLowGain_Button.ButtonStyle = AppCommon.ImmediateActionStyle.ImmediateActionStyle;
            m_IFGainLowGain_Button.KeyState = AppCommon.SoftKeyStates.Normal;
            m_IFGainLowGain_Button.LabelText1 = "Low Gain";
            m_IFGainLowGain_Button.Name = "m_IFGainLowGain_Button";
            m_IFGainLowGain_Button.HelpContext = 36471;
            m_IFGainLowGain_Button.Click = new EventHandler(SelectionClick);

            //IF Gain High Gain Button
            m_IFGainHighGain_Button.ButtonStyle = AppCommon.ImmediateActionStyle.ImmediateActionStyle;
            m_IFGainHighGain_Button.KeyState = AppCommon.SoftKeyStates.Normal;
            m_IFGainHighGain_Button.LabelText1 = "High Gain";
            m_IFGainHighGain_Button.Name = "m_IFGainHighGain_Button";
            m_IFGainHighGain_Button.HelpContext = 36471;
            m_IFGainHighGain_Button.Click = new EventHandler(SelectionClick);


            //Add Buttons
            Add(m_Auto_Button);
            Add(m_IFGainLowGain_Button);
            Add(m_IFGainHighGain_Button);


            //add Active context handler.
            ActiveContext = new EventHandler(OnActiveContext);
            // The handler above updates the Auto key's state from "IFGainAuto" each time the
            // panel's active context event fires.
            Name = "IFGainPanelInfo";
            Title = "IF Gain";

            HelpContext = 9554;
        }
    }
}
