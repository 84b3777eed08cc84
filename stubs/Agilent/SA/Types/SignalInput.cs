// Stand-in for the host's SignalInput enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum SignalInput {
        ExtMixer,
        MemoryOnly,
        Efeed,
        BbiqPort,
        Aux,
        Auxiliary,
        RF,
        DigitalIf,
        ExternalMixer = ExtMixer,
        Adc,
        Channel1,
        DigDownconverter,
        Digitizer,
        Iq,
        Rf,
        SAParallel,
        SAType1,
        SignalPlay,
        Port3,
        QualifiedIQ,
        BasebandIQ,
        BbIq,
        ConSMA = 100,
        IQ = 101,
    }
}
