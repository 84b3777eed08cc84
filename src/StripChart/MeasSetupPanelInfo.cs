/*
 * Builds the measurement setup panel, which has a Tune/Listen branch key and a green Meas Preset
 * key. The constructor expects the measurement in args[0] and the view container in args[1]. The
 * Tune/Listen key is bound to the "DemodType" enum parameter and opens AnalogDemodTLPanelInfo,
 * passing it two arrays of help-context numbers. Every change of DemodType rewrites the key's
 * supplemental text on the UI thread. The preset key simply forwards to the measurement's Preset.
 */
using System;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog;


namespace Agilent.SA.Measurements.StripChart
{
    /// <summary>
    /// The meas setup panel info.
    /// </summary>
    public class MeasSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Self-defined SoftKey
        /// </summary>
        protected IGreenSoftKeyInfo m_measPreset;

        /// <summary>
        /// Self-defined SoftKey
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo m_tuneListen;

        //Controlled objects.
        private StripChartViewContainer m_vc;

        private StripChartMeasurement m_meas;

        /// <summary>
        /// register soft-key, function, etc..
        /// </summary>
        public MeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Both casts throw if the caller passes the arguments in a different order or of other
            // types.
            m_meas = (StripChartMeasurement)args[0];
            m_vc = (StripChartViewContainer)args[1];

            Name = "MeasSetupPanel";
            Title = SoftpanelResources.MeasSetupTitle;
            HelpContext = 32426;

            //Register Tune/Listen
            m_tuneListen = AddOneOfNBranchKey(OneOfNBranchStyle.FreqTune, SoftpanelResources.AnalogDemodTuneListen, null, null, null);
            m_tuneListen.Position = 4;

            //This binds the IEnumParameter object to the OneOfN, which makes them
            //move in unison.
            m_tuneListen.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("DemodType");

            //Demodulation Settings.
            m_tuneListen.BranchContext = new SoftPanelActivationInfo(typeof(AnalogDemodTLPanelInfo), new object[] { new[] { 32435, 32436, 32437, 32444, 32476 }, new[] { 32437, 32438, 32439, 32440, 32441, 32442, 32443 } });
            // Set after BranchContext, and uses the first number of the first help-context array
            // given to the sub-panel.
            m_tuneListen.HelpContext = 32435;

            //Register green Preset key on MeasSetup panel
            m_measPreset = AddGreenKey(GreenButtonStyle.Green, SoftpanelResources.MeasPreset);
            // Presetting is left entirely to StripChartMeasurement.Preset; this panel changes
            // nothing itself.
            m_measPreset.Click = OnMeasPresetClick;
            m_measPreset.Enabled = true;
            m_measPreset.KeyState = SoftKeyStates.Off;
            m_measPreset.UserEnabled = true;
            m_measPreset.Visible = true;
            m_measPreset.Position = 6;
            m_measPreset.HelpContext = 32445;


            // Every DemodType change reaches OnDemodTypeChanged, so the Tune/Listen text follows
            // both front-panel and remote changes of the parameter.
            AddEventInfo(_dataDictionary["DemodType"], OnDemodTypeChanged, "AfterValueChanged",true);
        }


        private void OnMeasPresetClick(object sender, EventArgs e)
        {
            m_meas.Preset();
        }
        private void OnDemodTypeChanged(object sender, EventArgs e)
        {
            // The parameter is looked up here, but its Value is read only inside the delegate, so
            // the text shows the value at the time the delegate runs.
            IEnumParameter demoatype = _dataDictionary.SafeGet<IEnumParameter>("DemodType");

            // Queues the text update on the thread that owns ParentControl, rather than writing it
            // from the thread that raised the value-changed event.
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate
            {
                m_tuneListen.SupplementalText = demoatype.Value.ToString();
            }));
        }

     }
}
