/*
 * Describes a saved user item with its path, visibility, owning entity, caption and audit stamps,
 * keyed by a Guid that every new instance gets at construction. Clone copies the descriptive
 * fields under a new key and stamps them with the given creator and the current time. UserDataList
 * adds items and fills in a key when it is empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Net.NetworkInformation;

using BRAVEBEX.Proteus.Configuration.Storage;
using BRAVEBEX.Proteus.Util;


namespace BRAVEBEX.Proteus.Configuration
{
    public class UserData : IComparable
    {
        [Browsable(false)]
        public Guid PrimKey { get; set; }
        public string Path { get; set; }
        public bool Public { get; set; }
        public string EntityID { get; set; }
        public string Caption { get; set; }
        public string Description { get; set; }
        public string CreatedBy { get; set; }
        public DateTime Created { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime Updated { get; set; }

        public UserData()
        {
            PrimKey = System.Guid.NewGuid();
        }


        /// <summary>
        /// UpdatedBy and Updated are not copied, so the clone keeps null and DateTime.MinValue for
        /// them.
        /// </summary>
        public virtual UserData Clone(string pCreatedBy)
        {
            UserData userData = new UserData();
            userData.PrimKey = System.Guid.NewGuid();
            userData.Path = Path;
            userData.Public = Public;
            userData.EntityID = EntityID;
            userData.Caption = Caption;
            userData.Description = Description;
            userData.CreatedBy = pCreatedBy;
            userData.Created = DateTime.Now;

            return userData;
        }

        /// <summary>
        /// Orders by caption using Comparer.Default, which compares strings by the current culture.
        /// If either caption is null or empty the result is 0, so such items rank equal to
        /// everything. Throws if obj is null or not a UserData.
        /// </summary>
        public int CompareTo(object obj)
        {
            UserData userData = this;
            UserData userData2 = (UserData)obj;
            int result = 0;

            bool lUserData1CaptionEmpty = string.IsNullOrEmpty(userData.Caption);
            bool lUserData2CaptionEmpty = string.IsNullOrEmpty(userData2.Caption);

            if (!lUserData1CaptionEmpty && !lUserData2CaptionEmpty)
            {
                result = System.Collections.Comparer.Default.Compare(userData.Caption, userData2.Caption);
            }

            return result;
        }
    }

    public class UserItem
    {
        public int DataSetIndex { get; set; }

        public UserItem()
        {
        }
    }

    public class UserDataList : List<UserData>
    {
        public void AddUserData(UserData pUserData)
        {
            // The constructor already sets a key, so this acts only when PrimKey was set to
            // Guid.Empty afterwards.
            if (pUserData.PrimKey == Guid.Empty) pUserData.PrimKey = Guid.NewGuid();
            this.Add(pUserData);
        }
    }
}
