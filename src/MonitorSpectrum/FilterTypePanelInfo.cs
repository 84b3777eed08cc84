/*
 * Builds the resolution bandwidth filter type panel as two one-of-N selection keys, Gaussian and
 * Flattop, each carrying its FilterType value. Both keys go into one OneOfNInfoList registered
 * with the panel, which groups them as a single choice between the two values. The panel binds no
 * parameter of its own and uses one help context for the panel and both keys.
 */
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.ProgressiveAdaptation;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;

using Xsa.Measurement.Core;
using Keysight.SA.Data;
using Agilent.SA.Measurements.ChannelPower;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
	/// <summary>
	/// Doc: This Panel is for RBW type, Gaussian or Flattop filter. 
	/// </summary>
	internal class FilterTypePanelInfo : SoftPanelInfo
	{
		#region constructors and fields
		public FilterTypePanelInfo(IDataDictionary data)
			: base(data)
		{
			AddKeys();
		}

		#region Methods
		private void AddKeys()
		{
			Title = SoftpanelResources.FilterType;

			m_gaussianButton = SoftKeyInfoFactory.CreateInstance(m_gaussianButton);
			m_flattopButton = SoftKeyInfoFactory.CreateInstance(m_flattopButton);

            HelpContext = 18027;
            m_gaussianButton.HelpContext = 18027;
            m_flattopButton.HelpContext = 18027;
   
			m_gaussianButton.Name = "m_gaussianButton";
			// Gaussian uses the supplemental-label style so it can show the extra NormalBraces
			// label; Flattop uses the standard style and has no second label.
			m_gaussianButton.ButtonStyle = ImmediateActionStyle.SupplementalLabel;
			m_gaussianButton.SetMultilineLabels(SoftpanelResources.Gaussian);
			m_gaussianButton.SetMultilineSupplemental(SoftpanelResources.NormalBraces);
			Add(m_gaussianButton);

			m_flattopButton.Name = ":m_flattopButton";
			m_flattopButton.ButtonStyle = ImmediateActionStyle.Standard;
			m_flattopButton.SetMultilineLabels(SoftpanelResources.Flattop);
			Add(m_flattopButton);

			// ButtonData ties each key to its FilterType value, so the group can tell which filter
			// each key stands for.
			m_gaussianButton.ButtonData = FilterType.Gaussian;
			m_flattopButton.ButtonData = FilterType.Flattop;

			OneOfNInfoList aGroup = new OneOfNInfoList(m_gaussianButton,m_flattopButton);
			OneOfNInfoListCollection.Add(aGroup);
		}
		#endregion
		#region private fields
		private IOneOfNSelectionSoftKeyInfo m_gaussianButton;
		private IOneOfNSelectionSoftKeyInfo m_flattopButton;
		#endregion
		#endregion
	}
}
