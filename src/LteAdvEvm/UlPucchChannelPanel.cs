using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformInterfaces;
using Agilent.Vsa.LTE;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	/// <summary>
	/// Softkey panel for the uplink control channel: active state, DMRS parameters, slot sync and
	/// auto-detect of the PUCCH parameters.
	/// </summary>
	internal class UlPucchChannelPanel : EditMappingBase
	{
		public UlPucchChannelPanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			IBooleanParameter booleanParameter = this.CreateParameter<BooleanParameter>("Active", Agilent.SA.Measurements.Lte.LteResources.PucchActive);
			IBooleanParameter booleanParameter2 = this.CreateParameter<BooleanParameter>("UseChannelParams", Agilent.SA.Measurements.Lte.LteResources.DmrsParams);
			IIntParameter intParameter = this.CreateIntParameter("N_RB2", Agilent.SA.Measurements.Lte.LteResources.NRb2);
			IIntParameter intParameter2 = this.CreateIntParameter("N_CS1", Agilent.SA.Measurements.Lte.LteResources.NCs1);
			IIntParameter intParameter3 = this.CreateIntParameter("N2", Agilent.SA.Measurements.Lte.LteResources.N2Pucch);
			IIntParameter intParameter4 = this.CreateIntParameter("Delta_shift_PUCCH", Agilent.SA.Measurements.Lte.LteResources.DeltaShiftPucch);
			IIntParameter intParameter5 = this.CreateIntParameter("SyncSlot", Agilent.SA.Measurements.Lte.LteResources.SyncSlot);
			IBooleanParameter booleanParameter3 = this.CreateParameter<BooleanParameter>("AutoSync", Agilent.SA.Measurements.Lte.LteResources.SyncSlot);
			IBooleanParameter booleanParameter4 = this.CreateParameter<BooleanParameter>("AutoDetectPUCCHParams", Agilent.SA.Measurements.Lte.LteResources.FormatNPucch1);
			// Active gates everything on the panel; UseChannelParams additionally gates the four
			// numeric DMRS parameters.
			this.SetCoupling(booleanParameter, new IParameter[]
			{
				booleanParameter2,
				intParameter,
				intParameter2,
				intParameter3,
				intParameter4,
				intParameter5,
				booleanParameter3,
				booleanParameter4
			});
			this.SetCoupling(booleanParameter2, new IParameter[]
			{
				intParameter,
				intParameter2,
				intParameter3,
				intParameter4
			});
			this.AddOnOffSoftKey(Agilent.SA.Measurements.Lte.LteResources.PucchActive, booleanParameter, 0xE5B16);
			this.AddOnOffSoftKey(Agilent.SA.Measurements.Lte.LteResources.DmrsParams, booleanParameter2, 0xE5B10);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.NRb2, intParameter, 0xE5B11);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.NCs1, intParameter2, 0xE5B12);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.N2Pucch, intParameter3, 0xE5B14);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.DeltaShiftPucch, intParameter4, 0xE5B15);
			this.AddPageBreak();
			this.AddActiveFunctionAutoManSoftKey(Agilent.SA.Measurements.Lte.LteResources.SyncSlot, intParameter5, booleanParameter3, 0xE33DD);
			// Whether the auto-detect key is enabled depends on IsRbAuto as it stands when the
			// panel is built; the key does not follow later changes.
			this.AddAutoDetManSoftKey(Agilent.SA.Measurements.Lte.LteResources.FormatNPucch1, booleanParameter4, base.IsRbAuto, 0xE5AE3);
			base.HelpContext = 0xE2DC0;
			base.Title = Agilent.SA.Measurements.Lte.LteResources.PucchParams;
		}

		/// <summary>
		/// Builds a two-state key labelled Auto Det and Man, bound to boolParameter. isActive sets
		/// whether it starts enabled, and UserEnabled is always true.
		/// </summary>
		private IRotarySoftKeyInfo AddAutoDetManSoftKey(string multilineLabel, IBooleanParameter boolParameter, bool isActive, int helpContext)
		{
			IRotarySoftKeyInfo rotarySoftKeyInfo = null;
			// The null argument is only used to choose the IRotarySoftKeyInfo type for the
			// factory.
			rotarySoftKeyInfo = SoftKeyInfoFactory.CreateInstance(rotarySoftKeyInfo);
			rotarySoftKeyInfo.SelectedBooleanParameter = boolParameter;
			rotarySoftKeyInfo.HelpContext = helpContext;
			rotarySoftKeyInfo.UserEnabled = true;
			rotarySoftKeyInfo.Enabled = isActive;
			rotarySoftKeyInfo.AddElement(Agilent.SA.Measurements.Lte.LteResources.AutoDet, Agilent.SA.Measurements.Lte.LteResources.Man);
			EditMappingBase.SetKeyLabel(rotarySoftKeyInfo, multilineLabel);
			this.Add(rotarySoftKeyInfo);
			return rotarySoftKeyInfo;
		}

		protected override string[] ShadowProperties
		{
			get
			{
				return new string[]
				{
					"Active",
					"UseChannelParams",
					"N_RB2",
					"N_CS1",
					"N2",
					"Delta_shift_PUCCH",
					"SyncSlot",
					"AutoSync",
					"AutoDetectPUCCHParams"
				};
			}
		}

		protected override string FocusProperty
		{
			get
			{
				return base.GetFocusProperty("SyncSlot");
			}
		}
	}
}
