/*
 * Builds the sweep-control soft panel: sweep time, acquisition time, sweep number, pause/resume, a
 * gate branch key and a points key, each bound to a data-dictionary parameter. The constructor
 * order matters. AddKeys creates the buttons that BindData then binds, and BindData fetches the
 * parameters that AttachEventHandlers registers change handlers on. The "MeasMethod" value decides
 * which keys can be used: methods below Triggered enable only acquisition time, and Triggered
 * enables sweep time, points and gate instead. Pressing pause flips a boolean parameter, and the
 * change handler relabels the key from that parameter's value.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Collections;

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
    /// <summary>
    /// Meas-specific control panel, subclass of <see cref="SoftPanelInfo"/>.
    /// </summary>
    public class IbspSweepControlPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// OnIsPausingChanged switches the pause key's label between these two literals.
        /// </summary>
        private static readonly string PauseKeyLabel = "Pause";
        private static readonly string ResumeKeyLabel = "Resume";


        #region Constructor
        #region softpanel variables
        private IEnumParameter m_sweepTypeUI;
        private ITimeParameter m_sweepTime;
        private IIntParameter m_sweepNum;
        private ITimeParameter m_acqTime;
        /// <summary>
        /// Pause state as a shared boolean parameter. The button only toggles it, and the label
        /// follows its change event.
        /// </summary>
        private IBooleanParameter m_isPausing;
        private IBooleanParameter m_gateState;
        private IEnumParameter m_gateMethod;
        private IIntParameter m_sweepPoints;
        private IBooleanParameter m_sweepPointsAuto;

        private IActiveFunctionSoftKeyInfo m_SweepTimeButton;
        private IActiveFunctionSoftKeyInfo m_AcqTimeButton;
        private IActiveFunctionSoftKeyInfo m_SweepNumButton;
        private IImmediateActionSoftKeyInfo m_PauseButton;
        private IBranchSoftKeyInfo m_GateButton;
        private IActiveFunctionSoftKeyInfo m_PointsButton; 
        #endregion 
        
        private Hashtable m_pdb;
        /// <summary>
        /// Constructs a <see cref="IbspSweepControlPanelInfo"/> panel
        /// </summary>
        /// <param name="dic">The data dictionary from which the panel retrieves Parameter objects.</param>
        public IbspSweepControlPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // Platform database table taken from the data dictionary when the panel is built.
            m_pdb = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            HelpContext = 3273;
            // The order is required: BindData dereferences the buttons made by AddKeys, and
            // AttachEventHandlers uses the parameters BindData fetched.
            AddKeys();
            BindData();
            AttachEventHandlers();
        }

 
        /// <summary>
        /// Makes sweep time the active function when the panel becomes active
        /// </summary>
        private void SweepControlPanel_ActiveContext(object sender, EventArgs e)
        {
            // Sweep time becomes the active function only if its button exists, is enabled, and
            // the method is Triggered. Otherwise the active function is left unchanged.
            if ((m_SweepTimeButton != null) &&m_SweepTimeButton.Enabled && 
                (MeasureMethod)m_sweepTypeUI.Value == MeasureMethod.Triggered)
            {
                this.ActiveFunction = m_SweepTimeButton;
            }
        }

        /// <summary>
        /// attach the event handlers' methods to the events of interest
        /// </summary>
        private void AttachEventHandlers()                                      
        {
            ActiveContext = (sender, e) => SweepControlPanel_ActiveContext(sender, e);
            m_PauseButton.Click += new EventHandler(OnPauseResume_Button);  // Pause/Resume button
            // The same change-event registration is used for the sweep type, pause and gate
            // parameters. Gate state and gate method share one handler.
            AddEventInfo(m_sweepTypeUI, new EventHandler(OnSweepTypeValueChanged), "AfterValueChanged", true);
            AddEventInfo(m_isPausing, new EventHandler(OnIsPausingChanged), "AfterValueChanged", true);
            AddEventInfo(m_gateState, new EventHandler(OnGateStateMethodChanged), "AfterValueChanged", true);
            AddEventInfo(m_gateMethod, new EventHandler(OnGateStateMethodChanged), "AfterValueChanged", true);

            bool viewEnabled            = true;
            bool gateStateUserEnabled   = false;
            bool gateMethodUserEnabled  = false;
            bool gateLengthUserEnabled  = false;
            bool gateDelayUserEnabled   = false;

            // The gate branch opens a GatePanelInfo built from these arguments: the data
            // dictionary, a true view flag, four false user-enabled flags, and a null in fifth
            // position.
            m_GateButton.BranchContext = new SoftPanelActivationInfo (
                typeof(GatePanelInfo),
                new object[] { 
                    _dataDictionary, 
                    viewEnabled, 
                    gateStateUserEnabled, 
                    gateMethodUserEnabled, 
                    null, 
                    gateLengthUserEnabled, 
                    gateDelayUserEnabled });
        }

        /// <summary>
        /// Bind meas-specific Data objects to panel's controls
        /// </summary>
        private void BindData()
        {
            // Sweep Type parameter
            m_sweepTypeUI = _dataDictionary.SafeGet<IEnumParameter>("MeasMethod");

            // Sweep time parameter
            m_sweepTime = _dataDictionary.SafeGet<ITimeParameter>("Sweep Time");
            // The sweep-time parameter is bound here, but whether its key can be used depends on
            // the measurement method handler below.
            m_SweepTimeButton.SelectedDataParameter = m_sweepTime;

            m_acqTime = _dataDictionary.SafeGet<ITimeParameter>("AclrAcqTime");
            m_AcqTimeButton.SelectedDataParameter = m_acqTime;

            // Sweep number parameter
            m_sweepNum = _dataDictionary.SafeGet<IIntParameter>("SweepNum");
            m_SweepNumButton.SelectedDataParameter = m_sweepNum;

            // Pause Parameter
            m_isPausing = _dataDictionary.SafeGet<IBooleanParameter>("m_isPausing");

            // Gate parameters
            m_gateState  = _dataDictionary.SafeGet<IBooleanParameter>("GateState");
            m_gateMethod = _dataDictionary.SafeGet<IEnumParameter>("GateMethod");
            m_sweepPoints = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            m_PointsButton.SelectedDataParameter = m_sweepPoints;

            // Sweep Points auto parameter
            m_sweepPointsAuto = _dataDictionary.SafeGet<IBooleanParameter>("SweepPointsAuto");
            // The points key carries both the point count and its auto flag, matching its
            // Enumerated button style.
            m_PointsButton.SelectedBooleanParameter = m_sweepPointsAuto;
        }

        /// <summary>
        /// Define keys in control panel
        /// </summary>
        private void AddKeys()
        {
            this.Title = SoftpanelResources.SweepControl;
            this.Name = "_sweepCtrl";

            // Keys are added in this order, with a blank slot after pause, before the gate branch
            // and points keys.
            m_SweepTimeButton = AddActiveFunctionKey(ActiveFunctionStyle.Double, SoftpanelResources.SweepTime);
            m_SweepTimeButton.HelpContext = 59039;

            m_AcqTimeButton = AddActiveFunctionKey(ActiveFunctionStyle.Double, SoftpanelResources.AcquisitionTime);
            m_AcqTimeButton.HelpContext = 59040;

            m_SweepNumButton = AddActiveFunctionKey(ActiveFunctionStyle.Double, SoftpanelResources.SweepNumber);
            m_SweepNumButton.HelpContext = 59041;

            m_PauseButton    = AddImmediateActionKey(ImmediateActionStyle.Momentary, SoftpanelResources.Pause);
            m_PauseButton.HelpContext = 18061;
            
            AddBlankKey();
            m_GateButton     = AddBranchKey(BranchStyle.IndirectNoReturnOnSelectionMenu, SoftpanelResources.Gate, null, "[LO]");
            m_GateButton.HelpContext = 3292;

            // The points key is built through the factory rather than an Add helper, and so is
            // named and added explicitly.
            m_PointsButton = SoftKeyInfoFactory.CreateInstance(m_PointsButton);
            m_PointsButton.Name = "m_PointsButton";
            m_PointsButton.ButtonStyle = ActiveFunctionStyle.Enumerated;
            m_PointsButton.LabelText1 = SoftpanelResources.Points;
            m_PointsButton.HelpContext = -1;
            // The chained assignment sets both Visible and Enabled to true.
            m_PointsButton.Enabled = m_PointsButton.Visible = true;
            Add(m_PointsButton);
        }

        private void OnPauseResume_Button(object sender, EventArgs e)
        {
            // Only flips the parameter. The label change happens in OnIsPausingChanged through the
            // parameter's AfterValueChanged event.
            m_isPausing.Value = !m_isPausing.Value;
        }

        private void OnIsPausingChanged(object sender, EventArgs e)
        {
            if (m_isPausing.Value)
            {
                m_PauseButton.LabelText1 = ResumeKeyLabel;
            }
            else
            {
                m_PauseButton.LabelText1 = PauseKeyLabel;
            }
        }
        /// <summary>
        /// Enables the sweep keys according to the selected measure method
        /// </summary>
        private void OnSweepTypeValueChanged(object sender, EventArgs e)
        {
            MeasureMethod sweepType = (MeasureMethod)m_sweepTypeUI.Value;
            // Relies on the enum's numeric order. Any non-negative method value below Triggered
            // takes this branch.
            if (sweepType >= 0 && sweepType < MeasureMethod.Triggered)
            {
                // For non-triggered methods, acquisition time is enabled while sweep time, points
                // and gate are disabled. The UserEnabled flags are set to the opposite values.
                m_SweepTimeButton.UserEnabled = true;
                m_PointsButton.UserEnabled = true;
                m_GateButton.UserEnabled = true;
                m_AcqTimeButton.UserEnabled = false;

                m_SweepTimeButton.Enabled = false;
                m_PointsButton.Enabled = false;
                m_GateButton.Enabled = false;
                m_AcqTimeButton.Enabled = true;
            }
            else if (sweepType == MeasureMethod.Triggered)
            {
                // For Triggered the enabled states are reversed: sweep time, points and gate are
                // enabled and acquisition time is disabled.
                m_SweepTimeButton.UserEnabled = false;
                m_PointsButton.UserEnabled = false;
                m_GateButton.UserEnabled = false;
                m_AcqTimeButton.UserEnabled = true;
                
                m_SweepTimeButton.Enabled = true;
                m_PointsButton.Enabled = true;
                m_GateButton.Enabled = true;
                m_AcqTimeButton.Enabled = false;
            }
            else
            {
                // A negative value or one above Triggered only raises a debug assertion and leaves
                // every key as it was.
                AssertUtil.DebugAssert("Bluetooth.Ibsp.SweepControl", false, "Invalid Measure Method selected.", "");
            }
        }
        private void OnGateStateMethodChanged(object sender, EventArgs e)
        {
            // Formats both parameter objects through their ToString into "[state, method]" for the
            // gate key's indirect text.
            m_GateButton.IndirectText = String.Format("[{0}, {1}]", m_gateState, m_gateMethod);
        }
        #endregion
    }
}
