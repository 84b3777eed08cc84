/*
 * Shows a manual-mode progress dialog for the noise figure measurement, with message text driven
 * by three parameters from the measurement's data dictionary. The constructor binds those
 * parameters once. Each UpdateText call then reads the current manual status and the calibration
 * and measurement flags to pick a cold-stage or hot-stage prompt. ResetProgressBar also clears the
 * dialog result, and key presses are swallowed so the base form's Esc handling cannot end the
 * dialog.
 */
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class ManualModeProgress : ProgressFormBase
    {
        public ManualModeProgress(bool createHidden, NoiseFigureMeasurement meas) : base(meas.DialogHelper)
        {
            // Visibility is set before the designer layout runs, so a form created hidden stays
            // hidden until it is shown explicitly.
            Visible = !createHidden;
            InitializeComponent();
            IDataDictionary dict = meas.DataDictionary;
            m_ManualStatus = dict.SafeGet<IEnumParameter>(NameStrings.NFManualStatus);
            m_ManualCal = dict.SafeGet<IBooleanParameter>(NameStrings.NFManualCal);
            m_ManualMeas = dict.SafeGet<IBooleanParameter>(NameStrings.NFManualMeas);
        }

        public override void UpdateText()
        {
            base.UpdateText();
            // The calibration flag is tested before the measurement flag, so the calibration
            // prompt wins when both are true. When neither flag is true in the two manual cases,
            // the text box keeps whatever text it already had.
            switch ((NoiseFigureEnums.NFManualMode)m_ManualStatus.Value)
            {
                case NoiseFigureEnums.NFManualMode.ManualNoCalMeas:
                    if (m_ManualCal.Value)
                    {
                        textBox1.Text = NoiseFigureResources.ManualCalColdText;
                    }
                    else if (m_ManualMeas.Value)
                    {
                        textBox1.Text = NoiseFigureResources.ManualMeasColdText;
                    }
                    break;

                case NoiseFigureEnums.NFManualMode.ManualCalMeas:
                    if (m_ManualCal.Value)
                    {
                        textBox1.Text = NoiseFigureResources.ManualCalHotText;
                    }
                    else if (m_ManualMeas.Value)
                    {
                        textBox1.Text = NoiseFigureResources.ManualMeasHotText;
                    }
                    break;

                case NoiseFigureEnums.NFManualMode.NoManual:
                default:
                    textBox1.Text = string.Empty;
                    break;
            }
        }

        public override void ResetProgressBar()
        {
            base.ResetProgressBar();
            // Clears any result left over from an earlier run, so the form starts the next one
            // with no result set.
            DialogResult = DialogResult.None;
        }
        
        #region ProgressFormBase overrides

        protected override void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            ;//just overriding the base class here to override the Esc key in the ProgressForm to abort protection mode.
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // textBox1
            // 
            textBox1.Size = new Size(494, 45);
            textBox1.TextAlign = HorizontalAlignment.Center;
            // 
            // button1
            // 
            button1.Location = new Point(432, 63);
            button1.Visible = false;
            // 
            // progressBar1
            // 
            progressBar1.Location = new Point(25, 63);
            progressBar1.Size = new Size(494, 33);
            // 
            // ManualModeProgress
            // 
            ClientSize = new Size(543, 103);
            Name = "ManualModeProgress";
            Text = "Manual Mode";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
        /// <summary>
        /// Bound once in the constructor and read on every UpdateText call; the status value is
        /// cast to NFManualMode there.
        /// </summary>
        private IEnumParameter m_ManualStatus;
        private IBooleanParameter m_ManualCal;
        private IBooleanParameter m_ManualMeas;
        private System.ComponentModel.IContainer components;
    }
}
