/*
 * A serializable docBase subtype with no members of its own.
 */
using System;


namespace iYakGui
{
	[Serializable()]
	public class docRSS : docBase
	{
		public docRSS()
		{
		}
	}
}
