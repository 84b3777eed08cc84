// Stand-in for the engine's x axis helper: the left or right end of an axis from its reference value, scale per division and reference position.
namespace Agilent.SA.Measurements {
    public class XAxisUtil {
        public enum XRefPosition {
            Left,
            Center,
            Right,
            Middle = Center,
            Centre = Center,
            XRefCenter = Center,
            XRefLeft = Left,
            XRefRight = Right,
            _0 = Left,
            _100 = Right,
            _50 = Center,
        }

        /// <summary>The axis' left (max false) or right (max true) end, the reference sitting at the left edge, centre or right edge.</summary>
        public static double CalcEnd(double refLevel, double scalePerDiv, XRefPosition position, int numDiv, bool max) {
            double width = scalePerDiv * numDiv;
            double left = position == XRefPosition.Left ? refLevel : position == XRefPosition.Center ? refLevel - width / 2 : refLevel - width;
            return max ? left + width : left;
        }
    }
}
