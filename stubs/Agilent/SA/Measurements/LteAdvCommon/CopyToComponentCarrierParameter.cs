// Stand-in for the engine's Copy To setting of the LTE-Advanced measurements (EvmCopyToComponentCarrier,
// CevmCopyToComponentCarrier): All and the carriers that the carrier count gives are enabled; each choice set, the same
// one again too, copies the selected carrier's entry of each per-carrier setting to the chosen carrier, or to every
// counted carrier for All.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvCommon {
    public class CopyToComponentCarrierParameter : EnumParameter {
        private readonly IIntParameter _count;
        private readonly IEnumParameter _selected;
        private readonly IParameterArray[] _settings;

        public CopyToComponentCarrierParameter(string name, IIntParameter count, IEnumParameter selected, params IParameterArray[] settings)
            : base(name, typeof(LteAdvExtendedCarrier), LteAdvExtendedCarrier.All) {
            _count = count;
            _selected = selected;
            _settings = settings;
            count.AfterValueChanged += (s, e) => EnableCounted();
            EnableCounted();
        }

        private void EnableCounted() {
            for (int i = (int)LteAdvExtendedCarrier.CC0; i <= (int)LteAdvExtendedCarrier.CC4; i++)
                GetEnumMemberInfo(i).Enabled = i < _count.Value;
        }

        // Each set passes here, a changed value or not: the copy is made as the choice is taken.
        protected override object Coerce(object value) {
            object member = base.Coerce(value);
            int source = Convert.ToInt32((object)_selected.Value);
            int target = (int)member;
            for (int i = 0; i < _count.Value; i++)
                if (i != source && (target == (int)LteAdvExtendedCarrier.All || i == target))
                    foreach (IParameterArray setting in _settings) setting[i].Value = setting[source].Value;
            return member;
        }
    }
}
