/*
 * Builds a settings panel with one on/off rotary key bound to the "Bar Graph On" boolean
 * parameter.
 */
using System.Text;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System.Resources;
using Agilent.SA.Spm;
using Agilent.SA.Logging;

#region Using Directives

#endregion



namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    public class CIRPanelInfo : SoftPanelInfo
	{
		#region Constructors
        public CIRPanelInfo(IDataDictionary data)
            : base(data)
		{
			this.InitializeComponent();
		}
		#endregion

		#region InitializeComponent

	
		public void InitializeComponent()
		{
            System.Resources.ResourceManager res = new System.Resources.ResourceManager(typeof(CIRPanelInfo));

            this.HelpContext = 40403;
            m_BarGraph = SoftKeyInfoFactory.CreateInstance(m_BarGraph);

            m_BarGraph.ButtonStyle = AppCommon.RotaryStyle.OnOff;
            m_BarGraph.LabelText1 = res.GetString("BarGraphLabelText1"); 
            m_BarGraph.AddElement("On", true);
            m_BarGraph.AddElement("Off", false);
            m_BarGraph.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("Bar Graph On");
            m_BarGraph.Position = 2;
            m_BarGraph.HelpContext = 40415;



            this.Add(m_BarGraph);

            this.Title = res.GetString("Title");
            base.Name = "View Settings";
		}

        #endregion


        #region Protected data members
        protected IRotarySoftKeyInfo m_BarGraph;
		#endregion //Protected DataMembers
	}
}
