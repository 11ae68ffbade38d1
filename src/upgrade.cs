/*
 * Full-screen image effect: each rendered frame copies the public wave settings and the wave's
 * travelled distance into a material built from m_Shader, then blits source to destination through
 * it. OnEnable restarts the wave clock. For example, waveSpeed 1.2 with 2 s since enabling gives
 * _curWaveDis 2.4.
 */
using UnityEngine;

public class upgrade : MonoBehaviour {

    public float distanceFactor = 23.0f;
    public float timeFactor = -24.0f;
    public float totalFactor = 4.0f;
    public float waveWidth = 0.2f;
    public Vector4 startPos = new Vector4(0.5f, 0.5f, 0.1f, 0.5f);
    public float waveSpeed = 1.2f;

    [HideInInspector]
    public Material _Material;
    public Shader m_Shader;
    private float waveStartTime;

    void CreateMaterial()
    {
        _Material = new Material(m_Shader); ;
        _Material.name = "Water Material";
        // HideAndDontSave keeps the material out of the hierarchy and scene saves.
        _Material.hideFlags = HideFlags.HideAndDontSave;
    }

	// Use this for initialization
	void Start () {
        CreateMaterial();
	}

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        float curWaveDis = (Time.time - waveStartTime) * waveSpeed;   
        _Material.SetFloat("_distanceFactor", distanceFactor);
        _Material.SetFloat("_timeFactor", timeFactor);
        _Material.SetFloat("_totalFactor", totalFactor);
        _Material.SetFloat("_waveWidth", waveWidth);
        _Material.SetFloat("_curWaveDis", curWaveDis);
        _Material.SetVector("_startPos", startPos);
        Graphics.Blit(source, destination, _Material);
    }
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        waveStartTime = Time.time;
    }
}
