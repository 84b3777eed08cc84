/// File SemViewDisplayPanelInfo.cs
/// 
/// 
/// This file includes information used to configure the View softkeys
/// 
///
namespace Agilent.SA.Measurements.Sem
{
    using System.Windows.Forms;

    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.AppCommon;
    using Keysight.SA.Data;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.Utils;

    using Keysight.Ccl.Api.UI.Scpi;
    using Agilent.SA.InstInterfaces;

    /// <summary>
    /// SEMSoftPanelInfo: This panel contains the SpectralEmissionMask softkeys for the "View" area.
    /// </summary>
    public class SemViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        // command buttons
        protected IOneOfNSelectionSoftKeyInfo m_AbsPwrFreqButton;
        /// <summary>
        /// Together with m_AbsPwrFreqButton and m_IntegPwrButton, this key is one of the three
        /// choices in the view-selection group.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_RelPwrFreqButton;
        protected IOneOfNSelectionSoftKeyInfo m_IntegPwrButton;
        /// <summary>
        /// On/Off rotary key bound to the LimitLine boolean parameter.
        /// </summary>
        private IRotarySoftKeyInfo m_LimitLineButton;
        /// <summary>
        /// Holds the ViewSelection enum parameter, read from the data dictionary in the
        /// constructor.
        /// </summary>
        private IEnumParameter m_selectedView;

        /// <summary>
        /// Groups the three view keys and binds them to ViewSelection, so the three keys act as one
        /// choice.
        /// </summary>
        protected OneOfNInfoList _viewSelectionKeyList;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SemViewDisplayPanelInfo(IDataDictionary data, MeasurementViewContainer theView)
            : base(data, theView)
        {
            m_selectedView = _dataDictionary.SafeGet<IEnumParameter>("ViewSelection");
            HelpContext = 9058;
        }

        /// <summary>
        /// Adds the SEM view keys after the keys the base panel adds, then registers the three view
        /// keys as one group bound to ViewSelection.
        /// </summary>
        protected override void InitializePanel()
        {
            // The base panel is initialized first, so its keys come before the SEM keys.
            base.InitializePanel();

            //
            // Select the Absolute Power vs Frequency waveform
            //
            m_AbsPwrFreqButton = SoftKeyInfoFactory.CreateInstance(m_AbsPwrFreqButton);
            m_AbsPwrFreqButton.Name = "m_AbsPwrFreqButton";
            m_AbsPwrFreqButton.ButtonStyle = ImmediateActionStyle.Normal;
            m_AbsPwrFreqButton.SetMultilineLabels(SoftpanelResources.AbsPwrFreq);
            // The ViewSelectionEnum value that links this key to the bound ViewSelection parameter
            // through the group built at the end of this method.
            m_AbsPwrFreqButton.ButtonData = ViewSelectionEnum.AbsPwrFreq;
            m_AbsPwrFreqButton.HelpContext = 9004;
            Add(m_AbsPwrFreqButton);

            //
            // Select the Relative Power vs Frequency waveform
            //
            m_RelPwrFreqButton = SoftKeyInfoFactory.CreateInstance(m_RelPwrFreqButton);
            m_RelPwrFreqButton.Name = "m_RelPwrFreqButton";
            m_RelPwrFreqButton.ButtonStyle = ImmediateActionStyle.Normal;
            m_RelPwrFreqButton.SetMultilineLabels(SoftpanelResources.RelPwrFreq);
            m_RelPwrFreqButton.ButtonData = ViewSelectionEnum.RelPwrFreq;
            m_RelPwrFreqButton.HelpContext = 9005;
            Add(m_RelPwrFreqButton);

            //
            // Select the Integrated Power result
            //
            m_IntegPwrButton = SoftKeyInfoFactory.CreateInstance(m_IntegPwrButton);
            m_IntegPwrButton.Name = "m_IntegPwrButton";
            // Uses the Integrated style, while the two waveform keys use Normal.
            m_IntegPwrButton.ButtonStyle = ImmediateActionStyle.Integrated;
            m_IntegPwrButton.SetMultilineLabels(SoftpanelResources.IntegratedPower);
            m_IntegPwrButton.ButtonData = ViewSelectionEnum.IntegratedPowerResults;
            m_IntegPwrButton.HelpContext = 9047;
            Add(m_IntegPwrButton);

            //
            // Limit Lines: on or off
            //
            m_LimitLineButton = SoftKeyInfoFactory.CreateInstance(m_LimitLineButton);
            m_LimitLineButton.Name = "m_LimitLineButton";
            m_LimitLineButton.ButtonStyle = RotaryStyle.OnOff;
            m_LimitLineButton.SetMultilineLabels(SoftpanelResources.LimitLines);
            m_LimitLineButton.Position = 5;
            // Adds the On label first, then Off.
            m_LimitLineButton.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_LimitLineButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("LimitLine");
            m_LimitLineButton.HelpContext = 9006;
            Add(m_LimitLineButton);

            // Array order sets the order of the choices within the group: absolute power, relative
            // power, integrated power.
            _viewSelectionKeyList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_AbsPwrFreqButton, m_RelPwrFreqButton, m_IntegPwrButton });
            _viewSelectionKeyList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("ViewSelection");
            // The group only takes effect once it is registered in OneOfNInfoListCollection.
            OneOfNInfoListCollection.Add(_viewSelectionKeyList);
        }
    }
}
