/*
 * Signals a version mismatch and carries the highest supported version and the repository's
 * version; the base Exception gets no message, so callers read these properties.
 */
using System;

namespace BRAVEBEX.Proteus
{
    class IncompatibleVersionException : Exception
    {
        public Version MaxSupportedVersion { get; private set; }
        public Version RepositoryVersion { get; private set; }

        public IncompatibleVersionException(Version pMaxSupportedVersion, Version pRepositoryVersion)
        {
            MaxSupportedVersion = pMaxSupportedVersion;
            RepositoryVersion = pRepositoryVersion;
        }
    }
}
