/*
 * Builds the PUCCH parameter panel for an uplink user, with keys for the Active switch, the DMRS
 * parameter switch, four DMRS numbers, the sync slot and a format-1 auto-detect switch. The
 * constructor creates every parameter, then passes them to SetCoupling twice. Active heads all the
 * others, and UseChannelParams heads the four numeric DMRS values. The keys follow on two pages;
 * the last one comes from a local rotary-key builder whose enabled state depends on RB auto mode
 * when the panel is built.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformInterfaces;
using Agilent.Vsa.LTE;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	internal class UlPucchChannelPanel : EditMappingBase
	{
		public UlPucchChannelPanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			IBooleanParameter active = this.CreateParameter<BooleanParameter>("Active", Agilent.SA.Measurements.Lte.LteResources.PucchActive);
			IBooleanParameter useChannelParams = this.CreateParameter<BooleanParameter>("UseChannelParams", Agilent.SA.Measurements.Lte.LteResources.DmrsParams);
			IIntParameter nRb2 = this.CreateIntParameter("N_RB2", Agilent.SA.Measurements.Lte.LteResources.NRb2);
			IIntParameter nCs1 = this.CreateIntParameter("N_CS1", Agilent.SA.Measurements.Lte.LteResources.NCs1);
			IIntParameter n2 = this.CreateIntParameter("N2", Agilent.SA.Measurements.Lte.LteResources.N2Pucch);
			IIntParameter deltaShiftPucch = this.CreateIntParameter("Delta_shift_PUCCH", Agilent.SA.Measurements.Lte.LteResources.DeltaShiftPucch);
			IIntParameter syncSlot = this.CreateIntParameter("SyncSlot", Agilent.SA.Measurements.Lte.LteResources.SyncSlot);
			// AutoSync shares the SyncSlot label because both drive the single auto/manual key
			// added below.
			IBooleanParameter autoSync = this.CreateParameter<BooleanParameter>("AutoSync", Agilent.SA.Measurements.Lte.LteResources.SyncSlot);
			IBooleanParameter autoDetectPucchParams = this.CreateParameter<BooleanParameter>("AutoDetectPUCCHParams", Agilent.SA.Measurements.Lte.LteResources.FormatNPucch1);
			// Active comes first and lists every other parameter except itself.
			this.SetCoupling(active, new IParameter[]
			{
				useChannelParams,
				nRb2,
				nCs1,
				n2,
				deltaShiftPucch,
				syncSlot,
				autoSync,
				autoDetectPucchParams
			});
			// This second coupling covers only the four numeric DMRS values; SyncSlot, AutoSync
			// and auto-detect stay under Active alone.
			this.SetCoupling(useChannelParams, new IParameter[]
			{
				nRb2,
				nCs1,
				n2,
				deltaShiftPucch
			});
			this.AddOnOffSoftKey(Agilent.SA.Measurements.Lte.LteResources.PucchActive, active, 0xE5B16);
			this.AddOnOffSoftKey(Agilent.SA.Measurements.Lte.LteResources.DmrsParams, useChannelParams, 0xE5B10);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.NRb2, nRb2, 0xE5B11);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.NCs1, nCs1, 0xE5B12);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.N2Pucch, n2, 0xE5B14);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.DeltaShiftPucch, deltaShiftPucch, 0xE5B15);
			this.AddPageBreak();
			this.AddActiveFunctionAutoManSoftKey(Agilent.SA.Measurements.Lte.LteResources.SyncSlot, syncSlot, autoSync, 0xE33DD);
			// base.IsRbAuto is read once here, so this key is enabled only if RB auto mode was on
			// when the panel was built.
			this.AddAutoDetManSoftKey(Agilent.SA.Measurements.Lte.LteResources.FormatNPucch1, autoDetectPucchParams, base.IsRbAuto, 0xE5AE3);
			base.HelpContext = 0xE2DC0;
			base.Title = Agilent.SA.Measurements.Lte.LteResources.PucchParams;
		}

		/// <summary>
		/// Builds a two-state rotary key with the elements AutoDet then Man, bound to the given
		/// boolean. UserEnabled is always true, while Enabled comes from the caller. The key is
		/// labelled, added to the panel and returned.
		/// </summary>
		private IRotarySoftKeyInfo AddAutoDetManSoftKey(string multilineLabel, IBooleanParameter boolParameter, bool isActive, int helpContext)
		{
			IRotarySoftKeyInfo rotarySoftKeyInfo = null;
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

		/// <summary>
		/// Lists the nine property names, one for each parameter the constructor creates.
		/// </summary>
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

		/// <summary>
		/// The focus target is SyncSlot on every page.
		/// </summary>
		protected override string FocusProperty
		{
			get
			{
				return base.GetFocusProperty("SyncSlot");
			}
		}
	}
}
