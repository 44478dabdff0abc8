/*
 * Plays the game's part for one sample player: starts the mod, loads the behavior from sling JSON,
 * and poses the player with an animated UpperTorso under its root. It then asks for each config's
 * attachment matrix and prints its sixteen values, or "no pose found".
 */
using System;
using System.IO;
using QuiversAndSheaths;
using Vintagestory.API.Client;
using Vintagestory.API.Common;
using Vintagestory.API.Common.Entities;
using Vintagestory.API.MathTools;

// Does the game's part: starts the mod, loads the item's behavior by its registered name.
var api = new ClientApi();
new QuiversAndSheathsModSystem().Start(api);
// The first command-line argument names the JSON file; without one, sling.json beside the
// executable is read.
var json = File.ReadAllText(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "sling.json"));
var behavior = (BackSlingRenderConfigBehavior)api.CreateCollectibleBehavior("BackSlingRenderConfig", new CollectibleObject(), json);

// The named part sits below the root, each with its animated matrix.
var part = new ElementPose { ForElement = new() { Name = "UpperTorso" }, AnimModelMatrix = new Matrixf().Identity().Translate(0, 1.2, 0.1).Values };
// The root's identity matrix leaves the part's (0, 1.2, 0.1) lift as the only animated offset.
var root = new ElementPose { ForElement = new() { Name = "Root" }, AnimModelMatrix = new Matrixf().Identity().Values, ChildElementPoses = { part } };
var player = new EntityPlayer
{
    Pos = { X = 100.5, InternalY = 64, Z = -20.5 },
    CameraPos = new Vec3d { X = 98, Y = 65.6, Z = -22 },
    BodyYaw = 0.5f,
    SelectionBox = { Y2 = 1.85f },
    AnimManager = new AnimationManager { Animator = new AnimatorBase { RootPoses = { root } } },
};
// Setting the client's player supplies the camera position that TryBuild offsets from; here it is
// the same entity.
api.World.Player = new ClientPlayer { Entity = player };

foreach (var config in behavior.Configs)
{
    var found = BackSlingAttachmentMatrix.TryBuild(api, player, config, out var matrix);
    // A config with no attachment part prints as (none).
    Console.WriteLine($"slot {config.SlotIndex}, part {config.AttachmentPart ?? "(none)"}: " +
        (found ? string.Join(" ", matrix.Values) : "no pose found"));
}
