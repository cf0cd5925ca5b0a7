/*
 * Chooses one send per recipient or one send to all.
 */
namespace Galnelin.IO.N440005 {
	public enum SendBlock {
		Individual,
		Block
	}
}
