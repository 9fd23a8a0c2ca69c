/*
 * A bindable list of log entries that raises list-change notifications for bound controls.
 */
using System.ComponentModel;

namespace Proteus.Data
{
    public class LogInfoDataList : BindingList<LogInfoData>
    {
    }
}
