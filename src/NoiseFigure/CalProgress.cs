using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using Button = System.Windows.Forms.Button;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Displays behavior during a calibration in a dialog.
    /// </summary>
    public class CalProgress : ProgressFormBase
    {
        #region Variables
        private IOnOffParameter m_ApplyCal;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for CalProgress
        /// </summary>
        /// <param name="createHidden">Boolean to say whether or not to create hidden</param>
        /// <param name="meas">The instance of the NoiseFigureMeasurement class.</param>
        public CalProgress(Boolean createHidden, NoiseFigureMeasurement meas) : base(meas.DialogHelper)
        {
            // Visible is set before InitializeComponent; with createHidden true the dialog starts
            // hidden.
            Visible = !createHidden;
            InitializeComponent();
            // ApplyCal is looked up once here, and UpdateText reads its current value on each
            // call.
            m_ApplyCal = meas.DataDictionary.SafeGet<IOnOffParameter>("ApplyCal");
        }
        #endregion

        #region Visual Events

        /// <summary>
        /// The load event for CalProgress 
        /// </summary>
        private void OnCalProgressLoad(object sender, EventArgs e)
        {
            // The bar starts from zero each time the form loads.
            progressBar1.Value = 0;
        }

        #endregion
        #region public methods

        /// <summary>
        /// Method to cancel a CalProgress run.
        /// </summary>
        protected override void DoCancel()
        {
            // The cancel flag is set before the error is posted and before the base cancel runs.
            m_DialogHelper.CancalUserCal = true;
            var messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, NoiseFigureResources.CalFailed);

            base.DoCancel();
        }

        /// <summary>
        /// Method to update text in the CalProgress window.
        /// </summary>
        public override void UpdateText()
        {
            // The text tells the user whether the calibration will be applied, based on ApplyCal
            // at the time of the call.
            if (m_ApplyCal.Value == OnOffValue.On)
            {
                textBox1.Text = NoiseFigureResources.TextApplyCalOn;
            }
            else
            {
                textBox1.Text = NoiseFigureResources.TextApplyCalOff;
            }
        }

        /// <summary>
        /// Method to reset the progress bar associated with this event to 0.
        /// </summary>
        public override void ResetProgressBar()
        {
            base.ResetProgressBar();
            // DialogResult is cleared to None so a result left from the previous run does not
            // carry over to the next one.
            DialogResult = DialogResult.None;
        }
        #endregion
        #region private methods

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call, not from the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Method to display and initialize components of the window
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // textBox1
            // 
            textBox1.Location = new Point(22, 12);
            textBox1.Size = new Size(499, 93);
            // 
            // button1
            // 
            button1.Location = new Point(434, 111);
            // 
            // progressBar1
            // 
            progressBar1.Location = new Point(22, 111);
            progressBar1.Size = new Size(406, 33);
            // 
            // CalProgress
            // 
            ClientSize = new Size(538, 159);
            Name = "CalProgress";
            Text = "Calibrating...";
            Load += OnCalProgressLoad;
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
