/*
 * Signature of handlers for send step events of a message.
 */
namespace Galnelin.IO.N440005 {
	
	public delegate void MessageEventHandler( object sender, MessageEventArgs e );
}
