/*
 * Serializes under a Users root and finds a user by exact, case-sensitive login, or returns null
 * if none matches.
 */
namespace BRAVEBEX.Proteus.Configuration.Security
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot("Users")]
    public class UserCollection : List<User>
    {
        public User this[string pLogin]
        {
            get
            {
                foreach (User vUser in this) if (vUser.Login == pLogin) return vUser;
                return null;
            }
        }
    }
}
