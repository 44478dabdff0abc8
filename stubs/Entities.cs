// Stand-in for the game's API: only the members that the mod calls.
using Vintagestory.API.Common;
using Vintagestory.API.MathTools;

namespace Vintagestory.API.Common.Entities;

public class EntityPos
{
    public double X, InternalY, Z;
    public float Roll;
}

public class EntityClientProperties
{
    public CompositeShape? Shape;
    public float Size = 1f;
}

public class EntityProperties
{
    public EntityClientProperties? Client;
}

/// <summary>
/// Unlike the game's EntityPlayer, this derives from no Entity class.
/// </summary>
public class EntityPlayer
{
    public EntityPos Pos = new();
    public EntityProperties? Properties;
    public Cuboidf SelectionBox = new();
    public float BodyYaw, WalkPitch;
    public Vec3d CameraPos = new();
    public AnimationManager? AnimManager;
}
