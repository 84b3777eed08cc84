/*
 * Builds the Method subpanel. It has two selection keys in a one-of-N list bound to the
 * "RrcFilter" boolean: integration bandwidth stands for false and RRC weighting stands for true.
 * MeasSetupPanelInfo watches the same boolean to update its Method readback.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// Subpanel used for the Method softkey
    /// </summary>
    internal class MethodPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _integBw;
        private IOneOfNSelectionSoftKeyInfo _rrcWeight;

        public MethodPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        public MethodPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Must run before the list below is built, or the list would hold null keys.
            InitializePanel();

            var oneOfNInfoList = new Agilent.SA.Application.OneOfNInfoList(new IOneOfNSelectionInfo[]{
                _integBw, _rrcWeight
            });

            //_dataDictionary is a protected member of the parent class
            var mode = _dataDictionary.SafeGet<IBooleanParameter>("RrcFilter");
            // Binding is skipped when the boolean parameter is absent, and the list is still added
            // unbound.
            if (mode != null)
                oneOfNInfoList.BindParameter = mode;

            //OneOfNInfoListCollection is a protected member of the parent class
            OneOfNInfoListCollection.Add(oneOfNInfoList);
        }

        //Private helper function to Create and initialize softkeys and panel
        private void InitializePanel()
        {
            _integBw = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_integBw);
            _rrcWeight = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_rrcWeight);

            // False selects integration bandwidth, matching the IntegBw readback that
            // OnRrcFilterChanged shows for false.
            _integBw.ButtonData = false;
            _integBw.ButtonStyle = ImmediateActionStyle.Regular;
            _integBw.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _integBw.HelpContext = 9034;
            _integBw.KeyState = SoftKeyStates.On;
            _integBw.SetMultilineLabels(SoftpanelResources.IntegBw);
            _integBw.UserEnabled = false;
            _integBw.Visible = true;
            
            // True selects RRC weighting, which OnRrcFilterChanged shows as the RrcWeight
            // readback.
            _rrcWeight.ButtonData = true;
            _rrcWeight.ButtonStyle = ImmediateActionStyle.Regular;
            _rrcWeight.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _rrcWeight.HelpContext = 9034;
            _rrcWeight.KeyState = SoftKeyStates.On;
            _rrcWeight.SetMultilineLabels(SoftpanelResources.RrcWeight);
            _rrcWeight.UserEnabled = false;
            _rrcWeight.Visible = true;

            Add(_integBw);
            Add(_rrcWeight);

            Title = SoftpanelResources.MethodTitle;
            HelpContext = 9034;
        }
    }
}
