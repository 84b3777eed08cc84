/*
 * Click handlers for the two delete keys. Each shows an OK/Cancel warning box and calls
 * LimitUiFunctionality only on OK; any other result, such as Esc, deletes nothing.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Measurements.StateFactories;
using Keysight.SA.Data;

namespace Agilent.SA.GPSA
{
	internal partial class LimitPanelInfo
	{
		/// <summary>
		/// Deletes the selected limit (SelectedLimit, one-based) once the user confirms; Cancel
		/// leaves it untouched.
		/// </summary>
		private void m_deleteLimit_Click(object sender, EventArgs e)
		{
			// Read once, so the message, the title and the deletion all use the same limit number.
			int limit = m_selectedLimit.Value;
			string message = "Please press Enter or OK key to delete limit " + limit + ".\nPress Esc or Cancel to close this dialog.\n";
			if (MessageBox.Show(message, "Delete Limit " + limit, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
				LimitUiFunctionality.DeleteLimit(_dataDictionary, limit);
		}

		private void m_deleteAllLimits_Click(object sender, EventArgs e)
		{
			string message = "Please press Enter or OK key to delete all limits.\nPress Esc or Cancel to close this dialog.\n";
			if (MessageBox.Show(message, "Delete All Limits", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
				LimitUiFunctionality.DeleteAllLimits(_dataDictionary);
		}
	}
}
