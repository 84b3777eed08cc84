/*
 * Displays the WLAN OFDM measurement's result windows and routes the Meas Setup, Trace and
 * View/Display keys to this measurement's own panels. The constructor subscribes
 * OnViewPresetChanged to the PresetView parameter's DataTouched and AfterValueChanged events.
 * Dispose removes both subscriptions. PresetView maps each ViewPresets value to a list of result
 * names and y-coordinate types that it passes to SetResults. The default view is the Wlan preset.
 */
using System;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Measurements.VSA.Display;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanOfdm
{
    #region MeasViewContainer

    /// <summary>
    /// An empty designer category keeps Visual Studio from opening the class in its component
    /// designer.
    /// </summary>
    [DesignerCategory("")]
    public class WlanOfdmMeasViewContainer : VsaMeasViewContainer
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="WlanOfdmMeasViewContainer"/> class.
        /// </summary>
        public WlanOfdmMeasViewContainer(IMeasurement theMeas, IApplicationView parentView) : base(theMeas, parentView)
        {
            InitializeComponent();

            // Both events call the same handler, so either one re-applies the selected layout.
            var presetViewSetting = DataDictionary[NameStringWlanOfdm.PresetView] as IEnumParameter;
            presetViewSetting.DataTouched += OnViewPresetChanged;
            presetViewSetting.AfterValueChanged += OnViewPresetChanged;
        }

        protected override void ProcessMeasSetupKey()
        {
            // The container passes itself as the activation argument; the trace panel below
            // receives none.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanel), this));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanel)));
        }

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanel), this));
        }

        protected override void PresetDefaultView()
        {
            PresetView(ViewPresets.Wlan);
        }

        private void OnViewPresetChanged(object sender, EventArgs e)
        {
            // The handler relies on the sender being the PresetView parameter itself.
            var setting = sender as IEnumParameter;

            // turn setting into strong type
            var presetView = (ViewPresets)(setting.Value);

            // preset the view
            PresetView(presetView);
        }

        /// <summary>
        /// Preset the view display.
        /// </summary>
        private void PresetView(ViewPresets which)
        {
            // Each matching branch returns after SetResults; a preset that matches no branch
            // leaves the layout unchanged.
            if (which == ViewPresets.Wlan)
            {
                // update
                SetResults(new string[] { 
                    "IQ Meas1", 
                    "Spectrum1",
                    "Search Time1", 
                    "Syms/Errs1" }, 
                    YCoordinateType.CONSTELLATION,
                    YCoordinateType.DEF_YCOORD,
                    YCoordinateType.DEF_YCOORD);

                // done
                return;
            }

            // Demod shows two windows and passes a single LIN_MAG y-coordinate type.
            if (which == ViewPresets.Demod)
            {
                // update
                SetResults(new string[] { 
                    "Error Vector Spectrum1", 
                    "Syms/Errs1" },
                    YCoordinateType.LIN_MAG);

                // done
                return;
            }

            // WlanCCDF passes four y-coordinate types, ending in CCDF, for its four results.
            if (which == ViewPresets.WlanCCDF)
            {
                // update
                SetResults(new string[] { 
                    "Spectrum1", 
                    "Time1",
                    "Search Time1", 
                    "CCDF1" },
                    YCoordinateType.DEF_YCOORD,
                    YCoordinateType.DEF_YCOORD,
                    YCoordinateType.DEF_YCOORD,
                    YCoordinateType.CCDF);

                // done
                return;
            }

            // Demod2 is the last check, so it needs no return.
            if (which == ViewPresets.Demod2)
            {
                // update
                SetResults(new string[] { 
                    "Error Vector Spectrum1", 
                    "Ch Frequency Response1", 
                    "Error Vector Time1",
                    "Common Pilot Error1" },
                    YCoordinateType.LIN_MAG,
                    YCoordinateType.DEF_YCOORD,
                    YCoordinateType.LIN_MAG);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only if InitializeComponent created it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The parameter's event lists keep references to this container, so removing the
            // handlers stops the parameter from keeping it alive and from calling it after
            // disposal.
            if (disposing)
            {
                var presetViewSetting = DataDictionary[NameStringWlanOfdm.PresetView] as IEnumParameter;
                presetViewSetting.DataTouched -= OnViewPresetChanged;
                presetViewSetting.AfterValueChanged -= OnViewPresetChanged;
            }
            // The base class is disposed after the handlers are removed.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
    #endregion
}
