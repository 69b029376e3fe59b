using System;
using System.Windows.Forms;

using iYakGui.Auxillary;

namespace iYakGui
{
	/// <summary>
	/// The base of the application's forms.
	/// </summary>
	public class frmBase : Form
	{
		public frmBase()
		{
		}

		/// <summary>
		/// Shows an error: an iYakException's message for the user, else the exception's message.
		/// </summary>
		public void DisplayException(Exception argException)
		{
			string message = argException.Message;
			if(argException is iYakException)
				message = ((iYakException) argException).UserMessage;
			MessageBox.Show(this, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
