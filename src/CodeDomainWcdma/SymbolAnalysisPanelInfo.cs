/*
 * Provides the shared soft-key panel for symbol analysis, from which the base-station and
 * mobile-station panels derive. The constructor looks up four parameters, registers a handler for
 * the Tx diversity rotation, and sets the title, name and help context. It then calls the abstract
 * AddKeys, through which each subclass picks which of the helper methods below build its keys. Key
 * fields start null and are filled by those helpers. The rotation handler and the ActiveContext
 * delegate both write to m_keyTxDiversity, so an AddKeys override needs to call AddTxDiversity, as
 * both subclasses do.
 */
namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    #region Using Directives
    using System;

    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.DrawEngine;
    using Agilent.SA.PlatformDatabase;
    using Agilent.SA.Types;
    using Agilent.SA.Data;
    using Keysight.SA.Data;
    #endregion

    abstract class SymbolAnalysisPanelInfo : SoftPanelInfo
    {
        #region Protected data
        
        // Keys
        protected IActiveFunctionSoftKeyInfo m_keyTDpch = null;
        protected IBranchSoftKeyInfo m_keyTxDiversity = null;
        protected IRotarySoftKeyInfo m_keyDtxBurstDetect = null;
        protected IActiveFunctionSoftKeyInfo m_keyThsDpch = null;

        // Parameters
        protected IIntParameter m_tDpch;
        /// <summary>
        /// Auto flag for tDPCH; the base-station subclass watches it to update m_keyTDpch's text.
        /// </summary>
        protected IBooleanParameter m_tDpchAuto;
        protected IIntParameter m_thsDpch;
        /// <summary>
        /// Selected I/Q axis rotation, used both as the Tx diversity menu state and as the source
        /// of the key's supplemental text.
        /// </summary>
        protected IEnumParameter m_txDiversityRotation;
        
        #endregion
        #region constructor

        public SymbolAnalysisPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            m_thsDpch = data.SafeGet<IIntParameter>( NameStrings.THsDpcch);
            m_tDpch = _dataDictionary.SafeGet<IIntParameter>( NameStrings.TDpch);
            m_tDpchAuto = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.TDpchAuto);
            m_txDiversityRotation = _dataDictionary.SafeGet<IEnumParameter>( NameStrings.TxDiversityIqAxisRotationFp);

            AddEventInfo(m_txDiversityRotation,
                            OnTxDiversityRotationChanged,
                            "AfterValueChanged",
                            true);

            this.Title = "Symbol Analysis";
            this.Name = "symbolAnalysis";
            this.HelpContext = 16674;

            // AddKeys runs before any subclass constructor body, so overrides can use only the
            // parameters looked up above, not state set in a subclass constructor.
            AddKeys();

            // On activation the Tx diversity supplemental text is refreshed from the current
            // rotation.
            ActiveContext = delegate(object sender, System.EventArgs e)
            {
                OnTxDiversityRotationChanged(sender, e);
            };
        }    

        #endregion

        #region event handlers
        protected void OnTxDiversityRotationChanged(object sender, System.EventArgs e)
        {
            m_keyTxDiversity.SupplementalText = this.GetIqRoationText();
        }

        #endregion
        /// <summary>
        /// Maps the rotation value to the Tx diversity key's supplemental text; for example,
        /// RotMinus90Deg gives "-90 degree". Any value outside the eight listed cases falls back to
        /// "0 degree".
        /// </summary>
        protected string GetIqRoationText()
        {
            IqAxisRotationType iqRot = (IqAxisRotationType)((IDataObject)m_txDiversityRotation).Value;
            string text;
            switch( iqRot )
            {
                case IqAxisRotationType.Rot0Deg:
                    text = "0 degree";
                    break;
                case IqAxisRotationType.Rot45Deg:
                    text = "+45 degree";
                    break;
                case IqAxisRotationType.Rot90Deg:
                    text = "+90 degree";
                    break;
                case IqAxisRotationType.Rot135Deg:
                    text = "+135 degree";
                    break;
                case IqAxisRotationType.Rot180Deg:
                    text = "+180 degree";
                    break;
                case IqAxisRotationType.RotMinus45Deg:
                    text = "-45 degree";
                    break;
                case IqAxisRotationType.RotMinus90Deg:
                    text = "-90 degree";
                    break;
                case IqAxisRotationType.RotMinus135Deg:
                    text = "-135 degree";
                    break;
                default:
                    // Should never happen but code complains about missing case
                    text = "0 degree";
                    break;
            }

            return text;

        }

        protected void AddThsDpchKey()
        {
            // Plain active-function key bound to m_thsDpch, with no Auto mode.
            m_keyThsDpch = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_keyThsDpch);
            m_keyThsDpch.Name = "m_keyThsDpch"; // Not localizable
            m_keyThsDpch.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Default;
            m_keyThsDpch.LabelText1 = "tHS-DPCCH";
            m_keyThsDpch.SelectedDataParameter = m_thsDpch;
            m_keyThsDpch.HelpContext = 16631;
            Add(m_keyThsDpch);
        }

        /// <summary>
        /// Creates the Tx diversity branch key and its auto-expanding menu of eight rotations,
        /// whose state is m_txDiversityRotation; changes to that parameter are handled by
        /// OnTxDiversityRotationChanged.
        /// </summary>
        protected void AddTxDiversity()
        {
            m_keyTxDiversity = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(m_keyTxDiversity);
            m_keyTxDiversity.Name = "m_keyTxDiversity";
            m_keyTxDiversity.ButtonStyle = BranchStyle.TripletDataStyle;
            m_keyTxDiversity.LabelText1 = "Tx Diversity";
            m_keyTxDiversity.LabelText2 = "(I/Q Axis Rot)";
            m_keyTxDiversity.HelpContext = 16633;
            Add(m_keyTxDiversity);

            OneOfNMenuInfo keySubmenu = new OneOfNMenuInfo();
            keySubmenu.HelpContext = 16633;
            keySubmenu.Title = "Tx Diversity";
            // Menu labels use the degree sign, while GetIqRoationText writes the word "degree" for
            // the same values.
            keySubmenu.Add(IqAxisRotationType.Rot0Deg, "0° Rotation");
            keySubmenu.Add(IqAxisRotationType.Rot45Deg, "+45° Rotation");
            keySubmenu.Add(IqAxisRotationType.Rot90Deg, "+90° Rotation");
            keySubmenu.Add(IqAxisRotationType.Rot135Deg, "+135° Rotation");
            keySubmenu.Add(IqAxisRotationType.Rot180Deg, "+180° Rotation");
            keySubmenu.Add(IqAxisRotationType.RotMinus45Deg, "-45° Rotation");
            keySubmenu.Add(IqAxisRotationType.RotMinus90Deg, "-90° Rotation");
            keySubmenu.Add(IqAxisRotationType.RotMinus135Deg, "-135° Rotation");
            keySubmenu.StateObject = m_txDiversityRotation;
            m_keyTxDiversity.OneOfNMenuInfo = keySubmenu;
            m_keyTxDiversity.AutoExpandOneOfNMenu = true;
        }

        protected  void AddDtxBurstKey()
        {
            // Two-state rotary key bound to the DtxBurstDetect boolean parameter, which is looked
            // up here rather than held in a field.
            m_keyDtxBurstDetect = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(m_keyDtxBurstDetect);
            m_keyDtxBurstDetect.Name = "m_keyDtxBurstDetect"; // Not localizable
            m_keyDtxBurstDetect.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.TwinDataStyle;
            m_keyDtxBurstDetect.LabelText1 = "DTX/Burst";
            m_keyDtxBurstDetect.LabelText2 = "Detect";
            m_keyDtxBurstDetect.AddElement("On", "Off");
            m_keyDtxBurstDetect.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.DtxBurstDetect);
            m_keyDtxBurstDetect.HelpContext = 16632;
            Add(m_keyDtxBurstDetect);
        }

        /// <summary>
        /// Binary Auto/Man key: TDpchAuto picks the mode and TDpch holds the manual value, the same
        /// parameters held in m_tDpchAuto and m_tDpch.
        /// </summary>
        protected void AddTDpchKey()
        {
            m_keyTDpch = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_keyTDpch);
            m_keyTDpch.Name = "m_keyTDpch"; // Not localizable
            m_keyTDpch.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryRight;
            m_keyTDpch.LabelText1 = "tDPCH";
            m_keyTDpch.BinaryLeftText = "Auto";
            m_keyTDpch.BinaryRightText = "Man";
            m_keyTDpch.SelectedDataParameter = _dataDictionary[NameStrings.TDpch] as IIntParameter;
            m_keyTDpch.SelectedBooleanParameter = _dataDictionary[NameStrings.TDpchAuto] as IBooleanParameter;
            m_keyTDpch.HelpContext = 16630;
            Add(m_keyTDpch);
        }

        /// <summary>
        /// Called once from the constructor; each override adds the keys for its variant and must
        /// include AddTxDiversity, because the rotation handler writes to m_keyTxDiversity.
        /// </summary>
        protected abstract void AddKeys();
    }
}
