/*
 * Turns a Graph API friends response into a map from friend id to name. It reads the "data" array
 * and copies each entry's id and name; a response without "data" gives an empty map.
 */
using Facebook.MiniJSON;
using UnityEngine;
using System.Collections.Generic;

public class FriendListParsing {

    public static Dictionary<string, string> Parsing(string text)
    {
        Debug.Log("parsing " + text);
        var jsonDict = (Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(text);

        object jsonElements;
        List<object> jsonArray = new List<object>();
        Dictionary<string, string> returnDict = new Dictionary<string, string>();
        if (jsonDict.TryGetValue("data", out jsonElements))
        {
            jsonArray = (List<object>)jsonDict["data"];


            if (jsonArray.Count > 0)
            {
                for (int i = 0; i < jsonArray.Count; i++)
                {
                    Dictionary<string, object> value = (Dictionary<string, object>)jsonArray[i];
                    // A repeated id overwrites the earlier name instead of throwing.
                    returnDict[(string)value["id"]] = (string)value["name"];
                }
            }
        }

        return returnDict;
    }
}
