/*
 * Nests SelectMessage, which pairs a message id and body with a string-to-string button map.
 */
using System.Collections.Generic;

namespace DalsaNo.BimTreeCore.Logic.Messaging
{
	public class Messages
	{
		public class SelectMessage
		{
			public string MsgId { get; set; }
			
			public string MsgBody { get; set; }
			public Dictionary<string, string> Buttons { get; set; }
		}
	}
}
