/*
 * Builds the noise figure measurement's pop-up windows. It casts the stored measurement to
 * NoiseFigureMeasurement and gives each window the container form from the service provider as its
 * owner. The three progress windows are created anew on every call. The manual-mode message box is
 * created once and then reused.
 */
namespace Agilent.SA.Measurements.NoiseFigure {
    using System.Windows.Forms;

    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Agilent.SA.Data;
    using Keysight.SA.Data;

    public class NFDialogFactory : INfDialogFactory {

        /// <summary>
        /// Every method casts this to NoiseFigureMeasurement, so passing any other IMeasurement to
        /// the constructor makes those calls throw InvalidCastException.
        /// </summary>
        private IMeasurement m_Meas = null;
        /// <summary>
        /// Stays null until the first GetManualModeMsgBox call, then holds the single instance
        /// handed out from then on.
        /// </summary>
        private NFManualModeMessage m_ManualModeMsg = null;

        public NFDialogFactory (IMeasurement meas) {
            m_Meas = meas;
        }

        public object[] GetProgressBars () {
            ManualModeProgress manualModeProgress = new ManualModeProgress(true, (NoiseFigureMeasurement)m_Meas);
            CalProgress calProgress = new CalProgress(true, (NoiseFigureMeasurement)m_Meas);
            OptPreselProgress preselProgress = new OptPreselProgress(true, ((NoiseFigureMeasurement)m_Meas).DialogHelper);

            // Use the VSA container form to own the progress bars instead of the popup control panel so that they
            // will not appear while the control panel is undocked or not embedded.
            preselProgress.Owner = InstrumentServiceProvider.GetService<IContainerForm>() as Form;
            // The "as Form" cast gives a null owner when the container service is not a Form, so
            // the windows are then created without an owner.
            calProgress.Owner = InstrumentServiceProvider.GetService<IContainerForm>() as Form;
            manualModeProgress.Owner = InstrumentServiceProvider.GetService<IContainerForm>() as Form;

            // The windows are returned in a fixed order: manual mode, then calibration, then
            // preselector.
            return new object[] { manualModeProgress, calProgress, preselProgress };
        }

        public INFManualModeMsgBox GetManualModeMsgBox () {
            // The owner is captured only when the box is first created, so later calls return the
            // same box with its original owner.
            if (m_ManualModeMsg == null)
                m_ManualModeMsg = new NFManualModeMessage(((NoiseFigureMeasurement)m_Meas).DialogHelper) 
                    { Owner = InstrumentServiceProvider.GetService<IContainerForm>() as Form};
            return m_ManualModeMsg;
        }
    }
}
