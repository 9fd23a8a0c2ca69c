/*
 * ActionData is the abstract base for the items an action button runs. It carries an ID, three
 * user messages and a reset-dialog expression, and it gives a default Execute that does nothing
 * and returns false. Clone builds a new instance of the runtime type and copies these shared
 * fields, and each subclass override adds its own fields to that result. ActionDataCollection is
 * the list that holds these items; it clones them one by one and can return their IDs sorted.
 */
using BRAVEBEX.Proteus.Evaluator;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Data.OleDb;
using BRAVEBEX.Proteus.Configuration.CodeExtensions.GridEditors;
using System.Security.Cryptography;

namespace BRAVEBEX.Proteus.Configuration.Action
{
    /// <summary>
    /// XmlSerializer only handles derived types it has been told about, so these attributes let
    /// subclass instances be written and read through ActionData-typed references.
    /// PublishActionData registers its own subclasses in the same way.
    /// </summary>
    [XmlInclude(typeof(PublishActionData)),
    XmlInclude(typeof(ExpressionAction))]
    public abstract class ActionData : ICloneable
    {
        [Description("The ID used to refer to the Action")]
        [XmlAttribute, PropertyOrder(0)]
        public string EntityID { get; set; }

        [Description("Message to be shown to the user to ask for if the action should be executed. To embed the SnapshotID, user the replacement marker: '{0}'. Type '<NONE>' if you wish to avoid system default message (that is shown if left blank)")]
        [XmlAttribute, PropertyOrder(1)]
        [Editor(typeof(MultilineStringEditor),
               typeof(UITypeEditor))]
        public string ConfirmMessage { get; set; }

        [Description("Message to be shown if action fails. To embed the SnapshotID, user the replacement marker: '{0}'. Type '<NONE>' if you wish to avoid system default message (that is shown if left blank)")]
        [XmlAttribute, PropertyOrder(2)]
        [Editor(typeof(MultilineStringEditor),
               typeof(UITypeEditor))]
        public string FailMessage { get; set; }

        [Description("Message to be shown if action is successful. To embed the SnapshotID, user the replacement marker: '{0}. Type '<NONE>' if you wish to avoid system default message (that is shown if left blank)'")]
        [XmlAttribute, PropertyOrder(3)]
        [Editor(typeof(MultilineStringEditor),
               typeof(UITypeEditor))]
        public string SuccessMessage { get; set; }

        [Description("Reset Dialog Expression - Evaluates to name (or names separated by comma) of dialog(s) to be reset before this action item is executed. All dialogs are reset if evaluates to True.")]
        [XmlAttribute, PropertyOrder(3)]
        public string ResetDialogExpression { get; set; }

        /// <summary>
        /// The base version performs no work and reports false. ExpressionAction overrides it and
        /// returns true when the run was stopped (the user declined, or the expression yielded
        /// Cancel) and false when it ran through.
        /// </summary>
        public virtual bool Execute()
        {
            return false;
        }

        /// <summary>
        /// Adds the runtime type name to the ID. For example, an ExpressionAction with ID "Recalc"
        /// shows as "Recalc [ExpressionAction]", and one without an ID shows as "unnamed
        /// [ExpressionAction]".
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(EntityID))
                return "unnamed [" + GetType().Name + "]";

            else
                return EntityID + " [" + GetType().Name + "]";
        }

        public virtual object Clone()
        {
            // Creates the runtime type rather than ActionData, so subclass overrides can cast
            // base.Clone() to their own type. Every subclass therefore needs a public
            // parameterless constructor; otherwise GetConstructor returns null and the Invoke call
            // throws.
            ActionData retVal = (ActionData)GetType().GetConstructor(Type.EmptyTypes).Invoke(new object[0]);

            // The " copy" suffix keeps the clone's ID apart from the source's ID inside the same
            // collection.
            retVal.EntityID = EntityID + " copy";
            retVal.ConfirmMessage = ConfirmMessage;
            retVal.FailMessage = FailMessage;
            retVal.SuccessMessage = SuccessMessage;
            retVal.ResetDialogExpression = ResetDialogExpression;

            return retVal;
        }
    }

    [Editor("BRAVEBEX.Proteus.Configuration.Editors.ActionDataCollectionEditor", typeof(System.Drawing.Design.UITypeEditor))]
    public class ActionDataCollection : System.Collections.Generic.List<ActionData>, ICloneable
    {
        /// <summary>
        /// The IDs come back in sorted order, not list order. Items without an ID sort first
        /// because the default string comparer places null before any string.
        /// </summary>
        public string[] ToStringArray()
        {
            string[] retVal = new string[this.Count];
            for (int i = 0; i < this.Count; i++)
            {
                retVal[i] = this[i].EntityID;
            }
            Array.Sort(retVal);
            return retVal;
        }

        /// <summary>
        /// Each item is cloned through its own override, so the new list shares no ActionData
        /// instances with this one, and every cloned ID gains " copy".
        /// </summary>
        public object Clone()
        {
            ActionDataCollection retVal = new ActionDataCollection();
            foreach (ActionData ad in this)
                retVal.Add((ActionData)ad.Clone());
            return retVal;
        }
    }
}
