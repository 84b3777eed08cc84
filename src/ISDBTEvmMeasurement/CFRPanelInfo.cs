/*
 * Builds a settings panel holding one active-function key that edits the "Aperture" double
 * parameter from the shared data dictionary; the constructor calls InitializeComponent, which
 * creates the key, labels it from resources, places it at position 1 and adds it.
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
	/// <summary>
	/// Second panel for the view
	/// </summary>
	public class CFRPanelInfo : SoftPanelInfo
	{
        #region Constructors
        public CFRPanelInfo(IDataDictionary data)
            : base(data)
		{
			this.InitializeComponent();
		}
        #endregion

        #region InitializeComponent
		public void InitializeComponent()
		{
            System.Resources.ResourceManager res = new System.Resources.ResourceManager(typeof(CIRPanelInfo));

			this.HelpContext = 40402;

            m_apertureSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(m_apertureSoftKeyInfo);

            m_apertureSoftKeyInfo.ButtonStyle = AppCommon.ActiveFunctionStyle.AmplitudeWithHardkey;
            m_apertureSoftKeyInfo.LabelText1 = res.GetString("m_apertureSoftKeyInfoLabelText1");
            m_apertureSoftKeyInfo.LabelText2 = res.GetString("m_apertureSoftKeyInfoLabelText2");
			m_apertureSoftKeyInfo.Enabled = true;
			m_apertureSoftKeyInfo.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("Aperture");
			m_apertureSoftKeyInfo.Position = 1;
			m_apertureSoftKeyInfo.HelpContext = 40440;
			this.Add(m_apertureSoftKeyInfo);
			this.Title = res.GetString("Title");
			base.Name = "View Settings";
		}
        #endregion
        #region Protected data members
        protected IActiveFunctionSoftKeyInfo m_apertureSoftKeyInfo;
        #endregion //Protected DataMembers
	}
}
