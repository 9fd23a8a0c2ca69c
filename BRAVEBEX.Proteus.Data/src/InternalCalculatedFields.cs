/*
 * Bit flags naming internally calculated fields; each member is a distinct power of two, so
 * several combine with OR.
 */
namespace BRAVEBEX.Proteus.Data.Data
{
    using System;
    [Flags]
    public enum InternalCalculatedFields
    {
        None = 0,
        ProgressDate = 1,
        HasShadow = 2,
        WorkDays = 4,
        IsOrphan = 8,
        IsInWorkSchedule = 16,
        ExpectedProgress = 32,
        OnScheduleDates = 64,
        OriginalStartFinish = 128,
        Duration = 256,
        RowNumber = 512,
        /// <summary>
        /// ORs all ten single flags together, giving 1023.
        /// </summary>
        All = ProgressDate | HasShadow | WorkDays | IsOrphan | IsInWorkSchedule | ExpectedProgress | OnScheduleDates | OriginalStartFinish | Duration | RowNumber,
    }
}
