// Stand-in for the host's parameter state factory: step providers whose step is a fraction of another parameter's value (a marker's step follows the span or the time scale).
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public static class ParameterStateFactory {
        public class RelativeStepProvider : IStepProvider {
            private readonly double _fraction;
            private readonly string _name;
            private readonly IDataDictionary _data;

            /// <param name="fraction">The step as a part of the named parameter's value.</param>
            public RelativeStepProvider(double fraction, string name, IDataDictionary data) {
                _fraction = fraction;
                _name = name;
                _data = data;
            }

            public double GetStep(double value) {
                IDataObject p = _data.SafeGet(_name) as IDataObject;
                double basis = p == null ? 0 : Math.Abs(Convert.ToDouble(p.Value));
                return basis == 0 ? _fraction : basis * _fraction;
            }
        }

        /// <summary>A spectrum marker's step: a part of the span.</summary>
        public class RelativeSpecMarkerStepProvider : RelativeStepProvider {
            public RelativeSpecMarkerStepProvider(double fraction, string name, IDataDictionary data) : base(fraction, name, data) {
            }
        }
    }
}
