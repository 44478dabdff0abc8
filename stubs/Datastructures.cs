// Stand-in for the game's API: only the members that the mod calls.
using Newtonsoft.Json.Linq;

namespace Vintagestory.API.Datastructures;

public class JsonObject
{
    private readonly JToken? token;

    public JsonObject(JToken? token) => this.token = token;

    // A missing key gives an empty JsonObject.
    public JsonObject this[string key] => new((token as JObject)?[key]);

    public T AsObject<T>(T defaultValue) =>
        token == null || token.Type == JTokenType.Null ? defaultValue : token.ToObject<T>()!;
}
