/*
 * Builds the Trace/Detector soft-key panel: four one-of-N keys that choose the "Trace Type"
 * parameter, and a detector key that branches to the detector panel and shows the current detector
 * as its readback. The constructor takes the measurement mode from args and then calls
 * InitializePanel to create and configure every key. Only after that does it group the four trace
 * keys into a list bound to "Trace Type". ConnectEvents binds the detector key to "Detector Auto"
 * and subscribes to "Detector" changes so the readback stays current, and DisconnectEvents undoes
 * both.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Orfs
{
    /// <summary>
    /// Trace/Detector panel information class
    /// </summary>	
    public class TraceDetectorPanelInfo : SoftPanelInfo
    {
        #region Fields

        private IOneOfNSelectionSoftKeyInfo _clearWrite;
        private IOneOfNSelectionSoftKeyInfo _average;
        private IOneOfNSelectionSoftKeyInfo _maxHold;
        private IOneOfNSelectionSoftKeyInfo _minHold;
        private IAutoOneOfNSoftKeyInfo _detector;

        // the arg list may contain the measurement mode
        private MeasMode m_measMode;
        #endregion
        #region Constructor

        public TraceDetectorPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            // A non-null first argument is cast to MeasMode. When args or its first element is
            // null, the mode falls back to EssOBW, which makes InitializePanel give the detector
            // key help context 11525.
            if ((args != null) && (args[0] != null))
            {
                // get mode
                this.m_measMode = (MeasMode)args[0];
                
            }
            else // Pass-in arg1 is not specified.  Default
            {
                this.m_measMode = MeasMode.EssOBW;
            
            }
            // Now initialize
            this.InitializePanel();
                  
            // Add a set of one-of-N keys that will control the 
            // Trace Type parameter
            OneOfNInfoList richSetKeys = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _clearWrite, _average, _maxHold, _minHold });
            
            // This list has to be built after InitializePanel, because until then the four key
            // fields are still null. The as cast yields null for BindParameter if the "Trace Type"
            // entry is not an IParameter.
            richSetKeys.BindParameter = dic["Trace Type"] as IParameter;

            this.OneOfNInfoListCollection.Add(richSetKeys);
            // All four trace keys share help context 15024 whatever the mode, unlike the detector
            // key, whose help context depends on the mode.
            _clearWrite.HelpContext = 15024;
            _average.HelpContext = 15024;
            _maxHold.HelpContext =15024;
            _minHold.HelpContext = 15024;
        }

        #endregion

        #region Overrides and Events

        private void InitializePanel()
        {

            // The field is passed in while still null, so the CreateInstance overload is chosen by
            // the field's declared interface type, and the returned instance is stored back into
            // that field.
            _clearWrite = SoftKeyInfoFactory.CreateInstance(_clearWrite);
            _average = SoftKeyInfoFactory.CreateInstance(_average);
            _maxHold = SoftKeyInfoFactory.CreateInstance(_maxHold);
            _minHold = SoftKeyInfoFactory.CreateInstance(_minHold);
            _detector = SoftKeyInfoFactory.CreateInstance(_detector);


            _clearWrite.ButtonStyle = ImmediateActionStyle.SavedOn;
            _clearWrite.Enabled = true;
            _clearWrite.KeyState = SoftKeyStates.CurrentStateIndicatorOff;
            _clearWrite.LabelText1 = "Clear Write";
            _clearWrite.Name = "_clearWrite";
            _clearWrite.UserEnabled = false;
            _clearWrite.Visible = false;
            // ButtonData carries the TraceType value this key stands for. OnClick is shared by all
            // four trace keys.
            _clearWrite.ButtonData = TraceType.Clear;
            _clearWrite.Click += new EventHandler(OnClick);
            
            _average.ButtonStyle = ImmediateActionStyle.SavedOn;
            _average.Enabled = true;
            _average.KeyState = SoftKeyStates.CurrentStateIndicatorOff;
            _average.LabelText1 = "Average";
            _average.Name = "_average";
            _average.UserEnabled = false;
            _average.Visible = false;
            _average.ButtonData = TraceType.Average;
            _average.Click += new EventHandler(OnClick);


            _maxHold.ButtonStyle = ImmediateActionStyle.SavedOn;
            _maxHold.Enabled = true;
            _maxHold.KeyState = SoftKeyStates.CurrentStateIndicatorOff;
            _maxHold.LabelText1 = "Max Hold";
            _maxHold.Name = "_maxHold";
            _maxHold.UserEnabled = false;
            _maxHold.Visible = false;
            _maxHold.ButtonData = TraceType.MaxHold;
            _maxHold.Click += new EventHandler(OnClick);


            _minHold.ButtonStyle = ImmediateActionStyle.SavedOn;
            _minHold.Enabled = true;
            _minHold.KeyState = SoftKeyStates.CurrentStateIndicatorOff;
            _minHold.LabelText1 = "Min Hold";
            _minHold.Name = "_minHold";
            _minHold.UserEnabled = false;
            _minHold.Visible = false;
            _minHold.ButtonData = TraceType.MinHold;
            _minHold.Click += new EventHandler(OnClick);

            // Fills the detector readback from the current "Detector" value at creation time. If
            // that parameter is not available as an IEnumParameter, the readback stays unset.
            SetReadbackForDetector();
            _detector.Enabled = true;

            // Set help context id based on mode
            switch (m_measMode)
            {
                // Only Orfs and EssOBW assign a help context. Any other mode leaves the detector
                // key's help context untouched.
                case MeasMode.Orfs:
                       _detector.HelpContext = 15025;
                       break;
                case MeasMode.EssOBW:
                       _detector.HelpContext = 11525;
                       break;
                default:
                       break;
            }
            _detector.LabelText1 = "Detector";
            _detector.KeyState = SoftKeyStates.CurrentStateIndicatorOff;
            _detector.Name = "_detector";
            _detector.UserEnabled = false;
            _detector.Visible = false;
            // Pressing the detector key opens DetectorPanelInfo instead of acting immediately.
            _detector.BranchContext = new SoftPanelActivationInfo(typeof(DetectorPanelInfo));

            // The call order fixes the key layout: a blank key, the four trace keys, the detector
            // key, then another blank key.
            this.AddBlankKey();

            this.Add(_clearWrite as ISoftKeyInfo);
            this.Add(_average as ISoftKeyInfo);
            this.Add(_maxHold as ISoftKeyInfo);
            this.Add(_minHold as ISoftKeyInfo);
            this.Add(_detector as ISoftKeyInfo);
            this.AddBlankKey();
            this.Title = "Trace/Detector";
            this.Name = "TraceDetectorPanel";
        }

        private void SetReadbackForDetector()
        {
            IEnumParameter detectorParam = _dataDictionary.SafeGet("Detector") as IEnumParameter;
            if (detectorParam != null)
            {
                // Based on the detector type, set the readback.  
                switch ((Detector)detectorParam.Value)
                {

                    // Each case maps a Detector value to its display text. A value with no case
                    // here leaves the previous readback text in place.
                    case Detector.Normal:
                        _detector.Readback1 = "Normal";
                        break;

                    case Detector.Average:
                        _detector.Readback1 = "Average";
                        break;

                    case Detector.Peak:
                        _detector.Readback1 = "Peak";
                        break;


                    case Detector.Sample:
                        _detector.Readback1 = "Sample";
                        break;

                    case Detector.NegPeak:
                        _detector.Readback1 = "Negative Peak";
                        break;

                }

            }

        }

        private void OnClick(object sender, EventArgs e)
        {
            // After any trace type is chosen, the panel returns to the previous panel.
            Previous();         
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IBooleanParameter autoParameter = _dataDictionary.SafeGet("Detector Auto") as IBooleanParameter;
            if (autoParameter != null)
            {
                // Ties the detector key's auto state to the "Detector Auto" parameter.
                // DisconnectEvents clears this link again.
                _detector.SelectedBooleanParameter = autoParameter;
            }
            IEnumParameter detectorsParameter = _dataDictionary.SafeGet("Detector") as IEnumParameter;
            if (detectorsParameter != null)
            {
                // The handler is added each time events are connected and is removed again in
                // DisconnectEvents, so the readback is refreshed here for changes made meanwhile.
                detectorsParameter.AfterValueChanged += new EventHandler(OnDetectorChanged);
                SetReadbackForDetector();
            }

        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Clears the auto binding made in ConnectEvents so the key no longer follows "Detector
            // Auto" while disconnected.
            _detector.SelectedBooleanParameter = null;
            IEnumParameter detectorsParameter = _dataDictionary.SafeGet("Detector") as IEnumParameter;
            if (detectorsParameter != null)
            {
                // Removing the handler with a new delegate works because delegate equality
                // compares the target object and the method.
                detectorsParameter.AfterValueChanged -= new EventHandler(OnDetectorChanged);
            }
        }

        private void OnDetectorChanged(object sender, EventArgs e)
        {
            // Method to invoke
            MethodInvoker method = () => {

                SetReadbackForDetector( );
            };

            // The readback refresh is queued onto ParentControl's thread through SafeBeginInvoke,
            // so this handler returns without waiting for the update.
            ControlsHelper.SafeBeginInvoke(ParentControl, method);


        }
        #endregion

    }
}
