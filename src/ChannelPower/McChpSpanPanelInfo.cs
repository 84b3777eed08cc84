/*
 * Changes the inherited channel power span panel so the Span key also switches between Auto and
 * Man through the ChpSpanAutoMan boolean, and removes Full Span from view.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Common;
using Agilent.SA.CommonInterfaces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.ChpBase;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.MeasPresentation.Common;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Keysight.SA.Data;
using Agilent.SA.Serialize;
using Agilent.SA.Instrument.Shared;


namespace Agilent.SA.Measurements.ChannelPower
{
    public class McChpSpanPanelInfo : ChpSpanPanelInfo
    {
        public McChpSpanPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // SelectedBool style lets the key show both states of the boolean, with Auto on the
            // left and Man on the right.
            Span.ButtonStyle = ActiveFunctionStyle.SelectedBool;
            Span.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("ChpSpanAutoMan");
            Span.BinaryLeftText = SoftpanelResources.Auto;
            Span.BinaryRightText = SoftpanelResources.Man;
            // Position 0 makes Span the first key; Add is called after its settings are applied.
            Span.Position = 0;
            Add(Span);
            // Full Span is both disabled and hidden, so it can neither be pressed nor seen on this
            // panel.
            FullSpan.Enabled = false;
            FullSpan.Visible = false;
        }
    }
}
