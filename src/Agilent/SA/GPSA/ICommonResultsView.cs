/*
 * Result-view interfaces; IGpsaResultsView adds data-display and setup steps to the drawing
 * contract it extends.
 */
namespace Agilent.SA.GPSA
{
    using Agilent.SA.Application.Controls;

    public interface ICommonResultsView
    {
        void DrawResults();
    }

    public interface IGpsaResultsView : ICommonResultsView
    {
        void AddDataDisplay();

        void SetupView();
    }
}
