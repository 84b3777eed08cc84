using System;

using Agilent.SA.Applications.DialogEditor.SoftPanel;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Localization;
using Agilent.SA.Measurements;
using Agilent.SA.MAC.ApplicationFramework.Datadictionary;
using Agilent.SA.Application;
using Keysight.SA.Data;

using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Instrument.Shared;
using System.Diagnostics;
using Agilent.SA.PhysicsInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.ComplexSpectrum;

namespace Agilent.SA.Measurements.ModAccuracyMeasurement
{
	/// <summary>
	/// Provides soft keys for the Trace Detector soft panel for the combined SoftPanel created by the Spectrum Analyzer.
	/// </summary>
    public class VideoTraceDetectorPanelInfo : SoftPanelInfo
    {
        #region Private Member variables
        /// <summary>
        /// A branch key, shown as Normalize with "[Off]" beneath it, that leads to the normalize
        /// panel.
        /// </summary>
        protected IBranchSoftKeyInfo m_normalizeBtn;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoTraceDetectorPanelInfo"/> class.
        /// </summary>
        /// <param name="data">DataUnitStore associated with the measurement.</param>
        /// <param name="args">Constructor arguments.</param>
        public VideoTraceDetectorPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            InitializeComponent();     
        }

        /// <summary>
        /// Sets up the single Normalize key; Name is copied from the localized title.
        /// </summary>
        private void InitializeComponent()
        {
            m_normalizeBtn = SoftKeyInfoFactory.CreateInstance(m_normalizeBtn);

            //SoftkeyBranch
            m_normalizeBtn.ButtonStyle = BranchStyle.None;
            
            m_normalizeBtn.SetMultilineLabels(SoftpanelResources.Normalize);

            //NormalizeSoftkey
            m_normalizeBtn.SetMultilineSupplemental("[" + SoftpanelResources.Off + "]");
            //key's state
            m_normalizeBtn.UserEnabled = true;
            m_normalizeBtn.Enabled = true;

            m_normalizeBtn.Visible = true;

            //softkey side assignment order
            m_normalizeBtn.Position = 0;

            Add(m_normalizeBtn);

            Title = SoftpanelResources.TraceDetector;
            Name = this.Title;

        }
    }
}
