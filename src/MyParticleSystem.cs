/*
 * A simple billboard particle emitter built from GameObjects. Start builds a hidden template quad
 * that carries the material. Every period, the emitter clones amount copies at random points in a
 * square of half-size radius around itself. Each copy gets a Particle component that moves it,
 * steps its UV tiles and destroys it after life seconds. Update turns all live particles toward
 * the current camera and drops list entries whose objects have been destroyed.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MyParticleSystem : MonoBehaviour
{
    //粒子数
    public int amount = 10;
    //粒子大小
    public float size = 1.0f;
    //粒子存在时间
    public float life = 4.0f;
    //粒子产生间隔时间
    public float period = 0.2f;
    public float radius = 1f;
    //粒子速度
    public Vector3 speed = Vector3.up;
    public Material mat;
    public int tilesX = 1;
    public int tilesY = 1;
    /// <summary>
    /// The random generator is shared by all emitters and created by the first Start that finds it
    /// null.
    /// </summary>
    static System.Random ran;
    //粒子系统开始时间
    private float startTime;
    //同类粒子母体
    private GameObject particle;
    //已产生的同类粒子列表
    private ArrayList list;
    #region Unity定义方法
    // Use this for initialization
    void Start()
    {
        if (ran == null)
        {
            ran = new System.Random();
        }
        list = new ArrayList();
        startTime = Time.time;
        // The template is built once and then made inactive, so it is not drawn itself.
        if (particle == null)
        {
            particle = new GameObject();
            particle.transform.parent = gameObject.transform;
            particle.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            particle.transform.localScale = Vector3.one;
            particle.layer = gameObject.layer;
            CreateQuad(particle);
            particle.SetActive(false);
        }
        // The first burst happens right at start. Update emits the next one only after period has
        // passed.
        CreateParticles();
    }

    // Update is called once per frame
    void Update()
    {
        // At most one burst happens per frame, so a period shorter than a frame is limited by the
        // frame rate.
        if (Time.time - startTime > period)
        {
            //产生新的粒子
            CreateParticles();
            startTime = Time.time;
        }
        ChangeDir();
        ClearDead();
    }
    #endregion
    #region 全方位方向判断与粒子清除
    //朝向改变
    void ChangeDir()
    {
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = (GameObject)list[i];
            if (go != null)
            {
                // Camera.current can be null outside rendering; the particles then keep their last
                // orientation.
                if (Camera.current != null)
                {
                    go.transform.LookAt(Camera.current.transform);
                    // LookAt points the local z axis at the camera. The quad lies flat in its
                    // local xz plane, so a 90° turn about x tilts it.
                    go.transform.Rotate(Vector3.right,90,Space.Self);
                }
            }
        }
    }
    //清除为null的列表项
    void ClearDead()
    {
        if (list.Count <= 0)
        {
            return;
        }
        // The loop runs backwards so that RemoveAt does not skip the next entry. Destroyed Unity
        // objects compare equal to null.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            GameObject go = (GameObject)list[i];
            if (go == null)
            {
                list.RemoveAt(i);
            }
        }
    }
    #endregion
    #region 生成粒子
    //一次性产生Amount数目的小块
    void CreateParticles()
    {
        for (int i = 0; i < amount; i++)
        {
            CreateSingleParticle();
        }
    }
    //生成一个小方块
    void CreateSingleParticle()
    {
        // x and z are each uniform in [-radius, radius), while y stays at the emitter's height.
        float x = (float)(ran.NextDouble() * 2 - 1) * radius;
        float z = (float)(ran.NextDouble() * 2 - 1) * radius;
        GameObject go = (GameObject)Instantiate(particle, gameObject.transform.position + new Vector3(x, 0, z), Quaternion.Euler(Vector3.zero));
        go.transform.parent = gameObject.transform;
        go.transform.localScale = Vector3.one;
        go.layer = particle.layer;
        // The settings are copied to each particle; tilesX and tilesY become its sheet columns and
        // rows.
        Particle pa = go.AddComponent<Particle>();
        pa.lifeTime = life;
        pa.speed = speed;
        pa.hSplit = tilesX;
        pa.vSplit = tilesY;
        go.SetActive(true);
        list.Add(go);
    }
    public void CreateQuad(GameObject obj)
    {
        // The quad is size by size in the local xz plane, with one corner at the origin rather
        // than centred on it.
        Vector3[] vertices = new Vector3[4];
        Vector3[] normals = new Vector3[4];
        Vector2[] uvs = new Vector2[4];
        vertices[0] = new Vector3(0.0f, 0.0f, 0.0f);
        uvs[0] = new Vector2(0.0f, 0.0f);
        normals[0] = Vector3.up;
        vertices[1] = new Vector3(0.0f, 0.0f, size);
        uvs[1] = new Vector2(0.0f, 1.0f);
        normals[1] = Vector3.up;
        vertices[2] = new Vector3(size, 0.0f, size);
        uvs[2] = new Vector2(1.0f, 1.0f);
        normals[2] = Vector3.up;
        vertices[3] = new Vector3(size, 0.0f, 0.0f);
        uvs[3] = new Vector2(1.0f, 0.0f);
        normals[3] = Vector3.up;
        int[] tri = new int[6];
        // Lower-left triangle 
        tri[0] = 0;
        tri[1] = 1;
        tri[2] = 2;
        // Upper-right triangle
        tri[3] = 0;
        tri[4] = 2;
        tri[5] = 3;

        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.uv = uvs;
        mesh.triangles = tri;
        mesh.RecalculateBounds();

        // The mesh is assigned as sharedMesh, so clones made by Instantiate start on this mesh
        // until Particle reads mf.mesh.
        MeshFilter mf = (MeshFilter)obj.AddComponent(typeof(MeshFilter));
        if (mf != null)
        {
            mf.sharedMesh = mesh;
        }
        MeshRenderer mr = (MeshRenderer)obj.AddComponent(typeof(MeshRenderer));
        mr.sharedMaterial = mat;
    }
    #endregion
}
