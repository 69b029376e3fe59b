using System;

namespace iYakGui.Auxillary
{
	/// <summary>
	/// An error of the application, with the message that the user reads.
	/// </summary>
	public class iYakException : Exception
	{
		private string userMessage;

		public iYakException(string argMessage, Exception argInnerException, string argUserMessage)
			: base(argMessage, argInnerException)
		{
			this.userMessage = argUserMessage;
		}

		public string UserMessage
		{
			get{return this.userMessage;}
		}
	}
}
