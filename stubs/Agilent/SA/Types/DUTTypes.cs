// Stand-in for the noise figure engine's DUTTypes enum: the kinds of device under test.
namespace Agilent.SA.Types {
    public enum DUTTypes {
        Amplifier,
        DownConverter,
        UpConverter,
        MultiStageConverter,
        Downconverter,
        Downconverting,
        ExternalMixer,
        FrequencyConverter,
        Mixer,
        NOISESOURCEE4022850MHZTO50GHZ,
        Preamp,
        SMALLSIGNALAMP,
        DownConv = DownConverter,
        UpConv = UpConverter,
        MultiStage = MultiStageConverter,
        UnExternalMixer = ExternalMixer,
    }
}
