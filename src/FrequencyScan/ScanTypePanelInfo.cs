using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Soft panel with one mutually exclusive key for each way the scan moves through a range:
    /// stepped (the receiver dwells at each step), swept, or time domain (FFT).
    /// </summary>
    public class ScanTypePanelInfo : SoftPanelInfo
    {
        public ScanTypePanelInfo(IDataDictionary data)
            : base(data)
        {
            Title = SoftpanelResources.ScanType;
            Name = ToString();

            IOneOfNSelectionSoftKeyInfo[] keys =
            {
                AddChoice("Stepped", ScanType.Stepped),
                AddChoice("Swept", ScanType.Swept),
                AddChoice("Time Domain", ScanType.TimeDomain),
            };
            OneOfNInfoList list = new OneOfNInfoList(keys);
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanType);
            OneOfNInfoListCollection.Add(list);
        }

        private IOneOfNSelectionSoftKeyInfo AddChoice(string label, ScanType value)
        {
            IOneOfNSelectionSoftKeyInfo key = AddOneOfnSelectionKey(ImmediateActionStyle.Regular, label);
            key.ButtonData = value;
            key.UserEnabled = true;
            // Time domain goes on to its setup (impulse or CW); the others return.
            key.BranchContext = value == ScanType.TimeDomain ? new SoftPanelActivationInfo(typeof(TimeDomainPanelInfo)) : ReturnToPrevious;
            return key;
        }
    }
}
