/*
 * Access rights as combinable bits, workspace read or write levels built from them, and the choice
 * of security model.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Security
{
    /// <summary>
    /// ReadOnly is zero, so it stands for no bits set. DataAdmin|SecurityAdmin gives 3.
    /// </summary>
    [Flags]
    public enum AccessFlags
    {
        ReadOnly = 0,
        DataAdmin = 1,
        SecurityAdmin = 2,
    }

    /// <summary>
    /// Each member reuses an AccessFlags value, so a cast between the two enums keeps the meaning.
    /// </summary>
    public enum WorkspaceAccess
    {
        [Description("Can read Workspace")]
        ReadOnly = AccessFlags.ReadOnly,
        [Description("Can read and write the Workspace")]
        ReadWrite = AccessFlags.DataAdmin
    }

    public enum SecurityModelEnum
    {
        [XmlEnum("")]
        NotSet,
        Proteus,
        ActiveDirectory
    }
}
