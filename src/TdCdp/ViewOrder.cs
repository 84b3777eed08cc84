namespace Agilent.SA.Measurements.TdCdp
{
    /// <summary>
    /// The order in which focus moves between the windows of a TD-SCDMA code domain view: the graph first, then the
    /// metrics.
    /// </summary>
    public enum ViewOrder
    {
        Graph = 1,
        Metrics = 2,
    }
}
