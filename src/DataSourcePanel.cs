using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// The DataSourcePanel UI class that provides FrameworkMeasurement 
    /// controls for setting and controlling common data inputs of IQ/IF/DEM measurement.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DataSourcePanel : SoftPanel
    {
        private OneOfNButtonCollection m_oneOfNList;
        private System.ComponentModel.IContainer components;
        private OneOfNSelectionButton m_inputsButton;
        private OneOfNSelectionButton m_deepCaptureBufferButton;
        private ImmediateActionButton m_currentMeasToCaptureBufferButton;
        private ImmediateActionButton m_deepCaptureNowButton;
        private OneOfNSelectionButton m_captureBufferButton;

        #region Private data members

        // The application
        private IApplication m_application;

        // data soource   0:input  1:capture
        private IEnumParameter m_dataSource;

        // capture buffer is valid or not
        private IBooleanParameter m_isCaptureBufferValid;

        // event handler
        private EventHandler m_dataSourceValueChangeEvent;
        private EventHandler m_isCaptureBufferValidValueChangedEvent;

        #endregion

        /// <summary>
        /// The construction.
        /// </summary>
        public DataSourcePanel(IApplication application, IDataDictionary data) : base(data)
        {
            // The buttons are created in InitializeComponent, so it must run before any of them is
            // used below.
            InitializeComponent();
            m_application = application;

            // Grouping the two keys lets the collection treat them as one-of-N. ButtonData ties
            // each key to its DataSourceSoapp value.
            m_oneOfNList = new OneOfNButtonCollection();
            m_oneOfNList.Add(m_inputsButton);
            m_oneOfNList.Add(m_captureBufferButton);

            m_inputsButton.ButtonData = DataSourceSoapp.Input;
            m_captureBufferButton.ButtonData = DataSourceSoapp.Capture;

            OneOfNButtonList = m_oneOfNList;

            // Hide DeepCaptureNowButton and DeepCaptureBufferButton. 
            m_deepCaptureBufferButton.Visible = false;
            m_deepCaptureNowButton.Visible = false;

            BindParameterAndCreateEvents();

            // The same handlers serve the current and the previous context. Each activation
            // subscribes once and each deactivation unsubscribes once, so the pairs must stay
            // matched or the change handlers would run more than once per change.
            ActiveContext += this.OnActiveContext; // to reactive DataSourcePanel when back from the previous context
            InActiveContext += this.OnInactiveContext;
            ActivePreviousContext += this.OnActiveContext; // to reactive DataSourcePanel when back from the previous context
            InActivePreviousContext += this.OnInactiveContext;

            m_currentMeasToCaptureBufferButton.Click += this.CurrentMeasToCaptureBufferButton_Click;
            m_inputsButton.Click += this.OnInputBtnClick;
            m_captureBufferButton.Click += this.OnCaptureBufferBtnClick;
        }

        /// <summary>
        /// Cleanup any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed on an explicit Dispose call; finalizer calls must not
            // touch managed objects.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Binds parameters from the data dictionary and creates corresponding events.
        /// </summary>
        private void BindParameterAndCreateEvents()
        {
            m_dataSource = m_data["DataSource"] as IEnumParameter;
            if (null != m_dataSource)
            {
                // The handler is created once and kept, so SubscribeEvents and UnsubscribeEvents
                // add and remove the same delegate. It stays null when the dictionary has no
                // matching parameter, and the subscribe methods skip that parameter.
                m_dataSourceValueChangeEvent = new EventHandler(OnDataSourceValueChanged);
            }

            m_isCaptureBufferValid = m_data["IsCaptureBufferValid"] as IBooleanParameter;
            if (null != m_isCaptureBufferValid)
            {
                m_isCaptureBufferValidValueChangedEvent = new EventHandler(OnIsCaptureBufferValid_ValueChanged);
            }
        }

        /// <summary>
        /// Handle the DataSource parameter to update m_capture/m_input buttons when the event is fired.
        /// </summary>
        /// <param name="sender"> The object where the event is initiated</param>
        /// <param name="e">Event args</param>
        private void OnDataSourceValueChanged(object sender, EventArgs e)
        {
            // DataSource: INPUT 0; CAPTURE 1
            DataSourceSoapp mode = (DataSourceSoapp)m_dataSource.Value;
            // The parameter value is read on the thread that raised the event, and the key update
            // is posted to the panel's UI thread. The lambda captures that value rather than
            // rereading it later.
            ControlsHelper.SafeBeginInvoke(this, () => { UpdateDataSourceSelectKey(mode); });
        }

        /// <summary>
        /// Updates the select key according to the mode. 
        /// </summary>
        /// <param name="mode"> A data source soapp </param>
        private void UpdateDataSourceSelectKey(DataSourceSoapp mode)
        {
            // Reset all the selected keys
            for (int i = 0; i < m_oneOfNList.Count; i++)
            {
                // The list holds only the two selection keys added in the constructor, so each
                // cast yields a OneOfNSelectionButton.
                var oneOfNSelectionButton = m_oneOfNList[i] as OneOfNSelectionButton;
                oneOfNSelectionButton.KeyState = SoftKeyStates.NotSelected;
            }

            // Update the selected key in accord to mode enumeration
            if (mode == DataSourceSoapp.Input)
            {
                m_inputsButton.KeyState = SoftKeyStates.Selected;
                bool isIq = IsIqCaptureMeasurement();
                bool isCaptureBuffValid = m_isCaptureBufferValid.Value;

                // The copy key is enabled here only for an IQ capture measurement with a valid
                // buffer. This branch never disables it; UpdateDataSourceSelection does that for
                // non-IQ measurements.
                if (isIq && isCaptureBuffValid)
                {
                    m_currentMeasToCaptureBufferButton.Enabled = true;
                }
            }
            else if (mode == DataSourceSoapp.Capture)
            {
                m_captureBufferButton.KeyState = SoftKeyStates.Selected;
                // While Capture is the source, copying the current measurement into the buffer is
                // not offered.
                m_currentMeasToCaptureBufferButton.Enabled = false;
            }
        }

        /// <summary>
        /// Transfer the current measurement to capture buffer and Update capture buffer button state if needed.
        /// </summary>
        /// <param name="sender"> The object where the event is initiated</param>
        /// <param name="e">Event args</param>
        private void CurrentMeasToCaptureBufferButton_Click(object sender, EventArgs e)
        {
            // Only an application implementing IIQCaptureApplication can copy into the buffer; for
            // any other application the click does nothing.
            var iqApplication = m_application as IIQCaptureApplication;
            if (null != iqApplication)
            {
                iqApplication.DoCurrentMeasToCaptureBuffer();
                // The Capture Buffer key is enabled only when the copy left a non-null, non-empty
                // buffer. A null or zero-length buffer leaves the key as it was.
                if ((null != iqApplication.CaptureBuffer) && (iqApplication.CaptureBuffer.Length != 0))
                {
                    m_captureBufferButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The method will initialize the button state when the panel is shown.
        /// </summary>
        /// <param name="sender"> The object where the event is initiated</param>
        /// <param name="e">Event args</param>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // Enable m_currentMeasToCaptureBufferButton and m_captureBufferButton 
            // with the judgement whether current measurement is IQ Analyzer Based.
            if (IsIqCaptureMeasurement())
            {
                bool isCaptureBuffValid = m_isCaptureBufferValid.Value;
                UpdateDataSourceSelection(true, isCaptureBuffValid);
            }
            else
            {
                UpdateDataSourceSelection(false, false);
            }

            // Subscribe the capture buffer valid event and data source event
            SubscribeEvents();
        }

        /// <summary>
        /// The method will do clean-up when the panel is closed.
        /// </summary>
        /// <param name="sender"> The object where the event is initiated</param>
        /// <param name="e">Event args</param>
        private void OnInactiveContext(object sender, EventArgs e)
        {
            // Unsubscribe all the events to avoid flicking when other panels show.
            UnsubscribeEvents();
        }

        /// <summary>
        /// Handle the IsCaptureBufferValid parameter to update m_currentMeasToCaptureBufferButton 
        /// and m_captureBufferButton when the event is fired.
        /// </summary>
        /// <param name="sender"> The object where the event is initiated</param>
        /// <param name="e">Event args</param>
        private void OnIsCaptureBufferValid_ValueChanged(object sender, EventArgs e)
        {
            // Both values are read before posting, so the posted update uses the state at the
            // moment the event fired, not at the moment the UI thread runs it.
            bool isIqCaptureMeas = IsIqCaptureMeasurement();
            bool isCaptureBuffValid = m_isCaptureBufferValid.Value;
            ControlsHelper.SafeBeginInvoke(this,
                () => { UpdateDataSourceSelection(isIqCaptureMeas, isCaptureBuffValid); });
        }

        delegate void CaptureBufferValidDelegate(bool isIqCaptureMeas, bool isCaptureBuffValid);
        delegate void DataSourceDelegate(DataSourceSoapp mode);

        /// <summary>
        /// Updates the data source selection control.
        /// </summary>
        /// <param name="isIqCaptureMeas">If the current measurement is IQCapture</param>
        /// <param name="isCaptureBuffValid">If the capture buffer is valid</param>
        private void UpdateDataSourceSelection(bool isIqCaptureMeas, bool isCaptureBuffValid)
        {
            // If the current measurement is IQCapture based measurements, 
            // then the m_currentMeasToCaptureBufferButton will be enabled and 
            // m_captureBufferButton will be enabled if the capture buffer is valid.
            if (isIqCaptureMeas)
            {
                m_currentMeasToCaptureBufferButton.Enabled = true;
                if (isCaptureBuffValid)
                {
                    m_captureBufferButton.Enabled = true;
                    // Only with a valid buffer does the highlight follow the stored DataSource
                    // value, so Capture can appear selected.
                    this.UpdateDataSourceSelectKey((DataSourceSoapp)m_dataSource.Value);
                }
                else
                {
                    m_captureBufferButton.Enabled = false;
                    // With no valid buffer, the Input key is shown as selected whatever the
                    // DataSource parameter holds. The parameter itself is not changed here.
                    this.UpdateDataSourceSelectKey(DataSourceSoapp.Input);
                }
            }
            else
            {
                // A non-IQ measurement has no capture buffer path, so both buffer keys are
                // disabled and Input is shown.
                m_currentMeasToCaptureBufferButton.Enabled = false;
                m_captureBufferButton.Enabled = false;
                this.UpdateDataSourceSelectKey(DataSourceSoapp.Input);
            }
        }


        /// <summary>
        /// Subcribe capture buffer valid event and data source event.
        /// </summary>
        private void SubscribeEvents()
        {
            if (null != m_dataSource)
                m_dataSource.AfterValueChanged += m_dataSourceValueChangeEvent;
            if (null != m_isCaptureBufferValid)
                m_isCaptureBufferValid.AfterValueChanged += m_isCaptureBufferValidValueChangedEvent;
        }

        /// <summary>
        /// Unsubscribe capture buffer valid event and data source event.
        /// </summary>
        private void UnsubscribeEvents()
        {
            if (null != m_dataSource)
                m_dataSource.AfterValueChanged -= m_dataSourceValueChangeEvent;
            if (null != m_isCaptureBufferValid)
                m_isCaptureBufferValid.AfterValueChanged -= m_isCaptureBufferValidValueChangedEvent;
        }

        /// <summary>
        /// Judge if the current measurement is an IQAnalyzer measurement.
        /// </summary>
        protected virtual bool IsIqCaptureMeasurement()
        {
            // Virtual so a derived panel can decide which measurements count as IQ capture.
            if (m_application.CurrentMeasurement is IIQCaptureMeasurement)
                return true;
            else
                return false;
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_inputsButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_captureBufferButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_deepCaptureBufferButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_currentMeasToCaptureBufferButton = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.m_deepCaptureNowButton = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.SuspendLayout();
            // 
            // m_inputsButton
            // 
            this.m_inputsButton.BoolEnabled = false;
            this.m_inputsButton.BoolValue = false;
            this.m_inputsButton.DataEnabled = false;
            this.m_inputsButton.DataText = "DataText";
            this.m_inputsButton.EnumEnabled = false;
            this.m_inputsButton.EnumValue = null;
            this.m_inputsButton.HelpContext = -1;
            this.m_inputsButton.Hint = "";
            this.m_inputsButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_inputsButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NotSelected;
            this.m_inputsButton.LabelText1 = "Inputs";
            this.m_inputsButton.Location = new System.Drawing.Point(1, 40);
            this.m_inputsButton.Name = "m_inputsButton";
            this.m_inputsButton.SelectedBooleanParameter = null;
            this.m_inputsButton.SelectedDataParameter = null;
            this.m_inputsButton.SelectedEnumParameter = null;
            this.m_inputsButton.SelectedKeyState = false;
            this.m_inputsButton.SupplementalText = "";
            this.m_inputsButton.SupplementalText2 = "";
            this.m_inputsButton.TabIndex = 5;
            this.m_inputsButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_inputsButton.UserEnabled = false;
            // 
            // m_captureBufferButton
            // 
            this.m_captureBufferButton.BoolEnabled = false;
            this.m_captureBufferButton.BoolValue = false;
            this.m_captureBufferButton.DataEnabled = false;
            this.m_captureBufferButton.DataText = "DataText";
            this.m_captureBufferButton.EnumEnabled = false;
            this.m_captureBufferButton.EnumValue = null;
            this.m_captureBufferButton.HelpContext = -1;
            this.m_captureBufferButton.Hint = "";
            this.m_captureBufferButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_captureBufferButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NotSelected;
            this.m_captureBufferButton.LabelText1 = "Capture Buffer";
            this.m_captureBufferButton.LabelText2 = "";
            this.m_captureBufferButton.Location = new System.Drawing.Point(1, 135);
            this.m_captureBufferButton.Name = "m_captureBufferButton";
            this.m_captureBufferButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.Position1;
            this.m_captureBufferButton.SelectedBooleanParameter = null;
            this.m_captureBufferButton.SelectedDataParameter = null;
            this.m_captureBufferButton.SelectedEnumParameter = null;
            this.m_captureBufferButton.SelectedKeyState = false;
            this.m_captureBufferButton.SupplementalText = "";
            this.m_captureBufferButton.SupplementalText2 = "";
            this.m_captureBufferButton.TabIndex = 6;
            this.m_captureBufferButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_captureBufferButton.UserEnabled = false;
            // 
            // m_deepCaptureBufferButton
            // 
            this.m_deepCaptureBufferButton.BoolEnabled = false;
            this.m_deepCaptureBufferButton.BoolValue = false;
            this.m_deepCaptureBufferButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.PressNow;
            this.m_deepCaptureBufferButton.DataEnabled = false;
            this.m_deepCaptureBufferButton.DataText = "DataText";
            this.m_deepCaptureBufferButton.EnumEnabled = false;
            this.m_deepCaptureBufferButton.EnumValue = null;
            this.m_deepCaptureBufferButton.HelpContext = -1;
            this.m_deepCaptureBufferButton.Hint = "";
            this.m_deepCaptureBufferButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NotSelected;
            this.m_deepCaptureBufferButton.LabelText1 = "Deep Capture";
            this.m_deepCaptureBufferButton.LabelText2 = "Buffer";
            this.m_deepCaptureBufferButton.Location = new System.Drawing.Point(1, 230);
            this.m_deepCaptureBufferButton.Name = "m_deepCaptureBufferButton";
            this.m_deepCaptureBufferButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.Position2;
            this.m_deepCaptureBufferButton.SelectedBooleanParameter = null;
            this.m_deepCaptureBufferButton.SelectedDataParameter = null;
            this.m_deepCaptureBufferButton.SelectedEnumParameter = null;
            this.m_deepCaptureBufferButton.SelectedKeyState = false;
            this.m_deepCaptureBufferButton.SupplementalText = "(Supplemental)";
            this.m_deepCaptureBufferButton.SupplementalText2 = "(Supplemental2)";
            this.m_deepCaptureBufferButton.TabIndex = 2;
            this.m_deepCaptureBufferButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_deepCaptureBufferButton.UserEnabled = false;
            // 
            // m_currentMeasToCaptureBufferButton
            // 
            this.m_currentMeasToCaptureBufferButton.BoolEnabled = false;
            this.m_currentMeasToCaptureBufferButton.BoolValue = false;
            this.m_currentMeasToCaptureBufferButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Arrow;
            this.m_currentMeasToCaptureBufferButton.DataEnabled = false;
            this.m_currentMeasToCaptureBufferButton.DataText = "DataText";
            this.m_currentMeasToCaptureBufferButton.EnumEnabled = false;
            this.m_currentMeasToCaptureBufferButton.EnumValue = null;
            this.m_currentMeasToCaptureBufferButton.HelpContext = -1;
            this.m_currentMeasToCaptureBufferButton.Hint = "";
            this.m_currentMeasToCaptureBufferButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NotSelected;
            this.m_currentMeasToCaptureBufferButton.LabelText1 = "Current Meas";
            this.m_currentMeasToCaptureBufferButton.LabelText2 = SoftpanelResources.RightArrow + "Capture";
            this.m_currentMeasToCaptureBufferButton.LabelText3 = "Buffer";
            this.m_currentMeasToCaptureBufferButton.Location = new System.Drawing.Point(1, 325);
            this.m_currentMeasToCaptureBufferButton.Name = "m_currentMeasToCaptureBufferButton";
            this.m_currentMeasToCaptureBufferButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.Position3;
            this.m_currentMeasToCaptureBufferButton.SelectedBooleanParameter = null;
            this.m_currentMeasToCaptureBufferButton.SelectedDataParameter = null;
            this.m_currentMeasToCaptureBufferButton.SelectedEnumParameter = null;
            this.m_currentMeasToCaptureBufferButton.SelectedKeyState = false;
            this.m_currentMeasToCaptureBufferButton.SupplementalText = "(Supplemental)";
            this.m_currentMeasToCaptureBufferButton.SupplementalText2 = "(Supplemental2)";
            this.m_currentMeasToCaptureBufferButton.TabIndex = 1;
            this.m_currentMeasToCaptureBufferButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_currentMeasToCaptureBufferButton.UserEnabled = false;
            // 
            // m_deepCaptureNowButton
            // 
            this.m_deepCaptureNowButton.BoolEnabled = false;
            this.m_deepCaptureNowButton.BoolValue = false;
            this.m_deepCaptureNowButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.PressNow;
            this.m_deepCaptureNowButton.DataEnabled = false;
            this.m_deepCaptureNowButton.DataText = "DataText";
            this.m_deepCaptureNowButton.EnumEnabled = false;
            this.m_deepCaptureNowButton.EnumValue = null;
            this.m_deepCaptureNowButton.HelpContext = -1;
            this.m_deepCaptureNowButton.Hint = "";
            this.m_deepCaptureNowButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NotSelected;
            this.m_deepCaptureNowButton.LabelText1 = "Deep Capture";
            this.m_deepCaptureNowButton.LabelText2 = "Now";
            this.m_deepCaptureNowButton.Location = new System.Drawing.Point(1, 420);
            this.m_deepCaptureNowButton.Name = "m_deepCaptureNowButton";
            this.m_deepCaptureNowButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.Position4;
            this.m_deepCaptureNowButton.SelectedBooleanParameter = null;
            this.m_deepCaptureNowButton.SelectedDataParameter = null;
            this.m_deepCaptureNowButton.SelectedEnumParameter = null;
            this.m_deepCaptureNowButton.SelectedKeyState = false;
            this.m_deepCaptureNowButton.SupplementalText = "(Supplemental)";
            this.m_deepCaptureNowButton.SupplementalText2 = "(Supplemental2)";
            this.m_deepCaptureNowButton.TabIndex = 0;
            this.m_deepCaptureNowButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_deepCaptureNowButton.UserEnabled = false;
            // 
            // DataSourcePanel
            // 
            this.Controls.Add(this.m_deepCaptureNowButton);
            this.Controls.Add(this.m_currentMeasToCaptureBufferButton);
            this.Controls.Add(this.m_deepCaptureBufferButton);
            this.Controls.Add(this.m_captureBufferButton);
            this.Controls.Add(this.m_inputsButton);
            this.Name = "DataSourcePanel";
            this.Size = new System.Drawing.Size(156, 695);
            this.Title = "Data Source";
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The click event handler for inputs.
        /// </summary>
        /// <param name="sender">The object where the event is handler is attached.</param>
        /// <param name="e">The event data</param>
        private void OnInputBtnClick(object sender, EventArgs e)
        {
            // Transfer to input mode if user select Input button.
            m_dataSource.Value = DataSourceSoapp.Input;
        }

        /// <summary>
        /// The click event handler for Capture Buffer.
        /// </summary>
        /// <param name="sender">The object where the event is handler is attached.</param>
        /// <param name="e">The event data</param>
        private void OnCaptureBufferBtnClick(object sender, EventArgs e)
        {
            // Transfer input mode to capture mode if user select CaptureBuffer button.
            m_dataSource.Value = DataSourceSoapp.Capture;
        }

        # region Public member variables

        /// <summary>
        ///  Return the Inputs Button
        /// </summary>
        public OneOfNSelectionButton InputsButton
        {
            get { return m_inputsButton; }
        }

        /// <summary>
        ///  Return the Capture Buffer Button
        /// </summary>
        public OneOfNSelectionButton CaptureBufferButton
        {
            get { return m_captureBufferButton; }
        }

        /// <summary>
        ///  Return the Deep Capture Buffer Button
        /// </summary>
        public OneOfNSelectionButton DeepCaptureBufferButton
        {
            get { return m_deepCaptureBufferButton; }
        }

        /// <summary>
        ///  Return the Current Meas to Capture Buffer Button
        /// </summary>
        public ImmediateActionButton CurrentMeasToCaptureBufferButton
        {
            get { return m_currentMeasToCaptureBufferButton; }
        }

        /// <summary>
        ///  Return the Deep Capture Now Button
        /// </summary>
        public ImmediateActionButton DeepCaptureNowButton
        {
            get { return m_deepCaptureNowButton; }
        }

        #endregion Public member variables
    }
}
