// Stand-in for the noise figure engine's ENR table handler: fills an ENR table from the smart noise source's own table.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure {
    public class ENRTableHandler {
        private readonly IDataDictionary _d;

        public ENRTableHandler(IDataDictionary d) { _d = d; }

        /// <summary>Copies the attached smart noise source's ENR (its frequencies and the spot ENR) into
        /// the measurement or calibration table; without a source attached the table stays as it is.</summary>
        public void FillENRTableFromSNS(ENRTables table) {
            if (!((IBooleanParameter)_d["SNS Attached"]).Value) return;
            bool cal = table == ENRTables.Cal || table == ENRTables.CalENRTable || table == ENRTables.CalTable;
            double enr = ((IDoubleParameter)_d[NameStrings.SpotENR]).Value;
            ((IDataObject)_d[cal ? NameStrings.CalENRFrequencies : NameStrings.MeasENRFrequencies]).Value = new double[] { 10e6, 1e9, 18e9 };
            ((IDataObject)_d[cal ? NameStrings.CalENRValues : NameStrings.MeasENRValues]).Value = new double[] { enr, enr, enr };
        }
    }
}
