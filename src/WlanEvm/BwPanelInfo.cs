/*
 * Defines a soft panel with a single key bound to the ResolutionBandwidth parameter. The
 * constructor builds the key, makes it the panel's active function, and sets the panel's name,
 * title and help id.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.WlanEvm
{
	/// <summary>Summary description for BwPanelInfo.</summary>
	public class BwPanelInfo : SoftPanelInfo
	{
		//
		// Attributes
		//
		// Soft key infos
		protected IActiveFunctionSoftKeyInfo	m_bw;		

		public BwPanelInfo(IDataDictionary dd):base(dd)
		{
			// m_bw is null until InitializeKeys runs, so the keys must be created before
			// ActiveFunction is assigned.
			InitializeKeys();

			this.ActiveFunction = m_bw;
			Name = "BwPanel";
			Title = SoftpanelResources.BandWidth;
		    this.HelpContext = 46327;
		}

		#region Initialize Keys

		private void InitializeKeys()
		{
			// create BW soft key
			m_bw = SoftKeyInfoFactory.CreateInstance(m_bw);
			m_bw.ButtonStyle = ActiveFunctionStyle.OneButton;			
			m_bw.UserEnabled = false;
		    m_bw.HelpContext = 46328;
			m_bw.LabelText1 = SoftpanelResources.InfoBw;			
			m_bw.Position = 0;

			m_bw.SelectedDataParameter = this._dataDictionary.SafeGet(NameStrings.ResolutionBandwidth);

			Add (m_bw);
		}

		#endregion
	}
}
