using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Measurements;
using Agilent.SA.FrameworkPresentation.Controls;
using Agilent.SA.Types;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// The ISDBT ACPR ViewContainer.
    /// This ViewContainer acts much like any other ViewContainer (for instance SpectrumMeasViewContainer) 
    /// since ACPR does not use the external text DVB method, but internal conversion.
    /// (For external text DVB, see DigitalVideoMeasViewContainer).
    /// Hence this VC inherits from AcprViewContainer and only sets the DVB frequency panel as default panel.
    /// And CreateMeasurementBar is overriden to create the ISDB-T measurement bar.
    /// </summary>
    public class ISDBTAcprViewContainer : AcprViewContainer
    {
        /// <summary>
        /// Adds no state of its own; all set-up runs through the AcprViewContainer constructor.
        /// </summary>
        public ISDBTAcprViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
        }

        #region Setup
        /// <summary>
        /// Keeps the base set-up unchanged.
        /// </summary>
        protected override void InitializeComponent()
        {        
            base.InitializeComponent();
        }
        #endregion


        #region MeasurementBars
        //Used to create the correct measbar for ISDBT.
        protected override void CreateMeasurementBar()
        {            
            //sets centerfreq only, not inputbw.            
            m_measBar = new DigitalVideoCommonMeasBar(base.Measurement,"ISDB-T",true,false,true,false);                    
        }
        #endregion

        #region Initialization, show views
        /// <summary>
        /// Initialize the ViewContainer.        
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();            
            // Set after base.Initialize() so it replaces whatever default panel the base class
            // chose.
            DefaultPanel = typeof(DVBFreqPanelInfo);
        }

        #endregion

        #region OverRode SoftKey Processors

        // Called when "Freq" key is pushed.
        // Force show Freq panel for all modes since center freq of ISDBT can not be fetched from DataDictionary.
        protected override void ProcessFrequencyKey()
        {           
            // Always opens the DVB frequency panel, whatever the mode, because the ISDB-T center
            // frequency is not available from the data dictionary.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }

        #endregion


    }




    /// <summary>
    /// The Tdscdma ACPR ViewContainer, override its behavior by not showing Line/Segments panel
    /// </summary>    
    public class TdscdmaAcprViewContainer : AcprViewContainer
    {
        /// <summary>
        /// Differs from the base only in its measurement bar and its Meas Setup, IO and trigger
        /// panels.
        /// </summary>
        public TdscdmaAcprViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
        }

        #region OverRode SoftKey Processors
        // Called when "Meas Setup" key is pushed.
        // Force show Segment panel since Tdscdma does not share the same line settings as other modes
        protected override void ProcessMeasSetupKey()
        {
            // Passes m_acprMeasurement as the panel argument, unlike the other key handlers here,
            // which pass this or only flags.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TdscdmaMeasSetupPanelInfo), m_acprMeasurement));
        }
        #endregion

        #region MeasurementBars      
        /// <summary>
        /// Create the Tdscdma version of measurement bar (MeasBarBase)
        /// This UI shows the amplitude/freq/source/input/trigger setting used by Tdscdma
        /// </summary>
        protected override void CreateMeasurementBar()
        {
            // The flag order must match the TdscdmaMeasBar constructor; the fifth flag is the only
            // one turned off.
            m_measBar = new TdscdmaMeasBar(base.Measurement, true, true, true, true, false, true);
        }
    
        // Override base class implementation to show the IO panel with Tdscdma specific key states
        protected override void ProcessInputOutputKey()
        {
            // Only the first key state is On and the other four are Off, so the IO panel shows a
            // single TD-SCDMA key as active.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.On, KeyState.Off, KeyState.Off, KeyState.Off, KeyState.Off));
        }

        // Override panel triggerbased on what we want to show
        protected override void ProcessTriggerKey()
        {
            // Trigger panel flags are true, false, true; changing their order changes which
            // trigger options appear.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true, false, true));
        }
        #endregion
    }

    /// <summary>
    /// Tdscdma specific Meas Setup panel, it does not show the segment soft key
    /// </summary>
    internal class TdscdmaMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        /// <summary>
        /// Meas Setup panel for TD-SCDMA; the measurement-method key is both disabled and hidden,
        /// so it can neither be seen nor pressed.
        /// </summary>
        public TdscdmaMeasSetupPanelInfo(IDataDictionary dic, object[] args)
            : base (dic, args)
        {            
            ((ISoftKeyInfo)_measMethod).Enabled = false;
            ((ISoftKeyInfo)_measMethod).Visible = false;
        }
    }

}
