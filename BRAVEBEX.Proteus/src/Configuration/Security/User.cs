/*
 * Describes a user account with name parts, login and license type, and keeps the password only in
 * encrypted form. It also finds which repository groups list this user as a member.
 */
namespace BRAVEBEX.Proteus.Configuration.Security
{
    using System.Xml.Serialization;
    using System.Web.Security;
    using System;
    using System.Linq;
    using BRAVEBEX.Proteus.Util;

    public class User
    {

        #region " Properties "

        public string FirstName { get; set; }
	    public string LastName { get; set; }
	    public string Login { get; set; }
        public ProteusLicense LicenseType { get; set; }

        [XmlIgnore]
		public string Password { get { return (EncryptedPassword == null ? (string)null : Encryption.Decrypt(EncryptedPassword)); } 
            set { if (value != null) EncryptedPassword = Encryption.Encrypt(value);
                else EncryptedPassword = null;
		    } }

        private string gPassword;
        public string EncryptedPassword { get { return gPassword; }
            set { gPassword = value;}
        }

        /// <summary>
        /// LastName "B" with FirstName "A" gives "B, A"; an empty FirstName gives "B".
        /// </summary>
        public string Name { get { return string.IsNullOrEmpty(FirstName) ? LastName : string.Format("{0}, {1}", LastName, FirstName);} }

		#endregion

        public User()
        {
            LicenseType = ProteusLicense.EnterpriseLicense;
        }

		public GroupCollection GetGroups()
		{
			GroupCollection vGroupCollection = new GroupCollection();
			foreach (Group vGroup in Repository.Current.AccessControl.Groups)
			{
				 // List.Contains uses Equals, which User does not override, so only this exact
				 // instance counts as a member.
				 if (vGroup.Members.Contains(this)) vGroupCollection.Add(vGroup);
			}

			return vGroupCollection;
		}
	}
}
