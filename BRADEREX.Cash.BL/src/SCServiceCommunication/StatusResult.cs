using Newtonsoft.Json;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
	/// <summary>
	/// Status response for a job; File carries the returned file content as a string.
	/// </summary>
	internal class StatusResult : IResultBase<Error>
	{
		/// <summary>
		///		Gets or sets the idjob.
		/// </summary>
		/// <value>
		///		idjob of send result.
		/// </value>
		[JsonProperty("idjob")]
		public string IdJob { get; set; }


		/// <summary>
		///		Gets or sets the error.
		/// </summary>
		/// <value>
		///		error of Status
		/// </value>
		[JsonProperty("error")]
		public Error Error { get; set; }


		/// <summary>
		///		Gets or sets the file.
		/// </summary>
		/// <value>
		///		the File Content
		/// </value>
		[JsonProperty("file")]
		public string File { get; set; }


		/// <summary>
		///		Gets or sets the message.
		/// </summary>
		/// <value>
		///		the message
		/// </value>
		[JsonProperty("message")]
		public string Message { get; set; }
	}
}
