// Stand-in for the host's shoulder attenuation drawing: the two fitted lines, the arrow between them and the attenuation value.
namespace Agilent.SA.Graph.ChannelPower {
    public class ShoulderBar {
        public bool Visible { get; set; }
        public double ShoulderValue { get; set; }
        public double LLineX1Value { get; set; }
        public double LLineX2Value { get; set; }
        public double LLineY1Value { get; set; }
        public double LLineY2Value { get; set; }
        public double HLineX1Value { get; set; }
        public double HLineX2Value { get; set; }
        public double HLineY1Value { get; set; }
        public double HLineY2Value { get; set; }
        public double ArrowX1Value { get; set; }
        public double ArrowX2Value { get; set; }
        public double ArrowY1Value { get; set; }
        public double ArrowY2Value { get; set; }
    }
}
