using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements.MonitorSpectrum;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Measurement.MonitorSpectrum
{
    using NameStrings = Agilent.SA.Measurements.MonitorSpectrum.NameStrings;
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
	/// <summary>
    /// Summary description for MonitorSpectrumDetectorPanelInfo.
	/// </summary>
    public class MonitorSpectrumDetectorPanelInfo : DetectorPanelInfo
	{
        public MonitorSpectrumDetectorPanelInfo(IDataDictionary data)
            : base(data, null)
        {
            // The base gets null names, so this override ignores its arguments and binds the
            // selected trace's entries from the per-trace arrays.
            BindParameter(null, null);

            //setting the help context if you want to overide the default help context found in DetectorPanelInfo.cs
            int[] detectorHelpContext = { 18017, 18018, -1, -1, -1 };
            this.BindHelpContext(detectorHelpContext);
            this.HelpContext = 18017;
        }

        /// <summary>
        /// Binds the detector parameters to soft keys
        /// </summary>
        public override void BindParameter(string detMode, string detAuto)
        {
            IIntParameter selectedTrace = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedTrace);
            IBooleanParameterArray detAutoArray = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.DetectorAutoArray);

            _auto.SelectedBooleanParameter = detAutoArray[selectedTrace.Value - 1];

            // Each call adds a new list, and OnSelectedTraceChanged only rebinds the first entry,
            // so this must run once per panel.
            OneOfNInfoList section = new OneOfNInfoList(_normal, _average, _peak, _sample, _negPeak);

            IEnumParameterArray detectorArray = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.DetectorArray);
            section.BindParameter = detectorArray[selectedTrace.Value - 1];

            OneOfNInfoListCollection.Add(section);
        }

        /// <summary>
        /// Called after this panel is activated.
        /// </summary>
        protected override void ConnectEvents()
        {
            // Base runs first here, unlike the trace panel, and the handler is then called
            // directly so the auto key and detector list match the current trace.
            base.ConnectEvents();

            IIntParameter selectedTrace = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedTrace);
            selectedTrace.AfterValueChanged += new EventHandler(OnSelectedTraceChanged);

            // Null event args are fine because the handler never reads them.
            OnSelectedTraceChanged(this, null);
        }

        /// <summary>
        /// Called after this panel is deactivated.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IIntParameter selectedTrace = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedTrace);
            selectedTrace.AfterValueChanged -= new EventHandler(OnSelectedTraceChanged);
        }

        /// <summary>
        /// Called when the Selected Trace parameter changes.
        /// </summary>
        /// <param name="sender">The Select Trace parameter.</param>
        /// <param name="e">Event arguments.</param>
        private void OnSelectedTraceChanged(object sender, EventArgs e)
        {
            IIntParameter selectedTrace = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedTrace);

            IBooleanParameterArray detAutoArray = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.DetectorAutoArray);
            _auto.SelectedBooleanParameter = detAutoArray[selectedTrace.Value - 1];

            IEnumParameterArray detectorArray = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.DetectorArray);
            // Index 0 is the list added in BindParameter from the constructor.
            OneOfNInfoListCollection[0].BindParameter = detectorArray[selectedTrace.Value - 1];
        }
	}

    /// <summary>
    /// A panel for selecting a trace.
    /// </summary>
    class SelectTracePanelInfo : OneOfNSelectPanelInfo
    {
        public SelectTracePanelInfo(IDataDictionary data, object[] args)
            : base(data, 3, SoftpanelResources.SelectTraceTitle, SoftpanelResources.Trace, 18014, null)
        {
            BindParameter(SelectedTrace);
        }

        /// <summary>
        /// A convenience function to fetch and cast the Selected Trace parameter.
        /// </summary>
        private IIntParameter SelectedTrace
        {
            get { return _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedTrace); }
        }

        /// <summary>
        /// Called after this panel is activated.
        /// </summary>
        protected override void ConnectEvents()
        {
            SelectedTrace.AfterValueChanged += new EventHandler(OnSelectedTraceChanged);
            base.ConnectEvents();
        }

        /// <summary>
        /// Called after this panel is deactivated.
        /// </summary>
        protected override void DisconnectEvents()
        {
            SelectedTrace.AfterValueChanged -= new EventHandler(OnSelectedTraceChanged);
            base.DisconnectEvents();
        }

        /// <summary>
        /// Called when the Selected Trace parameter changes.
        /// </summary>
        /// <param name="sender">The Select Trace parameter.</param>
        /// <param name="e">Event arguments.</param>
        private void OnSelectedTraceChanged(object sender, EventArgs e)
        {
            // Rebinding after every change keeps the shown selection in line with changes made
            // elsewhere, such as the trace root panel.
            BindParameter(SelectedTrace);
        }
    }
}
