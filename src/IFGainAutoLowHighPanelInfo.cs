/*
 * Provides the IF Gain sub-panel with an Auto key and a Low Gain / High Gain pair of one-of-N
 * keys. The constructor builds and registers the three keys, then groups the Low and High keys
 * into a one-of-N list bound to the IFGain boolean, with Low mapped to false and High to true.
 * Pressing Auto sets IFGainAuto to true, and pressing Low or High sets it to false. Any of these
 * presses then returns to the previous panel in the container. Each time the panel becomes active,
 * the Auto key's pressed state is redrawn from IFGainAuto.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Data.ObjectModel;
using Agilent.SA.Data.Resources;
using Agilent.SA.GpsaTypes.DataNames;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.MeasurementsCommon;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Utils.DpoSpec;
using Keysight.SA.Data;
using System;
using System.Windows.Forms;

namespace Agilent.SA.Measurements
{
    /// <summary>PanelInfo object
    /// PanelInfo object
    /// 
    /// </summary>
    /// 
    public class IFGainPanelInfo : SoftPanelInfo
    {
        #region Private Variable

        /// <summary>
        /// This key is not part of the one-of-N list. Its pressed look is set separately by
        /// OnActiveContext from IFGainAuto.
        /// </summary>
        private IImmediateActionSoftKeyInfo m_Auto_Button;
        private IOneOfNSelectionSoftKeyInfo m_IFGainLowGain_Button;
        private IOneOfNSelectionSoftKeyInfo m_IFGainHighGain_Button;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public IFGainPanelInfo(IDataDictionary data)
            : base(data)
        {
            // Initialize must run first because it creates the key objects. Until then, the button
            // fields passed to the one-of-N list below are still null.
            Initialize();
            OneOfNInfoList _IF_Normal = new OneOfNInfoList(m_IFGainLowGain_Button, m_IFGainHighGain_Button);
            _IF_Normal.BindParameter = data.SafeGet<IBooleanParameter>("IFGain");
            this.OneOfNInfoListCollection.Add(_IF_Normal);
            // These values tie each key to one state of the bound IFGain boolean: Low Gain stands
            // for false and High Gain for true.
            this.m_IFGainLowGain_Button.ButtonData = false;
            this.m_IFGainHighGain_Button.ButtonData = true;
        }

        #endregion

        #region Private Methods
        private void AutoClick(object sender, EventArgs e)
        {
            IBooleanParameter ifGainAuto = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            ifGainAuto.Value = true;
            ExitToPreviousPage();
        }

        /// <summary>
        /// Low Gain and High Gain share this handler. It writes only IFGainAuto, turning auto mode
        /// off, and does not write IFGain itself.
        /// </summary>
        private void SelectionClick(object sender, EventArgs e)
        {
            IBooleanParameter ifGainAuto = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            ifGainAuto.Value = false;
            ExitToPreviousPage();
        }

        private void ExitToPreviousPage()
        {
            (this.ParentControl as SoftPanelContainer).Previous();
        }

        /// <summary>
        /// Runs as the panel's ActiveContext handler. The Auto key shows KeyDown when IFGainAuto is
        /// true and Normal otherwise.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            IBooleanParameter ifGainAuto = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            if (ifGainAuto.Value)
            {
                m_Auto_Button.KeyState = SoftKeyStates.KeyDown;
            }
            else
            {
                m_Auto_Button.KeyState = SoftKeyStates.Normal;
            }
        }

        #endregion


        #region Initialize

        private void Initialize()
        {
            m_Auto_Button = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_Auto_Button);
            m_IFGainLowGain_Button = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_IFGainLowGain_Button);
            m_IFGainHighGain_Button = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_IFGainHighGain_Button);

            m_Auto_Button.ButtonStyle = ImmediateActionStyle.OptionAutoButton;
            m_Auto_Button.KeyState = SoftKeyStates.Normal;
            m_Auto_Button.LabelText1 = "Auto";
            m_Auto_Button.Name = "m_Auto_Button";
            m_Auto_Button.HelpContext = _helpIdOtherOffset + 22;
            m_Auto_Button.Click = AutoClick;

            m_IFGainLowGain_Button.ButtonStyle = ImmediateActionStyle.OneOfNSelection;
            m_IFGainLowGain_Button.KeyState = SoftKeyStates.Normal;
            m_IFGainLowGain_Button.LabelText1 = "Low Gain";
            m_IFGainLowGain_Button.SupplementalText = "(Best for Large";
            m_IFGainLowGain_Button.SupplementalText2 = "Signals)";
            m_IFGainLowGain_Button.Name = "m_IFGainLowGain_Button";
            // Low Gain and High Gain share the same help ID. It is one above the Auto key's (+22)
            // and two above the panel's own (+21).
            m_IFGainLowGain_Button.HelpContext = _helpIdOtherOffset + 23;
            m_IFGainLowGain_Button.Click = SelectionClick;

            m_IFGainHighGain_Button.ButtonStyle = ImmediateActionStyle.OneOfNSelectedSelection;
            m_IFGainHighGain_Button.KeyState = SoftKeyStates.Normal;
            m_IFGainHighGain_Button.LabelText1 = "High Gain";
            m_IFGainHighGain_Button.SupplementalText = "(Best Noise Level)";
            m_IFGainHighGain_Button.Name = "m_IFGainHighGain_Button";
            m_IFGainHighGain_Button.HelpContext = _helpIdOtherOffset + 23;
            m_IFGainHighGain_Button.Click = SelectionClick;

            Add(m_Auto_Button);
            Add(m_IFGainLowGain_Button);
            Add(m_IFGainHighGain_Button);

            this.ActiveContext = OnActiveContext;
            this.Name = "IFGainPanelInfo";
            this.Title = "IF Gain";
            this.HelpContext = _helpIdOtherOffset + 21;
        }
        #endregion
    }
}
