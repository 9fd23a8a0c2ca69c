namespace Proteus.Tools
{
    /// <summary>
    /// The customization form QSDataLayoutControl registers for its users.
    /// </summary>
    public class CustomDataLayoutForm : DevExpress.XtraLayout.Customization.UserCustomizationForm
    {
    }
}
