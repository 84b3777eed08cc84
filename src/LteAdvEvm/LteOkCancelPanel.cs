/*
 * Shows an OK and a Cancel soft key. Both forward to the container's OnOkCancel for its current
 * view and differ only in the boolean they pass: false for OK and true for Cancel.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using System;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// LTE specific OK/Cancel panel
    /// </summary>
    internal class LteOkCancelPanel : EditMappingBase
    {
        protected override string[] ShadowProperties
        {
            get
            {
                return null;
            }
        }

        public LteOkCancelPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            AddImmediateActionSoftKey(LteResources.OK, new EventHandler(OnOkClick), (int)LteHelpTopics.SaveChangesOK);
            AddImmediateActionSoftKey(LteResources.Cancel, new EventHandler(OnCancelClick), (int)LteHelpTopics.SaveChangesCancel);
            HelpContext = (int)LteHelpTopics.SaveChanges;
            Title = LteResources.SaveChanges;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            
            LteAdvEvmViewContainer containers = MeasViewContainer;
            // With no container, the click does nothing.
            if (containers != null)
            {
                containers.OnOkCancel(containers.CurrentView, false);
            }
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            
            LteAdvEvmViewContainer containers = MeasViewContainer;
            if (containers != null)
            {
                // Same call as OK, except the flag is true.
                containers.OnOkCancel(containers.CurrentView, true);
            }
        }
    }
}
