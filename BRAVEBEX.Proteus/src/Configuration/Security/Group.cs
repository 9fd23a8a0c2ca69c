/*
 * Models a named security group with a description, a related AD group name, access flags and a
 * member list. A group list can be searched by name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Security
{
    public class Group
    {
        public string Name { get ; set ; }
        public string Description { get; set; }
        public string RelatedADGroup { get; set; }
        /// <summary>
        /// Members is left out of the XML, so it is neither written nor read with the group.
        /// </summary>
        [XmlIgnore]
        public UserCollection Members { get; set; }
        public AccessFlags Access { get; set; }

        public Group()
        {
            Members = new UserCollection();
        }

        public override string ToString()
        {
 	        return Name;
        }
    }

    public class GroupCollection : List<Group>
    {
        public Group this[string pName]
        {
            get
            {
                // Exact, case-sensitive match on Name; the first hit wins, and the result is null
                // if none matches.
                foreach (Group g in this) if (g.Name == pName) return g;
                return null;
            }
        }

        public bool Contains(string[] pGroups)
        {
            bool vReturn = false;
            // A null or empty array gives false; otherwise the result is true as soon as one name
            // is found.
            if (pGroups != null && pGroups.Length > 0)
            {
                foreach (string vGroup in pGroups)
                {
                    if (this[vGroup] != null)
                    {
                        vReturn = true;
                        break;
                    }
                }
            }
            return vReturn;
        }
    }
}
