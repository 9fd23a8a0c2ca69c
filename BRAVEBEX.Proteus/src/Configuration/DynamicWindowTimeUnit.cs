/*
 * Lists units for a dynamic time window; NotSet is -1, and the other members are numbered 0 to 4
 * in the order listed.
 */
using BRAVEBEX.Proteus.Evaluator;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration
{
    public enum DynamicWindowTimeUnit
    {
        NotSet = -1,
        TN = 0,
        TNW = 1,
        TNM = 2,
        TNQ = 3,
        TNY = 4
    }
}
