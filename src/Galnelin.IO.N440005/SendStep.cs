namespace Galnelin.IO.N440005 {
	
	/// <summary>
	/// Send cycle step during send processing
	/// </summary>
	public enum SendStep {
		/// <summary>
		/// Raised only in individual sending, once around each recipient.
		/// </summary>
		Begin,
		End
	}
}
