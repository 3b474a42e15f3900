/*
 * Declares a handler type that receives the sender and an integer index.
 */
namespace EvteVia
{
	public delegate void TabPageChangedHandler(object sender, int index);
}
