// Stand-in for the host's QPSK EVM measurement: its settings in the data dictionary, and the symbol,
// error and metric results computed from them.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.QpskEvm {
    public class QpskEvmMeasurement : MeasurementBase, IEvmMeasurement {
        public QpskEvmMeasurement() : this("QpskEvm") { }

        public QpskEvmMeasurement(string name) : base(name) {
            IDataDictionary d = DataDictionary;
            RememberPresets();
        }

        /// <summary>The kind of QPSK EVM measurement: the plain EVM, a burst EVM, or the conformance test.</summary>
        public MeasMode QpskMeasMode { get; set; } = MeasMode.Evm;
    }
}
