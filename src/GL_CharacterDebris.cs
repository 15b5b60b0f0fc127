/*
 * Death pieces: FraEffect shows them and sets their velocity, FraReset stops, recentres and hides
 * them, and RefreshMesh only stores a material.
 */
using UnityEngine;

/// <summary>
/// 死亡碎片
/// </summary>
public class GL_CharacterDebris : MonoBehaviour
{
    public Material _material;

    public void FraEffect(Vector3 velocity)
    {
        // The pieces fly off with the ball's velocity.
        gameObject.SetActive(true);
        gameObject.GetComponent<Rigidbody>().velocity = velocity;
    }

    public void FraReset()
    {
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // A zero local position sets the pieces back on their parent's position.
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(false);
    }

    public void RefreshMesh(Material material)
    {
        _material = material;
    }
}
