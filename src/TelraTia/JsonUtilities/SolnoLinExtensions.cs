/*
 * Extension methods that call SolnoLin to check, encode and decode JSON strings, Hashtables and
 * string dictionaries.
 */
using System.Collections;
using System.Collections.Generic;

namespace TelraTia.JsonUtilities
{
    public static class SolnoLinExtensions
    {
        public static bool isValidJson(this string json)
        {
            SolnoLin.jsonDecode(json);
            // Validity comes from SolnoLin's error index after decoding: the decoded value is
            // discarded and -1 counts as valid.
            return SolnoLin.getLastErrorIndex() == -1;
        }

        //Hashtable Extension s
        public static string toJson(this Hashtable obj, bool sortKeysAlphabetically = false)
        {
            return SolnoLin.jsonEncode(obj, false, sortKeysAlphabetically);
        }

        //this can be used to quickly make json from a Dictionary<string,string>
        public static string toJson(
            this Dictionary<string, string> obj)
        {
            return SolnoLin.jsonEncode(obj, prettyPrint: false, sortKeysAlphabetically: false);
        }

        //Json string extensions
        public static ArrayList arrayListFromJson(this string json)
        {
            // Returns null whenever the decoded value is not an ArrayList, for example when the
            // top level is an object.
            return SolnoLin.jsonDecode(json) as ArrayList;
        }

        public static Hashtable hashtableFromJson(this string json)
        {
            var jsonObject = SolnoLin.jsonDecode(json) as Hashtable;
            // Unlike arrayListFromJson, a result that is not an object gives an empty Hashtable,
            // so callers never receive null.
            return jsonObject == null ? new Hashtable() : jsonObject;
        }
    }
}
