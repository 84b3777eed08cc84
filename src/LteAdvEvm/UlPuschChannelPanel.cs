/*
 * Builds the PUSCH parameter panel for an uplink user, covering DMRS values, cyclic shift from
 * DCI, layer index, OCC, frequency hopping and the sync slot, laid out over three pages. Two
 * couplings are set up: Active heads the DMRS numbers, hopping and sync parameters, and
 * UseChannelParams heads the DMRS and DCI-related ones. The constructor also enables or disables
 * the two 0.25 symmetric hopping patterns according to the description's bandwidth. AdjustKeyState
 * then uses the fields kept here to enable hopping mode, offset and subband count according to the
 * selected hopping pattern.
 */
using Agilent.Vsa.LTE;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	internal class UlPuschChannelPanel : EditMappingBase
	{
		/// <summary>
		/// These fields are kept only so AdjustKeyState can read Active and the pattern, and enable
		/// or disable the three dependent hopping parameters.
		/// </summary>
		private IBooleanParameter _puschActive;
		private IEnumParameter _freqHopping;
		private IEnumParameter _freqHoppingMode;
		private IIntParameter _freqHoppingOffset;
		private IIntParameter _numSubband;

		public UlPuschChannelPanel(IDataDictionary data, object[] args)
			: base(data, args)
		{
			IBooleanParameter active = this.CreateParameter<BooleanParameter>("Active", Agilent.SA.Measurements.Lte.LteResources.PuschActive);
			IBooleanParameter useChannelParams = this.CreateParameter<BooleanParameter>("UseChannelParams", Agilent.SA.Measurements.Lte.LteResources.DmrsParams);
			IIntParameter nDmrs1 = this.CreateIntParameter("n_dmrs1", Agilent.SA.Measurements.Lte.LteResources.NDmrs1);
			IIntParameter deltaSs = this.CreateIntParameter("DeltaSS", Agilent.SA.Measurements.Lte.LteResources.DeltaSs);
			IBooleanParameter useCsFromDci = this.CreateParameter<BooleanParameter>("UseCSFromDCI", Agilent.SA.Measurements.Lte.LteResources.CSFromDci);
			IIntParameter csFieldFromDci = this.CreateIntParameter("CSFieldFromDCI", Agilent.SA.Measurements.Lte.LteResources.CSField);
			IIntParameter layerIdx = this.CreateIntParameter("LayerIdx", Agilent.SA.Measurements.Lte.LteResources.LayerIndex);
			IIntParameter nDmrs2 = this.CreateIntParameter("n_dmrs2", Agilent.SA.Measurements.Lte.LteResources.NDmrs2);
			IEnumParameter occ = this.CreateEnumParameter("OCC", Agilent.SA.Measurements.Lte.LteResources.OCC, typeof(LteOCC));
			IEnumParameter freqHoppingPattern = this.CreateEnumParameter("FreqHoppingPattern", Agilent.SA.Measurements.Lte.LteResources.FrequencyHoppingKeyLabel, typeof(LteFreqHoppingPattern));
			// The pattern and mode parameters share one label at creation; their keys below get
			// separate labels.
			IEnumParameter freqHoppingMode = this.CreateEnumParameter("FreqHoppingMode", Agilent.SA.Measurements.Lte.LteResources.FrequencyHoppingKeyLabel, typeof(LteFreqHoppingMode));
			IIntParameter freqHoppingOffset = this.CreateIntParameter("FreqHoppingOffset", Agilent.SA.Measurements.Lte.LteResources.HoppingOffset);
			IIntParameter nSb = this.CreateIntParameter("n_sb", Agilent.SA.Measurements.Lte.LteResources.NumSubbandKeyLabel);
			IIntParameter syncSlot = this.CreateIntParameter("SyncSlot", Agilent.SA.Measurements.Lte.LteResources.SyncSlot);
			IBooleanParameter autoSync = this.CreateParameter<BooleanParameter>("AutoSync", Agilent.SA.Measurements.Lte.LteResources.SyncSlot);
			this._puschActive = active;
			this._freqHopping = freqHoppingPattern;
			this._freqHoppingMode = freqHoppingMode;
			this._freqHoppingOffset = freqHoppingOffset;
			this._numSubband = nSb;
			// UseCSFromDCI, CSFieldFromDCI, LayerIdx and OCC are not in this list; they are
			// coupled only through UseChannelParams below.
			this.SetCoupling(active, new IParameter[]
			{
				useChannelParams,
				nDmrs1,
				nDmrs2,
				deltaSs,
				freqHoppingPattern,
				freqHoppingMode,
				freqHoppingOffset,
				nSb,
				syncSlot,
				autoSync
			});
			this.SetCoupling(useChannelParams, new IParameter[]
			{
				nDmrs1,
				nDmrs2,
				deltaSs,
				useCsFromDci,
				csFieldFromDci,
				layerIdx,
				occ
			});
			// There are five hopping-pattern choices: Off, three Type1 offsets and Type2.
			string[] menuChoices = new string[]
			{
				Agilent.SA.Measurements.Lte.LteResources.Off,
				Agilent.SA.Measurements.Lte.LteResources.FreqHopPatternType1P025Label,
				Agilent.SA.Measurements.Lte.LteResources.FreqHopPatternType1M025Label,
				Agilent.SA.Measurements.Lte.LteResources.FreqHopPatternType1P05Label,
				Agilent.SA.Measurements.Lte.LteResources.FreqHopPatternType2Label
			};
			// All five pattern choices share one help context, as do the two mode choices below.
			int[] keyHelpContext = new int[]
			{
				0xE2DDC,
				0xE2DDC,
				0xE2DDC,
				0xE2DDC,
				0xE2DDC
			};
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
			this.AddOnOffSoftKey(Agilent.SA.Measurements.Lte.LteResources.PuschActive, active, 0xE5B03);
			this.AddOnOffSoftKey(Agilent.SA.Measurements.Lte.LteResources.DmrsParams, useChannelParams, 0xE33D4);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.NDmrs1, nDmrs1, 0xE2DC8);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.DeltaSs, deltaSs, 0xE33D6);
			this.AddPageBreak();
			this.AddOnOffSoftKey(Agilent.SA.Measurements.Lte.LteResources.CSFromDci, useCsFromDci, 0xD700);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.CSField, csFieldFromDci, 0xD701);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.LayerIndex, layerIdx, 0xD702);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.NDmrs2, nDmrs2, 0xD703);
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
			this.AddOneOfNMenuSoftKey(Agilent.SA.Measurements.Lte.LteResources.OCC, occ, 0xD703, menuChoices3, null, menuChoices3, keyHelpContext3);
			this.AddPageBreak();
			// The third page holds the hopping keys and the sync slot.
			this.AddOneOfNMenuSoftKey(Agilent.SA.Measurements.Lte.LteResources.FrequencyHoppingKeyLabel, freqHoppingPattern, 0xE5B07, menuChoices, null, menuChoices, keyHelpContext);
			this.AddOneOfNMenuSoftKey(Agilent.SA.Measurements.Lte.LteResources.FreqHoppingModeKeyLabel, freqHoppingMode, 0xE5B07, menuChoices2, null, menuChoices2, keyHelpContext2);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.HoppingOffset, freqHoppingOffset, 0xE5B0E);
			this.AddActiveFunctionSoftKey(Agilent.SA.Measurements.Lte.LteResources.NumSubbandKeyLabel, nSb, 0xE5B0F);
			this.AddActiveFunctionAutoManSoftKey(Agilent.SA.Measurements.Lte.LteResources.SyncSlot, syncSlot, autoSync, 0x8F4AB3);
			base.HelpContext = 0xE2DC0;
			base.Title = Agilent.SA.Measurements.Lte.LteResources.PuschParams;
			// Each case returns and so ends the constructor, so anything added later must go above
			// this block. For example, Nrb_25 disables both 0.25 symmetric patterns, Nrb_100
			// enables them, and any other bandwidth leaves them unchanged.
			if (base.Description != null)
			{
				switch (base.Description.Bandwidth)
				{
				case LteBandwidthType.Nrb_6:
				case LteBandwidthType.Nrb_15:
				case LteBandwidthType.Nrb_25:
					freqHoppingPattern.Members[LteFreqHoppingPattern.Symmetric2x2P0250].Enabled = false;
					freqHoppingPattern.Members[LteFreqHoppingPattern.Symmetric2x2N0250].Enabled = false;
					return;
				case LteBandwidthType.Nrb_50:
				case LteBandwidthType.Nrb_75:
				case LteBandwidthType.Nrb_100:
					freqHoppingPattern.Members[LteFreqHoppingPattern.Symmetric2x2P0250].Enabled = true;
					freqHoppingPattern.Members[LteFreqHoppingPattern.Symmetric2x2N0250].Enabled = true;
					return;
				default:
					return;
				}
			}
		}

		/// <summary>
		/// These are the property names the panel shadows; each matches a parameter created in the
		/// constructor.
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

		/// <summary>
		/// Runs the base key-state logic first, then overrides the hopping parameters only while
		/// PUSCH is Active. For example, Off disables mode, offset and subband count, and Subband
		/// enables all three. Any other pattern enables mode and offset but not the subband count.
		/// </summary>
		protected override void AdjustKeyState()
		{
			base.AdjustKeyState();
			if (this._puschActive.Value)
			{
				// Value is read through IDataObject as an object and cast to the hopping-pattern
				// enum.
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
				// This point is reached for every pattern other than Off and Subband.
				this._freqHoppingMode.Enabled = true;
				this._freqHoppingOffset.Enabled = true;
				this._numSubband.Enabled = false;
			}
		}
	}
}
