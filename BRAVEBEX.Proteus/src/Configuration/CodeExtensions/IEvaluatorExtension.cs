namespace BRAVEBEX.Proteus.Configuration.CodeExtensions
{
    /// <summary>
    /// A code extension class whose static members the evaluator offers under the class name.
    /// </summary>
    public interface IStaticEvaluatorExtension
    {
    }

    /// <summary>
    /// A code extension class of which the evaluator offers an instance under the class name.
    /// </summary>
    public interface IEvaluatorExtension
    {
    }
}
