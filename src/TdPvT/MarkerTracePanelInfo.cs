/*
 * Builds the Marker Trace soft panel, whose five keys choose which trace the selected marker
 * reads: RF envelope, upper mask, lower mask, max hold or min hold. The constructor reads three
 * boolean state parameters, builds the keys and then enables or disables them from those states.
 * The keys form one selection list bound to one element of the "MarkerTraceEnum" parameter array,
 * picked by the one-based "SelectedMarker" value. While events are connected, changes to the
 * states or to the selected marker are passed through ControlsHelper.SafeBeginInvoke on
 * ParentControl to refresh key enabling or to rebind the list.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using System.Windows.Forms;
using Agilent.SA.Types;
using static Agilent.SA.Application.ResourceCatalog.SoftpanelResources;

namespace Agilent.SA.Measurements.TdPvT
{
    /// <summary>
    /// Marker Trace panel
    /// </summary>
    internal class MarkerTracePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// One selection key per trace type; all five are created in InitializePanelInfo and then
        /// grouped into m_markerTraceList.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_rfEnv;
        private IOneOfNSelectionSoftKeyInfo m_upperMask;
        private IOneOfNSelectionSoftKeyInfo m_lowerMask;
        private IOneOfNSelectionSoftKeyInfo m_maxHold;
        private IOneOfNSelectionSoftKeyInfo m_minHold;
        /// <summary>
        /// State parameters that decide which keys are enabled: max hold, min hold, and one
        /// limit-mask flag shared by both mask keys.
        /// </summary>
        private IBooleanParameter m_maxHoldState;
        private IBooleanParameter m_minHoldState;
        private IBooleanParameter m_limitMaskState;
        private IIntParameter m_selectedMarker;
        /// <summary>
        /// The selection list holding all five keys; BindSelectedMarker changes its BindParameter
        /// when the selected marker changes.
        /// </summary>
        private OneOfNInfoList m_markerTraceList;

        public MarkerTracePanelInfo(IDataDictionary dict) : base(dict)
        {
            m_maxHoldState = dict.SafeGet("PVT_MaxHoldState") as IBooleanParameter;
            m_minHoldState = dict.SafeGet("PVT_MinHoldState") as IBooleanParameter;
            m_limitMaskState = dict.SafeGet("PVT_LimitMaskState") as IBooleanParameter;

            // The keys must exist before UpdateKeyState sets their Enabled flags, so this call has
            // to come first.
            InitializePanelInfo();
            UpdateKeyState();
        }

        private void InitializePanelInfo()
        {
            // The fields are still null at this point; each call returns a new key instance, which
            // is stored back in the field.
            m_rfEnv = SoftKeyInfoFactory.CreateInstance(m_rfEnv);
            m_upperMask = SoftKeyInfoFactory.CreateInstance(m_upperMask);
            m_lowerMask = SoftKeyInfoFactory.CreateInstance(m_lowerMask);
            m_maxHold = SoftKeyInfoFactory.CreateInstance(m_maxHold);
            m_minHold = SoftKeyInfoFactory.CreateInstance(m_minHold);

            m_rfEnv.LabelText1 = RfEnvelope;
            m_rfEnv.Name = m_rfEnv.ToString();
            m_rfEnv.BranchContext = ReturnToPrevious;
            // ButtonData is the MarkerTraceType value this key stands for within the selection
            // list.
            m_rfEnv.ButtonData = MarkerTraceType.RfEnvelope;
            m_rfEnv.HelpContext = 8030;            

            m_upperMask.LabelText1 = "Upper Mask";
            m_upperMask.Name = m_upperMask.ToString();
            m_upperMask.BranchContext = ReturnToPrevious;
            m_upperMask.ButtonData = MarkerTraceType.UpperMask;
            m_upperMask.HelpContext = 8030;

            m_lowerMask.LabelText1 = "Lower Mask";
            m_lowerMask.Name = m_lowerMask.ToString();
            m_lowerMask.BranchContext = ReturnToPrevious;
            m_lowerMask.ButtonData = MarkerTraceType.LowerMask;
            m_lowerMask.HelpContext = 8030;

            // The hold keys use the Binary style and carry a second label naming the RF envelope;
            // unlike the other three keys, they also set UserEnabled.
            m_maxHold.ButtonStyle = ImmediateActionStyle.Binary;
            m_maxHold.LabelText1 = MaxHold;
            m_maxHold.LabelText2 = RfEnvelope;
            m_maxHold.Name = m_maxHold.ToString();
            m_maxHold.BranchContext = ReturnToPrevious;
            m_maxHold.ButtonData = MarkerTraceType.MaxHold;
            m_maxHold.HelpContext = 8030;
            m_maxHold.UserEnabled = true;

            m_minHold.ButtonStyle = ImmediateActionStyle.Binary;
            m_minHold.LabelText1 = MinHold;
            m_minHold.LabelText2 = RfEnvelope;
            m_minHold.Name = m_minHold.ToString();
            m_minHold.BranchContext = ReturnToPrevious;
            m_minHold.ButtonData = MarkerTraceType.MinHold;
            m_minHold.HelpContext = 8030;
            m_minHold.UserEnabled = true;

            this.Add(m_rfEnv);
            this.Add(m_upperMask);
            this.Add(m_lowerMask);
            this.Add(m_maxHold);
            this.Add(m_minHold);

            this.Title = MarkerTraceTitle;
            this.Name = this.Title;

            // Groups the five keys into one selection list so the bound enum parameter and the
            // highlighted key stay tied together.
            OneOfNInfoList mList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_rfEnv, m_upperMask, m_lowerMask, m_maxHold, m_minHold });
            IIntParameter sm = _dataDictionary.SafeGet("SelectedMarker") as IIntParameter;
            m_selectedMarker = sm;
            m_markerTraceList = mList;
            var mListArr = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            // SelectedMarker is treated as one-based: marker 1 binds element 0 and marker 3 binds
            // element 2, so each marker keeps its own trace choice.
            mList.BindParameter = mListArr[sm.Value - 1];

            this.OneOfNInfoListCollection.Add(mList);
            this.HelpContext = 26476;
        }

        #region Overrides of SoftPanelInfo                

        protected override void ConnectEvents()
        {
            m_maxHoldState.AfterValueChanged += OnParameterChanged;
            m_minHoldState.AfterValueChanged += OnParameterChanged;
            m_limitMaskState.AfterValueChanged += OnParameterChanged;
            m_selectedMarker.AfterValueChanged += OnSelectedMarkerChanged;
            // Events are not watched while disconnected, so the binding is refreshed here in case
            // the selected marker changed in the meantime.
            BindSelectedMarker();
            base.ConnectEvents();

        }

        protected override void DisconnectEvents()
        {
            m_maxHoldState.AfterValueChanged -= OnParameterChanged;
            m_minHoldState.AfterValueChanged -= OnParameterChanged;
            m_limitMaskState.AfterValueChanged -= OnParameterChanged;
            m_selectedMarker.AfterValueChanged -= OnSelectedMarkerChanged;

            base.DisconnectEvents();
        }
        #endregion

        #region Private Class Member
        /// <summary>
        /// All three state parameters share this handler; UpdateKeyState goes through
        /// SafeBeginInvoke on ParentControl rather than running on the thread that raised the
        /// event.
        /// </summary>
        private void OnParameterChanged(object sender, System.EventArgs args)
        {
            MethodInvoker method = new MethodInvoker(UpdateKeyState);
            ControlsHelper.SafeBeginInvoke(this.ParentControl, method);
        }

        private void OnSelectedMarkerChanged(object sender, System.EventArgs args)
        {
            MethodInvoker method = new MethodInvoker(BindSelectedMarker);
            ControlsHelper.SafeBeginInvoke(this.ParentControl, method);
        }

        private void BindSelectedMarker()
        {
            var mListArr = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            // Same one-based lookup as in InitializePanelInfo, with the array fetched again by
            // name on every call.
            m_markerTraceList.BindParameter = mListArr[m_selectedMarker.Value - 1];
        }

        private void UpdateKeyState()
        {
            // Each Enabled flag copies its state, e.g. max hold off disables the Max Hold key;
            // both mask keys follow the single limit-mask flag.
            m_maxHold.Enabled = m_maxHoldState.Value;
            m_minHold.Enabled = m_minHoldState.Value;
            m_upperMask.Enabled = m_limitMaskState.Value;
            m_lowerMask.Enabled = m_limitMaskState.Value;
        }

        #endregion
    }
}
