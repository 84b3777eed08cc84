/*
 * Builds trace pickers for saving and recalling real-time analyzer traces, with spectrum traces on
 * page 0, PVT traces on page 1 and, for export only, an All key on page 2. A clicked key writes
 * its 1-based trace number to the save parameter and, except for All, to the recall parameter.
 * UpdateButtonState marks the key matching the governing parameter as selected. The subclasses
 * differ only in title, All key and help topic.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;

using Keysight.SA.Data;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.SA.Measurements.Rtsa
{
    public class RtsaImportExportTracePanelInfo : GenericTracePanelInfo
    {
        /// <summary>
        /// Maps a page number to that page's keys; pages 0 and 1 always exist, though page 1 may be
        /// empty, and page 2 exists only with the All key.
        /// </summary>
        IDictionary<int, IList<IOneOfNSelectionSoftKeyInfo>> _keyDict=new Dictionary<int,IList<IOneOfNSelectionSoftKeyInfo>>();

        protected override IOneOfNSelectionSoftKeyInfo[] GetKeys(int pageNum)
        {
            // A page number that is not in the map yields an empty key array.
            if (_keyDict.ContainsKey(pageNum))
            {
                return _keyDict[pageNum].ToArray();
            }
            else
            {
                return new IOneOfNSelectionSoftKeyInfo[0];            
            }
        }

        int m_numOfSpectrumTraces;
        int m_numOfTraces;
        IIntParameter _traceSave;
        IIntParameter _traceRecall;
        bool _hasAllKey;

        public RtsaImportExportTracePanelInfo(IDataDictionary data, string title, bool addAllKey)
            : base(data)
        {
            m_numOfTraces = (int)data["NUM_TRACES"];
            // Without a separate spectrum count, every trace counts as a spectrum trace and the
            // PVT page stays empty.
            m_numOfSpectrumTraces = data.Contains("NUM_SPECTRUM_TRACES") ?
                (int)data["NUM_SPECTRUM_TRACES"] : m_numOfTraces;
            _traceSave = _dataDictionary.SafeGet<IIntParameter>("RtsaSaveTrace");
            _traceRecall = _dataDictionary.SafeGet<IIntParameter>("RtsaRecallTrace");

            Title = title;
            _keyDict.Add(0, new List<IOneOfNSelectionSoftKeyInfo>());
            for (int i = 0; i < m_numOfSpectrumTraces; i++)
            {
                _keyDict[0].Add(CreateKey(i, string.Format(SoftpanelResources.SpectrumTraceFormat, i + 1), 3473));
            }

            _keyDict.Add(1, new List<IOneOfNSelectionSoftKeyInfo>());
            for (int i = m_numOfSpectrumTraces; i < m_numOfTraces; i++)
            {
                // ButtonData keeps the zero-based trace index while labels restart at 1; with 6
                // spectrum traces out of 10, index 6 is labelled PVT trace 1.
                _keyDict[1].Add(CreateKey(i, string.Format(SoftpanelResources.PvtTraceFormat, i-m_numOfSpectrumTraces+1), 3473));
            }

            if (addAllKey)
            {
                _keyDict.Add(2, new List<IOneOfNSelectionSoftKeyInfo>());
                // The All key's data is m_numOfTraces, one past the last trace index, so clicking
                // it sets the save parameter to m_numOfTraces + 1.
                _keyDict[2].Add(CreateKey(m_numOfTraces, SoftpanelResources.All, 3473));
            }
            PageCount = _keyDict.Count;
            _hasAllKey = addAllKey;

            ActiveContext = delegate(object sender, EventArgs e)
            {
                UpdateButtonState();
            };
        }

        protected override void OnTraceKeyClicked(int traceIndex)
        {
            _traceSave.Value = traceIndex + 1;
            // The All key leaves the recall parameter unchanged, so recall keeps its previous
            // trace.
            if (traceIndex != m_numOfTraces)
            {
                _traceRecall.Value = traceIndex + 1;
            }
        }

        void UpdateButtonState()
        {
            // Export panels follow the save parameter and import panels the recall parameter; a
            // value of 3 selects the key whose ButtonData is 2, Spectrum Trace 3.
            IIntParameter parameter = _hasAllKey ? _traceSave : _traceRecall;
            foreach (var key in _keyList)
            {
                var softKey = (ISoftKeyInfo)key;
                softKey.KeyState = SoftKeyStates.Normal;
                var keyValue = (int)key.ButtonData;

                if (keyValue == parameter.Value - 1)
                {
                    softKey.KeyState = SoftKeyStates.Selected;
                    softKey.SelectedKeyState = true;
                }
            }
        }
    }

    public class RtsaExportTracePanelInfo : RtsaImportExportTracePanelInfo
    {
        public RtsaExportTracePanelInfo(IDataDictionary data)
            : base(data, SoftpanelResources.FromTraceTitle, true)
        {
            HelpContext = 52035;
        }
    }

    public class RtsaImportTracePanelInfo : RtsaImportExportTracePanelInfo
    {
        public RtsaImportTracePanelInfo(IDataDictionary data)
            :base(data, SoftpanelResources.ToTraceTitle, false)
        {
        }
    }
}
