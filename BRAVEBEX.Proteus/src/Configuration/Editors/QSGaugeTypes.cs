namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// The DevExpress gauge family used to draw a gauge.
    /// </summary>
    public enum QSGaugeTypes
    {
        Circular,
        Linear,
        State
    }
}
