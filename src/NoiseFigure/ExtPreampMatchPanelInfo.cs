/*
 * Defines the panel for the external preamp's reflection coefficient (gamma) match in the noise
 * figure uncertainty calculation. The constructor sets the panel title and home help context. One
 * override supplies the help IDs and parameter names for the spec style and distribution settings.
 * The other builds a soft key that is bound to the external preamp input match parameter.
 */
using System.Windows;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using MeasPresentation.Panels;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.NoiseFigure
{
   internal class ExtPreampMatchPanelInfo : MatchPanelInfoBase
   {

      public ExtPreampMatchPanelInfo(IDataDictionary dic)
         : base(dic)
      {
         Title = "Ext PA "+ NFUnicode.Gamma;
         HelpContext = (int)HK.UncertExtPAMatchHome;
      }

      protected override void AssignParametersAndHelpIDs()
      {
         base.AssignParametersAndHelpIDs();

         m_SpecStyleHelpID = (int)HK.UncertExtPAMatchSpecStyle;
         m_DistHelpID = (int)HK.UncertExtPAMatchDistribution;
         m_SpecStyleNameString = NameStrings.UncertaintyCalcExtPreampMatchSpecStyle;
         m_DistributionNameString = NameStrings.UncertaintyCalcExtPreampMatchDist;
      }
      protected override void CreateMatchKey()
      {
         base.CreateMatchKey();
         // Replaces the key built by base.CreateMatchKey with one from the factory, which takes
         // that key as input. The new key is then configured and added to the panel.
         m_MatchKey = SoftKeyInfoFactory.CreateInstance(m_MatchKey);
         m_MatchKey.Name = "m_MatchKey";
         m_MatchKey.Position = 0;
         // The embedded newline splits the label over two lines on the key.
         m_MatchKey.SetMultilineLabels("Ext Preamp\nMatch");
         m_MatchKey.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcExtPreampInputMatch);
         m_MatchKey.HelpContext = (int)HK.UncertExtPAMatchSpecification;
         Add(m_MatchKey);
      }
   }
}
