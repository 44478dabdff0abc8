// Stand-in for the game's API: only the members that the mod calls.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Vintagestory.API.Common;
using Vintagestory.API.Common.Entities;
using Vintagestory.API.Datastructures;

namespace Vintagestory.API.Client;

public interface ICoreClientAPI : ICoreAPI
{
    ClientWorld World { get; }
}

public class ClientWorld
{
    public ClientPlayer? Player;
}

public class ClientPlayer
{
    public EntityPlayer? Entity;
}

// The client API as the example and the tests use it: it records registered classes and, as the
// game does when it loads an item, creates a behavior by its class name from the item's JSON.
public class ClientApi : ICoreClientAPI
{
    private readonly Dictionary<string, Type> behaviorClasses = new();

    public ClientWorld World { get; } = new();

    public void RegisterCollectibleBehaviorClass(string className, Type behaviorType) =>
        behaviorClasses[className] = behaviorType;

    public CollectibleBehavior CreateCollectibleBehavior(string className, CollectibleObject collectible, string propertiesJson)
    {
        var behavior = (CollectibleBehavior)Activator.CreateInstance(behaviorClasses[className], collectible)!;
        behavior.Initialize(new JsonObject(JToken.Parse(propertiesJson)));
        return behavior;
    }
}
