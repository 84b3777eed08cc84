/*
 * Holds a name string for the SAM display's multifunction view selection. The string is kept as an
 * instance field, so a caller has to create the class before it can read the value.
 */
using System.Windows.Forms;
using System.Runtime;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.CommonHardware;
using Agilent.SA.Drawing;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.ServiceInterface;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Exceptions;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.MiscUTCMsrmt;
using Agilent.SA.FrameworkEngine;
using Agilent.SA.FrameworkCore;
using Agilent.SA.Hardware;
using Agilent.SA.Hardware.DataProcessing;
using Agilent.SA.FrameworkUtil;
using Keysight.SA.FrameworkUtil.DataProcessing;
using Keysight.SA.Data;
using Agilent.SA.Util;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.GraphSupport;
using Agilent.SA.Application.Controls.Resources;
namespace Agilent.SA.Measurements.Display.SAM
{
    /// <summary>
    /// Internal class with one read-only field and no constructor logic. Its value is fixed when
    /// the object is created and cannot be changed afterwards.
    /// </summary>
    class SAMDisplayNameStrings
	{
        // -------------------- MutliFunction Display --------//
        public readonly string ViewSelect = "ViewSelect";
	}
}
