using Vintagestory.API.Common;

namespace QuiversAndSheaths;

public sealed class QuiversAndSheathsModSystem : ModSystem
{
    // Both sides load items, so the behavior is registered on each.
    public override void Start(ICoreAPI api)
    {
        api.RegisterCollectibleBehaviorClass("BackSlingRenderConfig", typeof(BackSlingRenderConfigBehavior));
    }
}
