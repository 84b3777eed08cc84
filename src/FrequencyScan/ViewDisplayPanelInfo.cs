using System;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.FrequencyScan
{
	/// <summary>
	/// Panel info class for the View Display menu
	/// </summary>
	public class ViewDisplayPanelInfo : Agilent.SA.Application.ViewDisplayPanelInfo
	{
        protected IRotarySoftKeyInfo m_detectorBarOn;
        protected IImmediateActionSoftKeyInfo m_nextRange;
        protected IRotarySoftKeyInfo m_bargraphFreqLine;

        protected FreqScanViewContainer m_vc;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">reference to data dictionary</param>
		public ViewDisplayPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
		{
			this.Name = "ViewDisplayPanel";
			this.Title = SoftpanelResources.ViewDisplayTitle;     // Set the Title to the same as the container panel

            // The first constructor argument must be the FreqScanViewContainer. Next Range reaches
            // the scan graph through it.
            m_vc = (FreqScanViewContainer)args[0];
            this.HelpContext = 32395;
            // The Display key is redirected to this namespace's DisplayPanelInfo so the display
            // line is bound to this measurement's parameters.
            Display.BranchContext = new SoftPanelActivationInfo(typeof(Measurements.FrequencyScan.DisplayPanelInfo),
                                                   new object[] { _dataDictionary, _measView });

			// detector and bargraph line on off key
            m_detectorBarOn = AddRotaryKey(RotaryStyle.Discrete, SoftpanelResources.MetersDisplay);
            // Positions 2 to 4 are used because the base panel already occupies position 1.
            m_detectorBarOn.Position = 2; //position 1 is occupied by base key
            m_detectorBarOn.HelpContext = 32396;
            m_detectorBarOn.AddElement(SoftpanelResources.On, true);
            m_detectorBarOn.AddElement(SoftpanelResources.Off, false);
            // The On element maps to true and Off to false on the bound boolean parameter.
            m_detectorBarOn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarOn);

            // bargraph freqline
            m_bargraphFreqLine = AddRotaryKey(RotaryStyle.ValueRotate, SoftpanelResources.MetersFreqLine);
            m_bargraphFreqLine.Position = 3; //position 1 is occupied by base key
            m_bargraphFreqLine.HelpContext = 33013;
            m_bargraphFreqLine.AddElement(SoftpanelResources.On, true);
            m_bargraphFreqLine.AddElement(SoftpanelResources.Off, false);
            m_bargraphFreqLine.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.BargraphFreqLineOn);

            // next range button
			m_nextRange = this.AddImmediateActionKey(ImmediateActionStyle.Continuous,
				SoftpanelResources.NextRange);
			m_nextRange.ButtonStyle = ImmediateActionStyle.Continuous;
            m_nextRange.KeyState = SoftKeyStates.Normal;					// Make the button non-grayed
            m_nextRange.HelpContext = 33014;
            m_nextRange.Position = 4;                                       // Position pressing the number key
			m_nextRange.Click += new EventHandler(OnNextRangeClick);		// Attach the event handler
		}

        /// <summary>
        /// Handles the event when Next Range button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNextRangeClick(object sender, EventArgs e)
        {
            // This steps the scan graph to its next range. It needs the view container's graph
            // view and control to already exist.
            m_vc.FSGraphView.ScanTraceGraphControl.NextRange();
        }
    }

    /// <summary>
    /// Display menu that shows the display line key and binds it to the view's DisplayLineState and
    /// DisplayLineValue parameters.
    /// </summary>
    public class DisplayPanelInfo : Agilent.SA.Application.DisplayPanelInfo
    {
        public DisplayPanelInfo(IDataDictionary data, MeasurementViewContainer theView) : base(data, theView)
        {
            // init the frequency line key
            if (this.DisplayLineSoftkey != null)
            {
                this.DisplayLineSoftkey.Visible = true;
                this.DisplayLineSoftkey.SelectedBooleanParameter =
                    theView.DataDictionary.SafeGet<IBooleanParameter>("DisplayLineState");
                this.DisplayLineSoftkey.SelectedDataParameter =
                    theView.DataDictionary.SafeGet<IDoubleParameter>("DisplayLineValue");
            }
        }
    }
}
