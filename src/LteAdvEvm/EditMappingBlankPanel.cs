using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.Vsa.LTE;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Blank panel used with CALGroup to generate a panel without any editable controls, it uses the ModSig specific ContextParameter
    /// </summary>
    internal class EditMappingBlankPanel : EditMappingBase
    {
        protected override string[] ShadowProperties
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Used as an empty panel in the group, so its only job is to supply the help topic for the
        /// link direction.
        /// </summary>
        public EditMappingBlankPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            SkipLogging = true; // Note: this does not mean much because AnalyzerPanel's base class doesn't check for it first.
            HelpContext = (Description.Direction == LteLinkType.Uplink) ? (int)LteHelpTopics.EditMappingRule : (int)LteHelpTopics.EditMappingRuleDl;
            Title = string.Empty;
        }

        /// <summary>
        /// Overridden as empty so returning to this panel neither runs the base activation nor sets
        /// any focus.
        /// </summary>
        protected override void OnActiveContext(object sender, EventArgs e)
        {
        }
    }
}
