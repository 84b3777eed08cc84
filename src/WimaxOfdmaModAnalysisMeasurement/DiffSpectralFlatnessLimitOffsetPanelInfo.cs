/*
 * Builds the "Diff Flatness" offset panel of six keys, A to F, grouped as one one-of-N selection
 * bound to the "SetupDiffSpecOffset" parameter. InitializeSoftKeys creates and labels the keys,
 * and each key returns to the previous panel when pressed. BindData then gives each key its
 * SpecFlatnessOffset value and registers the group. DiffSpectralFlatnessLimitPanelInfo opens this
 * panel from its Offset key, which shows the same parameter.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    internal class DiffSpectralFlatnessLimitOffsetPanelInfo : SoftPanelInfo
    {
        #region SoftKeys
        /// <summary>
        /// Null until InitializeSoftKeys runs; their labels are plain letters, and BindData pairs
        /// them with Neg and Pos offsets.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_KeyA;
        private IOneOfNSelectionSoftKeyInfo m_KeyB;
        private IOneOfNSelectionSoftKeyInfo m_KeyC;
        private IOneOfNSelectionSoftKeyInfo m_KeyD;
        private IOneOfNSelectionSoftKeyInfo m_KeyE;
        private IOneOfNSelectionSoftKeyInfo m_KeyF;
        #endregion

        #region Constructor
        public DiffSpectralFlatnessLimitOffsetPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // The order matters: BindData writes ButtonData on the keys, so they must already be
            // created.
            InitializeSoftKeys();
            BindData();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Every key returns to the previous panel when pressed, so choosing an offset closes this
        /// panel.
        /// </summary>
        private void InitializeSoftKeys()
        {
            m_KeyA = SoftKeyInfoFactory.CreateInstance(m_KeyA);
            m_KeyB = SoftKeyInfoFactory.CreateInstance(m_KeyB);
            m_KeyC = SoftKeyInfoFactory.CreateInstance(m_KeyC);
            m_KeyD = SoftKeyInfoFactory.CreateInstance(m_KeyD);
            m_KeyE = SoftKeyInfoFactory.CreateInstance(m_KeyE);
            m_KeyF = SoftKeyInfoFactory.CreateInstance(m_KeyF);
            // 
            // m_KeyA
            //
            m_KeyA.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // All six keys and the panel share help context 20268, the same value as the Offset
            // key on the limit panel.
            m_KeyA.HelpContext = 20268;
            m_KeyA.LabelText1 = "A";
            m_KeyA.Name = "m_KeyA";

            // 
            // m_KeyB
            //
            m_KeyB.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_KeyB.HelpContext = 20268;

            m_KeyB.LabelText1 = "B";
            m_KeyB.Name = "m_KeyB";
            // 
            // m_KeyC
            //
            m_KeyC.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_KeyC.HelpContext = 20268;
            m_KeyC.LabelText1 = "C";
            m_KeyC.Name = "m_KeyC";
            // 
            // m_KeyD
            //
            m_KeyD.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_KeyD.HelpContext = 20268;
            m_KeyD.LabelText1 = "D";
            m_KeyD.Name = "m_KeyD";
            // 
            // m_KeyE
            //
            m_KeyE.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_KeyE.HelpContext = 20268;
            m_KeyE.LabelText1 = "E";
            m_KeyE.Name = "m_KeyE";
            // 
            // m_KeyF
            //
            m_KeyF.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_KeyF.HelpContext = 20268;
            m_KeyF.LabelText1 = "F";
            m_KeyF.Name = "m_KeyF";

            Add(m_KeyA);
            Add(m_KeyB);
            Add(m_KeyC);
            Add(m_KeyD);
            Add(m_KeyE);
            Add(m_KeyF);

            this.HelpContext = 20268;

            this.Name = "DiffSpectralFlatnessLimitOffsetPanel";
            this.Title = "Diff Flatness";
        }
        /// <summary>
        /// The group's bound parameter receives the chosen key's ButtonData value.
        /// </summary>
        private void BindData()
        {
            // The letters map onto offsets as A, B and C to NegA, NegB and NegC, and D, E and F to
            // PosA, PosB and PosC; for example, pressing E selects PosB.
            m_KeyA.ButtonData = SpecFlatnessOffset.NegA;
            m_KeyB.ButtonData = SpecFlatnessOffset.NegB;
            m_KeyC.ButtonData = SpecFlatnessOffset.NegC;
            m_KeyD.ButtonData = SpecFlatnessOffset.PosA;
            m_KeyE.ButtonData = SpecFlatnessOffset.PosB;
            m_KeyF.ButtonData = SpecFlatnessOffset.PosC;
            OneOfNInfoList radioGroup = new OneOfNInfoList();
            radioGroup.Add(m_KeyA);
            radioGroup.Add(m_KeyB);
            radioGroup.Add(m_KeyC);
            radioGroup.Add(m_KeyD);
            radioGroup.Add(m_KeyE);
            radioGroup.Add(m_KeyF);
            // The Offset key in DiffSpectralFlatnessLimitPanelInfo uses this same parameter as its
            // SelectedEnumParameter.
            radioGroup.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("SetupDiffSpecOffset");
            OneOfNInfoListCollection.Add(radioGroup);
        }
        #endregion
    }
}
