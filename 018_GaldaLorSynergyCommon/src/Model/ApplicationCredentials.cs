/*
 * Holds the outcome of an authentication attempt: a success flag, a message and an optional token
 * whose expiry is counted from the moment the object is built.
 */
using System;

namespace GaldaLor.Synergy.Common.Model
{
	public class ApplicationCredentials
	{
		public ApplicationCredentials(bool authenticated, string message)
			: this(authenticated, message, string.Empty, 0)
		{
		}

		public ApplicationCredentials(bool authenticated, string message, string token, int lifespanInSeconds)
		{
			this.Authenticated = authenticated;
			this.Message = message;
			this.Token = token;
			this.Timestamp = DateTime.Now;
			// Without a token, Lifespan stays 0 and ExpiresAt keeps DateTime.MinValue, so
			// HasNotExpiredYet is false; a 3600-second token built at 10:00 expires at 11:00.
			if (!string.IsNullOrEmpty(this.Token))
			{
				// lifespan and expiration
				this.Lifespan = lifespanInSeconds;
				this.ExpiresAt = this.Timestamp.AddSeconds(this.Lifespan);
			}
		}

		public bool Authenticated { get; private set; }
		public string Message { get; private set; }
		public string Token { get; private set; }
		// seconds
		public int Lifespan { get; private set; }
		public DateTime Timestamp { get; private set; }
		public DateTime ExpiresAt { get; private set; }

		public bool HasNotExpiredYet
		{
			get { return ExpiresAt > DateTime.Now; }
		}

	}
}
