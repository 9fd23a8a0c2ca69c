/*
 * Keeps one saved screen layout as a single string. Clone copies it, along with the shared user
 * data fields, into a new object that gets a fresh PrimKey, the given creator and the current
 * time.
 */
using System;

namespace BRAVEBEX.Proteus.Configuration.Layout
{
    public class ScreenLayout : UserData
    {
        public string Layout { get; set; }

        public override UserData Clone(string pCreatedBy)
        {
            ScreenLayout lResult = new ScreenLayout();
            lResult.PrimKey = Guid.NewGuid();
            lResult.Path = this.Path;
            lResult.Public = this.Public;
            lResult.EntityID = this.EntityID;
            lResult.Caption = this.Caption;
            lResult.Description = this.Description;
            lResult.CreatedBy = pCreatedBy;
            lResult.Created = DateTime.Now;
            lResult.Layout = this.Layout;
            return lResult;
        }
    }
}
