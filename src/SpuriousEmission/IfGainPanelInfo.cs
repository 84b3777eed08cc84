/*
 * Builds an IF gain panel with an Auto key plus Low Gain and High Gain keys, all tracking the
 * currently selected spurious emission range. Low and High form a one-of-N group bound to the
 * range's boolean gain state entry (false for low, true for high). The Auto key mirrors the
 * range's entry in the IF gain auto array. ConnectEvents subscribes to the selected range number
 * and to every auto array element, then refreshes; DisconnectEvents removes the same handlers.
 * Clicking Auto sets the current range's auto flag and returns to the previous panel.
 */
#region System attributes
using System;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;

#endregion

namespace Agilent.SA.Measurements.SpuriousEmission
{
    internal class IfGainPanelInfo : SoftPanelInfo
    {
        private IAutoSoftKeyInfo _auto;
        private IOneOfNSelectionSoftKeyInfo _lowGain;
        private IOneOfNSelectionSoftKeyInfo _highGain;

        /// <summary>
        /// Only the dictionary is passed; event wiring happens in ConnectEvents rather than in the
        /// constructor.
        /// </summary>
        public IfGainPanelInfo(IDataDictionary dict)
            : base(dict)
        {
            InitializePanel();
        }

        private void InitializePanel()
        {
            _auto = SoftKeyInfoFactory.CreateInstance(_auto);
            _lowGain = SoftKeyInfoFactory.CreateInstance(_lowGain);
            _highGain = SoftKeyInfoFactory.CreateInstance(_highGain);

            // The Auto key has no ButtonData or BranchContext; its Click handler sets the flag and
            // navigates back itself.
            _auto.ButtonStyle = ImmediateActionStyle.Switch;
            _auto.SetMultilineLabels(SoftpanelResources.Auto);
            _auto.HelpContext = 8520;
            _auto.Click += OnAutoClick;
            _auto.Enabled = true;
            _auto.KeyState = SoftKeyStates.Tablet;
            _auto.Name = "_auto";
            _auto.UserEnabled = true;
            _auto.Visible = true;

            // False stands for low gain in the boolean gain state array bound in UpdateContext.
            _lowGain.ButtonData = false;
            _lowGain.ButtonStyle = ImmediateActionStyle.Manual;
            _lowGain.SetMultilineLabels(SoftpanelResources.LowGain);
            _lowGain.SetMultilineSupplemental(SoftpanelResources.BestforLargeSignals);
            _lowGain.HelpContext = 8521;
            _lowGain.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _lowGain.Enabled = true;
            _lowGain.KeyState = SoftKeyStates.Tablet;
            _lowGain.Name = "_lowGain";
            _lowGain.UserEnabled = true;
            _lowGain.Visible = true;

            // True stands for high gain, the Auto-style key of the pair.
            _highGain.ButtonData = true;
            _highGain.ButtonStyle = ImmediateActionStyle.Auto;
            _highGain.SetMultilineLabels(SoftpanelResources.HighGain);
            _highGain.SetMultilineSupplemental(SoftpanelResources.BestNoiseLevelSupp);
            _highGain.HelpContext = 8521;
            _highGain.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _highGain.Enabled = true;
            _highGain.KeyState = SoftKeyStates.Tablet;
            _highGain.Name = "_highGain";
            _highGain.UserEnabled = true;
            _highGain.Visible = true;

            Add(_auto);
            Add(_lowGain);
            Add(_highGain);

            Name = "IfGainPanel";
            Title = SoftpanelResources.IfGainTitle;
            // The panel help context differs from the keys' own values (8520 and 8521).
            HelpContext = 8558;

        }
        /// <summary>
        /// After subscribing, UpdateContext is called so the keys reflect the selected range
        /// immediately, without waiting for a value change.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IIntParameter slectedRangeNumber = _dataDictionary[SpuriousEmissionNameStrings.SelectedRangeNumber] as IIntParameter;
            if( slectedRangeNumber != null)
            {
                slectedRangeNumber.AfterValueChanged += new EventHandler( OnSelectedRangeNumberChanged);
            }

            IBooleanParameterArray autoarray = _dataDictionary[SpuriousEmissionNameStrings.RangeIfGainAutoArray] as IBooleanParameterArray;
            if( autoarray != null)
            {
                // Every element is subscribed, not just the selected one, so OnIfGainAutoChanged
                // must filter by index.
                foreach( IBooleanParameter parm in autoarray)
                {
                    parm.AfterValueChanged += new EventHandler( OnIfGainAutoChanged);
                }
            }

            UpdateContext();
        }

        /// <summary>
        /// Removing a newly created EventHandler works because delegate equality compares target
        /// and method. No refresh is done on disconnect.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IIntParameter slectedRangeNumber = _dataDictionary[SpuriousEmissionNameStrings.SelectedRangeNumber] as IIntParameter;
            if( slectedRangeNumber != null)
            {
                slectedRangeNumber.AfterValueChanged -= new EventHandler( OnSelectedRangeNumberChanged);
            }

            IBooleanParameterArray autoarray = _dataDictionary[SpuriousEmissionNameStrings.RangeIfGainAutoArray] as IBooleanParameterArray;
            if( autoarray != null)
            {
                foreach( IBooleanParameter parm in autoarray)
                {
                    parm.AfterValueChanged -= new EventHandler( OnIfGainAutoChanged);
                }
            }

        }
        void OnAutoClick(object sender, EventArgs e)
        {
            IIntParameter slectedRangeNumber = _dataDictionary[SpuriousEmissionNameStrings.SelectedRangeNumber] as IIntParameter;
            if( slectedRangeNumber == null)
                return;

            IBooleanParameterArray autoarray = _dataDictionary[SpuriousEmissionNameStrings.RangeIfGainAutoArray] as IBooleanParameterArray;
            if( autoarray == null) 
            return;

            // Sets the auto flag for the selected range only; for example, range 3 writes element
            // 2.
            autoarray[slectedRangeNumber.Value - 1].Value = true;

            // Returns to the previous panel after the flag is set.
            Previous();
        }

        void OnSelectedRangeNumberChanged(object sender, EventArgs e)
        {
            UpdateContext();
        }

        /// <summary>
        /// Called by parameter events and directly by UpdateContext. It copies the selected range's
        /// auto flag onto the Auto key.
        /// </summary>
        void OnIfGainAutoChanged(object sender, EventArgs e)
        {
            IIntParameter slectedRangeNumber = _dataDictionary[SpuriousEmissionNameStrings.SelectedRangeNumber] as IIntParameter;
            if( slectedRangeNumber == null)
                return;

            IBooleanParameterArray autoarray = _dataDictionary[SpuriousEmissionNameStrings.RangeIfGainAutoArray] as IBooleanParameterArray;
            if( autoarray == null) 
                return;

            // Ensure we are referring to the right parameter.
            int index = autoarray.FindIndex(sender);
            if (index == -1)
                index = slectedRangeNumber.Value - 1;

            // Check against the selected range number.
            // This check is done to ensure we are only watching changes to the selected step.
            if (index == slectedRangeNumber.Value - 1) 
                _auto.Auto = autoarray[index].Value;
        }

        /// <summary>
        /// Refreshes both the Auto key state and the gain group binding for the current range.
        /// </summary>
        void UpdateContext()
        {
            IIntParameter slectedRangeNumber = _dataDictionary[SpuriousEmissionNameStrings.SelectedRangeNumber] as IIntParameter;
            if( slectedRangeNumber == null)
                return;

            // Update the autocoupled soft-key
            OnIfGainAutoChanged(this, null);

            // Gain
            OneOfNInfoList ooninfoList = new OneOfNInfoList( new IOneOfNSelectionInfo[] { _lowGain, _highGain });
            // If the gain state array is missing, the group is still added but has no bound
            // parameter.
            IBooleanParameterArray infoArray = _dataDictionary[SpuriousEmissionNameStrings.RangeIfGainStateArray] as IBooleanParameterArray;
            if (infoArray != null)
            {
                ooninfoList.BindParameter = infoArray[slectedRangeNumber.Value - 1];
            }

            // Clearing first keeps a single gain group bound to only the selected range.
            OneOfNInfoListCollection.Clear();
            OneOfNInfoListCollection.Add( ooninfoList);
        }
    }
}
