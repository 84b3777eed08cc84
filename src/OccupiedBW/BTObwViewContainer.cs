/*
 * Adapts the occupied-bandwidth view container for one mode. It makes BtFrequencyPanelInfo, built
 * from the view's data dictionary and measurement, both the default panel and the panel that the
 * frequency key opens. It also routes the input/output and trigger keys to fixed panels. When the
 * amplitude Y-scale panel activates in BT mode, it hides that panel's microwave path control.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.OccupiedBW
{
    public class BTObwViewContainer : ObwViewContainer
    {
        public BTObwViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            DefaultPanel = new SoftPanelActivationInfo(typeof(BtFrequencyPanelInfo), new object[] { _dataDictionary, _measurement });
        }

        protected override void ProcessInputOutputKey()
        {
            // The IO panel receives the container and an enabled key state only when the
            // measurement configuration reports SupportAmpcor; otherwise the same panel opens with
            // the key disabled.
            if (((MeasurementBase)m_theMeasurement).MeasConfig.SupportAmpcor)
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object[] { this, KeyState.Enabled }));
                return;
            }
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object[] { this, KeyState.Disabled }));
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { true, false, true }));
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BtFrequencyPanelInfo), new object[] { _dataDictionary, _measurement }));
        }

        protected override void OnAmpYScalePanel_Activated(object sender, EventArgs ea)
        {
            // The base handler runs first, so this hide is applied on top of its setup. The
            // as-cast and null check skip any sender that is not a ChpAmpYScalePanelInfo.
            base.OnAmpYScalePanel_Activated(sender, ea);
            ChpAmpYScalePanelInfo ampPanel = sender as ChpAmpYScalePanelInfo;
            if (ampPanel != null && (MeasMode)m_measMode.Value == MeasMode.BT)
            {
                ampPanel.MicrowavePathControl.Visible = false;
            }
        }
    }
}
