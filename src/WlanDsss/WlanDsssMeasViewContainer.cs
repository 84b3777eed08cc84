using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.SampleData;
using Agilent.SA.ApplicationCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Measurements.VSA.Display;
using Agilent.SA.Types;
using Agilent.SA.UI.VSA.Common;
using MeasCore;
using FrameworkCore;
using MeasCoreCommon;
using FrameworkPresentationCommon;
using FrameworkPresentation;
using FrameworkPresentation.Common;
using MeasPresentationCommon;
using MeasPresentation.Common;

namespace Agilent.SA.Measurements.WlanDsss
{
    /// <summary>
    /// Presentation class for the WLANDsss
    ///  The viewcontainer must:
    ///  - contain menus or vsapanels
    ///  - handle mouse and key events
    /// </summary>
    [DesignerCategory("")]
    public class WlanDsssMeasViewContainer : VsaMeasViewContainer
    {
        private IContainer components = null;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="theMeas">the passed in Measurement object</param>
        /// <param name="parentView">the passed in parent view</param>
        public WlanDsssMeasViewContainer(IMeasurement theMeas,
                                               IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // initialize the view
            InitializeComponent();

            // The preset-view parameter is the single path into PresetView, so a soft key press
            // and a state recall end up in the same layout code.
            IEnumParameter viewPreset =
                base.DataDictionary[NameStringWlanDsss.PresetView] as IEnumParameter;
            // DataTouched fires even when the chosen preset equals the current value, so pressing
            // the same preset key again still rebuilds the layout.
            viewPreset.DataTouched += OnViewPresetChanged;
            // AfterValueChanged covers value changes that arrive without a touch, such as a
            // preserved state being recalled.
            viewPreset.AfterValueChanged += OnViewPresetChanged; // for preserve state recall
        }

        /// <summary>
        /// Derived classes should override this to provide handling when the MeasSetup key is pressed.
        /// By default, this method does nothing.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            // The container passes itself to the setup panel as the activation argument; the trace
            // panel below receives none.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanel), new object[] { this }));
        }

        /// <summary>
        /// Derived classes should override this to provide handling when the Trace key is pressed.
        /// By default, this method does nothing.
        /// </summary>
        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanel)));
        }

        /// <summary>
        /// Derived classes should override this to provide handling when the ViewDisplay key is pressed.
        /// By default, this method does nothing.
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanel), new object[] { this }));
        }

        /// <summary>
        /// Preset the window to this container's default window
        /// </summary>
        protected override void PresetDefaultView()
        {
            // which preset is being recalled
            PresetView(ViewPresets.Basic);
        }

        /// <summary>
        /// user has selected a new preset or we're recalling state
        /// </summary>
        /// <param name="sender">the view preset parameter</param>
        /// <param name="e">unused</param>
        private void OnViewPresetChanged(object sender, EventArgs e)
        {
            // The sender is the preset parameter itself; anything else would make the cast return
            // null and the next line throw.
            IEnumParameter presetValue = sender as IEnumParameter;
            // The enum value is cast straight to ViewPresets, so the parameter's members must keep
            // matching that enum's values.
            ViewPresets which = (ViewPresets)presetValue.Value;
            PresetView(which);
        }

        /// <summary>
        /// Parameterized based upon how the user configured preset settings
        /// </summary>
        /// <param name="which">basic, evm, etc.</param>
        private void PresetView(ViewPresets which)
        {
            // A value outside the four listed presets matches no branch and leaves the current
            // layout as it is.
            if (which == ViewPresets.Basic)
            {
                // Window names carry a trailing window index and must match the trace data names
                // offered in the trace panel. The coordinate array here is shorter than the name
                // list, so the last window gets no entry.
                SetResults(new string[] { "IQ Meas Time1", 
                                          "Spectrum1", 
                                          "Search Time1", 
                                          "Syms/Errs1" },
                                           new YCoordinateType[] {YCoordinateType.Polar, // IQ time
                                                                  YCoordinateType.Log, // spectrum
                                                                  YCoordinateType.Log, // search time
                                                                });
            }
            else if (which == ViewPresets.EVM)
            {
                // Only the first window gets a coordinate type; the symbol table window has none
                // listed.
                SetResults(new string[] { "Error Vector Time1", 
                                          "Syms/Errs1" },
                                           new YCoordinateType[] {YCoordinateType.Linear, // EVM Time
                                                                });
            }
            else if (which == ViewPresets.Power)
            {
                // Power layout: every name has its own coordinate type, ending with the CCDF
                // window.
                SetResults(new string[] { "Spectrum1",
                                          "Time1",
                                          "Search Time1",
                                          "CCDF1" },
                                           new YCoordinateType[] {YCoordinateType.Log, //  Spectrum type
                                                                  YCoordinateType.Log, // Time type
                                                                  YCoordinateType.Log, // Search Time type
                                                                  YCoordinateType.Ccdf, // CCDF type
                                                                });
            }
            else if (which == ViewPresets.Diag)
            {
                // Diagnostics layout: the four coordinate types line up one to one with the four
                // windows.
                SetResults(new string[] { "Error Vector Time1", 
                                          "IQ Meas Time1", 
                                          "IQ Mag Error1", 
                                          "IQ Phase Error1", },
                                           new YCoordinateType[] {YCoordinateType.Linear, // EVM time
                                                                  YCoordinateType.Polar, // IQ time
                                                                  YCoordinateType.Linear, // Mag Error time
                                                                  YCoordinateType.Degrees, // Phase Error time
                                                                });
            }
        }

        /// <summary>
        /// Overridden from base class.
        /// </summary>
        /// <param name="disposing">indicates we're being disposed</param>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent; the null check covers disposal before
            // construction finished.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                IEnumParameter viewPreset =
                    base.DataDictionary[NameStringWlanDsss.PresetView] as IEnumParameter;
                viewPreset.DataTouched -= OnViewPresetChanged;
                viewPreset.AfterValueChanged -= OnViewPresetChanged;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// <para>Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </para>
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
