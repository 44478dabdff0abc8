/*
 * Reads an item's back-sling render settings from its behavior JSON. A non-empty "configs" array
 * supplies the configs. Otherwise the whole properties object is read as one legacy config. The
 * top-level transformByStoredItem map is stored on the behavior itself.
 */
using System;
using System.Collections.Generic;
using Vintagestory.API.Common;
using Vintagestory.API.Datastructures;

namespace QuiversAndSheaths;

public sealed class BackSlingRenderConfigBehavior : CollectibleBehavior
{
    public BackSlingStoredWeaponRenderConfig Config { get; private set; } = new();
    public BackSlingStoredWeaponRenderConfig[] Configs { get; private set; } = Array.Empty<BackSlingStoredWeaponRenderConfig>();
    public Dictionary<string, BackSlingStoredWeaponItemTransform> TransformByStoredItem { get; private set; } = new();

    public BackSlingRenderConfigBehavior(CollectibleObject collObj) : base(collObj)
    {
    }

    public override void Initialize(JsonObject properties)
    {
        base.Initialize(properties);
        // Deserializes the entire properties object, so legacy items can put config fields at the
        // top level.
        var legacy = properties.AsObject<BackSlingStoredWeaponRenderConfig>(null) ?? new BackSlingStoredWeaponRenderConfig();
        var configured = properties["configs"].AsObject<BackSlingStoredWeaponRenderConfig[]>(Array.Empty<BackSlingStoredWeaponRenderConfig>());
        TransformByStoredItem = properties["transformByStoredItem"]
            .AsObject<Dictionary<string, BackSlingStoredWeaponItemTransform>>(new Dictionary<string, BackSlingStoredWeaponItemTransform>());
        // With no configs array and a top-level per-item map, the legacy config's map is replaced
        // with an empty one. The per-item transforms then sit only on the behavior's
        // TransformByStoredItem.
        if (configured.Length == 0 && TransformByStoredItem.Count > 0)
        {
            legacy.TransformByStoredItem = new Dictionary<string, BackSlingStoredWeaponItemTransform>();
        }
        // Configs is never empty, so Config is safe to read. For example, two configured entries
        // make Config the first one, and zero entries make it the legacy config.
        Configs = configured.Length > 0 ? configured : new[] { legacy };
        Config = Configs[0];
    }
}

/// <summary>
/// One render setup. AttachmentPart is the element name that BackSlingAttachmentMatrix.TryBuild
/// looks up in the player's pose tree.
/// </summary>
public sealed class BackSlingStoredWeaponRenderConfig
{
    public int SlotIndex { get; set; }
    public string? AttachmentPart { get; set; }
    public string? RenderTarget { get; set; }
    public string[]? RenderStoredItemWildcards { get; set; }
    public string[]? RenderAttachmentVariantWildcards { get; set; }
    public bool ApplyStoredItemTranslation { get; set; }
    public bool ApplyStoredItemRotation { get; set; }
    public bool ApplyStoredItemScale { get; set; }
    public bool FallbackToFirstFilledSlot { get; set; }
    public Dictionary<string, BackSlingStoredWeaponItemTransform> TransformByStoredItem { get; set; } = new();
    public Dictionary<string, int> MaxRenderedStackItemsByStoredItem { get; set; } = new();
    public Dictionary<string, ModelTransform[]> StackItemTransformsByStoredItem { get; set; } = new();
    public ModelTransform Transform { get; set; } = ModelTransform.NoTransform();
}

/// <summary>
/// Per-stored-item transform. Its Apply flags are nullable, so each can be left unset, unlike the
/// plain bools on BackSlingStoredWeaponRenderConfig.
/// </summary>
public sealed class BackSlingStoredWeaponItemTransform
{
    public bool? ApplyStoredItemTranslation { get; set; }
    public bool? ApplyStoredItemRotation { get; set; }
    public bool? ApplyStoredItemScale { get; set; }
    public ModelTransform Transform { get; set; } = ModelTransform.NoTransform();
}
