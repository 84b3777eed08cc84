using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Soft panel with one mutually exclusive key for each scan sequence a run can do: scan only,
    /// search only, search then remeasure, scan then search, and scan, search and remeasure.
    /// </summary>
    public class ScanSequencePanelInfo : SoftPanelInfo
    {
        public ScanSequencePanelInfo(IDataDictionary data)
            : base(data)
        {
            Title = SoftpanelResources.ScanSequence;
            Name = ToString();

            IOneOfNSelectionSoftKeyInfo[] keys =
            {
                AddChoice("Scan Only", ScanSequence.ScanOnly),
                AddChoice("Search Only", ScanSequence.SearchOnly),
                AddChoice("Search & Meas", ScanSequence.SearchMeasure),
                AddChoice("Scan & Search", ScanSequence.ScanSearch),
                AddChoice("Scan, Search & Meas", ScanSequence.ScanSearchMeasure),
            };
            OneOfNInfoList list = new OneOfNInfoList(keys);
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ScanSequence);
            OneOfNInfoListCollection.Add(list);
        }

        private IOneOfNSelectionSoftKeyInfo AddChoice(string label, ScanSequence value)
        {
            IOneOfNSelectionSoftKeyInfo key = AddOneOfnSelectionKey(ImmediateActionStyle.Regular, label);
            key.ButtonData = value;
            key.UserEnabled = true;
            key.BranchContext = ReturnToPrevious;
            return key;
        }
    }
}
