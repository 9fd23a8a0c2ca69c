using System;

namespace BRAVEBEX.Proteus
{
    /// <summary>
    /// Thrown when the user cancels a question during login; the login dialog stays open.
    /// </summary>
    public class LoginCancelledException : Exception
    {
    }
}
