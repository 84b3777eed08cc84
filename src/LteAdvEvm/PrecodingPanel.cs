/*
 * Builds the precoding edit panel for one downlink user. Five parameters (precoding, layers,
 * codewords, CDD, codebook index) are created by name and each is exposed through a soft key.
 * AdjustButtonsEnabled sets each parameter's Enabled state from Description.TxPorts, the precoding
 * value, the layer count and the user's UERS flag. It runs when the context becomes active and
 * after precoding or layer-count changes. Those change handlers are attached in ConnectEvents and
 * removed in DisconnectEvents.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.Vsa.LTE;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	internal class PrecodingPanel : EditMappingBase
	{
		private IEnumParameter _precodingParam;
		private IIntParameter _numLayersParam;
		private IIntParameter _numCodewordsParam;
		private IEnumParameter _cddParam;
		private IIntParameter _codebookIndexParam;
		private bool _uersActive;

		public PrecodingPanel(IDataDictionary data, object[] args) : base(data, args)
		{
			// args needs at least two entries, and args[1] must be a _LteDownlinkUser; otherwise
			// an ArgumentException with no message is thrown.
			if (args.Length > 1)
			{
				var downlinkUser = args[1] as _LteDownlinkUser;
				if (downlinkUser != null)
				{
					// The flag is copied once, so later changes on the user object do not reach
					// AdjustButtonsEnabled.
					_uersActive = downlinkUser.UERSActive;
				}
				else
				{
					throw new ArgumentException();
				}
			}
			else
			{
				throw new ArgumentException();
			}

			// These parameter names match the ShadowProperties list entry for entry.
			_precodingParam = CreateEnumParameter("Precoding",
				LteResources.Precoding, typeof(LtePrecodingType));
			_numLayersParam = CreateIntParameter("NumOfLayers", LteResources.NumLayersKeyLabel);
			_numCodewordsParam = CreateIntParameter("NumOfCodeWords", LteResources.NumCodewordsKeyLabel);
			_cddParam = CreateEnumParameter("CDD", LteResources.PrecodingCdd,
				typeof(LteCDDType));
			_codebookIndexParam = CreateIntParameter("CodeBookIdx", LteResources.CodebookIndex);

			// Key labels and readback labels sit at the same index for the same choice; only the
			// third label differs between them.
			var precodingSoftKeys = new[]
			{
				LteResources.Off,
				LteResources.TxDiversity,
				LteResources.SpatialMultiplexingKeyLabel
			};
			var precodingSoftKeysReadback = new[]
			{
				LteResources.Off,
				LteResources.TxDiversity,
				LteResources.SpatialMultiplexingReadback
			};
			var cddSoftKeys = new[]
			{
				LteResources.WithoutCdd,
				LteResources.LargeDelayCddKeyLabel
			};
			var cddSoftKeysReadback = new[]
			{
				LteResources.WithoutCddReadback,
				LteResources.LargeDelayCdd
			};
			// Help contexts step by 2 from 939198 + 1591 = 940789: layers 940791, codewords
			// 940793, CDD 940795, codebook index 940797.
			const int preCodingHelpContext = 939198 + 1591;
			const int precodingNumLayersKeyHelpContext = preCodingHelpContext + 2;
			const int precodingNumCodewordsKeyHelpContext = preCodingHelpContext + 4;
			const int precodingCddKeyHelpContext = preCodingHelpContext + 6;
			const int precodingCodebookIndexKeyHelpContext = preCodingHelpContext + 8;

			AddOneOfNMenuSoftKey(LteResources.Precoding, _precodingParam, preCodingHelpContext, precodingSoftKeys, 
				readbackKeyLabels: precodingSoftKeysReadback);
			AddActiveFunctionSoftKey(LteResources.NumLayersKeyLabel, _numLayersParam, precodingNumLayersKeyHelpContext);
			AddActiveFunctionSoftKey(LteResources.NumCodewordsKeyLabel, _numCodewordsParam, precodingNumCodewordsKeyHelpContext);
			AddOneOfNMenuSoftKey(LteResources.PrecodingCdd, _cddParam, precodingCddKeyHelpContext, cddSoftKeys, 
				readbackKeyLabels: cddSoftKeysReadback);
			AddActiveFunctionSoftKey(LteResources.CodebookIndex, _codebookIndexParam, precodingCodebookIndexKeyHelpContext);

			Title = LteResources.Precoding;
			HelpContext = 929198;
		}

		protected override string[] ShadowProperties
		{
			// A new array is built on every read.
			get { return new[] { "Precoding", "NumOfLayers", "NumOfCodeWords", "CDD", "CodeBookIdx" }; }
		}

		protected override void OnActiveContext(object sender, EventArgs e)
		{
			// The base handling runs first, so the enabled states are computed from the values for
			// the context that has just become active.
			base.OnActiveContext(sender, e);
			AdjustButtonsEnabled();
		}

		/// <summary>
		/// Only precoding and layer count feed into AdjustButtonsEnabled, so only these two are
		/// watched. Removal works because delegates built from the same method and target compare
		/// equal.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			EventHandler handler = OnParamValueChanged;
			_precodingParam.AfterValueChanged += handler;
			_numLayersParam.AfterValueChanged += handler;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			EventHandler handler = OnParamValueChanged;
			_precodingParam.AfterValueChanged -= handler;
			_numLayersParam.AfterValueChanged -= handler;
		}

		private void OnParamValueChanged(object sender, EventArgs e)
		{
			AdjustButtonsEnabled();
		}

		/// <summary>
		/// Example: with TxPorts 2, precoding Tm4, 2 layers and UERS active, every parameter is
		/// enabled except codebook index. With TxPorts 1, all five are disabled.
		/// </summary>
		private void AdjustButtonsEnabled()
		{
			bool show = Description.TxPorts > 1;
			bool tm4 = (LtePrecodingType) _precodingParam.Value == LtePrecodingType.Tm4;
			bool multiLayer = _numLayersParam.Value > 1;
			_precodingParam.Enabled = show;
			_numLayersParam.Enabled = show && tm4;
			_numCodewordsParam.Enabled = show && tm4 && multiLayer;
			_cddParam.Enabled = show && tm4 && multiLayer;
			_codebookIndexParam.Enabled = show && tm4 && !_uersActive;
		}
	}
}
