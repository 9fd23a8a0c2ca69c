/*
 * Holds the settings of one action button: its tooltip, its confirm, fail and success messages,
 * the user groups that may use it and an ordered collection of ActionData items. Identity and text
 * fields such as EntityID, Caption, Path and Description come from UserData. ToString and Clone
 * both build on EntityID, and Clone copies the button together with its items.
 */
using BRAVEBEX.Proteus.Evaluator;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Action
{
    /// <summary>
    /// Contains an Action Button
    /// </summary>
    public class ActionButton : UserData, ICloneable
    {
        public string ToolTip { get; set; }
        public string ConfirmMessage { get; set; }
        public string FailMessage { get; set; }
        public string SuccessMessage { get; set; }
        [Description("A list of UserGroups that have access to this ActionButton")]
        public string[] AccessGroups { get; set; }
        /// <summary>
        /// The item list is created by the constructor, and Clone relies on it being non-null when
        /// it calls Items.Clone.
        /// </summary>
        public ActionDataCollection Items { get; set; }

        [Description("Internal, should not be exposed to the user")]
        [Browsable(false)]
        public object Tag { get; set; }

        public ActionButton()
        {
            Items = new ActionDataCollection();
        }

        /// <summary>
        /// Falls back to a fixed label so a button without an ID still shows readable text in
        /// lists.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(EntityID))
                return "Unnamed Action Button";

            else
                return EntityID;
        }

        /// <summary>
        /// The copy is marked so it can be told apart from the source: EntityID "Save" and Caption
        /// "Save" become "Save copy" and "Copy of Save". AccessGroups becomes a new array, and null
        /// stays null through the ?. operator. Items are cloned one by one by
        /// ActionDataCollection.Clone, while Tag is the same object reference in both buttons.
        /// </summary>
        public object Clone()
        {
            return new ActionButton()
            {
                Path = this.Path,
                Public = this.Public,
                EntityID = this.EntityID + " copy",
                Caption = "Copy of " + Caption,
                Description = Description,
                ToolTip = ToolTip,
                ConfirmMessage = ConfirmMessage,
                FailMessage = FailMessage,
                SuccessMessage = SuccessMessage,
                AccessGroups = (string[])this.AccessGroups?.Clone(),
                Items = (ActionDataCollection)this.Items.Clone(),
                Tag = this.Tag
            };
        }
    }
}
