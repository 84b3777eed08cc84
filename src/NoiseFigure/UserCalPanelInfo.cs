/*
 * Builds a one-page panel of two numeric keys bound to the minimum and maximum user-calibration
 * attenuation parameters. When RF input power ranging is available, the keys take range labels and
 * different help contexts instead of the attenuation ones.
 */
namespace Agilent.SA.Measurements.NoiseFigure
{
	using System.Windows;
    using Keysight.SA.Data;
    
    using Agilent.SA.InstInterfaces;
	using Agilent.SA.Application;
	using Agilent.SA.Application.ResourceCatalog;
	using Agilent.SA.AppCommon;
	using Agilent.SA.Utils;

	internal class UserCalPanelInfo : SoftPanelInfo
	{
		#region Soft key info definitions
		protected IActiveFunctionSoftKeyInfo m_MinUserCalAtten;
		protected IActiveFunctionSoftKeyInfo m_MaxUserCalAtten;
		#endregion

		#region Constructor

		public UserCalPanelInfo(IDataDictionary dd)
			: base(dd)
		{
			InitializeComponent();
            Name = "UserCalPanel";
			Title = SoftpanelResources.UserCalTitle;			
			HelpContext = 27465;
		}
		#endregion

		#region InitializeComponent

		private void InitializeComponent()
		{
			m_MinUserCalAtten = SoftKeyInfoFactory.CreateInstance(m_MinUserCalAtten);
			m_MaxUserCalAtten = SoftKeyInfoFactory.CreateInstance(m_MaxUserCalAtten);
			m_MinUserCalAtten = SoftKeyInfoFactory.CreateInstance(m_MinUserCalAtten);

			m_MinUserCalAtten.ButtonStyle = ActiveFunctionStyle.HasData;
			m_MinUserCalAtten.Name = "_minUserCalAtten";	
			m_MinUserCalAtten.Position = 0;

            if(!IoUtils.RFInputPowerRangingAvailable)
            {
                m_MinUserCalAtten.SetMultilineLabels(SoftpanelResources.MinAttenuation);
                m_MinUserCalAtten.HelpContext = 27466;
            }
            else
            {
                m_MinUserCalAtten.SetMultilineLabels(SoftpanelResources.MinRange);
                m_MinUserCalAtten.HelpContext = 28085;
            }

			m_MinUserCalAtten.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.MinUserCalAttenuation);

			this.Add(m_MinUserCalAtten);

			m_MaxUserCalAtten = SoftKeyInfoFactory.CreateInstance(m_MaxUserCalAtten);

			m_MaxUserCalAtten.ButtonStyle = ActiveFunctionStyle.HasData;
			m_MaxUserCalAtten.Name = "_maxUserCalAtten";	
			m_MaxUserCalAtten.Position = 1;

            if(!IoUtils.RFInputPowerRangingAvailable)
            {
                m_MaxUserCalAtten.SetMultilineLabels(SoftpanelResources.MaxAttenuation);
                m_MaxUserCalAtten.HelpContext = 27467;
            }
            else
            {
                m_MaxUserCalAtten.SetMultilineLabels(SoftpanelResources.MaxRange);
                m_MaxUserCalAtten.HelpContext = 28086;
            }

			m_MaxUserCalAtten.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.MaxUserCalAttenuation);

			this.Add(m_MaxUserCalAtten);
		}
		#endregion
	}
}
