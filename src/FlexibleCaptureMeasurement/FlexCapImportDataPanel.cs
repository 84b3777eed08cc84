/*
 * Uses ImportDataBasePanel as it is and changes only one thing: after the base constructor builds
 * the panel from the data dictionary, the inherited input correction button becomes visible.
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
    public class FlexCapImportDataPanel : ImportDataBasePanel
    {
		public FlexCapImportDataPanel(IDataDictionary data)
			: base(data)
		{
			InputCorrectionButton.Visible = true;
		}
    }
}
