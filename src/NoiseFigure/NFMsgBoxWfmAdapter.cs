/*
 * Shows the noise figure prompts as WinForms message boxes parented to the measurement view and
 * turns the user's choice into NFDialogResult. When a Show method is called off the UI thread, it
 * calls itself again through the view's Invoke. That blocks the caller until the user answers. The
 * prompt text comes from the calibration type, manual calibration, manual measurement and manual
 * status parameters in the view's data dictionary. Manual-mode prompts and the continue and abort
 * actions go to the INFManualModeMsgBox passed in, not to MessageBox.
 */
namespace Agilent.SA.Measurements.NoiseFigure {
    using System.Windows.Forms;

    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application;
    using Agilent.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Utils;

    using Keysight.SA.Data;

    public class NFMsgBoxWfmAdapter : INFMsgBoxAdapter {

        private MeasurementViewContainer m_View;
        /// <summary>
        /// Taken from the view once at construction, so every lookup uses that dictionary instance.
        /// </summary>
        private IDataDictionary m_Data;

        public NFMsgBoxWfmAdapter (MeasurementViewContainer theView) {
            m_View = theView;
            m_Data = theView.DataDictionary;
        }

        public NFDialogResult ShowCalMessage () {
            // Invoke runs the same method on the UI thread and returns its boxed result, which the
            // cast unboxes. On the UI thread InvokeRequired is false, so the code falls through
            // and shows the box directly.
            if (m_View.InvokeRequired == true) {
                return (NFDialogResult)m_View.Invoke(new ShowMsgBoxDelegate(ShowCalMessage));
            }

            IEnumParameter iParam = m_Data.SafeGet<IEnumParameter>(NameStrings.CalibrationType);
            IBooleanParameter iParamBool = m_Data.SafeGet<IBooleanParameter>(NameStrings.NFManualCal);

            // Only CalType.Manual counts as manual; every other calibration type selects the
            // internal-calibration text.
            bool manualCaling = (Agilent.SA.Types.CalType)iParam.Value == Agilent.SA.Types.CalType.Manual ? true : false;

            string prompt = "";
            if(manualCaling) {
                // For example, a Manual calibration type with NFManualCal true shows
                // ManualCalMessage, and with NFManualCal false shows CalMessage.
                prompt = iParamBool.Value ? NoiseFigureResources.ManualCalMessage : NoiseFigureResources.CalMessage;
            } else {
                prompt = NoiseFigureResources.CalMessageWhenInternalCalIsOn;
            }

            DialogResult result = MessageBox.Show(m_View, prompt,
                                NoiseFigureResources.CalibrationMessageBoxTitle,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question);

            // Any result other than OK, including closing the box, is reported as Cancel.
            if (result != DialogResult.OK) {
                return NFDialogResult.Cancel;
            }

            return NFDialogResult.OK;
        }

        public NFDialogResult ShowDelUserCalMessage () {
            if (m_View.InvokeRequired == true) {
                return (NFDialogResult)m_View.Invoke(new ShowMsgBoxDelegate(ShowDelUserCalMessage));
            }

            DialogResult result = MessageBox.Show(m_View, NoiseFigureResources.DeleteUserCalMessage,
                                NoiseFigureResources.DeleteUserCalMessageBoxTitle,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question);

            return ToNFDialogResult(result);
        }

        public NFDialogResult ShowPreselMessage () {
            if (m_View.InvokeRequired == true) {
                return (NFDialogResult)m_View.Invoke(new ShowMsgBoxDelegate(ShowPreselMessage));
            }

            DialogResult result = MessageBox.Show(m_View, NoiseFigureResources.PreselMessage,
                                NoiseFigureResources.OptimizePreselMessageBoxTitle,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question);

            return ToNFDialogResult(result);
        }

        /// <summary>
        /// This method does not move the call to the UI thread itself. It works out the text and
        /// the manual-calibration flag and passes both to the supplied box.
        /// </summary>
        public NFDialogResult ShowManualModeMessage (INFManualModeMsgBox manualModeMsgBox) {
            IBooleanParameter iParam = m_Data.SafeGet<IBooleanParameter>(NameStrings.NFManualCal);

            return manualModeMsgBox.ShowMsg(GetManualModeMessage(), iParam.Value);
        }

        public NFDialogResult ShowManualCompletedMessage () {
            if (m_View.InvokeRequired == true) {
                return (NFDialogResult)m_View.Invoke(new ShowMsgBoxDelegate(ShowManualCompletedMessage));
            }

            IBooleanParameter iParam = m_Data.SafeGet<IBooleanParameter>(NameStrings.NFManualCal);
            IBooleanParameter iParamBool = m_Data.SafeGet<IBooleanParameter>(NameStrings.NFManualMeas);

            DialogResult result;
            // NFManualCal is checked first. When both flags are true, only the
            // calibration-complete box appears. When neither is set, no box is shown and OK is
            // returned.
            if (iParam.Value) {
                result = MessageBox.Show(m_View, NoiseFigureResources.ManualCalComplete,
                    NoiseFigureResources.ManualCalCompleteMsgBoxTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            } else if (iParamBool.Value) {
                result = MessageBox.Show(m_View, NoiseFigureResources.ManualMeasComplete,
                    NoiseFigureResources.ManualMeasCompleteMsgBoxTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            } else {
                result = DialogResult.OK;
            }

            return ToNFDialogResult(result);
        }

        public void ManualModeCont (INFManualModeMsgBox manualModeMsgBox) {
            manualModeMsgBox.ContinueManualMode();
        }

        public void ManualModeAbort (INFManualModeMsgBox manualModeMsgBox) {
            manualModeMsgBox.AbortManualMode();
        }

        /// <summary>
        /// Shared mapping: only DialogResult.OK becomes NFDialogResult.OK, and everything else
        /// becomes Cancel.
        /// </summary>
        private NFDialogResult ToNFDialogResult (DialogResult result) {
            if (result != DialogResult.OK) {
                return NFDialogResult.Cancel;
            }

            return NFDialogResult.OK;
        }

        private string GetManualModeMessage () {
            IEnumParameter iParam = m_Data.SafeGet<IEnumParameter>(NameStrings.NFManualStatus);
            IBooleanParameter iParamBool = m_Data.SafeGet<IBooleanParameter>(NameStrings.NFManualCal);

            // Only ColdSource selects the cold-source texts. Every other status value falls
            // through to the hot-source texts. In each case NFManualCal chooses between the
            // calibration and measurement wording.
            switch ((NoiseFigureEnums.NFManualMode)iParam.Value) {
                case NoiseFigureEnums.NFManualMode.ColdSource:
                    return iParamBool.Value ? NoiseFigureResources.ManualModeMessage_ColdSourceCal : NoiseFigureResources.ManualModeMessage_ColdSourceMeas;
                default:
                    return iParamBool.Value ? NoiseFigureResources.ManualModeMessage_HotSourceCal : NoiseFigureResources.ManualModeMessage_HotSourceMeas;
            }
        }

        /// <summary>
        /// A parameterless delegate matching the Show methods, so that Invoke can call them back on
        /// the UI thread.
        /// </summary>
        private delegate NFDialogResult ShowMsgBoxDelegate ();

    }
}
