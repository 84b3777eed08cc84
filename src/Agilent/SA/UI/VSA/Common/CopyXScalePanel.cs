using System;
using System.Resources;

using Agilent.SA.UI.VSA.Common;
using Agilent.SA.UI;
using Agilent.SA.UI.VSA;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;

namespace Agilent.SA.UI.VSA.Common
{
	/// <summary>
	/// Copies x-axis scaling from the active trace to the trace whose key is clicked.
	/// </summary>
	internal class CopyXScalePanel : TraceSelectPanelBase
	{
		public CopyXScalePanel(IDataDictionary data) :
			base(data)
		{
		}

		#region Protected methods
		protected override void InitializePanel()
		{
			base.InitializePanel();

			HelpContext = 25892;

			CreateTraceKeys(typeof(ImmediateActionSoftKeyInfo));
		}
		#endregion

		#region Private methods

		protected ResourceManager ResourceMgr
		{
			get
			{
				// Strings are read from SpanPanel's resources.
				return new ResourceManager(typeof(SpanPanel));
			}
		}

		/// <summary>
		/// Event handler for button click event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnButtonClick(Object sender, EventArgs e)
		{
			ImmediateActionButton aButton = sender as ImmediateActionButton;
			// The destination trace comes from the data on the clicked button.
			int iDestTrc = (int)aButton.ButtonData;

			IIntParameter activeTraceP = _dataDictionary[NameStringTraces.ActiveTrace]
				as IIntParameter;
			int iSourceTrc = activeTraceP.Value;

			// Copy the horizontal position
			TrcKeyArray(NameStringTrace.XRefPos, iDestTrc).Value =
				TrcKeyArray(NameStringTrace.XRefPos, iSourceTrc).Value;

			// need to copy these before other parameters because of the parameter constraint code in meas
			bool xScaleAuto = ((IBooleanParameter)TrcKeyArray(NameStringTrace.XScaleAuto, iSourceTrc)).Value;
			// Auto scale must be copied before ref value and width because the measurement
			// constrains those parameters based on it.
			TrcKeyArray(NameStringTrace.XScaleAuto, iDestTrc).Value = xScaleAuto;

			// With auto scale on, ref value and width are set by auto scaling, so they are copied
			// only in manual mode.
			if (xScaleAuto == false)
			{
				//Copy everything except scale Auto if scale is manual
				// x-axis reference value
				TrcKeyArray(NameStringTrace.XRefValue, iDestTrc).Value =
					TrcKeyArray(NameStringTrace.XRefValue, iSourceTrc).Value;

				// The x-axis (time) width 
				TrcKeyArray(NameStringTrace.XWidth, iDestTrc).Value =
					TrcKeyArray(NameStringTrace.XWidth, iSourceTrc).Value;
			}

			MessageService.PostAdvisoryMsg(String.Format(ResourceMgr.GetString("_copyScale_Complete"),
				iSourceTrc, iDestTrc));
			// Returns to the previous panel once the copy is done.
			Previous();
		}

		/// <summary>
		/// Updates panel when active trace changes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override
			void OnActiveTraceChanged(Object sender, EventArgs e)
		{
			base.OnActiveTraceChanged(sender, e);

			IIntParameter activeTraceP = sender as IIntParameter;
			// The active trace value is treated as 1-based and the key array as 0-based; for
			// active trace 2, key index 1 is disabled so a trace cannot be copied onto itself.
			int src = activeTraceP.Value - 1;//actually the destination
			for (int i = 0; i < _traces.Length; i++)
			{
				_traces[i].Enabled = (i != src);
			}

		}

		protected override string KeyLabelTemplate
		{
			get
			{
				return ResourceMgr.GetString("_traces_LabelText1");
			}
		}
		#endregion
	}
}
