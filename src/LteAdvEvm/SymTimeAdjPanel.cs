/*
 * Sets how the symbol time adjustment is chosen for the selected component carrier. Five immediate
 * keys each stand for a fixed LteSymbolTimeAdj mode, and a sixth numeric key stands for the
 * FFT-size mode and also edits a numeric adjustment value. All six form one one-of-N group bound
 * to the carrier's mode parameter, while the numeric key is bound separately to the carrier's
 * adjustment value. A carrier change looks up the dictionary again, moves both bindings to it and
 * resets the key marks to that carrier's mode. ConnectEvents makes the numeric key the active
 * function only in FFT-size mode.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Measurements.LTECommon;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;
using System.Resources;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    internal class SymTimeAdjPanel : VsaSoftPanelInfo
    {
        /// <summary>
        /// Each of these five keys carries one LteSymbolTimeAdj value as its ButtonData, which is
        /// the mode it stands for in the group.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _max;
        private IOneOfNSelectionSoftKeyInfo _min;
        private IOneOfNSelectionSoftKeyInfo _start;
        private IOneOfNSelectionSoftKeyInfo _end;
        private IOneOfNSelectionSoftKeyInfo _center;
        /// <summary>
        /// Carries FFT_Size as its ButtonData and is also a numeric entry key bound to the
        /// carrier's adjustment value.
        /// </summary>
        private IActiveOneOfNSelectionSoftKeyInfo _fftSize;

        public SymTimeAdjPanel(IDataDictionary data)
            : base(data)
        {
            // Nothing needed
        }

        private IEnumParameter _SelectedCC;
        /// <summary>
        /// Dictionary of the carrier selected now; both ConnectEvents and UpdatePanelContextParams
        /// read the mode from it.
        /// </summary>
        private IDataDictionary _dataDictionaryCC;

        /// <summary>
        /// Perform any one time only initialization
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // The enum value cast to int indexes LteAdvParamSet; for example, value 0 picks
            // LteAdvParamSet[0].
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>
                (LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

           ResourceManager resMgr = ResourceMgr;

            _max.ButtonStyle = ImmediateActionStyle.OneOfN;
            _max.ButtonData = LteSymbolTimeAdj.Max;
            _max.HelpContext = 930798; // MAX
            this.Add(_max);

            _min.ButtonStyle = ImmediateActionStyle.OneOfN;
            _min.ButtonData = LteSymbolTimeAdj.Min;
            _min.HelpContext = 930799; // MIN
            this.Add(_min);

            _start.ButtonStyle = ImmediateActionStyle.OneOfN;
            _start.ButtonData = LteSymbolTimeAdj.Start;
            _start.HelpContext = 930800; // START
            this.Add(_start);

            _end.ButtonStyle = ImmediateActionStyle.OneOfN;
            _end.ButtonData = LteSymbolTimeAdj.End;
            _end.HelpContext = 930801; // END
            this.Add(_end);

            _center.ButtonStyle = ImmediateActionStyle.OneOfN;
            _center.ButtonData = LteSymbolTimeAdj.Center;
            _center.HelpContext = 930802; // CENTER
            this.Add(_center);

            _fftSize.ButtonStyle = ActiveOneOfNSelectionStyle.Numeric;
            _fftSize.ButtonData = LteSymbolTimeAdj.FFT_Size;
            // Bound to the carrier active at initialization; UpdatePanelContextParams rebinds it,
            // and the mode list below, when the carrier changes.
            _fftSize.SelectedDataParameter = _dataDictionaryCC["DemodLTESymTimeAdjust"] as INumericParameter;
            _fftSize.HelpContext = 930803; // FFT SIZE
            this.Add(_fftSize);

            // Create an OneOfN list out of the key softkeys bound to the "DemodLTESymTimeAdjMode" parameter
            OneOfNInfoList oneOfNList = new OneOfNInfoList();
            // UpdatePanelContextParams reaches this group as OneOfNInfoListCollection[0], so it
            // must stay the first list added. Its six members must also match the cases of that
            // method's switch.
            oneOfNList.AddRange(new ISoftKeyInfo[] { _max, _min, _start, _end, _center, _fftSize });
            oneOfNList.BindParameter = _dataDictionaryCC["DemodLTESymTimeAdjMode"] as IParameter;
            OneOfNInfoListCollection.Add(oneOfNList);

            // Carrier changes are wired here through AddEventInfo rather than in ConnectEvents,
            // which is why this panel has no DisconnectEvents override.
            AddEventInfo(_SelectedCC, SelectedCC_ValueChanged, "AfterValueChanged", true);

            HelpContext = 929348;
        }

        /// <summary>
        /// Used to get the appropriate resource manager for use in this class.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            // Builds a new ResourceManager on every access, for the LteResources base name in the
            // assembly that holds LteResources.
            get
            { return new ResourceManager(@"Agilent.SA.MeasCore.VxaMeas.LteMeasurement.LteResources", typeof(LteResources).Assembly); }
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Reads the mode from the carrier dictionary current at connect time; if the entry is
            // missing or not an enum parameter, the active function is left as it is.
            IEnumParameter parameter = _dataDictionaryCC["DemodLTESymTimeAdjMode"] as IEnumParameter;
            if (parameter != null)
            {
                if ((LteSymbolTimeAdj)parameter.Value == LteSymbolTimeAdj.FFT_Size)
                {
                    // In FFT-size mode the numeric key becomes the active function so its value
                    // can be entered. In any other mode the container's active function selection
                    // is cleared instead, but only when ParentControl is a SoftPanelContainer.
                    ActiveFunction = _fftSize;
                }
                else
                {
                    // Clear the value by setting to null
                    SoftPanelContainer spc = ParentControl as SoftPanelContainer;
                    if (spc != null)
                    {
                        spc.ActiveFunction.SelectedObject = null;
                    }
                }
            }
        }

        private void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            // Sender must be the selected-carrier enum parameter, since its value is cast to the
            // LteAdvParamSet index.
            int selectedValue = (int)((IEnumParameter)sender).Value;
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>
                (LteAdvEvmNameStrings.LteAdvParamSet[selectedValue]);
            // Update the REFERENCED panel context parameters
            UpdatePanelContextParams();
        }

        #region Update Panel Context Parameters

        /// <summary>
        /// Rebinds the numeric key and the mode keys to the new carrier, then clears every key's
        /// state so that at most one key, the one matching that carrier's mode, is marked.
        /// </summary>
        private void UpdatePanelContextParams()
        {
            // The numeric binding and the mode group move together so both refer to the same
            // carrier.
            _fftSize.SelectedDataParameter = _dataDictionaryCC["DemodLTESymTimeAdjust"] as INumericParameter;
            IEnumParameter samplesPerModeParam = _dataDictionaryCC["DemodLTESymTimeAdjMode"] as IEnumParameter;
            // Index 0 is the group built in InitializePanel.
            OneOfNInfoListCollection[0].BindParameter = samplesPerModeParam;
            _max.KeyState = SoftKeyStates.None;
            _min.KeyState = SoftKeyStates.None;
            _start.KeyState = SoftKeyStates.None;
            _end.KeyState = SoftKeyStates.None;
            _fftSize.KeyState = SoftKeyStates.None;
            _center.KeyState = SoftKeyStates.None;
            // For example, if the new carrier's mode is Center, only _center is marked. A value
            // matching no case leaves all six keys cleared.
            switch ((LteSymbolTimeAdj)samplesPerModeParam.Value)
            {
                case LteSymbolTimeAdj.Max:
                    _max.KeyState = SoftKeyStates.ActiveAndHardKeyLabel;
                    break;
                case LteSymbolTimeAdj.Min:
                    _min.KeyState = SoftKeyStates.ActiveAndHardKeyLabel;
                    break;
                case LteSymbolTimeAdj.Start:
                    _start.KeyState = SoftKeyStates.ActiveAndHardKeyLabel;
                    break;
                case LteSymbolTimeAdj.End:
                    _end.KeyState = SoftKeyStates.ActiveAndHardKeyLabel;
                    break;
                case LteSymbolTimeAdj.Center:
                    _center.KeyState = SoftKeyStates.ActiveAndHardKeyLabel;
                    break;
                case LteSymbolTimeAdj.FFT_Size:
                    _fftSize.KeyState = SoftKeyStates.ActiveAndHardKeyLabel;
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
