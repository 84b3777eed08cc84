// Stand-in for the host's CMMB EVM measurement type (the EVM Meas Type setting): PLCH, time slot or frame, and the other names the files give.
namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public enum enumEVMMeasType {
        PLCH,
        Timeslot,
        Frame,
        BCC,
        Carrier,
        DataCapture,
        MeasType_CCDF,
        OFDM,
        PreambleSync,
        Quad,
        Rcc,
        ReferenceChannel,
        enumMRCD,
        enumSCH,
        Normal = PLCH,
        Default = PLCH,
        DL = PLCH,
        EnablePLCH = PLCH,
        enumLCH = PLCH,
        EnableTxDTimeSlots = Timeslot,
        NonTS0_ALL_TS = Timeslot,
        Grand = Frame,
    }
}
