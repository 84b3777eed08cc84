/*
 * Adapts the base OBW span panel. The span key becomes an AutoDet/Man toggle bound to
 * "ObwSpanAutoMan" and moves to the first position. The full-span key is disabled and hidden.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.OccupiedBW
{
    public class McObwSpanPanelInfo : ObwSpanPanelInfo
    {
        public McObwSpanPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            Span.ButtonStyle = ActiveFunctionStyle.Toggle;
            Span.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("ObwSpanAutoMan");
            Span.BinaryLeftText = "AutoDet";
            Span.BinaryRightText = "Man";
            Span.Position = 0;
            Add(Span);

            FullSpan.Enabled = false;
            FullSpan.Visible = false;
        }
    }
}
