namespace Agilent.SA.Measurements
{
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application;

    /// <summary>
    /// placeholder for the FmtTable control
    /// </summary>
    public class FmtTableEditorControl : TableEditorControl
    {
        //constructor
        public FmtTableEditorControl(IMeasurement meas) : base(meas)
        {
            // Turns off Hz-accuracy handling that the base table editor otherwise uses.
            m_useHzAccuracy = false;
        }
    }//end of class FmtTableEditorControl
}//end of namespace Agilent.SA.Measurements
