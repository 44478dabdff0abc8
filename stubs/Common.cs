// Stand-in for the game's API: only the members that the mod calls.
using System;
using System.Collections.Generic;
using Vintagestory.API.Datastructures;
using Vintagestory.API.MathTools;

namespace Vintagestory.API.Common;

public interface ICoreAPI
{
    void RegisterCollectibleBehaviorClass(string className, Type behaviorType);
}

public abstract class ModSystem
{
    public virtual void Start(ICoreAPI api)
    {
    }
}

public class CollectibleObject
{
}

public abstract class CollectibleBehavior
{
    /// <summary>
    /// This stub ignores the collectible, unlike the game's CollectibleBehavior, which keeps it in
    /// its collObj field.
    /// </summary>
    protected CollectibleBehavior(CollectibleObject collObj)
    {
    }

    public virtual void Initialize(JsonObject properties)
    {
    }
}

public class ModelTransform
{
    public Vec3f Translation = new(), Rotation = new();
    public float Scale = 1f;

    public static ModelTransform NoTransform() => new();
}

public class CompositeShape
{
    public float rotateX, rotateY, rotateZ;
}

public class ShapeElement
{
    public string? Name;
}

public class ElementPose
{
    public ShapeElement? ForElement;
    public List<ElementPose> ChildElementPoses = new();
    public float[]? AnimModelMatrix;
}

public interface IAnimator
{
}

public class AnimatorBase : IAnimator
{
    public List<ElementPose> RootPoses = new();
}

public class AnimationManager
{
    public IAnimator? Animator;
}
