using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Gives this renderer a material with a fixed render queue, for example to draw particles above
/// UI.
/// </summary>
public class SetRenderQueue : MonoBehaviour
{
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

        if (ren != null)
        {
            // This creates a new material every frame. OnDestroy removes only the last one.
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
