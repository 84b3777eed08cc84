/*
 * Builds the demod soft panel, which holds one binary Normal/Invert spectrum key. The key is bound
 * to the mirror-spectrum parameter of the currently selected component carrier. The selected
 * carrier's integer value indexes the mirror-spectrum parameter array from the data dictionary,
 * both at construction and in OnSelectedCcChanged.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Keysight.SA.Data;
using Agilent.SA.Measurements.LteAdvEvmCommon;

namespace Agilent.SA.Measurements.LteAdvCommon
{
    /// <summary>
    /// Demod soft panel
    /// </summary>

    class DemodPanel : SoftPanelInfo
    {
        #region Fields

        private IRotarySoftKeyInfo m_mirror;
        private Keysight.SA.Data.IEnumParameter m_selectedCC;

        #endregion

        #region Constructor

        /// <summary>
        /// The spectrum key binds to the selected carrier's mirror parameter, and is rebound when
        /// the panel is shown and whenever the selection changes.
        /// </summary>
        public DemodPanel(IDataDictionary data) : base(data)
        {
            HelpContext = 928891;
            Title = SoftpanelResources.Demod;

            m_selectedCC = _dataDictionary.SafeGet<IEnumParameter>("SelectedComponentCarrier");            
            // Read once here for the initial binding. Later selections are applied through
            // OnSelectedCcChanged.
            int ccIndex = (int) m_selectedCC.Value;

            IEnumParameterArray mirrorArray = _dataDictionary
                .SafeGet<IEnumParameterArray>("ModeDemodLTEMirrorSpectrumArray");

            m_mirror = SoftKeyInfoFactory.CreateInstance(m_mirror);
            m_mirror.ButtonStyle = RotaryStyle.BinaryHoriz;
            m_mirror.SetMultilineLabels(SoftpanelResources.Spectrum);
            m_mirror.AddElement(SoftpanelResources.Normal, SpectrumOrderType.Normal);
            m_mirror.AddElement(SoftpanelResources.Invert, SpectrumOrderType.Inverted);
            m_mirror.SelectedEnumParameter = mirrorArray[ccIndex];
            m_mirror.HelpContext = 928897;
            Add(m_mirror);
            AddEventInfo(m_selectedCC, OnSelectedCcChanged, "AfterValueChanged", true);

        }

        #endregion

        /// <summary>
        /// Fetches the array from the dictionary again and binds the key to the element at the new
        /// selected index. For example, it uses element 3 after a switch to a carrier whose value
        /// is 3.
        /// </summary>
        private void OnSelectedCcChanged(object sender, System.EventArgs e)
        {
            m_mirror.SelectedEnumParameter = _dataDictionary
                .SafeGet<IEnumParameterArray>("ModeDemodLTEMirrorSpectrumArray")[(int) m_selectedCC.Value];
        }
    }
}
