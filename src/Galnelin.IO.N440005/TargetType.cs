namespace Galnelin.IO.N440005 {
	public enum TargetType {
		/// <summary>
		/// Treated like Text when building the mail: the body is not marked as HTML.
		/// </summary>
		SMS,	// Cell number
		Text,	// Plain text
		Html	// Rich text
	}
	
}
