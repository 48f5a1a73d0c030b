/*
 * Serializable record of a send-to post's outcome, pairing its posted flag and status code with
 * the message, identifiers and location returned for it.
 */
namespace GaldaLor.Synergy.Common.Model
{
	[System.Serializable()]
	public class SendToReceipt
	{
		/// <summary>
		/// The parameterless constructor lets a receipt be created empty and filled through its
		/// public setters.
		/// </summary>
		public SendToReceipt() { }

		public SendToReceipt(bool posted, int statuscode, string message, string uuid, int version, string sendToResourceLocation)
		{
			this.Message = message;
			this.Posted = posted;
			this.StatusCode = statuscode;
			this.UUID = uuid;
			this.Version = version;
			this.SendToResourceLocation = sendToResourceLocation;
		}

		public string Message { get; set; }
		public bool Posted { get; set; }
		public int StatusCode { get; set; }
		public string UUID { get; set; }
		public int Version { get; set; }
		public string SendToResourceLocation { get; set; }
	}
}
