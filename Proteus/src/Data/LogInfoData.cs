/*
 * One log entry: its source, a numeric type, the message text and the time it was created. The
 * constructor takes the time from the local clock through DateTime.Now, and all four values can be
 * changed later through their setters.
 */
using System;

namespace Proteus.Data
{
    public class LogInfoData
    {
        private String gColSource;
        public String ColSource
        {
            get
            {
                return gColSource;
            }
            set
            {
                gColSource = value;
            }
        }
        private Int32 gColType;
        public Int32 ColType
        {
            get
            {
                return gColType;
            }
            set
            {
                gColType = value;
            }
        }
        private String gColLogInfoText;
        public String ColLogInfoText
        {
            get
            {
                return gColLogInfoText;
            }
            set
            {
                gColLogInfoText = value;
            }
        }
        private DateTime gColLogTime;
        public DateTime ColLogTime
        {
            get
            {
                return gColLogTime;
            }
            set
            {
                gColLogTime = value;
            }
        }
        /// <summary>
        /// The creation time is taken here rather than passed in, so an entry built after its event
        /// records the later time.
        /// </summary>
        public LogInfoData(String pColSource, Int32 pColType, String pColLogInfoText)
        {
            gColSource = pColSource;
            gColType = pColType;
            gColLogInfoText = pColLogInfoText;
            gColLogTime = DateTime.Now;
        }
    }
}
