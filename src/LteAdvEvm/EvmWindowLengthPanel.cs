/*
 * Builds the EVM window length panel for the selected carrier: a one-of-N pair of keys,
 * 3GPP-compatible or Custom, bound to the carrier's DemodLTEEvmWindowLengthMode. The Custom key
 * also edits the integer sample length DemodLTEEvmWindowLengthSamp. InitializePanel binds to the
 * carrier selected at construction, and ConnectEvents rebinds to the carrier selected when the
 * panel opens. While the panel is open, a carrier-selection handler rebinds the group and the
 * custom length to the new carrier and marks the key that matches its mode.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Types;
using System.Resources;
using System.Reflection;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	/// <summary>
	/// EVM window length soft panel
	/// </summary>
	class EvmWindowLengthPanel : VsaSoftPanelInfo
	{
		#region Constructor

        public EvmWindowLengthPanel(IDataDictionary data) : base(data) { }

		#endregion

		#region Panel Initialization

		/// <summary>
		/// Initializes and connects soft keys, Softpanel, and bindings
		/// </summary>
		protected override void InitializePanel()
		{
			base.InitializePanel();

            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // Resolves the per-carrier dictionary by using the selected carrier's value as an
            // index into LteAdvParamSet.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);



            _3gpp.ButtonStyle = ImmediateActionStyle.OneOfN;
			_3gpp.ButtonData = LteEvmWindowLength._3GPPCompatible;
			_3gpp.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_3gpp.HelpContext = 930805;
			Add(_3gpp);
			
			// The Custom key is both a one-of-N member and an active function that carries the
			// sample-length parameter.
			_custom.ButtonStyle = ActiveOneOfNSelectionStyle.NormalOneOfN;
			_custom.ButtonData = LteEvmWindowLength.Custom;
            _custom.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEEvmWindowLengthSamp");
			_custom.HelpContext = 930815;
			Add(_custom);

			OneOfNInfoList oneOfN = new OneOfNInfoList();
			oneOfN.AddRange(new ISoftKeyInfo[] { _3gpp, _custom });
            oneOfN.BindParameter = _dataDictionaryCC["DemodLTEEvmWindowLengthMode"] as IParameter;
			OneOfNInfoListCollection.Add(oneOfN);
			// Stored so ConnectEvents and the carrier handler can rebind the group.
			_oneOfN = oneOfN;

			HelpContext = 930804;
		}

		/// <summary>
		/// Resource manager for lte measurement
		/// </summary>
		protected ResourceManager ResourceMgr
		{
			get { return new ResourceManager("Agilent.SA.MeasCore.VxaMeas.LteMeasurement.LteResources", Assembly.GetAssembly(typeof(LteResources))); }
		}

		/// <summary>
		/// Called when panel is opened. Connects event handlers
		/// </summary>
		protected override void ConnectEvents()
		{
			// Re-resolved here because the carrier selection can change while the panel is closed.
			// The bindings are refreshed before base.ConnectEvents runs.
			_dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);
			_custom.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEEvmWindowLengthSamp");
			_oneOfN.BindParameter = _dataDictionaryCC["DemodLTEEvmWindowLengthMode"] as IParameter;
			base.ConnectEvents();
			IEnumParameter evmWindowLengthModeParam = _dataDictionaryCC["DemodLTEEvmWindowLengthMode"] as IEnumParameter;
			// Null when the entry is missing or is not an enum parameter; in that case the active
			// function is left untouched.
			if (evmWindowLengthModeParam != null)
			{
				// In Custom mode, the Custom key becomes the active function so its sample length
				// is ready to edit. Otherwise the parent container's active function is cleared,
				// if the parent is a SoftPanelContainer.
				if ((LteEvmWindowLength)evmWindowLengthModeParam.Value == LteEvmWindowLength.Custom)
				{
					ActiveFunction = _custom;
				}
				else
				{
					SoftPanelContainer activeParent = ParentControl as SoftPanelContainer;
					if (activeParent != null)
						activeParent.ActiveFunction.SelectedObject = null;
				}
			}
            // Subscribed after the mode check, so that check uses the carrier selected when
            // the panel opens.
            _SelectedCC.AfterValueChanged += SelectedCC_ValueChanged;
        }

        /// <summary>
        /// Called when panel is closed. Disconnects event handlers
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _SelectedCC.AfterValueChanged -= SelectedCC_ValueChanged;
        }


        /// <summary>
        /// Switches to the newly selected carrier's dictionary and rebinds the one-of-N group
        /// to that carrier's mode.
        /// </summary>
        private void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            // The sender is _SelectedCC, the only parameter this handler is attached to, and its
            // value is the new carrier index.
            int ccIndex = (int)((IEnumParameter)sender).Value;
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            _oneOfN.BindParameter = _dataDictionaryCC["DemodLTEEvmWindowLengthMode"] as IParameter;

            UpdatePanelContextParams();
        }

        private void UpdatePanelContextParams()
        {
            _custom.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEEvmWindowLengthSamp");
            IEnumParameter evmWindowLengthModeParam = _dataDictionaryCC["DemodLTEEvmWindowLengthMode"] as IEnumParameter;
            // Explicit key states show the new carrier's mode; a value other than the two cases
            // leaves them as they were.
            switch ((LteEvmWindowLength)evmWindowLengthModeParam.Value)
            {
                case LteEvmWindowLength._3GPPCompatible:
                    _3gpp.KeyState = SoftKeyStates.Selected;
                    _custom.KeyState = SoftKeyStates.NotSelected;
                    break;
                case LteEvmWindowLength.Custom:
                    _3gpp.KeyState = SoftKeyStates.NotSelected;
                    _custom.KeyState = SoftKeyStates.Selected;
                    break;
            }
        }

        #endregion // Event

        #region Private members
        private IOneOfNSelectionSoftKeyInfo _3gpp = null;
		private IActiveOneOfNSelectionSoftKeyInfo _custom = null;

        private IEnumParameter _SelectedCC;
        private IDataDictionary _dataDictionaryCC;
        private OneOfNInfoList _oneOfN;

        #endregion
    }
}
