namespace BRAVEBEX.Proteus.Util
{
    /// <summary>
    /// The colour helpers of BRAVEBEX.Windows.Utilities.ColorHelper under the name the callers use (static members are
    /// reached through the base). Code of this assembly names the base itself (GlobalUsings.cs), so that the evaluator's
    /// "Color" is the class that declares them.
    /// </summary>
    public class ColorHelper : BRAVEBEX.Windows.Utilities.ColorHelper
    {
        /// <summary>
        /// A new appearance: the first one with the settings the second one sets laid over it (a later formatting group over the earlier ones).
        /// </summary>
        public static DevExpress.Utils.AppearanceObject MergeAppearanceObjects(DevExpress.Utils.AppearanceObject pFirst, DevExpress.Utils.AppearanceObject pSecond)
        {
            var lResult = new DevExpress.Utils.AppearanceObject();
            lResult.AssignInternal(pFirst);
            lResult.Combine(pSecond);
            return lResult;
        }
    }
}
