/*
 * Which login name is used for folders: the Proteus name (0) or the Windows name (1).
 */
namespace BRAVEBEX.Proteus.Configuration.Storage
{
    public enum FolderUserNameType
    {
        UseProteusLogInName = 0,
        UseWindowsLoginName = 1
    }
}
