/*
 * Makes the QpskEvm error-graph name strings available under the WcdmaRho namespace, adding no
 * members.
 */
using Agilent.SA.Measurements.QpskEvm;

namespace Agilent.SA.Measurements.WcdmaRho
{

    #region IQ Error summary texts
    public class NameStringErrorGraph : Agilent.SA.Measurements.QpskEvm.NameStringErrorGraph
    {
        public NameStringErrorGraph()
        {
        }
    }
    #endregion

}
