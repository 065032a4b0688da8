/*
 * Moves a quad each frame by speed in world space. Every uvPeriod seconds it steps the quad's UVs
 * to the next tile of an hSplit by vSplit sprite sheet. It destroys itself after lifeTime seconds,
 * and OnDestroy also destroys the mesh it got from mf.mesh.
 */
using UnityEngine;

public class Particle : MonoBehaviour
{
    public float hSplit = 1.0f;
    public float vSplit = 1.0f;
    float startTime;
    public float lifeTime;
    public Vector3 speed;
    public float uvPeriod = 0.2f;
    int uvIndex = 0;
    int uvAmount;
    MeshFilter mf;
    Mesh meshCopy;
    Vector2[] uv;
    private float uvStartTime;
    void Start()
    {
        startTime = Time.time;
        uvStartTime = Time.time;
        mf = gameObject.GetComponent<MeshFilter>();
        // Reading mf.mesh gives this object its own mesh instance, so the UV changes do not touch
        // the template's shared mesh.
        meshCopy = mf.mesh;
        uv = meshCopy.uv;
        uvAmount = (int)(hSplit * vSplit);
        changeUV();
    }
    void changeUV()
    {
        // Tiles run left to right, then top to bottom. With 2x2 tiles, index 0 is column 0 of row
        // 1 (the top) and index 2 is column 0 of row 0.
        int rowIndex = (int)(vSplit - 1) - (int)(uvIndex / hSplit);
        int colIndex = (int)(uvIndex % hSplit);
        float hSize = 1.0f / hSplit;
        float vSize = 1.0f / vSplit;
        uv[0].x = (colIndex + 1) * hSize;
        uv[0].y = (rowIndex + 1) * vSize;

        uv[1].x = (colIndex + 1) * hSize;
        uv[1].y = rowIndex * vSize;

        uv[2].x = colIndex * hSize;
        uv[2].y = rowIndex * vSize;

        uv[3].x = colIndex * hSize;
        uv[3].y = (rowIndex + 1) * vSize;

        mf.mesh.uv = uv;
        uvIndex++;
        // The index wraps back to the first tile after the last one.
        if (uvIndex > uvAmount - 1)
        {
            uvIndex = 0;

        }
    }
    void Update()
    {
        gameObject.transform.Translate(speed * Time.deltaTime, Space.World);
        if (Time.time - uvStartTime > uvPeriod)
        {
            changeUV();
            uvStartTime = Time.time;
        }
        if (Time.time - startTime > lifeTime)
        {
            Destroy(gameObject);
        }
    }
    void OnDestroy()
    {
        if (meshCopy != null)
        {
            Destroy(meshCopy);
        }
    }
}
