/*
 * A bindable list of data connections that can be searched by ID, filtered by a caller's test, and
 * turned into a sorted array of IDs for drop-down lists.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
namespace BRAVEBEX.Proteus.Configuration
{
	public class DataConnectionCollection : BindingList<DataConnection>
	{
		public DataConnection Find( string pEntityID )
		{
			DataConnection lResult = null;
			// A null or empty ID finds nothing. The match ignores letter case, so "Main" finds
			// "MAIN", and the first match in list order wins.
			if( !string.IsNullOrEmpty( pEntityID ) )
			{
				foreach( DataConnection vDataConnection in this )
				{
					if( vDataConnection.EntityID != null && vDataConnection.EntityID.ToLower().CompareTo( pEntityID.ToLower() )== 0 )
					{
						 lResult = vDataConnection;
						 break;
					}
				}
			}
			return lResult;
		}

        public List<DataConnection> FindAll(Predicate<DataConnection> pFunction)
        {
            List<DataConnection> vList = new List<DataConnection>();

            foreach (var item in this)
            {
                if (pFunction(item))
                    vList.Add(item);
            }

            return vList;
        }

        public string[] ToStringArray()
		{
			string[] vResult = new string[ this.Count ] ;
			for( int vNo = 0 ; vNo < this.Count; vNo++ )
			{
				vResult[ vNo ] = base[ vNo ].EntityID;
			}
			// Sorting lets pick lists show the IDs alphabetically.
			Array.Sort( vResult );
			return vResult;
		}
	}
}
