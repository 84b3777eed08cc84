// Stand-in for the host's attenuation helpers: adjusts the current measurement's attenuation for minimum clipping.
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements {
    public static class AttenuationUtils {
        /// <summary>Runs AttenParamFactory.DoAdjustAttenForMinClip on the current application's measurement; nothing when there is none.</summary>
        public static void AdjustAttenForMinClip() {
            IApplicationContainer container = InstrumentServiceProvider.GetService<IApplicationContainer>();
            IApplication app = container == null ? null : container.CurrentApplication as IApplication;
            if (app != null) AttenParamFactory.DoAdjustAttenForMinClip(app.CurrentMeasurement);
        }
    }
}
