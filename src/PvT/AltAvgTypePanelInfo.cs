/*
 * Reuses the average type panel with its two keys and binding, but after the base constructor has
 * set them, replaces each key's ButtonData with the AverageTypePvT value, PwrRms or LogVideo.
 */
using System.Resources;

using Agilent.CommonUI;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Attributes;
using Keysight.SA.Data;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.PvT
{
    public class AltAvgTypePanelInfo : AvgTypePanelInfo
    {
        public AltAvgTypePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            _pwrAvg.ButtonData = AverageTypePvT.PwrRms;
            _LogPwrAvg.ButtonData = AverageTypePvT.LogVideo;
        }
    }
}
