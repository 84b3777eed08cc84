/*
 * Builds a soft panel of six one-of-N keys, labeled A to F, for picking the absolute spectral
 * flatness offset. Each key carries one SpecFlatnessOffset value. All six are grouped in one
 * OneOfNInfoList that is bound to the "SetupAbsSpecOffset" enum parameter. The constructor creates
 * and labels the keys first, then binds their data. AbsSpectralFlatnessLimitPanelInfo's Offset key
 * opens this panel and reads the same parameter.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	class AbsSpectralFlatnessLimitOffsetPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// One key per offset choice. Each stays null until InitializeSoftKeys assigns it.
		/// </summary>
		private IOneOfNSelectionSoftKeyInfo m_KeyA;
		private IOneOfNSelectionSoftKeyInfo m_KeyB;
		private IOneOfNSelectionSoftKeyInfo m_KeyC;
		private IOneOfNSelectionSoftKeyInfo m_KeyD;
		private IOneOfNSelectionSoftKeyInfo m_KeyE;
		private IOneOfNSelectionSoftKeyInfo m_KeyF;

        #region constructors

        public AbsSpectralFlatnessLimitOffsetPanelInfo(IDataDictionary dic) : base(dic)
        {
            InitializeSoftKeys();
            // Must follow InitializeSoftKeys, because BindData sets ButtonData on the key objects
            // created there and would meet null fields if run first.
            BindData();
        }

        #endregion

        #region Private Functions

        private void InitializeSoftKeys()
        {
            // Each field is still null when passed here, so every later use of the keys depends on
            // these assignments.
            m_KeyA = SoftKeyInfoFactory.CreateInstance(m_KeyA);
            m_KeyB = SoftKeyInfoFactory.CreateInstance(m_KeyB);
            m_KeyC = SoftKeyInfoFactory.CreateInstance(m_KeyC);
            m_KeyD = SoftKeyInfoFactory.CreateInstance(m_KeyD);
            m_KeyE = SoftKeyInfoFactory.CreateInstance(m_KeyE);
            m_KeyF = SoftKeyInfoFactory.CreateInstance(m_KeyF);

            m_KeyA.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Na;
            // Pressing any choice leaves this panel and goes back to the panel that opened it.
            m_KeyA.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // Every key and the panel itself share help context 20268.
            m_KeyA.HelpContext = 20268; 
            m_KeyA.LabelText1 = "A";
            m_KeyA.Name = "m_KeyA";

            m_KeyB.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Na;
            m_KeyB.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_KeyB.HelpContext = 20268;
            m_KeyB.LabelText1 = "B";
            m_KeyB.Name = "m_KeyB";

            m_KeyC.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Na;
            m_KeyC.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_KeyC.HelpContext = 20268;
            m_KeyC.LabelText1 = "C";
            m_KeyC.Name = "m_KeyC";

            m_KeyD.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Na;
            m_KeyD.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_KeyD.HelpContext = 20268;
            m_KeyD.LabelText1 = "D";
            m_KeyD.Name = "m_KeyD";

            m_KeyE.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Na;
            m_KeyE.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_KeyE.HelpContext = 20268;
            m_KeyE.LabelText1 = "E";
            m_KeyE.Name = "m_KeyE";

            m_KeyF.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Na;
            m_KeyF.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_KeyF.HelpContext = 20268;
            m_KeyF.LabelText1 = "F";
            m_KeyF.Name = "m_KeyF";

            // Add order sets the on-screen order, A first and F last.
            Add(m_KeyA);
            Add(m_KeyB);
            Add(m_KeyC);
            Add(m_KeyD);
            Add(m_KeyE);
            Add(m_KeyF);

			HelpContext = 20268;
            Name = "AbsSpectralFlatnessLimitOffsetPanel";
            Title = "Abs Flatness";

        }

        private void BindData()
        {
            // ButtonData is the enum value each key stands for within the one-of-N group.
            m_KeyA.ButtonData = SpecFlatnessOffset.A;
            m_KeyB.ButtonData = SpecFlatnessOffset.B;
            m_KeyC.ButtonData = SpecFlatnessOffset.C;
            m_KeyD.ButtonData = SpecFlatnessOffset.D;
            m_KeyE.ButtonData = SpecFlatnessOffset.E;
            m_KeyF.ButtonData = SpecFlatnessOffset.F;

            OneOfNInfoList OneOfNInfoList = new OneOfNInfoList();


            OneOfNInfoList.Add(m_KeyA);
            OneOfNInfoList.Add(m_KeyB);
            OneOfNInfoList.Add(m_KeyC);
            OneOfNInfoList.Add(m_KeyD);
            OneOfNInfoList.Add(m_KeyE);
            OneOfNInfoList.Add(m_KeyF);

            // Binding the group to this parameter ties the six keys to one shared value, so they
            // act as a single choice rather than six separate settings.
            OneOfNInfoList.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupAbsSpecOffset");

            // Registering the list with the panel is what puts the binding into effect. Without it
            // the keys would show but not be tied to the parameter.
            this.OneOfNInfoListCollection.Add(OneOfNInfoList);
        }
        #endregion

    }
}
