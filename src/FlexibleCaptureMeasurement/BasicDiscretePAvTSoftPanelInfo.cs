/*
 * Builds the top menu of the basic discrete PAvT setup. It has a filter-type key that opens
 * BasicDiscretePAvTFilterTypePanelInfo and a measurement-type key that is created but hidden. Each
 * key shows the current value of its enum parameter as readback text. Both parameters are fetched
 * in the constructor before the keys are built, because building the keys reads them.
 * ConnectEvents subscribes to their change events and DisconnectEvents removes the same handlers;
 * each handler refreshes one readback through the soft panel.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System;
using System.Resources;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal class BasicDiscretePAvTSoftPanelInfo : SoftPanelInfo
    {
        private ResourceManager m_ResourceManager;

        private IOneOfNMenuSoftKeyInfo m_FilterTypeSoftKey;

        private IOneOfNMenuSoftKeyInfo m_MeasTypeSoftKey;

        private IEnumParameter m_FilterType;

        private IEnumParameter m_MeasTypeParam;

        public BasicDiscretePAvTSoftPanelInfo(IDataDictionary dd) : base(dd)
        {
            this.m_ResourceManager = new ResourceManager(typeof(FlexCapBasicMeasSetupPanelInfo));
            this.m_MeasTypeParam = dd.SafeGet<IEnumParameter>("Basic Discrete PAvT Measurement Type");
            this.m_FilterType = (dd["Basic Discrete PAvT Filter Type"] as IEnumParameter);
            this.InitializeSoftkeys();
            base.Name = "BasicDiscretePAvTSoftPanelInfo";
            base.Title = this.m_ResourceManager.GetString("BasicDiscretePAvT");
        }

        private void InitializeSoftkeys()
        {
            this.m_FilterTypeSoftKey = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>(this.m_FilterTypeSoftKey);
            this.m_FilterTypeSoftKey.ButtonStyle = OneOfNBranchStyle.Standard;
            this.m_FilterTypeSoftKey.LabelText1 = this.m_ResourceManager.GetString("FilterType");
            // This sets only the initial readback; after that, OnFilterTypeValueChanged keeps it
            // current.
            this.m_FilterTypeSoftKey.Readback1 = this.m_FilterType.FormattedValue.ToString();
            ((IBranchInfo)this.m_FilterTypeSoftKey).BranchContext = new SoftPanelActivationInfo(typeof(BasicDiscretePAvTFilterTypePanelInfo));
            this.m_FilterTypeSoftKey.Position = 0;
            this.m_FilterTypeSoftKey.HelpContext = 35280;
            base.Add(this.m_FilterTypeSoftKey);
            this.m_MeasTypeSoftKey = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>(this.m_MeasTypeSoftKey);
            this.m_MeasTypeSoftKey.ButtonStyle = OneOfNBranchStyle.Standard;
            this.m_MeasTypeSoftKey.LabelText1 = this.m_ResourceManager.GetString("MeasType");
            // Value is cast to ListSequencerBasicDiscretePAvTMeasType, so the parameter must hold
            // a value of that enum type. GetGuiName supplies the text shown.
            this.m_MeasTypeSoftKey.Readback1 = ((ListSequencerBasicDiscretePAvTMeasType)this.m_MeasTypeParam.Value).GetGuiName();
            ((IBranchInfo)this.m_MeasTypeSoftKey).BranchContext = new SoftPanelActivationInfo(typeof(BasicDiscretePAvTMeasurementTypeSoftPanelInfo));
            this.m_MeasTypeSoftKey.Position = 1;
            this.m_MeasTypeSoftKey.HelpContext = -1;
            base.Add(this.m_MeasTypeSoftKey);
            // The key is hidden after being added, so it keeps its Position of 1 but is not shown.
            // OnMeasTypeChanged still updates its readback.
            this.m_MeasTypeSoftKey.Visible = false;
            base.HelpContext = 35279;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            this.m_FilterType.AfterValueChanged += new EventHandler(this.OnFilterTypeValueChanged);
            this.m_MeasTypeParam.AfterValueChanged += new EventHandler(this.OnMeasTypeChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Removing a freshly created delegate works because delegates compare equal when their
            // target and method match.
            this.m_FilterType.AfterValueChanged -= new EventHandler(this.OnFilterTypeValueChanged);
            this.m_MeasTypeParam.AfterValueChanged -= new EventHandler(this.OnMeasTypeChanged);
        }

        private void OnFilterTypeValueChanged(object sender, EventArgs e)
        {
            // The readback is not set in the event call itself; it is handed as a delegate to
            // SafeBeginInvoke together with the soft panel.
            ControlsHelper.SafeBeginInvoke(base.SoftPanel, delegate
            {
                this.m_FilterTypeSoftKey.Readback1 = this.m_FilterType.FormattedValue.ToString();
            });
        }

        private void OnMeasTypeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(base.SoftPanel, delegate
            {
                // The parameter is read again when the delegate runs, so the readback shows the
                // value current at that time, not at the time of the event.
                this.m_MeasTypeSoftKey.Readback1 = ((ListSequencerBasicDiscretePAvTMeasType)this.m_MeasTypeParam.Value).GetGuiName();
            });
        }
    }
}
