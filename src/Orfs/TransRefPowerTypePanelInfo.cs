using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.Orfs;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Orfs
{
    /// <summary>
    /// Provides a list of available choices for transmitter reference power types.
    /// </summary>
    public class TransRefPowerTypePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _average;
        private IOneOfNSelectionSoftKeyInfo _maxHold;

        public TransRefPowerTypePanelInfo(IDataDictionary dict)
            : this(dict, null)
        {
        }

        public TransRefPowerTypePanelInfo(IDataDictionary dict, Object[] args)
            : base(dict, args)
        {
            // Creates both softkeys first, because the selection list built next holds these two
            // instances and would bind null entries otherwise.
            InitializePanel();

            //Must bind in this panel object
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _average, _maxHold });

            //Get the transRefPowerType parameter according to name from SA Data Dictionary class
            IEnumParameter enumParam = _dataDictionary.SafeGet<IEnumParameter>("TransRefPowerType");
            // A missing parameter leaves the list unbound, so the keys still show but change no
            // setting.
            if (enumParam != null)
            {
                //Associate TransRefPowerType parameter with this panel state box
                list.BindParameter = enumParam;
            }

            //Both the average and max hold softkey have the same associated list,
            //They both do nothing but cause the parameter to be set
            OneOfNInfoListCollection.Add(list);

            // Context object may include HelpContext
            if (args != null && args.Length >= 3)
            {
                // Help contexts come in panel, average, max hold order; with fewer than three
                // arguments all of them stay 0.
                HelpContext = (int)args[0];
                _average.HelpContext = (int)args[1];
                _maxHold.HelpContext = (int)args[2];
            }
        }

        /// <summary>
        /// Builds the two keys that select between the average and max hold reference power types;
        /// each key returns to the previous menu once it is chosen.
        /// </summary>
        private void InitializePanel()
        {
            // TransRefPowerTypePanel
            _average = SoftKeyInfoFactory.CreateInstance(_average);
            _maxHold = SoftKeyInfoFactory.CreateInstance(_maxHold);

            //Average
            _average.ButtonData = TransRefPowerType.Average;
            _average.ButtonStyle = ImmediateActionStyle.Selection;

            _average.BranchContext = ReturnToPrevious;
            _average.Enabled = true;
            _average.HelpContext = 0;
            _average.LabelText1 = SoftpanelResources.Average;
            // The key name comes from the instance's ToString result and is not a fixed string.
            _average.Name = _average.ToString();
            _average.Visible = true;

            //_MaxHold
            _maxHold.ButtonData = TransRefPowerType.MaxHold;
            _maxHold.ButtonStyle = ImmediateActionStyle.Selection;

            _maxHold.BranchContext = ReturnToPrevious;
            _maxHold.Enabled = true;
            _maxHold.HelpContext = 0;
            _maxHold.LabelText1 = SoftpanelResources.MaxHold;
            _maxHold.Name = _maxHold.ToString();
            _maxHold.Visible = true;

            // Adding in this order puts Average above Max Hold on the panel.
            Add(_average);
            Add(_maxHold);
            Name = "TransRefPowerTypePanel";

            Title = SoftpanelResources.RefPwrType;
            HelpContext = 0;
        }

        public IOneOfNSelectionSoftKeyInfo Average
        {
            get { return _average; }
        }

        public IOneOfNSelectionSoftKeyInfo MaxHold
        {
            get { return _maxHold; }
        }
    }
}
