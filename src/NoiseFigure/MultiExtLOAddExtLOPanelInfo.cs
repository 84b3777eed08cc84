using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.NoiseFigure
{
	/// <summary>
	/// A panel used to add an external LO by choosing its connection type
	/// </summary>
	public class MultiExtLOAddExtLOPanelInfo : SoftPanelInfo
	{
		private IBranchSoftKeyInfo m_Usb;
		private IBranchSoftKeyInfo m_Gpib;
		private IBranchSoftKeyInfo m_Lan;

		private MeasurementViewContainer m_MeasView;

		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="dic">A reference to a data dictionary.</param>
		/// <param name="args">Arguments being passed into panel</param>
		public MultiExtLOAddExtLOPanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{
			// With null args m_MeasView stays null and that null is passed on to all three
			// connection panels.
			if (args != null)
			{
				// Cast to NoiseFigureViewContainer but stored as the base
				// MeasurementViewContainer; another container type in args[0] throws here.
				m_MeasView = (NoiseFigureViewContainer)args[0];
			}

			CreateSoftKeys();
			// Keys must be created before they are added, or Add would receive null entries.
			AddKeys();

			this.Title = SoftpanelResources.AddExtLOTitle;
			this.HelpContext = 28053;
		}

		/// <summary>
		/// Puts the softkeys in this panel.
		/// </summary>
		private void AddKeys()
		{
			// No Position is set, so the order of these Add calls decides where the USB, GPIB and
			// LAN keys appear.
			this.Add(m_Usb);
			this.Add(m_Gpib);
			this.Add(m_Lan);
		}

		/// <summary>
		/// Creates the softkeys contained in this panel.
		/// </summary>
		private void CreateSoftKeys()
		{
			m_Usb = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_Usb);
			m_Gpib = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_Gpib);
			m_Lan = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_Lan);

			m_Usb.Name = "m_Usb";
			m_Usb.ButtonStyle = SoftpanelStyles.Branch;
			m_Usb.SetMultilineLabels(SoftpanelResources.USB);
			// Each branch passes the same view container to its connection-specific panel as the
			// only argument.
			m_Usb.BranchContext = new SoftPanelActivationInfo(typeof(MultiExtLOUsbPanelInfo), new object[] { m_MeasView });
			m_Usb.HelpContext = 28054;

			m_Gpib.Name = "m_Gpib";
			m_Gpib.ButtonStyle = SoftpanelStyles.Branch;
			m_Gpib.SetMultilineLabels(SoftpanelResources.GPIB);
			m_Gpib.BranchContext = new SoftPanelActivationInfo(typeof(MultiExtLOGpibPanelInfo), new object[] { m_MeasView });
			m_Gpib.HelpContext = 28056;

			m_Lan.Name = "m_Lan";
			m_Lan.ButtonStyle = SoftpanelStyles.Branch;
			m_Lan.SetMultilineLabels(SoftpanelResources.LAN);
			m_Lan.BranchContext = new SoftPanelActivationInfo(typeof(MultiExtLOLanPanelInfo), new object[] { m_MeasView });
			m_Lan.HelpContext = 28061;
		}
	}
}
