// Stand-in for DevExpress SerializableAppearanceObject: only the members this code calls.
namespace DevExpress.Utils
{
    public class SerializableAppearanceObject : AppearanceObject
    {
    }
}
