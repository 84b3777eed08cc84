/*
 * Builds the soft panel that sets the detector type for whichever detector (1 to 3) is currently
 * selected. The constructor creates seven radio-button keys, one per detector type, and gives each
 * an OK/Cancel warning box with the same message. It then groups all seven into one list, which it
 * binds to the selected detector's element of the "MAMDetector" enum array. Pressing any key steps
 * back out of the panel.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FrequencyScan
{
	public class DetectorTypePanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// Shared by all seven keys as their warning-box body, so editing it changes every key's
        /// prompt.
        /// </summary>
        private string m_message = "Changing detector type will discard the detector values in the signal list, are you sure you want to do this?\n\nPlease press Enter or OK to proceed. Press ESC or Cancel to close this dialog.";
        /// <summary>
        /// These key fields are still null when they are passed to
        /// SoftKeyInfoFactory.CreateInstance in the constructor.
        /// </summary>
        protected IAlertOneOfNSelectionSoftKeyInfo m_peak;
        protected IAlertOneOfNSelectionSoftKeyInfo m_quasiPeak;
        protected IAlertOneOfNSelectionSoftKeyInfo m_emiAvg;
        protected IAlertOneOfNSelectionSoftKeyInfo m_rmsAvg;
        protected IAlertOneOfNSelectionSoftKeyInfo m_negPeak;
        protected IAlertOneOfNSelectionSoftKeyInfo m_avg;
        protected IAlertOneOfNSelectionSoftKeyInfo m_off;

        /// <summary>
        /// One-based detector number, matching the 1 to 3 choices in DetectorsPanelInfo. It sets
        /// both the warning captions and which array element the keys are bound to.
        /// </summary>
        private IIntParameter selectedDetector;

        public DetectorTypePanelInfo(IDataDictionary data) : base(data)
        {
            selectedDetector = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedDetector);

			Name=		"DetectorTypePanel";
			Title =		SoftpanelResources.Detector;
            // Same help context as the Detector branch key in DetectorsPanelInfo that opens this
            // panel.
            HelpContext = 32274;
            
			m_peak = SoftKeyInfoFactory.CreateInstance(m_peak);
			m_quasiPeak = SoftKeyInfoFactory.CreateInstance(m_quasiPeak);
			m_emiAvg = SoftKeyInfoFactory.CreateInstance(m_emiAvg);
			m_rmsAvg = SoftKeyInfoFactory.CreateInstance(m_rmsAvg);
			m_negPeak = SoftKeyInfoFactory.CreateInstance(m_negPeak);
			m_avg = SoftKeyInfoFactory.CreateInstance(m_avg);
			m_off = SoftKeyInfoFactory.CreateInstance(m_off);          

			m_peak.SetMultilineLabels(SoftpanelResources.Peak);
			m_peak.ButtonStyle = ImmediateActionStyle.RadioButton;
			m_peak.ButtonData=Types.DetectorMAM.Peak;
            m_peak.MsgBoxButtons = System.Windows.Forms.MessageBoxButtons.OKCancel;
            m_peak.MsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Warning;
            // The caption is built once here from the detector number at construction; for
            // example, with value 2 it reads as the Detector resource followed by " 2 Changed".
            m_peak.MsgBoxCaption = SoftpanelResources.Detector + " " + selectedDetector.Value.ToString() + " Changed";
            m_peak.MsgBoxMessage = m_message;
			// Positions run 0 to 6 but are not in the order the keys are added: Average gets 4 and
			// Negative Peak gets 5, so Average appears first on screen.
			m_peak.Position = 0;
            // Each key shares OnClick, so choosing any detector type returns to the previous
            // panel.
            m_peak.Click = OnClick;

			Add(m_peak);

			m_quasiPeak.SetMultilineLabels(SoftpanelResources.QuasiPeak);
            m_quasiPeak.ButtonStyle = ImmediateActionStyle.RadioButton;
			m_quasiPeak.ButtonData=Types.DetectorMAM.QPeak;
            m_quasiPeak.MsgBoxButtons = System.Windows.Forms.MessageBoxButtons.OKCancel;
            m_quasiPeak.MsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Warning;
            m_quasiPeak.MsgBoxCaption = SoftpanelResources.Detector + " " + selectedDetector.Value.ToString() + " Changed";
            m_quasiPeak.MsgBoxMessage = m_message;
			m_quasiPeak.Position = 1;
            m_quasiPeak.Click = OnClick;

			Add(m_quasiPeak);

			m_emiAvg.SetMultilineLabels(SoftpanelResources.EMIAverage);
            m_emiAvg.ButtonStyle = ImmediateActionStyle.RadioButton;
			m_emiAvg.ButtonData = Types.DetectorMAM.EmiAverage;
            m_emiAvg.MsgBoxButtons = System.Windows.Forms.MessageBoxButtons.OKCancel;
            m_emiAvg.MsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Warning;
            m_emiAvg.MsgBoxCaption = SoftpanelResources.Detector + " " + selectedDetector.Value.ToString() + " Changed";
            m_emiAvg.MsgBoxMessage = m_message;
			m_emiAvg.Position = 2;
            m_emiAvg.Click = OnClick;

			Add(m_emiAvg);

			m_rmsAvg.SetMultilineLabels(SoftpanelResources.RMSAverage);
			m_rmsAvg.ButtonStyle = ImmediateActionStyle.RadioButton;
			m_rmsAvg.ButtonData = Types.DetectorMAM.RmsAverage;
            m_rmsAvg.MsgBoxButtons = System.Windows.Forms.MessageBoxButtons.OKCancel;
            m_rmsAvg.MsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Warning;
            m_rmsAvg.MsgBoxCaption = SoftpanelResources.Detector + " " + selectedDetector.Value.ToString() + " Changed";
            m_rmsAvg.MsgBoxMessage = m_message;
			m_rmsAvg.Position = 3;
            m_rmsAvg.Click = OnClick;

			Add(m_rmsAvg);

			m_negPeak.SetMultilineLabels(SoftpanelResources.NegativePeak);
			m_negPeak.ButtonStyle = ImmediateActionStyle.RadioButton;
			m_negPeak.ButtonData = Types.DetectorMAM.NegativePeak;
            m_negPeak.MsgBoxButtons = System.Windows.Forms.MessageBoxButtons.OKCancel;
            m_negPeak.MsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Warning;
            m_negPeak.MsgBoxCaption = SoftpanelResources.Detector + " " + selectedDetector.Value.ToString() + " Changed";
            m_negPeak.MsgBoxMessage = m_message;
			m_negPeak.Position = 5;
            m_negPeak.Click = OnClick;

			Add(m_negPeak);

			m_avg.SetMultilineLabels(SoftpanelResources.Average);
			m_avg.ButtonStyle = ImmediateActionStyle.RadioButton;
			m_avg.ButtonData = Types.DetectorMAM.Average;
            m_avg.MsgBoxButtons = System.Windows.Forms.MessageBoxButtons.OKCancel;
            m_avg.MsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Warning;
            m_avg.MsgBoxCaption = SoftpanelResources.Detector + " " + selectedDetector.Value.ToString() + " Changed";
            m_avg.MsgBoxMessage = m_message;
			m_avg.Position = 4;
            m_avg.Click = OnClick;

			Add(m_avg);

			m_off.SetMultilineLabels(SoftpanelResources.Off);
			m_off.ButtonStyle = ImmediateActionStyle.RadioButton;
			m_off.ButtonData = Types.DetectorMAM.Off;
            m_off.MsgBoxButtons = System.Windows.Forms.MessageBoxButtons.OKCancel;
            m_off.MsgBoxIcon = System.Windows.Forms.MessageBoxIcon.Warning;
            m_off.MsgBoxCaption = SoftpanelResources.Detector + " " + selectedDetector.Value.ToString() + " Changed";
            m_off.MsgBoxMessage = m_message;
			m_off.Position = 6;
            m_off.Click = OnClick;

			Add(m_off);

            // Groups the seven keys so they act as one choice over a single parameter, with each
            // key's ButtonData as its detector value.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(
                m_peak, m_quasiPeak, m_emiAvg, m_rmsAvg, m_negPeak, m_avg, m_off);
            IEnumParameterArray DParam = _dataDictionary.SafeGet<IEnumParameterArray>("MAMDetector");
            // The detector number is one-based and the array is zero-based; for example, selected
            // detector 3 binds to DParam[2].
            oneOfNInfoList.BindParameter = DParam[selectedDetector.Value - 1];
            OneOfNInfoListCollection.Add(oneOfNInfoList);
        }

        /// <summary>
        /// Called after a key's click; Previous leaves this panel and returns to the one that
        /// branched here.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            this.Previous();
        }
    }
}
