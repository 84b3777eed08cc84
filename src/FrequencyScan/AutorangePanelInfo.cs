using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Soft panel with On and Off keys for autorange of the selected scan range: with it on, the
    /// attenuation of the range follows the signal level.
    /// </summary>
    public class AutorangePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_on;
        private IOneOfNSelectionSoftKeyInfo m_off;

        public AutorangePanelInfo(IDataDictionary data)
            : base(data)
        {
            Title = SoftpanelResources.Autorange;
            Name = ToString();

            m_on = AddOneOfnSelectionKey(ImmediateActionStyle.Regular, "On");
            m_on.Click = (s, e) => SetAutorange(true);
            m_on.BranchContext = ReturnToPrevious;
            m_off = AddOneOfnSelectionKey(ImmediateActionStyle.Regular, "Off");
            m_off.Click = (s, e) => SetAutorange(false);
            m_off.BranchContext = ReturnToPrevious;

            bool on = SelectedRange().Value;
            m_on.KeyState = on ? SoftKeyStates.Yes : SoftKeyStates.Off;
            m_off.KeyState = on ? SoftKeyStates.Off : SoftKeyStates.Yes;
        }

        /// <summary>The autorange setting of the range selected in the scan table (ranges count from 1).</summary>
        private IBooleanParameter SelectedRange()
        {
            int range = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedRange).Value;
            return _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.RangeAutorange)[range - 1];
        }

        private void SetAutorange(bool on)
        {
            SelectedRange().Value = on;
            m_on.KeyState = on ? SoftKeyStates.Yes : SoftKeyStates.Off;
            m_off.KeyState = on ? SoftKeyStates.Off : SoftKeyStates.Yes;
        }
    }
}
