/*
 * Defines the contract for editor forms, which expose a settable DataSource of any object type.
 */
namespace BRAVEBEX.Proteus.Configuration
{
    public interface IProteusEditorForm
    {
        object DataSource { get; set; }
    }
}
