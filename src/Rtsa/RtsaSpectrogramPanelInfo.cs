/*
 * Builds the RTSA spectrogram soft panel on top of the shared color-adjust panel by adding an
 * update-frequency key and a limit-spectrogram-update key. The constructor sets the title, then
 * BindParams fetches three parameters from the data dictionary, then AddKeys creates the keys and
 * binds them to those parameters. AddKeys must follow BindParams, because it copies the fields
 * into the keys at the moment it runs. AddKeys also gives the inherited hue and trace keys, and
 * the panel itself, spectrogram-specific help ids.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Rtsa
{
    internal class RtsaSpectrogramPanelInfo : ColorAdjustSoftPanelInfo
    {
        /// <summary>
        /// Created by AddKeys and left protected so subclasses can reach the keys after
        /// construction.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_updateFrequencySoftKeyInfo;
        protected IRotarySoftKeyInfo m_limitSpectrogramUpdateSoftKeyInfo;
        /// <summary>
        /// Filled by BindParams; all three stay null until it runs, and AddKeys reads them.
        /// </summary>
        private IBooleanParameter m_limitSpectrogramUpdate;
        private IIntParameter m_updateFrequency;
        private IBooleanParameter m_updateFrequencyAuto;

        public RtsaSpectrogramPanelInfo(IDataDictionary data) : base(data)
        {
            Title = SoftpanelResources.Spectrogram;
            // Order matters: AddKeys assigns these parameters to the keys, so calling it before
            // BindParams would bind the keys to null.
            BindParams(data);
            AddKeys();
        }

        protected void BindParams(IDataDictionary data)
        {
            m_limitSpectrogramUpdate = data.SafeGet<IBooleanParameter>("LimitSpectrogramUpdate");
            m_updateFrequency = data.SafeGet<IIntParameter>("UpdateFrequency");
            m_updateFrequencyAuto = data.SafeGet<IBooleanParameter>("UpdateFrequencyAuto");
        }

        protected void AddKeys()
        {
            // The factory receives the still-unassigned field, and its result is stored back into
            // that field, so the key exists only after this line.
            m_updateFrequencySoftKeyInfo = SoftKeyInfoFactory.CreateInstance(m_updateFrequencySoftKeyInfo);
            m_updateFrequencySoftKeyInfo.Name = "m_updateFrequencySoftKeyInfo";
            // Binary style pairs an Auto/Man toggle, bound to UpdateFrequencyAuto, with the
            // numeric UpdateFrequency value shown on the same key.
            m_updateFrequencySoftKeyInfo.ButtonStyle = ActiveFunctionStyle.Binary;
            m_updateFrequencySoftKeyInfo.UserEnabled = true;
            m_updateFrequencySoftKeyInfo.Enabled = true;
            m_updateFrequencySoftKeyInfo.Visible = true;
            m_updateFrequencySoftKeyInfo.BinaryLeftText = SoftpanelResources.Auto;
            m_updateFrequencySoftKeyInfo.BinaryRightText = SoftpanelResources.Man;
            m_updateFrequencySoftKeyInfo.SelectedDataParameter = m_updateFrequency;
            m_updateFrequencySoftKeyInfo.SelectedBooleanParameter = m_updateFrequencyAuto;
            m_updateFrequencySoftKeyInfo.SetMultilineLabels(SoftpanelResources.TracesPerUpdate);
            m_updateFrequencySoftKeyInfo.HelpContext = (int)CommandNameToHelpId.FUPD;
            Add(m_updateFrequencySoftKeyInfo);

            // Built the same way as the key above: the factory result is stored back into the
            // field before any property is set.
            m_limitSpectrogramUpdateSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(m_limitSpectrogramUpdateSoftKeyInfo);
            m_limitSpectrogramUpdateSoftKeyInfo.Name = "m_limitSpectrogramUpdateSoftKeyInfo";
            // A YesNo rotary bound to the LimitSpectrogramUpdate flag, with On and Off added as
            // its element pair.
            m_limitSpectrogramUpdateSoftKeyInfo.ButtonStyle = RotaryStyle.YesNo;
            m_limitSpectrogramUpdateSoftKeyInfo.UserEnabled = true;
            m_limitSpectrogramUpdateSoftKeyInfo.Enabled = true;
            m_limitSpectrogramUpdateSoftKeyInfo.Visible = true;
            m_limitSpectrogramUpdateSoftKeyInfo.SelectedBooleanParameter = m_limitSpectrogramUpdate;
            m_limitSpectrogramUpdateSoftKeyInfo.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_limitSpectrogramUpdateSoftKeyInfo.SetMultilineLabels(SoftpanelResources.FullDisplayUpdate);
            m_limitSpectrogramUpdateSoftKeyInfo.HelpContext = (int)CommandNameToHelpId.SGLU;
            Add(m_limitSpectrogramUpdateSoftKeyInfo);


            //Help Context for RTSA Spectrogram panels
            m_refHueBtnInfo.HelpContext = (int)CommandNameToHelpId.SARHUE;//"RTSA Spectrogram Reference Hue"
            // These inherited keys already exist here because the base constructor ran first, so
            // the ids set in this block take effect over any the base panel assigned.
            m_refHuePositionBtnInfo.HelpContext = (int)CommandNameToHelpId.SARHUAU;//"RTSA Spectrogram Reference Hue Auto-adjust"
            m_bottomHuePositionBtnInfo.HelpContext = (int)CommandNameToHelpId.SARHBLV;//"RTSA Spectrogram Bottom Minus One Standard Deviation Hue"
            m_autoAdjustHuePositionBtnInfo.HelpContext = (int)CommandNameToHelpId.SARHBLAU;//"RTSA Spectrogram Bottom Minus One Standard Deviation Hue Auto-adjust"
            m_traceSelectionBtnInfo.HelpContext = (int)CommandNameToHelpId.SARTST;//"RTSA Spectrogram Trace Selection"
            m_coupleMarkerOnTraceBtnInfo.HelpContext = (int)CommandNameToHelpId.SARTCML;//"RTSA Spectrogram Trace Couple Marker"

            // Sets the help id for the panel as a whole, separately from the per-key ids above.
            HelpContext = (int)CommandNameToHelpId.SAR;//"RTSA Spectrogram"


        }
    }
}
