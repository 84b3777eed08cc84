// Stand-in for the host's code span panel of the code domain measurements: the start and stop code
// numbers and the expand switch of a code domain graph's X axis, each bound to the parameter named.
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class CodeSpanPanelInfo : SoftPanelInfo {
        protected IActiveFunctionSoftKeyInfo m_keyStartCodeNumber;
        protected IActiveFunctionSoftKeyInfo m_keyStopCodeNumber;
        protected IRotarySoftKeyInfo m_keyExpand;
        private readonly int[] _helpIds;
        private readonly string _expandName;

        /// <param name="helpids">The panel's help topic, then the start, stop and expand keys' ones.</param>
        public CodeSpanPanelInfo(IDataDictionary data, int[] helpids, string startcodename, string stopcodename, string expandname)
            : base(data) {
            _helpIds = helpids ?? new int[0];
            _expandName = expandname;
            Title = "Code Span";
            Name = "_codeSpan";
            HelpContext = HelpId(0);
            m_keyStartCodeNumber = AddCodeKey("m_keyStartCodeNumber", "Start Code", HelpId(1), data.SafeGet<IIntParameter>(startcodename));
            m_keyStopCodeNumber = AddCodeKey("m_keyStopCodeNumber", "Stop Code", HelpId(2), data.SafeGet<IIntParameter>(stopcodename));
            AddExpandKey();
        }

        private int HelpId(int index) {
            return index < _helpIds.Length ? _helpIds[index] : -1;
        }

        private IActiveFunctionSoftKeyInfo AddCodeKey(string name, string label, int help, IIntParameter parameter) {
            IActiveFunctionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.Name = name;
            key.LabelText1 = label;
            key.LabelText2 = "Number";
            key.HelpContext = help;
            Add(key);
            key.SelectedDataParameter = parameter;
            return key;
        }

        /// <summary>Adds the Expand key (On/Off); a derived panel may move it after calling this.</summary>
        protected virtual void AddExpandKey() {
            m_keyExpand = SoftKeyInfoFactory.CreateInstance(m_keyExpand);
            m_keyExpand.Name = "m_keyExpand";
            m_keyExpand.LabelText1 = "Expand";
            m_keyExpand.HelpContext = HelpId(3);
            Add(m_keyExpand);
            m_keyExpand.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(_expandName);
        }
    }
}
