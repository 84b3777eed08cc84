/*
 * Builds a soft panel that only takes its title from resources and names itself "LimitsPanelInfo";
 * it adds no keys and binds no parameters.
 */
using System.Text;
using System.Resources;
using System.Windows.Forms;
using Agilent.CommandAutomation.Data;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
	#region LimitsPanelInfo
	/// <summary>
	/// Limits Panel
	/// </summary>
    public class LimitsPanelInfo : Agilent.SA.Application.SoftPanelInfo
	{
        public LimitsPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data) : base(data)
		{
			InitializeComponent();
		}
		
		private void InitializeComponent()
		{
            ResourceManager resManager = new ResourceManager(typeof(LimitsPanelInfo));
            
			this.Title = resManager.GetString("Title");
			this.Name = "LimitsPanelInfo";
        }
	}
	#endregion LimitsPanelInfo
}
