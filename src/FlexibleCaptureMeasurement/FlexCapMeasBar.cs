/*
 * Shows the flexible capture measurement's acquisition progress, analysis-step progress,
 * attenuation, IF gain, output port and preparing state in a measurement bar. The constructor
 * takes every parameter from the data dictionary, clears the cells and makes some of them bold,
 * creates the control, and then runs the event setup. InitializeValueChangedEvents then uses the
 * connection manager it is given to subscribe a handler for each value on display. It also calls
 * each handler once, so the cells show the current values before any change comes in. Each handler
 * puts its text into a MethodInvoker and passes it to ControlsHelper.SafeBeginInvoke, so the cell
 * is written through the control's invoke queue and not on the thread that raised the event.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Controls;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.ResultTable;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SAPhysics;
using Keysight.SA.Data;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    class FlexCapMeasBar : MeasurementBar
    {

        private IDataDictionary m_data;
        
        private IIntParameter m_AcqActive;
        private IIntParameter m_AnalysisStepActive;
        private IIntParameter m_NumberOfAcq;
        private IIntParameter m_NumberOfAnalysisStepsActive;
        private IIntParameter m_TotalAnalysisSteps;
        private IRelativeAmplitudeParameter m_MechAtten;
        private IBooleanParameter m_AutoSetRfLevels;
        private IEnumParameter m_AutoSetRfLevelRules;
        private IEnumParameter m_IfGain;
        private IEnumParameter m_ouputPort;

        /// <summary>
        /// True while a preparation is in progress. Its handler then shows "Pending" in cell G2.
        /// </summary>
        private IBooleanParameter m_PreparingStatus;           //Preparing Status..

        /// <summary>
        /// The data objects must be looked up before InitializeValueChangedEvents subscribes to
        /// them or calls the handlers, because all the handlers read these fields.
        /// </summary>
        public FlexCapMeasBar(IDataDictionary data)
        {
            m_data = data;
            InitializeDataObjects();
            SetupFields();
            this.CreateControl();
            InitializeEvents();
        }

        public void InitializeValueChangedEvents(EventConnectionManager eventConnectionMgr)
        {
            //Init the events by the sepecified framework
            base.InitializeEvents();

            // Some parameters feed more than one cell, and some cells depend on more than one
            // parameter. m_AutoSetRfLevels goes to both the mech atten handler and the IF gain
            // handler. The active-step handler listens to both the active step and the count of
            // active steps, because its text uses both values.
            eventConnectionMgr.Add(m_AcqActive, new System.EventHandler(OnActiveAcquisitionChanged));
            eventConnectionMgr.Add(m_AnalysisStepActive, new System.EventHandler(OnActiveAnalysisStepsChanged));
            eventConnectionMgr.Add(m_NumberOfAcq, new System.EventHandler(OnNumberOfAcquisitionsChanged));
            eventConnectionMgr.Add(m_NumberOfAnalysisStepsActive, new System.EventHandler(OnActiveAnalysisStepsChanged));
            eventConnectionMgr.Add(m_TotalAnalysisSteps, new System.EventHandler(OnNumberOfAnalysisStepsChanged));
            eventConnectionMgr.Add(m_MechAtten, new System.EventHandler(OnMechAttenChanged));
            eventConnectionMgr.Add(m_AutoSetRfLevels, new System.EventHandler(OnMechAttenChanged));
            eventConnectionMgr.Add(m_AutoSetRfLevelRules, new System.EventHandler(OnMechAttenChanged));
            eventConnectionMgr.Add(m_IfGain, new System.EventHandler(OnIfGainChanged));
            eventConnectionMgr.Add(m_AutoSetRfLevels, new System.EventHandler(OnIfGainChanged));
            eventConnectionMgr.Add(m_rfInput, new EventHandler(RfInputChanged));
            eventConnectionMgr.Add(m_ouputPort, new EventHandler(OnRfOutputPortChanged));
            eventConnectionMgr.Add(m_PreparingStatus, new EventHandler(OnPreparingStatusChanged));

            // Each handler is called once by hand to fill its cell with the current value. Without
            // these calls the cells stay blank until the parameter next changes.
            OnActiveAcquisitionChanged(m_AcqActive, EventArgs.Empty);
            OnActiveAnalysisStepsChanged(m_AnalysisStepActive, EventArgs.Empty);
            OnNumberOfAcquisitionsChanged(m_NumberOfAcq, EventArgs.Empty);
            OnNumberOfAnalysisStepsChanged(m_TotalAnalysisSteps, EventArgs.Empty);
            OnMechAttenChanged(m_MechAtten, EventArgs.Empty);
            OnIfGainChanged(m_IfGain, EventArgs.Empty);
            RfInputChanged(m_rfInput, EventArgs.Empty);
            OnRfOutputPortChanged(this, EventArgs.Empty);
            OnPreparingStatusChanged(this, EventArgs.Empty);

        }

        private void InitializeDataObjects()
        {
            m_NumberOfAcq = m_data.SafeGet<IIntParameter>("List Seq Number of Acquisitions");
            m_NumberOfAnalysisStepsActive = m_data.SafeGet<IIntParameter>("List Seq Number of Analysis Steps Active");
            m_TotalAnalysisSteps = m_data.SafeGet<IIntParameter>("TotalAnalysisSteps");

            m_AcqActive = m_data.SafeGet<IIntParameter>("List Seq Acq Active");
            m_AnalysisStepActive = m_data.SafeGet<IIntParameter>("List Seq Analysis Step Active");

            m_MechAtten = m_data.SafeGet<IRelativeAmplitudeParameter>("List Seq Mech Atten");
            m_AutoSetRfLevels = m_data.SafeGet<IBooleanParameter>("Auto Set RF Levels");
            m_AutoSetRfLevelRules = m_data.SafeGet<IEnumParameter>("Auto Set Rf Level Rules");
            m_IfGain = m_data.SafeGet<IEnumParameter>("List Seq IF Gain");
            m_rfInput = m_data.SafeGet<IEnumParameter>("RF Signal Input");
            m_inputPort = m_data.SafeGet<IEnumParameter>("Input Port");
            m_ouputPort = m_data.SafeGet<IEnumParameter>("RF Output Port");

            //preparation status
            m_PreparingStatus = m_data.SafeGet<IBooleanParameter>("Preparing Status");
        }


        /// <summary>
        /// Every cell starts empty, and the cells that the handlers fill with values are set to
        /// bold.
        /// </summary>
        private void SetupFields()
        {
            UseCellAB = true;
            CellAB = "";
            CellA0 = "";
            CellB0 = "";
            CellA1 = "";
            CellB1 = "";
            CellA2 = "";
            CellB2 = "";
            CellA3 = "";
            CellB3 = "";
            CellE0 = "";
            CellF0 = "";
            CellG0 = "";
            CellE1 = "";
            CellF1 = "";
            CellG1 = "";
            CellE2 = "";
            CellF2 = "";
            CellG2 = "";
            CellA2Style = FontStyle.Bold;
            CellB2Style = FontStyle.Bold;
            CellB3Style = FontStyle.Bold;
            CellE0Style = FontStyle.Bold;
            CellF0Style = FontStyle.Bold;
            CellG0Style = FontStyle.Bold;
            CellE1Style = FontStyle.Bold;
            CellF1Style = FontStyle.Bold;
            CellG1Style = FontStyle.Bold;
            CellE2Style = FontStyle.Bold;
            CellF2Style = FontStyle.Bold;
            CellG2Style = FontStyle.Bold;
        }

        private void OnNumberOfAcquisitionsChanged(object sender, EventArgs e)
        {
            MethodInvoker m = new MethodInvoker(delegate
            {
                // For example, a count of 4 gives "Total Acq: 4". The text uses the parameter's
                // FormattedValue, not its raw Value.
                CellE1 = "Total Acq: " + m_NumberOfAcq.FormattedValue;
            });
            ControlsHelper.SafeBeginInvoke(this, m);
        }

        private void OnActiveAcquisitionChanged(object sender, EventArgs e)
        {
            MethodInvoker m = new MethodInvoker(delegate
            {
                CellE2 = "Current Acq: " + m_AcqActive.FormattedValue;
            });
            ControlsHelper.SafeBeginInvoke(this, m);
        }

        private void OnNumberOfAnalysisStepsChanged(object sender, EventArgs e)
        {
            MethodInvoker m = new MethodInvoker(delegate
            {
                CellF1 = "Total Steps: " + m_TotalAnalysisSteps.FormattedValue;
            });
            ControlsHelper.SafeBeginInvoke(this, m);
        }

        private void OnActiveAnalysisStepsChanged(object sender, EventArgs e)
        {
            MethodInvoker m = new MethodInvoker(delegate
            {
                // Combines the current step and the number of active steps. For example, step 2
                // with 5 active steps gives "Current Step: 2 of 5". Because of this, a change to
                // either parameter rebuilds the whole string.
                CellF2 = "Current Step: " + m_AnalysisStepActive.FormattedValue + " of " + m_NumberOfAnalysisStepsActive.FormattedValue;
            });
            ControlsHelper.SafeBeginInvoke(this, m);
        }


        private void OnMechAttenChanged(object sender, EventArgs e)
        {
            MethodInvoker m = new MethodInvoker(delegate
            {
                // The cell is updated only when the platform database reports that mechanical
                // attenuation is available. If the flag is false or missing (the default is
                // false), G0 keeps whatever it showed before.
                var platformdb = m_data.SafeGet<Hashtable>("PlatformDatabase");
                if (platformdb.SafeGet<bool>("MechAttenAvailable", false))
                {
                    ListSequencerAutoRfLevelRules tempRules = (ListSequencerAutoRfLevelRules)m_AutoSetRfLevelRules.Value;
                    // "Auto" is shown only when automatic RF level setting is on and the rule is
                    // MinimizeNoise. With auto on under any other rule, the value is shown with
                    // the "#" prefix, the same as in manual mode.
                    if (m_AutoSetRfLevels.Value && tempRules == ListSequencerAutoRfLevelRules.MinimizeNoise)
                    {
                        CellG0 = "Mech Atten: Auto";
                    }
                    else
                    {
                        CellG0 = "#Mech Atten: " + m_MechAtten.FormattedValue;
                    }
                }

            });

            ControlsHelper.SafeBeginInvoke(this, m);
        }

        private void OnRfOutputPortChanged(object sender, EventArgs e)
        {
            MethodInvoker m = new MethodInvoker(delegate
            {
                // Maps each known output port to its cell B2 label. Note that RfOutput5 shows as
                // "RFIOHD". For a value outside these cases, only a debug assert is raised and B2
                // keeps its previous text.
                RfOutputPort connectorType = (RfOutputPort)m_ouputPort.Value;
                if (connectorType == RfOutputPort.LrfOutput)
                {
                    this.CellB2 = "Output: RF";
                }
                else if (connectorType == RfOutputPort.RfOutput1)
                {
                    this.CellB2 = "Output:RFIO1";
                }
                else if(connectorType == RfOutputPort.RfOutput2)
                {
                    this.CellB2 = "Output:RFIO2";
                }
                else if(connectorType == RfOutputPort.IQBOutput)
                {
                    this.CellB2 = "Output: GPS";
                }
                else if(connectorType == RfOutputPort.RfOutput3)
                {
                    this.CellB2 = "Output:RFIO3";
                }

                else if(connectorType == RfOutputPort.RfOutput4)
                {
                    this.CellB2 = "Output:RFIO4";
                }
                else  if(connectorType == RfOutputPort.RfOutput5)
                 {
                    this.CellB2 = "Output:RFIOHD";
                 }

                else
                {
                    AssertUtil.DebugAssert("SequenceAnalyzer", false, "Type of ouput Port is out of range.");
                }
            });

            ControlsHelper.SafeBeginInvoke(this, m);
        }
        private void OnIfGainChanged(object sender, EventArgs e)
        {

            MethodInvoker m = new MethodInvoker(delegate
            {
                // The IF gain cell is written only when RF input power ranging is not available.
                // Otherwise B3 is left untouched.
                if (!IoUtils.RFInputPowerRangingAvailable)
                {
                    StringBuilder gainString = new StringBuilder();
                    string gainText = NameStringMeasBar.IfGain;
                    string autogain = "";
                    string gainValue = "";
                    // In manual mode the text gets a "#" prefix and the formatted IF gain value.
                    // For example, a FormattedValue of "High" produces "#" + the IfGain label +
                    // "High". In auto mode there is no prefix and the value is "Auto".
                    autogain = m_AutoSetRfLevels.Value ? "" : "#";

                    if (m_AutoSetRfLevels.Value == true)
                    {
                        gainValue = "Auto";
                    }
                    else
                    {
                        gainValue = m_IfGain.FormattedValue;
                    }

                    gainString.Append(autogain);
                    gainString.Append(gainText);
                    gainString.Append(gainValue);
                    CellB3 = gainString.ToString();
                }

            });

            ControlsHelper.SafeBeginInvoke(this, m);

        }
        private void OnPreparingStatusChanged(object sender, EventArgs e)
        {
            MethodInvoker m = new MethodInvoker(delegate
            {
                // When preparation finishes the cell is set back to empty, so "Pending" is
                // removed.
                if (m_PreparingStatus.Value)
                {
                    CellG2 = "Pending";
                }
                else
                {
                    CellG2 = "";
                }
            });

            ControlsHelper.SafeBeginInvoke(this, m);
        }
    }
}
