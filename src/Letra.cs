/*
 * Swaps the mesh shown by a MeshFilter, either directly or through a mesh that a ScriptableLetra
 * asset returns for a string key.
 */
using UnityEngine;

public class Letra : MonoBehaviour
{
    [SerializeField] MeshFilter filter;

    [SerializeField] ScriptableLetra letra;

    public void ChangeFilter(Mesh mesh)
    {
        filter.mesh = mesh;
    }

    public void ChangeFilter(string _letra)
    {
        ChangeFilter(letra.GetMesh(_letra));
    }

    public Mesh GetMesh(string _letra)
    {
        return letra.GetMesh(_letra);
    }
}
