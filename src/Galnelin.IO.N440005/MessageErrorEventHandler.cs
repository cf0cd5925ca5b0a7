/*
 * Signature of handlers for failed sends, given the failing exception.
 */
namespace Galnelin.IO.N440005 {
	
	public delegate void MessageErrorEventHandler( object sender, MessageErrorEventArgs e );
}
