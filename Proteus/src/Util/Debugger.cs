using System;

namespace Proteus.Util
{
    /// <summary>Stops in an attached debugger at a caught exception; does nothing otherwise.</summary>
    public static class Debugger
    {
        public static void StopIfDebugging(this Exception pException)
        {
            if (System.Diagnostics.Debugger.IsAttached)
                System.Diagnostics.Debugger.Break();
        }
    }
}
