/*
 * Declares the handler signature taking a sender and GetGlobalValueEventArgs.
 */
namespace BRAVEBEX.Evaluator
{
	#region Delegates

	public delegate void GetGlobalValueDelegate(object sender, GetGlobalValueEventArgs e);

	#endregion
}
