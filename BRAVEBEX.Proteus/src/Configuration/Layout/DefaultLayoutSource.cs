/*
 * Where the default layout comes from: NotSet is -1, then Public 0, Private 1, LastModified 2.
 */
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Layout
{
    public enum DefaultLayoutSource
    {
        NotSet = -1,
        Public,
        Private,
        LastModified
    }
}
