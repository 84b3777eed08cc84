/*
 * Presents Gaussian and Flattop as a one-of-N choice bound to the "Filter Type" enum parameter.
 * Each key carries its RBWType, and the bound list matches those values against the parameter.
 * AddOneOfN creates, styles and adds a single key. AddKeys then tags each key with its enum value
 * and groups both keys into the bound list. Every key calls Previous() when clicked.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using RBWType = Agilent.SA.MAC.PhysicsEnums.RBWType;

namespace Agilent.SA.Measurements.PowerStep
{
	internal class FilterTypePanelInfo : SoftPanelInfo
	{
        private IOneOfNSelectionSoftKeyInfo m_GaussianBtn;
        private IOneOfNSelectionSoftKeyInfo m_FlattopBtn;
	    private IEnumParameter _ifFilterShape;

		public FilterTypePanelInfo(IDataDictionary data) : base(data)
		{
		    _ifFilterShape = data.SafeGet<IEnumParameter>("Filter Type");
			AddKeys();
		}

		private void AddKeys()
		{
			Title = ResourceCatalog.SoftpanelResources.FilterType;
			Name = "_filterType";

            // Only Gaussian gets the supplemental text "(Normal)". Flattop passes null and
            // therefore gets the plain style.
            m_GaussianBtn = AddOneOfN("_gaussian", ResourceCatalog.SoftpanelResources.Gaussian, "(Normal)");
            m_FlattopBtn = AddOneOfN("_flattop", ResourceCatalog.SoftpanelResources.Flattop, null);

            HelpContext = (int) HelpIds.BandWidthFilterType;
            m_GaussianBtn.HelpContext = (int)HelpIds.BandWidthFilterType;
            m_FlattopBtn.HelpContext = (int)HelpIds.BandWidthFilterType;

            // The list compares ButtonData against the bound parameter's value to decide which key
            // is highlighted.
            m_GaussianBtn.ButtonData = RBWType.Gaussian;
            m_FlattopBtn.ButtonData = RBWType.Flattop;

            OneOfNInfoList theList = new OneOfNInfoList(new[] { m_GaussianBtn, m_FlattopBtn });
            theList.BindParameter = _ifFilterShape;

            // When active function named parameter changed, move that button to 
            // be active
            OneOfNInfoListCollection.Add(theList);
		}

        IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label,
                                              string supp = null)
        {
            IOneOfNSelectionSoftKeyInfo oneOfN = null;
            oneOfN = SoftKeyInfoFactory.CreateInstance(oneOfN);
            oneOfN.Name = name;
            oneOfN.LabelText1 = label;
            // A null supp selects the Normal style. Any other value selects the SupplementalText
            // style and displays that text.
            if (supp == null)
            {
                oneOfN.ButtonStyle = ImmediateActionStyle.Normal;
            }
            else
            {
                oneOfN.ButtonStyle = ImmediateActionStyle.SupplementalText;
                oneOfN.SupplementalText = supp;
            }
            // All keys share this click action whichever value they stand for. The chosen value is
            // carried by ButtonData through the bound list, not by this handler.
            oneOfN.Click = (sender, e) => Previous();
            Add(oneOfN);
            return oneOfN;
        }
	}
}
