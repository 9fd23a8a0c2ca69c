using System;

namespace Proteus
{
    /// <summary>The items an object tree's popup menu offers.</summary>
    [Flags]
    public enum ShownPopupButtons { Add = 1, Copy = 2, Delete = 4, Edit = 8, Load = 16, Save = 32 }
}
