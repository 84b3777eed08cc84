using System.Collections.Generic;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// The FM Demod SoftPanel
	/// </summary>
	public class FMDemodPanelInfo : SoftPanelInfo
	{
		#region Constructors
		/// <summary>
		/// Default constructor creates an instance of the SoftPanel
		/// </summary>
		/// <param name="data">Data Dictionary</param>
		/// <param name="args">the constructor arguments</param>
		public FMDemodPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// The de-emphasis key must exist before AssignHelpID adds its choices and help ids.
			InitializePanel();			
			AssignHelpID();
		}
		#endregion

		#region DataMembers
		protected IOneOfNMenuSoftKeyInfo m_deEmphasis;	// FM demod panel deemphasis one of N menu control
		#endregion
		#region Methods

		/// <summary>
		/// Create and add all of the softkeys for this SoftPanelInfo
		/// </summary>
		private void InitializePanel()
		{
			//deemphasis
			m_deEmphasis = SoftKeyInfoFactory.CreateInstance(m_deEmphasis);
            m_deEmphasis.ButtonStyle = OneOfNBranchStyle.BranchMenuHybridNew;
            m_deEmphasis.SetMultilineLabels(SoftpanelResources.DeEmphasisTitle);
            m_deEmphasis.MenuTitle = SoftpanelResources.DeEmphasisTitle;
			m_deEmphasis.Param = _dataDictionary.SafeGet<IParameter>("Deemphasis");
			m_deEmphasis.Position = 0;
			Add(m_deEmphasis);

            Name = "FMDemodPanelInfo";
            Title = SoftpanelResources.FMDemod;
		}

		private void AssignHelpID()
		{
			// Choices are added only when the first constructor argument is an int array;
			// otherwise the menu has no items and no help ids.
			if( ConstructorArgs != null &&
				ConstructorArgs.Length > 0 &&
				ConstructorArgs[0] is int[])
			{
				int[] helpIds = (int[])ConstructorArgs[0];

				// At least seven ids are needed: [0] panel, [1] menu key, [2] to [6] the Off, 25,
				// 50, 75 and 750 µs choices. With six or fewer, none are applied.
				if(helpIds != null && 
					helpIds.Length > 6 )
				{
					HelpContext = helpIds[0];
					m_deEmphasis.HelpContext = helpIds[1];
					m_deEmphasis.Add(Deemphasis.Off, SoftpanelResources.Off, helpIds[2]);
					m_deEmphasis.Add(Deemphasis._25us, "25 µs", helpIds[3]);
					m_deEmphasis.Add(Deemphasis._50us, "50 µs", helpIds[4]);
					m_deEmphasis.Add(Deemphasis._75us, "75 µs", helpIds[5]);					
					m_deEmphasis.Add(Deemphasis._750us, "750 µs", helpIds[6]);
				}
			}
		}
		#endregion
	}
}
