/*
 * Supplies a mesh together with the matrix and material that go with it.
 */
using UnityEngine;

namespace StixGames.GrassShader
{
    public interface IInteractionMesh
    {
        Mesh GetMesh();

        Matrix4x4 GetMatrix();

        Material GetMaterial();
    }
}
