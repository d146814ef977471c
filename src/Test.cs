/*
 * Fetches its MeshFilter's mesh on enable and does nothing else.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class Test : MonoBehaviour
{
    private void OnEnable()
    {
        Mesh mesh = GetComponent<MeshFilter>().mesh;

    }

    void Update()
    {

    }
}
