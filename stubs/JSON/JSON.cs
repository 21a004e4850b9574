// Stand-in for the JSON helper class of the IAP plugins (global JSON): reads a field of a JSON object
// text (the game reads receipt fields with it). Parsing is handed on to MiniJSON.Json.
using System.Collections.Generic;

public class JSON
{
    private readonly Dictionary<string, object> fields;

    public JSON(string json)
    {
        fields = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
    }

    // The field's text (a string as it is, any other value as JSON), or null when there is no such field.
    public string ToString(string fieldName)
    {
        object value;
        if (fields == null || !fields.TryGetValue(fieldName, out value))
        {
            return null;
        }
        return value as string ?? MiniJSON.Json.Serialize(value);
    }
}
