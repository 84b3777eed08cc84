/*
 * Builds the bandwidth softkey panel with resolution bandwidth, video bandwidth and filter-type
 * keys bound to data-dictionary parameters. It enables the two bandwidth keys only while
 * MeasMethod is continuous. The constructor creates those keys disabled, then calls
 * MeasMethodChanged once to set their state from the current method. ConnectEvents and
 * DisconnectEvents add and remove that same handler on MeasMethod's AfterValueChanged, so later
 * changes keep the keys in step.
 */
namespace Agilent.SA.Measurements.IbspMeasurement
{
	using System;
	using Agilent.SA.InstInterfaces;
	using Agilent.SA.AppCommon;
	using Agilent.SA.Application;
	using Keysight.SA.Data;
	using Agilent.SA.Application.ResourceCatalog;
	using Agilent.SA.Measurements;
    using Agilent.SA.Measurements.BluetoothEnums;
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;

    /// <summary>
    /// Summary description for BWPanel.
    /// </summary>
    public class BwPanel : SoftPanelInfo
    {
        #region Private Member Variable

        private IActiveFunctionSoftKeyInfo m_rbw;
        private IActiveFunctionSoftKeyInfo m_vbw;
        private IOneOfNMenuSoftKeyInfo m_filterTypeButton;
        /// <summary>
        /// The MeasMethod parameter whose AfterValueChanged event is subscribed; it is set in the
        /// constructor, before ConnectEvents can run.
        /// </summary>
        private IEnumParameter m_measMethod;

        #endregion

        public BwPanel(IDataDictionary dd)
            : base(dd)
        {
            InitializeObjests();
            InitializeKeys();

            // Must follow InitializeKeys, because the handler sets Enabled on m_rbw and m_vbw,
            // which are null until then.
            this.MeasMethodChanged(this, null);

            this.ActiveFunction = this.m_rbw;
            this.Name = "BwPanel";
            this.Title = SoftpanelResources.BandWidth;
            this.HelpContext = 42306;
        }

        private void InitializeObjests()
        {
            this.m_measMethod = _dataDictionary["MeasMethod"] as IEnumParameter;
        }

        private void InitializeKeys()
        {

            // ResBw
            this.m_rbw = SoftKeyInfoFactory.CreateInstance(this.m_rbw);
            this.m_rbw.ButtonStyle = ActiveFunctionStyle.Parameter;
            this.m_rbw.HelpContext = 42307;
            this.m_rbw.LabelText1 = SoftpanelResources.ResBw;
            this.m_rbw.Position = 0;
            this.m_rbw.UserEnabled = true;
            this.m_rbw.Enabled = false;

            this.m_rbw.SelectedDataParameter = 
                _dataDictionary.SafeGet<IParameter>("Resolution Band Width"); 

            this.m_rbw.ApplyProperties();
            this.Add(this.m_rbw);

            // VideoBw
            this.m_vbw = SoftKeyInfoFactory.CreateInstance(this.m_vbw);
            this.m_vbw.ButtonStyle = ActiveFunctionStyle.Parameter;
            this.m_vbw.HelpContext = 42308;
            this.m_vbw.LabelText1 = SoftpanelResources.VideoBw;
            this.m_vbw.Position = 1;
            this.m_vbw.UserEnabled = true;
            this.m_vbw.Enabled = false;

            this.m_vbw.SelectedDataParameter = 
                _dataDictionary.SafeGet<IParameter>("Video Bandwidth");

            this.m_vbw.ApplyProperties();
            this.Add(this.m_vbw);

            //
            // FilterType button
            //  There is only one choice in the FilterType for BT.
            //
            this.m_filterTypeButton = SoftKeyInfoFactory.CreateInstance(this.m_filterTypeButton);
            this.m_filterTypeButton.Name = "filterTypeButton ";
            this.m_filterTypeButton.ButtonStyle = OneOfNBranchStyle.Full;
            this.m_filterTypeButton.HelpContext = 42309;
            this.m_filterTypeButton.LabelText1 = "Filter Type";
            // Keys take positions 0, 1 and 4, leaving 2 and 3 empty.
            this.m_filterTypeButton.Position = 4;
            this.m_filterTypeButton.AutoReturn = 1;
            this.m_filterTypeButton.Param =
                _dataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Shape") as IParameter;

            this.m_filterTypeButton.Add(FilterType.Gaussian, "Gaussian", "(Normal)", 42310);
            this.m_filterTypeButton.Add(FilterType.RaisedCosine, 42311);

            this.m_filterTypeButton.ApplyProperties();
            this.Add(this.m_filterTypeButton);
        	
        }


        #region Event Handling

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_measMethod.AfterValueChanged += new EventHandler(MeasMethodChanged);
        }


        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Removing a newly built delegate works because delegates compare equal when they have
            // the same target instance and method.
            m_measMethod.AfterValueChanged -= new EventHandler(MeasMethodChanged);
        }

        /// <summary>
        /// Event Handler.
        /// </summary>
        private void MeasMethodChanged(object sender, EventArgs e)
        {
            // Reads MeasMethod from the dictionary rather than through m_measMethod; any value
            // other than Cont, such as Single, disables both bandwidth keys.
            IEnumParameter measParam = (IEnumParameter) _dataDictionary.SafeGet("MeasMethod");
            MeasureMethod measMethod = (MeasureMethod) measParam.Value;

            if (measMethod == MeasureMethod.Cont)
            {
                this.m_vbw.Enabled = true;
                this.m_rbw.Enabled = true;
            }
            else
            {
                this.m_vbw.Enabled = false;
                this.m_rbw.Enabled = false;
            }
        }

        #endregion
	}
}
