/*
 * Scrolls the renderer's main texture. Each physics step passes a step of fixedDeltaTime along x
 * to Util.TranslateMatrix and copies the matrix's translation entries m03 and m13 into the
 * material's texture offset.
 */
using UnityEngine;
 
public class TranslateUVs : MonoBehaviour{
   
    private Matrix4x4 t = Matrix4x4.identity;
    
    private Renderer myRenderer;
    
    void Start ()
    {
        myRenderer = renderer;
    }
    
    protected void FixedUpdate()
    {
        Util.TranslateMatrix(ref t, new Vector3(Time.fixedDeltaTime, 0, 0));
        // Accessing renderer.material gives this renderer its own material instance.
        myRenderer.material.mainTextureOffset = new Vector2(t.m03, t.m13);
    }     
}
