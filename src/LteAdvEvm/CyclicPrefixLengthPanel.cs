/*
 * Builds a soft-key panel that picks the cyclic prefix length mode (auto, normal or extended) for
 * one component carrier of the LTE-Advanced EVM measurement. The constructor first creates and
 * configures the three keys and resolves the selected carrier's parameter dictionary. It then
 * groups the keys into one one-of-N list bound to that carrier's DemodLTECpLengthMode parameter. A
 * handler on the carrier-selection parameter re-resolves the carrier dictionary and rebinds the
 * group, so the keys write to whichever carrier is currently selected.
 */
using System.Resources;
using System.Reflection;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Dsp;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Types;
using Agilent.SA.Vsa;
using Keysight.SA.Data;
using Agilent.SA.Measurements.LteAdvTxp;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    #region Cyclic Prefix Softpanel

    /// <summary>
    /// EVM Cyclic prefix length panel
    /// </summary>
    class CyclicPrefixLengthPanel : SoftPanelInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Dictionary</param>
        public CyclicPrefixLengthPanel(IDataDictionary data)
            : base(data)
        {
            // Must run before the group is built, because it assigns the three key fields and
            // _dataDictionaryCC. Without it, the array and the binding below would read null
            // fields.
            InitializePanel();
            //Layer up OneOfN keys
            OneOfNInfoList oneOfN = new OneOfNInfoList(new[] { _auto, _normal, _extended});
            // Binds to the selected carrier; rebound when the panel is shown and whenever the
            // selection changes.
            oneOfN.BindParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTECpLengthMode");
            OneOfNInfoListCollection.Add(oneOfN);
            // Hooks the carrier-selection parameter's AfterValueChanged event to the rebinding
            // handler below.
            AddEventInfo(_SelectedCC, SelectedCC_ValueChanged, "AfterValueChanged", true);
        }

        private void SelectedCC_ValueChanged(object sender, System.EventArgs e)
        {
            // The carrier enum value is cast to an index into LteAdvParamSet, so carrier value 1
            // selects entry 1 and that carrier's dictionary. LteAdvParamSet needs an entry for
            // every selectable carrier.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);
            // Index 0 is the group added in the constructor, the only group this class adds.
            OneOfNInfoListCollection[0].BindParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTECpLengthMode");
        }

        /// <summary>
        /// Creates and adds key objects to the panel
        /// </summary>
        private void InitializePanel()
        {
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);
            _direction = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");

            // The help topic is fixed at construction from the link direction. Downlink gets one
            // topic, and Uplink or any other value gets the other.
            HelpContext = (LteLinkType)_direction.Value == LteLinkType.Downlink ? HelpIDs.MenuTree_S01_0506_01 : HelpIDs.MenuTree_S01_0506_04;

            Title = LteResources.CPLength;

            // Create instances of the buttons
            _auto = SoftKeyInfoFactory.CreateInstance(_auto);
            _normal = SoftKeyInfoFactory.CreateInstance(_normal);
            _extended = SoftKeyInfoFactory.CreateInstance(_extended);

            // Configure the buttons
            _auto.LabelText1 = LteResources.CPLengthModeAuto;
            _auto.Name = _auto.ToString();
            // ButtonData is the LteCpLengthMode value this key stands for within the bound
            // one-of-N group.
            _auto.ButtonData = LteCpLengthMode.Auto;
            // All three keys use ReturnToPrevious as their branch context, so each choice branches
            // back the same way.
            _auto.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _auto.HelpContext = HelpIDs.MenuTree_S01_0506_07;
            Add(_auto);

            _normal.LabelText1 = LteResources.Normal;
            _normal.Name = _normal.ToString();
            _normal.ButtonData = LteCpLengthMode.Normal;
            _normal.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _normal.HelpContext = HelpIDs.MenuTree_S01_0506_08;
            Add(_normal);

            _extended.LabelText1 = LteResources.CPLengthModeExtended;
            _extended.Name = _extended.ToString();
            _extended.ButtonData = LteCpLengthMode.Extended;
            _extended.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _extended.HelpContext = HelpIDs.MenuTree_S01_0506_09;
            Add(_extended);
        }

        #region Private members
        private IOneOfNSelectionSoftKeyInfo _auto = null;
        private IOneOfNSelectionSoftKeyInfo _normal = null;
        private IOneOfNSelectionSoftKeyInfo _extended = null;

        private IEnumParameter _SelectedCC;
        private IDataDictionary _dataDictionaryCC;
        private IEnumParameter _direction;

        #endregion
        /// <summary>
        /// Resource manager for lte measurement
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            // A new ResourceManager is built on every read of this property, so repeated reads get
            // separate instances.
            get { return new ResourceManager("Agilent.SA.MeasCore.VxaMeas.LteMeasurement.LteResources", Assembly.GetAssembly(typeof(LteResources))); }
        }
    }

    #endregion  //Cyclic Prefix Softpanel

}
