/*
 * Scrolls the renderer's main texture horizontally, by one full texture width per second.
 */
using UnityEngine;

public class TilingOffset : MonoBehaviour
{
    public MeshRenderer myRenderer;

    float offsetx;
    void Update()
    {
        offsetx += 1 * Time.deltaTime;
        myRenderer.material.mainTextureOffset = new Vector2(offsetx, 0);
    }
}
