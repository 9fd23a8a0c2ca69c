/*
 * Offers AND or OR as the merge mode for grid columns; AND is the default value.
 */
namespace BRAVEBEX.Proteus.Configuration
{
    public enum GridColumnMergeType
    {
        AND,
        OR
    }
}
