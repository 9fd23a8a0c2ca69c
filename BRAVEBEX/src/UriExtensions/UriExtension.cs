/*
 * Reads and rewrites URI query strings as '&'-separated name=value pairs. SetQueryValue parses a
 * UriBuilder's current query into a dictionary, sets one name and writes every pair back
 * re-escaped; GetQueryParameter scans the raw entries from GetQueryParameterArray and decodes each
 * name before comparing. All escaping goes through Uri.EscapeDataString and UnescapeDataString, so
 * '+' is never read as a space.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRAVEBEX.UriExtensions
{
    public static class UriExtension
    {
        public static void SetQueryValue(this UriBuilder pUriBuilder, string pName, string pValue)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(pUriBuilder.Query))
            {
                // Each pair is split at its first '=' only, so "a=b=c" keeps the value
                // "b=c".
                foreach (var queryEntry in pUriBuilder.Query.TrimStart('?').Split('&'))
                {
                    var queryEntryArray = queryEntry.Split(new[] { '=' }, 2);
                    // A name that appears twice keeps only its last value.
                    if (queryEntryArray.Length == 1)
                        parameters[DecodeName(queryEntryArray[0])] = "";
                    else
                        if (queryEntryArray.Length > 1)
                            parameters[DecodeName(queryEntryArray[0])] = DecodeValue(queryEntryArray[1]);
                }
            }

            // pName and pValue are taken unescaped and escaped on write; for example, query
            // "?a=1&flag" with ("a", "2") is rebuilt with the pairs a=2 and flag=, since a bare
            // name gets an empty value.
            parameters[pName] = pValue;

            pUriBuilder.Query = string.Join("&" , parameters.Select( v => EncodeName(v.Key) + "=" + EncodeValue(v.Value)).ToArray());
        }

        public static string[] GetQueryParameterArray( this Uri pUri )
        {
            return GetQueryParameterArray(pUri, false);
        }
        
        public static string[] GetQueryParameterArray( this Uri pUri, bool pDecodeNameAndValue)
        {
            if (string.IsNullOrEmpty( pUri.Query ))
                return new string[0];
            
            // Substring(1) drops the leading '?'; a doubled '&' leaves an empty entry.
            var res = pUri.Query.Substring( 1 ).Split( '&' );
            
            // Without decoding, entries come back still escaped, as they appear in the URI.
            if( pDecodeNameAndValue )
            {
                for( int i=0; i < res.Length; i++ )
                {
                    if( res[i].Contains('=') )
                    {
                        string nameEncoded = res[i].Split( '=' )[0];
                        // Everything after the first '=' is kept, so "a=b=c" decodes to "a=b=c".
                        string valueEncoded = res[i].Split( new[] { '=' }, 2 )[1];
                        
                        res[i] = string.Format("{0}={1}", DecodeName(nameEncoded), DecodeValue(valueEncoded));
                    }
                    else
                    {
                        res[i] = DecodeName(res[i]);
                    }
                }
            }
            
            return res;
        }
        
        public static string GetQueryParameter( 
            this Uri pUri,
            string pName, 
            bool pIgnoreCase)
        {
            // Entries are split before decoding, so an escaped '=' (%3D) in a name or value does
            // not shift the split.
            var parameters = pUri.GetQueryParameterArray();
            
            foreach( var parameter in parameters )
            {
                // A bare name without '=' never matches, so it returns null like a missing name;
                // with duplicate names the first match wins, unlike SetQueryValue, where the last
                // one is kept.
                if( parameter.Contains('=') )
                {
                    var values = parameter.Split( new[] { '=' }, 2 );
                    if( string.Compare( DecodeName( values[0] ), pName, pIgnoreCase) == 0)
                        return DecodeValue(values[ 1 ]);
                }
            }
            
            return null;
        }
        
        private static string DecodeValue(string p)
        {
            return Uri.UnescapeDataString( p );
        }

        private static string EncodeValue(string p)
        {
            return Uri.EscapeDataString(p);
        }

        private static string EncodeName(string p)
        {
            return Uri.EscapeDataString(p);
        }

        private static string DecodeName(string p)
        {
            return Uri.UnescapeDataString( p );
        }
    }
}
