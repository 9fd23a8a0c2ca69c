using System;
using BRAVEBEX.Evaluator;

namespace BRAVEBEX.Proteus.Configuration
{
    /// <summary>
    /// Event class that is fired when a user's session needs to get an
    /// instance of a reusable Evaluator.
    /// </summary>
    public class GetEvaluatorEventArgs : EventArgs
    {
        /// <summary>
        /// The evaluator returned by the event.
        /// </summary>
        public ExpressionCollectionEvaluator Evaluator
        {
            // Handlers set this so the session can reuse an existing evaluator; it stays null
            // unless a handler assigns one.
            get;
            set;
        }
    }
}
