// Stand-in for the host's ISystemApplication: the instrument as a whole (its model).
namespace Agilent.SA.InstInterfaces {
    public interface ISystemApplication {
        string Model { get; }
        /// <summary>The instrument's product family.</summary>
        Agilent.SA.Utils.ProductFamily ProductFamily { get; }
    }
}
