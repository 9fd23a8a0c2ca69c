/*
 * A plain list of ActionButton objects that adds nothing to List.
 */
using BRAVEBEX.Proteus.Evaluator;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Action
{
    public class ActionButtons : List<ActionButton>
    {
        public ActionButtons() { }
    }
}
