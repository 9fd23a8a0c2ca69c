namespace BRAVEBEX.Evaluator
{
	#region Delegates

	/// <summary>
	/// Raised after an expression has been evaluated; EvaluationTracer.ExpressionEvaluated matches
	/// this signature.
	/// </summary>
	public delegate void ExpressionEvaluatedDelegate(object sender, ExpressionEvaluatedEventArgs e);
	public delegate void GetGlobalValueDelegate(object sender, GetGlobalValueEventArgs e);

	#endregion
}
