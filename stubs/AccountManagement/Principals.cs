// Stand-in for System.DirectoryServices.AccountManagement: no directory server is reachable here, so the current user
// is never found (the callers fall back to the Windows user name). Only the members the code calls.
using System.Collections.Generic;

namespace System.DirectoryServices.AccountManagement
{
    public class PrincipalServerDownException : Exception
    {
        public PrincipalServerDownException(string message) : base(message) { }
    }

    public class Principal
    {
        public string Name { get; set; }
        public string SamAccountName { get; set; }
    }

    public class PrincipalSearchResult<T> : List<T> { }

    public class UserPrincipal : Principal
    {
        public static UserPrincipal Current { get { throw new PrincipalServerDownException("No directory server is reachable."); } }
        public PrincipalSearchResult<Principal> GetAuthorizationGroups() { return new PrincipalSearchResult<Principal>(); }
    }
}
