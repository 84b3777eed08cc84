/*
 * Builds the uncertainty calculator's noise-source panel: seven keys in one one-of-N group bound
 * to the NoiseSourceModel enum parameter. NoiseSourcePanelInfo creates and adds the keys. The
 * constructor then groups them into a OneOfNInfoList, binds that list to the parameter, and gives
 * each key its model value in ButtonData. The user-defined key at position 0 branches to
 * UncertaintyCalculatorUserDefinedPanelInfo, and the six model keys at positions 1 to 6 use the
 * immediate-action style.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
	internal class UncertaintyCalculatorNoiseSourcePanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// This branch key for a user-defined source is in the same one-of-N group as the model
		/// keys.
		/// </summary>
		protected IOneOfNSelectionBranchSoftKeyInfo m_UserDefinedKey;

		/// <summary>
		/// There is one key per noise source model, and the constructor pairs each with its enum
		/// value through ButtonData.
		/// </summary>
		protected IOneOfNSelectionSoftKeyInfo m_Agilent346A;
		protected IOneOfNSelectionSoftKeyInfo m_Agilent346B;
		protected IOneOfNSelectionSoftKeyInfo m_Agilent346C;
		protected IOneOfNSelectionSoftKeyInfo m_AgilentN4000A;
		protected IOneOfNSelectionSoftKeyInfo m_AgilentN4001A;
		protected IOneOfNSelectionSoftKeyInfo m_AgilentN4002A;

		public UncertaintyCalculatorNoiseSourcePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dd)
			: base(dd)
		{
			// The keys must exist before the list is built, because the list is built from these
			// field references, which are null until this call assigns them.
			NoiseSourcePanelInfo();
			OneOfNInfoList npsOneOfNInfoList = new OneOfNInfoList(m_UserDefinedKey,
				m_Agilent346A, m_Agilent346B, m_Agilent346C, m_AgilentN4000A, m_AgilentN4001A, m_AgilentN4002A);

			// Binding to NoiseSourceModel ties the group's selection to that enum parameter.
			npsOneOfNInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.NoiseSourceModel);
			// Registers the group with the panel.
			OneOfNInfoListCollection.Add(npsOneOfNInfoList);
			// Each key gets exactly one NoiseSourceModel value, and no two keys share a value.
			m_UserDefinedKey.ButtonData = NoiseFigureEnums.NoiseSourceModel.UserDefined;
			m_Agilent346A.ButtonData = NoiseFigureEnums.NoiseSourceModel.Agilent346A;
			m_Agilent346B.ButtonData = NoiseFigureEnums.NoiseSourceModel.Agilent346B;
			m_Agilent346C.ButtonData = NoiseFigureEnums.NoiseSourceModel.Agilent346C;
			m_AgilentN4000A.ButtonData = NoiseFigureEnums.NoiseSourceModel.AgilentN4000A;
			m_AgilentN4001A.ButtonData = NoiseFigureEnums.NoiseSourceModel.AgilentN4001A;
			m_AgilentN4002A.ButtonData = NoiseFigureEnums.NoiseSourceModel.AgilentN4002A;

			// Name and Title both come from the same resource string.
			this.Name = SoftpanelResources.UncCalcNSPanelTitle;
			this.Title = SoftpanelResources.UncCalcNSPanelTitle;
			this.HelpContext = (int)EnumHelpFileID.UncertaintyCalculatorNoiseSource_Task;
		}

		/// <summary>
		/// Creates and adds all seven keys in position order. Each key is enabled, starts in
		/// MiddleState, has UserEnabled false and shares the panel's help topic.
		/// </summary>
		private void NoiseSourcePanelInfo()
		{
			m_UserDefinedKey = SoftKeyInfoFactory.CreateInstance(m_UserDefinedKey);
			// Only this key uses the branch style and has a BranchContext.
			m_UserDefinedKey.ButtonStyle = SoftKeyPrivateContext.General.BranchStyle;
			m_UserDefinedKey.BranchContext = new SoftPanelActivationInfo(typeof(UncertaintyCalculatorUserDefinedPanelInfo));
			m_UserDefinedKey.KeyState = SoftKeyStates.MiddleState;
			m_UserDefinedKey.SetMultilineLabels(SoftpanelResources.UserDefined);
			m_UserDefinedKey.Name = "_UserDefinedKey";
			m_UserDefinedKey.Position = 0;
			m_UserDefinedKey.Enabled = true;
			m_UserDefinedKey.UserEnabled = false;
			m_UserDefinedKey.Visible = true;
			m_UserDefinedKey.HelpContext = (int)EnumHelpFileID.UncertaintyCalculatorNoiseSource_Task;
			Add(m_UserDefinedKey);

			m_Agilent346A = SoftKeyInfoFactory.CreateInstance(m_Agilent346A);
			// The model keys use the immediate-action style and have no branch target.
			m_Agilent346A.ButtonStyle = SoftKeyPrivateContext.General.ImmediateActionStyle;
			m_Agilent346A.KeyState = SoftKeyStates.MiddleState;
			m_Agilent346A.SetMultilineLabels(SoftpanelResources.Agilent346A);
			m_Agilent346A.Name = "_Agilent346A";
			m_Agilent346A.Position = 1;
			m_Agilent346A.Enabled = true;
			m_Agilent346A.UserEnabled = false;
			m_Agilent346A.Visible = true;
			m_Agilent346A.HelpContext = (int)EnumHelpFileID.UncertaintyCalculatorNoiseSource_Task;
			Add(m_Agilent346A);

			m_Agilent346B = SoftKeyInfoFactory.CreateInstance(m_Agilent346B);
			m_Agilent346B.ButtonStyle = SoftKeyPrivateContext.General.ImmediateActionStyle;
			m_Agilent346B.KeyState = SoftKeyStates.MiddleState;
			m_Agilent346B.SetMultilineLabels(SoftpanelResources.Agilent346B);
			m_Agilent346B.Name = "_Agilent346B";
			m_Agilent346B.Position = 2;
			m_Agilent346B.Enabled = true;
			m_Agilent346B.UserEnabled = false;
			m_Agilent346B.Visible = true;
			m_Agilent346B.HelpContext = (int)EnumHelpFileID.UncertaintyCalculatorNoiseSource_Task;
			Add(m_Agilent346B);

			m_Agilent346C = SoftKeyInfoFactory.CreateInstance(m_Agilent346C);
			m_Agilent346C.ButtonStyle = SoftKeyPrivateContext.General.ImmediateActionStyle;
			m_Agilent346C.KeyState = SoftKeyStates.MiddleState;
			m_Agilent346C.SetMultilineLabels(SoftpanelResources.Agilent346C);
			m_Agilent346C.Name = "_Agilent346C";
			m_Agilent346C.Position = 3;
			m_Agilent346C.Enabled = true;
			m_Agilent346C.UserEnabled = false;
			m_Agilent346C.Visible = true;
			m_Agilent346C.HelpContext = (int)EnumHelpFileID.UncertaintyCalculatorNoiseSource_Task;
			Add(m_Agilent346C);

			m_AgilentN4000A = SoftKeyInfoFactory.CreateInstance(m_AgilentN4000A);
			m_AgilentN4000A.ButtonStyle = SoftKeyPrivateContext.General.ImmediateActionStyle;
			m_AgilentN4000A.KeyState = SoftKeyStates.MiddleState;
			m_AgilentN4000A.SetMultilineLabels(SoftpanelResources.AgilentN4000A);
			m_AgilentN4000A.Name = "_AgilentN4000A";
			m_AgilentN4000A.Position = 4;
			m_AgilentN4000A.Enabled = true;
			m_AgilentN4000A.UserEnabled = false;
			m_AgilentN4000A.Visible = true;
			m_AgilentN4000A.HelpContext = (int)EnumHelpFileID.UncertaintyCalculatorNoiseSource_Task;
			Add(m_AgilentN4000A);

			m_AgilentN4001A = SoftKeyInfoFactory.CreateInstance(m_AgilentN4001A);
			m_AgilentN4001A.ButtonStyle = SoftKeyPrivateContext.General.ImmediateActionStyle;
			m_AgilentN4001A.KeyState = SoftKeyStates.MiddleState;
			m_AgilentN4001A.SetMultilineLabels(SoftpanelResources.AgilentN4001A);
			m_AgilentN4001A.Name = "_AgilentN4001A";
			m_AgilentN4001A.Position = 5;
			m_AgilentN4001A.Enabled = true;
			m_AgilentN4001A.UserEnabled = false;
			m_AgilentN4001A.Visible = true;
			m_AgilentN4001A.HelpContext = (int)EnumHelpFileID.UncertaintyCalculatorNoiseSource_Task;
			Add(m_AgilentN4001A);

			m_AgilentN4002A = SoftKeyInfoFactory.CreateInstance(m_AgilentN4002A);
			m_AgilentN4002A.ButtonStyle = SoftKeyPrivateContext.General.ImmediateActionStyle;
			m_AgilentN4002A.KeyState = SoftKeyStates.MiddleState;
			m_AgilentN4002A.SetMultilineLabels(SoftpanelResources.AgilentN4002A);
			m_AgilentN4002A.Name = "_AgilentN4002A";
			// Position 6 is the last one used. A new model key needs a field, an entry in the
			// constructor's list, a ButtonData value and a free position.
			m_AgilentN4002A.Position = 6;
			m_AgilentN4002A.Enabled = true;
			m_AgilentN4002A.UserEnabled = false;
			m_AgilentN4002A.Visible = true;
			m_AgilentN4002A.HelpContext = (int)EnumHelpFileID.UncertaintyCalculatorNoiseSource_Task;
			Add(m_AgilentN4002A);
		}
	}
}
