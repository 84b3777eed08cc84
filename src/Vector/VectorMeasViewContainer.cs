/*
 * Hosts the vector measurement's results and switches between two view presets. Standard is a 1x1
 * layout with spectrum and main-time results on four traces; PaStatistical shows CCDF and
 * main-time results. The preset is held in a data-dictionary enum parameter that the View/Display
 * panel's buttons write. The container, subscribed to that parameter's DataTouched and
 * AfterValueChanged events, applies the chosen preset through PresetView. A Trace/Detector panel
 * adds channel and statistical data names ahead of the base list.
 */
namespace   Agilent.SA.Measurements.Vector 
{
	using System;

	using Agilent.SA.Graph.MarketData;
	using Agilent.SA.Application.Controls;
	using Agilent.SA.Application.Settings;
	using Agilent.SA.Graph;

	using Agilent.SA.Graph.DrawEngine;
	using Agilent.SA.Application;
    using Agilent.SA.Measurements.VSA;
    using Agilent.SA.Measurements.VSA.Display;
    using Agilent.SA.InstInterfaces;

    /// <summary>
	/// Summary description for VectorMeasViewContainer.
	/// </summary>
    [System.ComponentModel.DesignerCategory("")]
	public class VectorMeasViewContainer : VsaMeasViewContainer
	{
		private System.ComponentModel.Container components = null;

        public VectorMeasViewContainer(IMeasurement theMeas, IApplicationView parentView) 
            : base(theMeas, parentView)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // set up event handler to catch preset view
            Keysight.SA.Data.IEnumParameter enumParm = DataDictionary[NameStringVector.PresetView] as Keysight.SA.Data.IEnumParameter;
            // Both events go to one handler, which reads the parameter's current value. The
            // subscriptions are removed again in Dispose.
            enumParm.DataTouched += OnViewPresetChanged;
            enumParm.AfterValueChanged += OnViewPresetChanged;
        }

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
				// Unhooks the preset-view handlers added in the constructor so the dictionary
				// parameter no longer references this disposed container.
				Keysight.SA.Data.IEnumParameter enumParm = DataDictionary[NameStringVector.PresetView] as Keysight.SA.Data.IEnumParameter;
				enumParm.DataTouched -= OnViewPresetChanged;
				enumParm.AfterValueChanged -= OnViewPresetChanged;
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// VectorMeasViewContainer
			// 
			this.Name = "VectorMeasViewContainer";
			this.Size = new System.Drawing.Size(856, 528);
			this.ResumeLayout(false);

		}
		#endregion

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanel), this));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanel)));
        }

        /// <summary>
        /// The default-view preset path maps to the Standard view.
        /// </summary>
        protected override void PresetDefaultView()
        {
            PresetView(VectorViewPresets.Standard);
        }

        private void OnViewPresetChanged(object sender, EventArgs e)
        {
            // call this result for value or apply event
            Keysight.SA.Data.IEnumParameter enumParm = sender as Keysight.SA.Data.IEnumParameter;
            // The sender must be the enum parameter itself; its value is cast directly to
            // VectorViewPresets.
            VectorViewPresets which = (VectorViewPresets)enumParm.Value;
            PresetView(which);
        }

        private void PresetView(VectorViewPresets which)
        {
            // Values other than Standard and PaStatistical are ignored. Standard sets the layout
            // itself; PaStatistical leaves the current layout as it is.
            switch (which)
            {
                case VectorViewPresets.Standard:
                    {
                        Keysight.SA.Data.IEnumParameter enumParm = DataDictionary[NameStringMeas.DisplayLayout] as Keysight.SA.Data.IEnumParameter;
                        enumParm.Value = DisplayLayoutType.Layout1x1;

                        // (sa-51147) include fourth trace, which contains a main time trace in VCA.
                        string[] vsaResultNames = new string[4];
                        vsaResultNames[0] = "Spectrum1";
                        vsaResultNames[1] = "Main Time1";
                        vsaResultNames[2] = "Spectrum1";
                        vsaResultNames[3] = "Main Time1";
                        // A new array holds four default YCoordinateType values, one per result
                        // name; only the names are set explicitly here.
                        YCoordinateType[] vsaYCoordinates = new YCoordinateType[4];
                        SetResults(vsaResultNames, vsaYCoordinates, false);
                    }
                    break;
                case VectorViewPresets.PaStatistical:         // (sa-51839) Display Statistical CCDP and MainTime.
                    {
                        // Names and y-coordinates pair by index: CCDF1 with CCDF, and Main Time1
                        // with MainTime.
                        string[] vsaResultNames = {"CCDF1", "Main Time1"};
                        YCoordinateType[] vsaYCoordinates = { YCoordinateType.CCDF, YCoordinateType.MainTime };
                        SetResults(vsaResultNames, vsaYCoordinates);
                    }
                    break;
            }
        }
    }

    // (sa-51147) New Trace/Detector softpanel class.
    class TraceDetectorPanel : Agilent.SA.UI.VSA.Common.TraceDetectorPanel
    {
        public TraceDetectorPanel(Agilent.SA.InstInterfaces.IDataDictionary data) : base(data)
        {
        }

        protected override void InitializePanel()
        {
            // Base only defines Close.
            base.InitializePanel();
        }

        /// <summary>
        /// Channel names, then statistical names, are added for ActiveTrc, so their menu order
        /// follows the call order.
        /// </summary>
        protected override void AddDataNames(Agilent.SA.Application.IOneOfNMenuSoftKeyInfo data)
        {
            AddDataNamesChannel(ActiveTrc, data);
            AddDataNamesStatistical(ActiveTrc, data);
            base.AddDataNames(data);  // do the comma delineated ones after the multi argument names
        }
    }

    class ViewDisplayPanel : Agilent.SA.UI.VSA.Common.ViewDisplayPanel
    {
        /// <summary>
        /// Soft keys for the two view presets. Each carries its VectorViewPresets value in
        /// ButtonData for OnPresetClick.
        /// </summary>
        private IImmediateActionSoftKeyInfo _presetStd;
        private IImmediateActionSoftKeyInfo _presetStat;

        public ViewDisplayPanel(IDataDictionary data, object[] args) : base(data, args) { }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            // ResourceMgr builds a new ResourceManager on every read, so it is read once into a
            // local and reused for all four labels.
            System.Resources.ResourceManager resourceMgr = ResourceMgr;
            HelpContext = 23213;

            // Preset buttons
            _presetStd = SoftKeyInfoFactory.CreateInstance(this._presetStd);
            _presetStd.Name = "_presetStd";
            _presetStd.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.OneFormatLine;
            _presetStd.ButtonData = VectorViewPresets.Standard;
            _presetStd.LabelText1 = ResString(resourceMgr, _presetStd.Name + "_LabelText1");
            _presetStd.LabelText2 = ResString(resourceMgr, _presetStd.Name + "_LabelText2");
            _presetStd.Click = OnPresetClick;
            _presetStd.HelpContext = 23214;
            Add(_presetStd);

            _presetStat = SoftKeyInfoFactory.CreateInstance(this._presetStat);
            _presetStat.Name = "_presetStat";
            _presetStat.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.OneFormatLine;
            _presetStat.ButtonData = VectorViewPresets.PaStatistical;
            _presetStat.LabelText1 = ResString(resourceMgr, _presetStat.Name + "_LabelText1");
            _presetStat.LabelText2 = ResString(resourceMgr, _presetStat.Name + "_LabelText2");
            _presetStat.Click = OnPresetClick;
            _presetStat.HelpContext = 23215;
            Add(_presetStat);
        }
        
        private global::System.Resources.ResourceManager ResourceMgr {
            get {
                return new global::System.Resources.ResourceManager(typeof(ViewDisplayPanel));
            }
        }

         private void OnPresetClick(object sender, EventArgs e)
        {
            // change preset view
            Agilent.SA.AppCommon.ImmediateActionButton button = sender as Agilent.SA.AppCommon.ImmediateActionButton;
            // Reads back the preset stored in ButtonData and writes it to the PresetView
            // parameter, which the view container watches. The panel itself never calls
            // PresetView.
            VectorViewPresets which = (VectorViewPresets)button.ButtonData;

            Keysight.SA.Data.IEnumParameter enumParm = _dataDictionary[NameStringVector.PresetView] as Keysight.SA.Data.IEnumParameter;
            enumParm.Value = which;
        }
    }
}
