/*
 * Builds the settings panel opened from the impulse-response view key. Its On/Off rotary key is
 * bound to the "Bar Graph On" boolean parameter and placed at position 2.
 */
using System;
using System.Data;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.ModAccuracyMeasurement;


namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
	public class CIRPanelInfo : SoftPanelInfo
	{
        protected IBranchSoftKeyInfo m_PeakTable;
        protected IBranchSoftKeyInfo m_PeakCriteria;
        /// <summary>
        /// Rotary key with two elements: "On" stands for true and "Off" for false in the bound
        /// boolean parameter.
        /// </summary>
        protected IRotarySoftKeyInfo m_BarGraph;

		/// <summary>
		/// The constructor of the PanelInfo
		/// </summary>
        public CIRPanelInfo(IDataDictionary data)
            : base(data)
		{

			InitializeComponent();

		}

		/// <summary>
		/// Initialize the panel, including all the event handlers to each of the controls.
		/// </summary>
		public void InitializeComponent()
		{
            #region ===== 1. Initial setting =====
            ResourceManager resourceManager = new ResourceManager(typeof(CIRPanelInfo));
            HelpContext = 40213;

            m_PeakTable = SoftKeyInfoFactory.CreateInstance(m_PeakTable);
            m_PeakCriteria = SoftKeyInfoFactory.CreateInstance(m_PeakCriteria);
            m_BarGraph = SoftKeyInfoFactory.CreateInstance(m_BarGraph);

            #endregion

            #region ===== 2. Attribute setting =====

            m_PeakTable.ButtonStyle = BranchStyle.Normal;
            m_PeakTable.LabelText1 = resourceManager.GetString("PeakTableLabelText1");
            m_PeakTable.BranchContext = new SoftPanelActivationInfo(typeof(PeakTablePanelInfo));
            m_PeakTable.Position = 0;

            m_PeakCriteria.ButtonStyle = BranchStyle.Normal;
            m_PeakCriteria.LabelText1 = resourceManager.GetString("PeakCriteriaLabelText1");
            m_PeakCriteria.BranchContext = new SoftPanelActivationInfo(typeof(PeakCriteriaPanelInfo));
            m_PeakCriteria.Position = 1;
            
            m_BarGraph.ButtonStyle = RotaryStyle.Normal;
            m_BarGraph.LabelText1 = resourceManager.GetString("BarGraphLabelText1");
            m_BarGraph.AddElement("On", true);
            m_BarGraph.AddElement("Off", false);
            m_BarGraph.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Bar Graph On");
            m_BarGraph.Position = 2;
            m_BarGraph.HelpContext = 40229;
            #endregion

            #region ===== 4. Add controls to the collection =====

            Add(m_BarGraph);
            #endregion

            #region ===== 5. Panel default setting =====
            this.Title = resourceManager.GetString("Title");
            this.Name = "View Settings";
            #endregion


        }
    }
}
