using Agilent.Vsa.LTE;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	/// <summary>
	/// Softkey panel for the uplink shared channel: active state, DMRS settings, frequency hopping
	/// and slot sync.
	/// </summary>
	internal class UlPuschChannelPanel : EditMappingBase
	{
		private IBooleanParameter _puschActive;
		private IEnumParameter _freqHopping;
		private IEnumParameter _freqHoppingMode;
		private IIntParameter _freqHoppingOffset;
		private IIntParameter _numSubband;

		public UlPuschChannelPanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			IBooleanParameter booleanParameter = this.CreateParameter<BooleanParameter>("Active", Agilent.SA.Measurements.Lte.LteResources.PuschActive);
			IBooleanParameter booleanParameter2 = this.CreateParameter<BooleanParameter>("UseChannelParams", Agilent.SA.Measurements.Lte.LteResources.DmrsParams);
			IIntParameter intParameter = this.CreateIntParameter("n_dmrs1", Agilent.SA.Measurements.Lte.LteResources.NDmrs1);
			IIntParameter intParameter2 = this.CreateIntParameter("DeltaSS", Agilent.SA.Measurements.Lte.LteResources.DeltaSs);
			IBooleanParameter booleanParameter3 = this.CreateParameter<BooleanParameter>("UseCSFromDCI", Agilent.SA.Measurements.Lte.LteResources.CSFromDci);
			IIntParameter intParameter3 = this.CreateIntParameter("CSFieldFromDCI", Agilent.SA.Measurements.Lte.LteResources.CSField);
			IIntParameter intParameter4 = this.CreateIntParameter("LayerIdx", Agilent.SA.Measurements.Lte.LteResources.LayerIndex);
			IIntParameter intParameter5 = this.CreateIntParameter("n_dmrs2", Agilent.SA.Measurements.Lte.LteResources.NDmrs2);
			IEnumParameter enumParameter = this.CreateEnumParameter("OCC", Agilent.SA.Measurements.Lte.LteResources.OCC, typeof(LteOCC));
			IEnumParameter enumParameter2 = this.CreateEnumParameter("FreqHoppingPattern", Agilent.SA.Measurements.Lte.LteResources.FrequencyHoppingKeyLabel, typeof(LteFreqHoppingPattern));
			IEnumParameter enumParameter3 = this.CreateEnumParameter("FreqHoppingMode", Agilent.SA.Measurements.Lte.LteResources.FrequencyHoppingKeyLabel, typeof(LteFreqHoppingMode));
			IIntParameter intParameter6 = this.CreateIntParameter("FreqHoppingOffset", Agilent.SA.Measurements.Lte.LteResources.HoppingOffset);
			IIntParameter intParameter7 = this.CreateIntParameter("n_sb", Agilent.SA.Measurements.Lte.LteResources.NumSubbandKeyLabel);
			IIntParameter intParameter8 = this.CreateIntParameter("SyncSlot", Agilent.SA.Measurements.Lte.LteResources.SyncSlot);
			IBooleanParameter booleanParameter4 = this.CreateParameter<BooleanParameter>("AutoSync", Agilent.SA.Measurements.Lte.LteResources.SyncSlot);
			// Only the parameters read later in AdjustKeyState are kept in fields; the rest live
			// only in the couplings and keys.
			this._puschActive = booleanParameter;
			this._freqHopping = enumParameter2;
			this._freqHoppingMode = enumParameter3;
			this._freqHoppingOffset = intParameter6;
			this._numSubband = intParameter7;
			// Active gates every parameter on the panel except the three cyclic-shift, layer and
			// OCC settings, which are gated only by UseChannelParams below.
			this.SetCoupling(booleanParameter, new IParameter[]
			{
				booleanParameter2,
				intParameter,
				intParameter5,
				intParameter2,
				enumParameter2,
				enumParameter3,
				intParameter6,
				intParameter7,
				intParameter8,
				booleanParameter4
			});
			this.SetCoupling(booleanParameter2, new IParameter[]
			{
				intParameter,
				intParameter5,
				intParameter2,
				booleanParameter3,
				intParameter3,
				intParameter4,
				enumParameter
			});
			// Menu order must follow the LteFreqHoppingPattern members, with Off first; each
			// choice needs a matching entry in keyHelpContext.
			string[] menuChoices = new string[]
			{
				Agilent.SA.Measurements.Lte.LteResources.Off,
				Agilent.SA.Measurements.Lte.LteResources.FreqHopPatternType1P025Label,
				Agilent.SA.Measurements.Lte.LteResources.FreqHopPatternType1M025Label,
				Agilent.SA.Measurements.Lte.LteResources.FreqHopPatternType1P05Label,
				Agilent.SA.Measurements.Lte.LteResources.FreqHopPatternType2Label
			};
			int[] keyHelpContext = new int[]
			{
				0xE2DDC,
				0xE2DDC,
				0xE2DDC,
				0xE2DDC,
				0xE2DDC
			};
			// Two choices with two help contexts; both arrays must keep the same length.
			string[] menuChoices2 = new string[]
			{
				Agilent.SA.Measurements.Lte.LteResources.FreqHopModeInterLabel,
				Agilent.SA.Measurements.Lte.LteResources.FreqHopModeIntraInterLabel
			};
			int[] keyHelpContext2 = new int[]
			{
				0xE5B07,
				0xE5B07
			};
			this.AddOnOffSoftKey(Agilent.SA.Measurements.Lte.LteResources.PuschActive, booleanParameter, 0xE5B03);
			this.AddOnOffSoftKey(Agilent.SA.Measurements.Lte.LteResources.DmrsParams, booleanParameter2, 0xE33D4);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.NDmrs1, intParameter, 0xE2DC8);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.DeltaSs, intParameter2, 0xE33D6);
			this.AddPageBreak();
			this.AddOnOffSoftKey(Agilent.SA.Measurements.Lte.LteResources.CSFromDci, booleanParameter3, 0xD700);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.CSField, intParameter3, 0xD701);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.LayerIndex, intParameter4, 0xD702);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.NDmrs2, intParameter5, 0xD703);
			string[] menuChoices3 = new string[]
			{
				Agilent.SA.Measurements.Lte.LteResources.PlusOnePlusOne,
				Agilent.SA.Measurements.Lte.LteResources.PlusOneMinusOne
			};
			int[] keyHelpContext3 = new int[]
			{
				0xD703,
				0xD703
			};
			// OCC reuses help context 0xD703, the same one as the n_dmrs2 key.
			this.AddOneOfNMenuSoftKey(Agilent.SA.Measurements.Lte.LteResources.OCC, enumParameter, 0xD703, menuChoices3, null, menuChoices3, keyHelpContext3);
			this.AddPageBreak();
			this.AddOneOfNMenuSoftKey(Agilent.SA.Measurements.Lte.LteResources.FrequencyHoppingKeyLabel, enumParameter2, 0xE5B07, menuChoices, null, menuChoices, keyHelpContext);
			this.AddOneOfNMenuSoftKey(Agilent.SA.Measurements.Lte.LteResources.FreqHoppingModeKeyLabel, enumParameter3, 0xE5B07, menuChoices2, null, menuChoices2, keyHelpContext2);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.HoppingOffset, intParameter6, 0xE5B0E);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.NumSubbandKeyLabel, intParameter7, 0xE5B0F);
			this.AddActiveFunctionAutoManSoftKey(Agilent.SA.Measurements.Lte.LteResources.SyncSlot, intParameter8, booleanParameter4, 0x8F4AB3);
			base.HelpContext = 0xE2DC0;
			base.Title = Agilent.SA.Measurements.Lte.LteResources.PuschParams;
			// The two Symmetric2x2 hopping patterns are offered only at 50, 75 or 100 resource
			// blocks and disabled at 6, 15 or 25. Any other bandwidth leaves them unchanged. Each
			// case returns, ending the constructor, so code placed after this switch would not
			// run.
			if (base.Description != null)
			{
				switch (base.Description.Bandwidth)
				{
				case LteBandwidthType.Nrb_6:
				case LteBandwidthType.Nrb_15:
				case LteBandwidthType.Nrb_25:
					enumParameter2.Members[LteFreqHoppingPattern.Symmetric2x2P0250].Enabled = false;
					enumParameter2.Members[LteFreqHoppingPattern.Symmetric2x2N0250].Enabled = false;
					return;
				case LteBandwidthType.Nrb_50:
				case LteBandwidthType.Nrb_75:
				case LteBandwidthType.Nrb_100:
					enumParameter2.Members[LteFreqHoppingPattern.Symmetric2x2P0250].Enabled = true;
					enumParameter2.Members[LteFreqHoppingPattern.Symmetric2x2N0250].Enabled = true;
					return;
				default:
					return;
				}
			}
		}

		/// <summary>
		/// UseCSFromDCI is listed twice.
		/// </summary>
		protected override string[] ShadowProperties
		{
			get
			{
				return new string[]
				{
					"Active",
					"UseChannelParams",
					"n_dmrs1",
					"DeltaSS",
					"UseCSFromDCI",
					"UseCSFromDCI",
					"CSFieldFromDCI",
					"LayerIdx",
					"n_dmrs2",
					"OCC",
					"FreqHoppingPattern",
					"FreqHoppingMode",
					"FreqHoppingOffset",
					"n_sb",
					"SyncSlot",
					"AutoSync"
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

		/// <summary>
		/// While PUSCH is active: hopping Off disables mode, offset and subband count; Subband
		/// enables all three; any other pattern enables mode and offset but not the subband count.
		/// When PUSCH is inactive nothing is changed here.
		/// </summary>
		protected override void AdjustKeyState()
		{
			base.AdjustKeyState();
			if (this._puschActive.Value)
			{
				switch ((LteFreqHoppingPattern)((IDataObject)this._freqHopping).Value)
				{
					case LteFreqHoppingPattern.Off:
						this._freqHoppingMode.Enabled = false;
						this._freqHoppingOffset.Enabled = false;
						this._numSubband.Enabled = false;
						return;
					case LteFreqHoppingPattern.Subband:
						this._freqHoppingMode.Enabled = true;
						this._freqHoppingOffset.Enabled = true;
						this._numSubband.Enabled = true;
						return;
				}
				this._freqHoppingMode.Enabled = true;
				this._freqHoppingOffset.Enabled = true;
				this._numSubband.Enabled = false;
			}
		}
	}
}
