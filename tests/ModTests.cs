/*
 * Loads the behavior through the started mod and the client API stub, then checks how configs are
 * parsed and how the attachment matrix is built from a named, animated part pose.
 */
using System.Linq;
using Vintagestory.API.Client;
using Vintagestory.API.Common;
using Vintagestory.API.Common.Entities;
using Vintagestory.API.MathTools;
using Xunit;

namespace QuiversAndSheaths.Tests;

public class ModTests
{
    // Starts the mod and loads the behavior by its registered name, as the game does.
    private static BackSlingRenderConfigBehavior Load(string json)
    {
        var api = new ClientApi();
        new QuiversAndSheathsModSystem().Start(api);
        return (BackSlingRenderConfigBehavior)api.CreateCollectibleBehavior("BackSlingRenderConfig", new CollectibleObject(), json);
    }

    private static ElementPose Pose(string name, float[]? matrix, params ElementPose[] children) =>
        new() { ForElement = new ShapeElement { Name = name }, AnimModelMatrix = matrix, ChildElementPoses = children.ToList() };

    // The named part sits below a root; a later root of the same name must not win.
    private static EntityPlayer Player(float[]? partMatrix) => new()
    {
        Pos = { X = 3 },
        CameraPos = new Vec3d { X = 50 },
        AnimManager = new AnimationManager { Animator = new AnimatorBase { RootPoses =
        {
            Pose("Root", new float[16], Pose("UpperTorso", partMatrix)),
            Pose("UpperTorso", new float[16]),
        } } },
    };

    [Fact]
    public void StartedModLoadsConfigsArrayInOrder()
    {
        // Each configs entry becomes one config in file order, and Config is the first of them.
        var behavior = Load("""{"configs":[{"slotIndex":2},{"slotIndex":5}]}""");
        Assert.Equal(new[] { 2, 5 }, behavior.Configs.Select(c => c.SlotIndex));
        Assert.Same(behavior.Configs[0], behavior.Config);
    }

    [Fact]
    public void WithoutConfigsArrayRootIsOneConfig()
    {
        // Without a configs array, the root itself is the single config; its transformByStoredItem
        // map sits on the behavior while Config's own map stays empty.
        var legacy = Load("""{"slotIndex":3,"transformByStoredItem":{"arrow-*":{"applyStoredItemScale":true}}}""");
        Assert.Equal(3, Assert.Single(legacy.Configs).SlotIndex);
        Assert.True(legacy.TransformByStoredItem["arrow-*"].ApplyStoredItemScale);
        Assert.Empty(legacy.Config.TransformByStoredItem);

        // Even an empty object yields one config, with no attachment part.
        Assert.Null(Assert.Single(Load("{}").Configs).AttachmentPart);
    }

    [Fact]
    public void TryBuildPutsPartMatrixAfterCameraRelativePlayerMatrix()
    {
        var api = new ClientApi();
        // The client camera sits at x = 1, while the posed player stands at x = 3 with its camera
        // at x = 50; the expected x offset of 2 shows the client's camera is used.
        api.World.Player = new ClientPlayer { Entity = new EntityPlayer { CameraPos = new Vec3d { X = 1 } } };
        // The lower-case name still finds the UpperTorso pose, so names match regardless of case.
        var config = new BackSlingStoredWeaponRenderConfig { AttachmentPart = "uppertorso" };
        // The part scales by 2 and lifts by 1.
        var part = new float[] { 2, 0, 0, 0, 0, 2, 0, 0, 0, 0, 2, 0, 0, 1, 0, 1 };

        Assert.True(BackSlingAttachmentMatrix.TryBuild(api, Player(part), config, out var matrix));
        // Yaw 0 turns the body 90 degrees about Y (x' = z, z' = -x), so the half-block shift
        // becomes (-0.5, 0, 0.5), added to the offset (3 - 1, 0, 0) from the client's camera.
        var expected = new float[] { 0, 0, -2, 0, 0, 2, 0, 0, 2, 0, 0, 0, 1.5f, 1, 0.5f, 1 };
        // The part's scale of 2 appears turned by the body rotation, and the last column (1.5, 1,
        // 0.5) is the shifted offset plus the part's lift of 1.
        for (var i = 0; i < 16; i++)
        {
            Assert.Equal(expected[i], matrix.Values[i], 4);
        }
    }

    [Fact]
    public void TryBuildFailsWithoutAnimatorPoseOrAnimatedMatrix()
    {
        var api = new ClientApi();
        var config = new BackSlingStoredWeaponRenderConfig { AttachmentPart = "UpperTorso" };
        // A player with no animation manager fails.
        Assert.False(BackSlingAttachmentMatrix.TryBuild(api, new EntityPlayer(), config, out _));
        // The part is found, but its animated matrix is null.
        Assert.False(BackSlingAttachmentMatrix.TryBuild(api, Player(null), config, out _));
        // No pose is named Tail.
        config.AttachmentPart = "Tail";
        Assert.False(BackSlingAttachmentMatrix.TryBuild(api, Player(new float[16]), config, out _));
    }

    [Fact]
    public void GetCameraPosFallsBackToGivenPlayer()
    {
        var player = new EntityPlayer();
        // With no client player set, the given player's own CameraPos instance comes back.
        Assert.Same(player.CameraPos, BackSlingAttachmentMatrix.GetCameraPos(new ClientApi(), player));
    }
}
