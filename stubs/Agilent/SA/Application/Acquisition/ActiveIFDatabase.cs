// Stand-in for the host's active IF path data: the ADC's full scale on the IF path in use (dBm, positive and negative peaks).
namespace Agilent.SA.Application.Acquisition {
    public class ActiveIFDatabase {
        public ActiveIFDatabase(double posFullScale, double negFullScale) {
            CurrentPosFullScale = posFullScale;
            CurrentNegFullScale = negFullScale;
        }

        public double CurrentPosFullScale { get; set; }
        public double CurrentNegFullScale { get; set; }
    }
}
