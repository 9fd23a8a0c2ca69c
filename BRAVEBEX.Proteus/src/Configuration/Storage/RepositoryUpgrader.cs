/*
 * Defines the base for step-by-step upgrades of file storage, in which each subclass's Upgrade
 * moves the storage from FromVersion to ToVersion. GetUpgraders builds the fixed chain of steps
 * from 1.0 up to 1.5 and returns the steps that fall within the given storage and repository
 * versions.
 */
using System;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Storage {
    public abstract class RepositoryUpgrader {
        public abstract void Upgrade();

        /// <summary>
        /// Equals the ToVersion of the last step in the chain.
        /// </summary>
        public static Version CurrentVersion {
            get { return new Version(1, 5); }
        }

        protected FileStorageProvider Storage { get; set; }

        public Version FromVersion { get; set; }

        public Version ToVersion { get; set; }

        public RepositoryUpgrader(FileStorageProvider pStorage, Version pFrom, Version pTo) {
            Storage = pStorage;
            FromVersion = pFrom;
            ToVersion = pTo;
        }

        internal static RepositoryUpgrader[] GetUpgraders(FileStorageProvider pStorage, Version pStorageVersion,
            Version pRepositoryVersion) {
            RepositoryUpgrader[] lUpgraders = new RepositoryUpgrader[] {
                new RepositoryUpgrader_10_11(pStorage, new Version(1, 0), new Version(1, 1)),
                new RepositoryUpgrader_11_12(pStorage, new Version(1, 1), new Version(1, 2)),
                new RepositoryUpgrader_12_13(pStorage, new Version(1, 2), new Version(1, 3)),
                new RepositoryUpgrader_13_14(pStorage, new Version(1, 3), new Version(1, 4)),
                new RepositoryUpgrader_14_15(pStorage, new Version(1, 4), new Version(1, 5))
            };
            // Keeps the steps that fall within the two versions, in chain order. For example,
            // storage 1.2 and repository 1.5 yield 1.2→1.3, 1.3→1.4 and 1.4→1.5. Equal versions
            // yield no steps.
            return Array.FindAll(lUpgraders,(RepositoryUpgrader v)=>{return v.FromVersion >= pStorageVersion && v.ToVersion <= pRepositoryVersion;});
        }
    }
}
