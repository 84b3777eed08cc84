// Stand-in for the host's application with an IQ capture buffer: copies the current measurement's IQ data into it.
namespace Agilent.SA.InstInterfaces {
    public interface IIQCaptureApplication {
        /// <summary>The IQ samples in the capture buffer (I and Q interleaved); empty until a capture.</summary>
        float[] CaptureBuffer { get; }

        void DoCurrentMeasToCaptureBuffer();
    }
}
