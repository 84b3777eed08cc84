/*
 * Builds the data soft panel that chooses which quantity a noise figure trace displays. Seven keys
 * form a one-of-N group, and each key carries a distinct NFTraceDataType value. The group is bound
 * to the trace 1 or trace 2 data type parameter according to the selected trace, and is rebound
 * when that selection changes while events are connected. Clicking any key returns to the previous
 * panel.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Data Summary Display Softpanel for the Noise Figure Measurement
    /// </summary>
    public class DataPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_NoiseFigureKey;
        private IOneOfNSelectionSoftKeyInfo m_NoiseFactorKey;

        private IOneOfNSelectionSoftKeyInfo m_GainKey;
        private IOneOfNSelectionSoftKeyInfo m_YFactorKey;
        private IOneOfNSelectionSoftKeyInfo m_TEffectiveKey;
        private IOneOfNSelectionSoftKeyInfo m_PHotKey;
        private IOneOfNSelectionSoftKeyInfo m_PColdKey;

        /// <summary>
        /// Kept as a field so SelectedTraceValueChanged can remove, rebind and re-add this same
        /// group.
        /// </summary>
        private OneOfNInfoList m_List;

        private Keysight.SA.Data.IEnumParameter m_SelectedTrace;

        /// <summary>
		/// Constructor
		/// </summary>
        public DataPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dd)
            : base(dd)
		{
            // Must run first because the keys placed into m_List below are created here.
            InitializeComponent();

            // Read before binding because its value decides which trace's data type parameter the
            // group follows.
            m_SelectedTrace = dd.SafeGet<Keysight.SA.Data.IEnumParameter>(Agilent.SA.Measurements.NoiseFigure.NameStrings.SelectedTrace);

            m_List = new OneOfNInfoList(new IOneOfNSelectionInfo[] {m_NoiseFigureKey, m_NoiseFactorKey, m_GainKey, m_YFactorKey, m_TEffectiveKey, m_PHotKey, m_PColdKey});

            // DUT1 binds the group to the trace 1 data type; any other selected trace value falls
            // through to trace 2.
            if((NoiseFigureEnums.MarkerTraceEnum) m_SelectedTrace.Value == NoiseFigureEnums.MarkerTraceEnum.DUT1)
            {
                m_List.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.Trace1DataType);
            }
            else
            {
                m_List.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.Trace2DataType);
            }

            this.OneOfNInfoListCollection.Add(m_List);

            // Assigned after the group is built; each key receives a different NFTraceDataType
            // value.
            m_NoiseFigureKey.ButtonData = NFTraceDataType.NoiseFigure;
            m_NoiseFactorKey.ButtonData = NFTraceDataType.NoiseFactor;
            m_GainKey.ButtonData = NFTraceDataType.Gain;
            m_YFactorKey.ButtonData = NFTraceDataType.YFactor;
            m_TEffectiveKey.ButtonData = NFTraceDataType.TEffective;
            m_PHotKey.ButtonData = NFTraceDataType.PHot;
            m_PColdKey.ButtonData = NFTraceDataType.PCold;

			this.Name = @"Data";
			this.Title = SoftpanelResources.DataTitle;
			this.HelpContext = 27562;
		}

		/// <summary>
		/// InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{
            this.m_NoiseFigureKey = SoftKeyInfoFactory.CreateInstance(this.m_NoiseFigureKey);
            this.m_NoiseFactorKey = SoftKeyInfoFactory.CreateInstance(this.m_NoiseFactorKey);

            this.m_GainKey = SoftKeyInfoFactory.CreateInstance(this.m_GainKey);
            this.m_YFactorKey = SoftKeyInfoFactory.CreateInstance(this.m_YFactorKey);
            this.m_TEffectiveKey = SoftKeyInfoFactory.CreateInstance(this.m_TEffectiveKey);
            this.m_PHotKey = SoftKeyInfoFactory.CreateInstance(this.m_PHotKey);
            this.m_PColdKey = SoftKeyInfoFactory.CreateInstance(this.m_PColdKey);

            this.m_NoiseFigureKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Latched;
            this.m_NoiseFigureKey.Enabled = true;
            this.m_NoiseFigureKey.HelpContext = 27562;
            this.m_NoiseFigureKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unchecked;
            this.m_NoiseFigureKey.SetMultilineLabels(SoftpanelResources.NoiseFigure);
            this.m_NoiseFigureKey.SetMultilineSupplemental(SoftpanelResources.Db);
            this.m_NoiseFigureKey.Name = "m_button1";
            this.m_NoiseFigureKey.Position = 0;
            this.m_NoiseFigureKey.UserEnabled = false;
            this.m_NoiseFigureKey.Visible = true;
            this.m_NoiseFigureKey.Click = new System.EventHandler(OnClick);
            base.Add(this.m_NoiseFigureKey);
            this.m_NoiseFactorKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Latched;
            this.m_NoiseFactorKey.Enabled = true;
            this.m_NoiseFactorKey.HelpContext = 27562;
            this.m_NoiseFactorKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unchecked;
            this.m_NoiseFactorKey.SetMultilineLabels(SoftpanelResources.NoiseFactor);
            this.m_NoiseFactorKey.SetMultilineSupplemental(SoftpanelResources.LinearSupp);
            this.m_NoiseFactorKey.Name = "m_button2";
            this.m_NoiseFactorKey.Position = 1;
            this.m_NoiseFactorKey.UserEnabled = false;
            this.m_NoiseFactorKey.Visible = true;
            this.m_NoiseFactorKey.Click = new System.EventHandler(OnClick);
            base.Add(this.m_NoiseFactorKey);

            this.m_GainKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Present;
            this.m_GainKey.Enabled = true;
            this.m_GainKey.HelpContext = 27562;
            this.m_GainKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unchecked;
            this.m_GainKey.SetMultilineLabels(SoftpanelResources.Gain);
            this.m_GainKey.Name = "m_button3";
            this.m_GainKey.Position = 2;
            this.m_GainKey.UserEnabled = false;
            this.m_GainKey.Visible = true;
            this.m_GainKey.Click = new System.EventHandler(OnClick);
            base.Add(this.m_GainKey);

            this.m_YFactorKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Present;
            this.m_YFactorKey.Enabled = true;
            this.m_YFactorKey.HelpContext = 27562;
            this.m_YFactorKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unchecked;
            this.m_YFactorKey.SetMultilineLabels(SoftpanelResources.YFactor);
            this.m_YFactorKey.Name = "m_button4";
            this.m_YFactorKey.Position = 3;
            this.m_YFactorKey.UserEnabled = false;
            this.m_YFactorKey.Visible = true;
            this.m_YFactorKey.Click = new System.EventHandler(OnClick);
            base.Add(this.m_YFactorKey);

            this.m_TEffectiveKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Present;
            this.m_TEffectiveKey.Enabled = true;
            this.m_TEffectiveKey.HelpContext = 27562;
            this.m_TEffectiveKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unchecked;
            this.m_TEffectiveKey.SetMultilineLabels(SoftpanelResources.TEffective);
            this.m_TEffectiveKey.Name = "m_button5";
            this.m_TEffectiveKey.Position = 4;
            this.m_TEffectiveKey.UserEnabled = false;
            this.m_TEffectiveKey.Visible = true;
            this.m_TEffectiveKey.Click = new System.EventHandler(OnClick);
            base.Add(this.m_TEffectiveKey);

            this.m_PHotKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Present;
            this.m_PHotKey.Enabled = true;
            this.m_PHotKey.HelpContext = 27562;
            this.m_PHotKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unchecked;
            this.m_PHotKey.SetMultilineLabels(SoftpanelResources.PHot);
            this.m_PHotKey.Name = "m_button6";
            this.m_PHotKey.Position = 5;
            this.m_PHotKey.UserEnabled = false;
            this.m_PHotKey.Visible = true;
            this.m_PHotKey.Click = new System.EventHandler(OnClick);
            base.Add(this.m_PHotKey);

            this.m_PColdKey.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Present;
            this.m_PColdKey.Enabled = true;
            this.m_PColdKey.HelpContext = 27562;
            this.m_PColdKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unchecked;
            this.m_PColdKey.SetMultilineLabels(SoftpanelResources.PCold);
            this.m_PColdKey.Name = "m_button7";
            this.m_PColdKey.Position = 6;
            this.m_PColdKey.UserEnabled = false;
            this.m_PColdKey.Visible = true;
            this.m_PColdKey.Click = new System.EventHandler(OnClick);
            base.Add(this.m_PColdKey);
		}

        /// <summary>
        /// Ties the trace subscription to the panel's connect/disconnect cycle, so the rebinding
        /// handler only fires between these two calls.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_SelectedTrace.AfterValueChanged += SelectedTraceValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_SelectedTrace.AfterValueChanged -= SelectedTraceValueChanged;
        }
        
        /// <summary>
        /// Takes the group out of the collection before changing BindParameter and adds it back
        /// afterwards, so the collection receives it with the new binding. For example, switching
        /// away from DUT1 moves all seven keys onto the trace 2 data type parameter.
        /// </summary>
        private void SelectedTraceValueChanged(object sender, System.EventArgs e)
        {
            this.OneOfNInfoListCollection.Remove(m_List);
            if ((NoiseFigureEnums.MarkerTraceEnum)m_SelectedTrace.Value == NoiseFigureEnums.MarkerTraceEnum.DUT1)
            {
                m_List.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.Trace1DataType);
            }
            else
            {
                m_List.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.Trace2DataType);
            }
            this.OneOfNInfoListCollection.Add(m_List);
        }

        /// <summary>
        /// All seven data keys share this handler, so choosing any of them leaves this panel.
        /// </summary>
        private void OnClick(object sender, System.EventArgs e)
        {
            this.Previous();
        }
    }
}
