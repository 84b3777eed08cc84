/*
 * Defines the panel for the instrument's reflection coefficient (gamma) match in the noise figure
 * uncertainty calculation, using the same pattern as the external preamp panel. It sets a
 * different title and different help IDs. Its match key is marked with the Active button style,
 * has a single-line label, and is bound to the instrument input match parameter.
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
   internal class InstMatchPanelInfo : MatchPanelInfoBase
   {

      public InstMatchPanelInfo(IDataDictionary dic)
         : base(dic)
      {
         Title = "Inst " + NFUnicode.Gamma;
         HelpContext = (int)HK.UncertInstMatchHome;
      }

      protected override void AssignParametersAndHelpIDs()
      {
         base.AssignParametersAndHelpIDs();

         m_SpecStyleHelpID = (int)HK.UncertInstMatchSpecStyle;
         m_DistHelpID = (int)HK.UncertInstMatchDistribution;
         m_SpecStyleNameString = NameStrings.UncertaintyCalcInstMatchSpecSytle;
         m_DistributionNameString = NameStrings.UncertaintyCalcInstMatchDist;
      }

      protected override void CreateMatchKey()
      {
         base.CreateMatchKey();
         // The factory is given the key built by the base call, and its result replaces that key
         // before configuration.
         m_MatchKey = SoftKeyInfoFactory.CreateInstance(m_MatchKey);
         m_MatchKey.ButtonStyle = ActiveFunctionStyle.Active;

         m_MatchKey.Name = "m_MatchKey";
         m_MatchKey.Position = 0;
         m_MatchKey.SetMultilineLabels("Inst Match");
         m_MatchKey.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.InstrInputMatch);
         m_MatchKey.HelpContext = (int)HK.UncertInstMatchSpecification;
         Add(m_MatchKey);
      }
   }
}
