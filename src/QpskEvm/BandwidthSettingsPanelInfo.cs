/*
 * Builds the bandwidth menu of the QPSK EVM measurement as three chained soft panels. BwPanelInfo
 * edits the InfoBw frequency and branches to RbwControPanelInfo. That panel shows the FilterType
 * setting and branches to FilterTypePanelInfo, where Gaussian or Flattop is picked. The middle
 * panel's key and the last panel's selection list are bound to the same FilterType enum parameter,
 * so both work on one value. Choosing either filter returns to the previous panel.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.QpskEvm;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.QpskEvm {
    /// <summary>
    /// Info BW comes first and is the active function when the panel opens. Three blank keys put
    /// the Info BW Control branch key fifth.
    /// </summary>
    class BwPanelInfo : SoftPanelInfo {
        IActiveFunctionSoftKeyInfo m_InfoBw;
        IBranchSoftKeyInfo m_InfoBwControl;

        public BwPanelInfo(IDataDictionary data)
            : base(data) {
            AddKeys();
            // Set only after AddKeys because m_InfoBw is created there; before that call the field
            // is null.
            ActiveFunction = m_InfoBw;
        }

        void AddKeys() {
            Title = "BW";
            Name = "_bw";

            m_InfoBw = SoftKeyInfoFactory.CreateInstance(m_InfoBw);
            m_InfoBw.Name = "m_InfoBw";
            m_InfoBw.ButtonStyle = ActiveFunctionStyle.Standard;
            m_InfoBw.LabelText1 = "Info BW";
            Add(m_InfoBw);

            AddBlankKey();
            AddBlankKey();
            AddBlankKey();

            m_InfoBwControl = SoftKeyInfoFactory.CreateInstance(m_InfoBwControl);
            m_InfoBwControl.Name = "m_InfoBwControl";
            m_InfoBwControl.ButtonStyle = BranchStyle.mSXA;
            m_InfoBwControl.LabelText1 = "Info BW";
            m_InfoBwControl.LabelText2 = "Control";
            m_InfoBwControl.BranchContext = new SoftPanelActivationInfo(typeof(RbwControPanelInfo));
            Add(m_InfoBwControl);
            
            // The frequency parameter is bound by name after both keys have been added to the
            // panel.
            m_InfoBw.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("InfoBw");

            HelpContext = 17577;
            m_InfoBw.HelpContext = 17528;
            m_InfoBwControl.HelpContext = 17578;
        }
    }

    /// <summary>
    /// A single-key panel whose Filter Type key branches to the selection panel and is bound to the
    /// FilterType enum.
    /// </summary>
    class RbwControPanelInfo : SoftPanelInfo {
        IOneOfNBranchSoftKeyInfo m_FilterType;

        public RbwControPanelInfo(IDataDictionary data)
            : base(data) {
            AddKeys();
        }

        void AddKeys() {
            Title = "Info BW Control";
            Name = "_rbwControl";
            HelpContext = 17578;

            m_FilterType = SoftKeyInfoFactory.CreateInstance(m_FilterType);
            m_FilterType.Name = "m_FilterType";
            m_FilterType.ButtonStyle = OneOfNBranchStyle.Standard;
            m_FilterType.LabelText1 = "Filter Type";
            m_FilterType.Readback1 = "";
            m_FilterType.HelpContext = 17529;
            m_FilterType.BranchContext = new SoftPanelActivationInfo(typeof(FilterTypePanelInfo));
            Add(m_FilterType);
            m_FilterType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("FilterType");
        }
    }

    class FilterTypePanelInfo : SoftPanelInfo {
        IOneOfNSelectionSoftKeyInfo m_Gaussian;
        IOneOfNSelectionSoftKeyInfo m_FlatTop;

        public FilterTypePanelInfo(IDataDictionary data)
            : base(data) {
            AddKeys();
        }

        void AddKeys() {
            Title = "Filter Type";
            Name = "_filterType";
            HelpContext = 17529;


            m_Gaussian = SoftKeyInfoFactory.CreateInstance(m_Gaussian);
            m_Gaussian.Name = "m_Gaussian";
            // Only the Gaussian key uses the active-function style and carries the "(Normal)"
            // supplemental text; Flattop is a standard key.
            m_Gaussian.ButtonStyle = ImmediateActionStyle.ActiveFunction;
            m_Gaussian.LabelText1 = "Gaussian";
            m_Gaussian.SupplementalText = "(Normal)";
            m_Gaussian.HelpContext = 17529;
            // ButtonData ties each key to one IFFilterShape value, which the one-of-N list below
            // relates to the FilterType parameter.
            m_Gaussian.ButtonData = IFFilterShape.Gaussian;
            // The click handler only returns to the previous panel; it does not touch FilterType
            // itself.
            m_Gaussian.Click = (sender, e) => {
                Previous();
            };
            Add(m_Gaussian);

            m_FlatTop = SoftKeyInfoFactory.CreateInstance(m_FlatTop);
            m_FlatTop.Name = "m_FlatTop";
            m_FlatTop.ButtonStyle = ImmediateActionStyle.Standard;
            m_FlatTop.LabelText1 = "Flattop";
            m_FlatTop.HelpContext = 17529;
            m_FlatTop.ButtonData = IFFilterShape.FlatTop;
            m_FlatTop.Click = (sender, e) => {
                Previous();
            };
            Add(m_FlatTop);

            // Groups the two keys as one exclusive choice bound to FilterType. The array order,
            // Gaussian then Flattop, matches the order in which the keys were added.
            OneOfNInfoList oneOfN_FilterType = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_Gaussian, m_FlatTop });
            oneOfN_FilterType.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("FilterType");
            OneOfNInfoListCollection.Add(oneOfN_FilterType);
        }
    }
}
