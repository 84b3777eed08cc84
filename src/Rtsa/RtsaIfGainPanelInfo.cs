/*
 * Subclasses the swept IF gain soft panel so its auto, low and high gain keys carry real-time
 * analyzer help topics; both constructors set them.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Rtsa;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.UI;
using Agilent.SA.GPSA;

namespace Agilent.SA.Measurements.Rtsa
{
    public class RtsaIfGainPanelInfo : SweptIFGainPanelInfo
    {
        public RtsaIfGainPanelInfo(IDataDictionary data, IMeasurement meas)
            :base(data, meas)
        {
            SetHelpIds();
        }

        public RtsaIfGainPanelInfo(IDataDictionary data)
            : base(data)
        {
            SetHelpIds();
        }

        /// <summary>
        /// Runs after the base constructor has built the three keys, so they already exist here.
        /// </summary>
        void SetHelpIds()
        {
            m_autoBtn.HelpContext = 52025;
            m_lowGainBtn.HelpContext = 52026;
            m_highGainBtn.HelpContext = 52027;
        }
    }
}
