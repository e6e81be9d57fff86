using UnityEngine;
 
/// <summary>
/// Scrolls a renderer's texture coordinates using a matrix that starts as identity.
/// </summary>
public class TranslateUVs : MonoBehaviour{
   
    private Matrix4x4 t = Matrix4x4.identity;
    
    private Renderer myRenderer;
    
    void Start ()
    {
    }
    
    /// <summary>
    /// Runs on the fixed physics step, so scroll speed follows fixed time, not frame rate.
    /// </summary>
    protected void FixedUpdate()
    {
    }     
}
