using System;

namespace Proteus
{
    /// <summary>
    /// The user cancelled a choice the start needs (e.g. which licensed product to run).
    /// </summary>
    public class UserCancelException : Exception
    {
    }
}
