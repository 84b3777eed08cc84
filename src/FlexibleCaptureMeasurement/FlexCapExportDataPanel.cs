/*
 * Reuses ExportDataBasePanel as it is, except that the inherited input correction button is made
 * visible once the base constructor has built the panel from the data dictionary.
 */
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Measurements.Common;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.LTE.UI.PropertyEditors;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using PropertyEditor = Agilent.SA.Vsa.LTE.UI.PropertyEditors.PropertyEditor;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    [DesignerCategory("")]
    public class FlexCapExportDataPanel : ExportDataBasePanel
    {
        public FlexCapExportDataPanel(IDataDictionary data)
            : base(data)
        {
			InputCorrectionButton.Visible = true;
        }
    }
}
