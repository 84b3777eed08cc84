/*
 * Interfaces for a table that exposes its first column and for a control that draws results.
 */
namespace Agilent.SA.GPSA
{
    using Agilent.SA.Application.Controls;

    public interface ITableControl 
    {
        IFirstColumn FirstCol { get; }
    }

    public interface ICommonResultsControl 
    {
        void DrawResults();
    }


}
