// Stand-in for the game's API: only the members that the mod calls.
using System;
using System.Numerics;
using System.Runtime.CompilerServices;

namespace Vintagestory.API.MathTools;

public class Vec3d
{
    public double X, Y, Z;
}

public class Vec3f
{
    public float X, Y, Z;
}

public class Cuboidf
{
    public float Y2;
}

public static class GameMath
{
    public const float DEG2RAD = MathF.PI / 180f;
}

// A 4x4 matrix for column vectors, stored column-major; each call multiplies on the right.
public class Matrixf
{
    public float[] Values = new float[16];

    // Column-major values for column vectors lie in memory as System.Numerics' row-vector matrix.
    private ref Matrix4x4 Matrix => ref Unsafe.As<float, Matrix4x4>(ref Values[0]);

    public Matrixf Identity()
    {
        Matrix = Matrix4x4.Identity;
        return this;
    }

    public Matrixf Translate(double x, double y, double z) => Mul(Matrix4x4.CreateTranslation((float)x, (float)y, (float)z));
    public Matrixf RotateX(float radians) => Mul(Matrix4x4.CreateRotationX(radians));
    public Matrixf RotateY(float radians) => Mul(Matrix4x4.CreateRotationY(radians));
    public Matrixf RotateZ(float radians) => Mul(Matrix4x4.CreateRotationZ(radians));
    public Matrixf Scale(float x, float y, float z) => Mul(Matrix4x4.CreateScale(x, y, z));
    public Matrixf Mul(float[] matrix) => Mul(Unsafe.As<float, Matrix4x4>(ref matrix[0]));

    // In row-vector form, multiplying this on the right by M puts M first.
    private Matrixf Mul(Matrix4x4 matrix)
    {
        Matrix = matrix * Matrix;
        return this;
    }
}
