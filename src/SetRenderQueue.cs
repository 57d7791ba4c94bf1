/*
 * Gives this object's renderer its own copy of its shared material with the render queue from the
 * inspector. The copy is made on the first frame a renderer is found and is destroyed along with
 * the component.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class SetRenderQueue : MonoBehaviour
{
    /// <summary>
    /// Read once, when the material copy is made; later changes have no effect.
    /// </summary>
    public int renderQueue;

    private Material mMat;
    private Renderer ren;

    void Start()
    {
        ren = GetComponent<Renderer>();

        if (ren == null)
        {
            ParticleSystem ps = GetComponent<ParticleSystem>();
            if (ps != null)
            {
                ren = ps.GetComponent<Renderer>();
            }
        }
    }
    void Update()
    {

        if (ren != null && mMat == null)
        {
            // The material is made once, on the first frame; OnDestroy removes it.
            mMat = new Material(ren.sharedMaterial);
            mMat.renderQueue = renderQueue;
            ren.material = mMat;
        }

    }


    void OnDestroy()
    {
        if (mMat != null)
        {
            Destroy(mMat);
        }
    }
}
