/*
 * Builds a camera-relative model matrix for a player's body. If the player's animator has a pose
 * for the configured attachment element, it then multiplies that element's animated matrix onto
 * it, placing the stored weapon at that body part. TryBuild always writes the body transform first
 * and only then searches the pose tree. A false result means the matrix holds only the body
 * transform.
 */
using System.Collections.Generic;
using Vintagestory.API.Client;
using Vintagestory.API.Common;
using Vintagestory.API.Common.Entities;
using Vintagestory.API.MathTools;

namespace QuiversAndSheaths;

internal static class BackSlingAttachmentMatrix
{
    public static bool TryBuild(
        ICoreClientAPI api,
        EntityPlayer player,
        BackSlingStoredWeaponRenderConfig config,
        out Matrixf modelMatrix)
    {
        modelMatrix = new Matrixf();
        BuildPlayerModelMatrix(api, modelMatrix, player);

        // Returns false when the animator is not an AnimatorBase, no pose matches AttachmentPart,
        // or the matched pose has no AnimModelMatrix.
        if (player.AnimManager?.Animator is not AnimatorBase animator ||
            !TryFindPose(animator.RootPoses, config.AttachmentPart, out var pose) ||
            pose?.AnimModelMatrix == null)
        {
            return false;
        }

        modelMatrix.Mul(pose.AnimModelMatrix);
        return true;
    }

    public static Vec3d GetCameraPos(ICoreClientAPI api, EntityPlayer fallbackPlayer)
    {
        // Uses the local player's camera position when available, otherwise the rendered player's
        // own CameraPos.
        return api.World?.Player?.Entity?.CameraPos ?? fallbackPlayer.CameraPos;
    }

    private static void BuildPlayerModelMatrix(ICoreClientAPI api, Matrixf matrix, EntityPlayer player)
    {
        matrix.Identity();
        var cameraPos = GetCameraPos(api, player);
        // Places the model relative to the camera, using InternalY rather than Y for height.
        matrix.Translate(
            player.Pos.X - cameraPos.X,
            player.Pos.InternalY - cameraPos.Y,
            player.Pos.Z - cameraPos.Z);

        var shapeRotation = player.Properties?.Client?.Shape;
        var rotateX = shapeRotation?.rotateX ?? 0f;
        var rotateY = shapeRotation?.rotateY ?? 0f;
        var rotateZ = shapeRotation?.rotateZ ?? 0f;

        // Rotations pivot at half the selection box height: move up, rotate, move back. Shape
        // rotations are in degrees and get converted to radians, and yaw gets an extra 90 degrees.
        matrix.Translate(0f, player.SelectionBox.Y2 / 2f, 0f);
        matrix.RotateX(player.Pos.Roll + rotateX * GameMath.DEG2RAD);
        matrix.RotateY(player.BodyYaw + (90f + rotateY) * GameMath.DEG2RAD);
        matrix.RotateZ(player.WalkPitch + rotateZ * GameMath.DEG2RAD);
        matrix.Translate(0f, -player.SelectionBox.Y2 / 2f, 0f);

        var size = player.Properties?.Client?.Size ?? 1f;
        matrix.Scale(size, size, size);
        matrix.Translate(-0.5f, 0f, -0.5f);
    }

    /// <summary>
    /// Depth-first search that checks each pose before its children, so the first case-insensitive
    /// name match wins. A null elementName matches a pose whose element or element name is null.
    /// </summary>
    private static bool TryFindPose(
        IEnumerable<ElementPose> poses,
        string? elementName,
        out ElementPose? result)
    {
        result = null;
        if (poses == null)
        {
            return false;
        }

        foreach (var pose in poses)
        {
            if (string.Equals(pose.ForElement?.Name, elementName, System.StringComparison.OrdinalIgnoreCase))
            {
                result = pose;
                return true;
            }

            if (TryFindPose(pose.ChildElementPoses, elementName, out result))
            {
                return true;
            }
        }

        return false;
    }
}
