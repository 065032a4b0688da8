using System;
using System.Collections.Generic;
using UnityEngine;

namespace Happy_BuYu.Data
{
    /// <summary>
    /// Baked mesh animation of one fish model ("Game/fishAnimData/&lt;fish&gt;_anim"): per action the
    /// vertex and normal arrays of every frame, plus the shared uv and triangles. The frames are
    /// stored packed in data and expanded by Decompression on first use.
    /// </summary>
    public class BY_FishAnimData : ScriptableObject
    {
        public List<string> animNames = new List<string>();
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];

        /// <summary>
        /// Packed frames: vertex count, then frame count per action (in animNames order).
        /// </summary>
        public int vertexCount;
        public List<int> frameCounts = new List<int>();
        /// <summary>
        /// Little-endian floats: for each action and frame, the vertices (x, y, z) and then the
        /// normals (x, y, z).
        /// </summary>
        public byte[] data = new byte[0];

        /// <summary>
        /// Expanded frames: [action][frame] -> vertices / normals.
        /// </summary>
        [NonSerialized]
        public List<List<Vector3[]>> verties = new List<List<Vector3[]>>();
        [NonSerialized]
        public List<List<Vector3[]>> normals = new List<List<Vector3[]>>();

        public void Decompression()
        {
            verties = new List<List<Vector3[]>>();
            normals = new List<List<Vector3[]>>();
            if (data == null || vertexCount <= 0)
            {
                return;
            }
            int iOffset = 0;
            for (int a = 0; a < frameCounts.Count; a++)
            {
                List<Vector3[]> actVerties = new List<Vector3[]>();
                List<Vector3[]> actNormals = new List<Vector3[]>();
                for (int f = 0; f < frameCounts[a]; f++)
                {
                    if (iOffset + vertexCount * 24 > data.Length)
                    {
                        break;
                    }
                    actVerties.Add(ReadVectors(ref iOffset));
                    actNormals.Add(ReadVectors(ref iOffset));
                }
                verties.Add(actVerties);
                normals.Add(actNormals);
            }
        }

        private Vector3[] ReadVectors(ref int iOffset)
        {
            Vector3[] arr = new Vector3[vertexCount];
            for (int i = 0; i < vertexCount; i++)
            {
                arr[i] = new Vector3(BitConverter.ToSingle(data, iOffset), BitConverter.ToSingle(data, iOffset + 4), BitConverter.ToSingle(data, iOffset + 8));
                iOffset += 12;
            }
            return arr;
        }
    }
}
