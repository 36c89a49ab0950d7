/*
 * Makes a terrain tile's heightmap and splatmap meet its four neighbours along the shared edges,
 * editing the passed arrays in place and only reading from the neighbours. Each edge row or column
 * is pulled to the neighbour's matching edge values, and the change fades over margin samples with
 * a smoothstep curve (3w² − 2w³). Neighbours that are null, or whose resolution or splat layer
 * count differs, are skipped. Heights sum per-edge offsets and add them once at the end, while
 * splats are blended edge after edge.
 */
using System.Linq;
using UnityEngine;

namespace ErosionBrushPlugin
{
    public class WeldTerrains
    {
        /// <summary>
        /// heights is read as [z, x], with a square size taken from its first dimension. A margin
        /// from 1 to size keeps every index in range, and a margin of zero returns with no change.
        /// Note the neighbour order: prevX, nextZ, nextX, prevZ.
        /// </summary>
        public static void WeldHeights(float[,] heights, Terrain prevX, Terrain nextZ, Terrain nextX, Terrain prevZ, int margin)
        {
            int size = heights.GetLength(0);
            if (margin == 0)
                return;
            // Offsets collect every edge's correction, so each later edge measures its gap against
            // the border as already corrected rather than the raw one.
            float[,] offsets = new float[size, size];

            if (prevX != null && prevX.terrainData.heightmapResolution == size)
            {
                // Reads the neighbour's last column (x = size - 1) as a size-by-1 array.
                float[,] otherHeights = prevX.terrainData.GetHeights(size - 1, 0, 1, size);
                for (int z = 0; z < size; z++)
                {
                    float offset = otherHeights[z, 0] - (heights[z, 0] + offsets[z, 0]);
                    // The edge sample takes the whole offset, so it lands exactly on the
                    // neighbour's value, and the inner columns get a fading share.
                    offsets[z, 0] = offset;
                    for (int x = 1; x < margin; x++)
                    {
                        float weight = 1 - 1f * x / margin;
                        // Smoothstep of the linear falloff: with margin 4, x = 1 turns 0.75 into
                        // 0.84375, x = 2 turns 0.5 into 0.5, x = 3 turns 0.25 into 0.15625, and x
                        // = margin would be 0.
                        weight = 3 * weight * weight - 2 * weight * weight * weight;
                        offsets[z, x] += offset * weight;
                    }
                }
            }

            if (nextX != null && nextX.terrainData.heightmapResolution == size)
            {
                float[,] otherHeights = nextX.terrainData.GetHeights(0, 0, 1, size);
                for (int z = 0; z < size; z++)
                {
                    // The gap is measured after any offset already stored for this sample, so the
                    // final edge value still equals the neighbour's.
                    float offset = otherHeights[z, 0] - heights[z, size - 1] - offsets[z, size - 1];
                    for (int x = size - margin; x < size; x++)
                    {
                        float weight = 1 - 1f * (size - x - 1) / margin;
                        weight = 3 * weight * weight - 2 * weight * weight * weight;
                        offsets[z, x] += offset * weight;
                    }
                }
            }

            if (prevZ != null && prevZ.terrainData.heightmapResolution == size)
            {
                float[,] otherHeights = prevZ.terrainData.GetHeights(0, size - 1, size, 1);
                for (int x = 0; x < size; x++)
                {
                    // Measured against the X-welded edge, so row 0 ends equal to the neighbour's
                    // row even in the corners, replacing what the X welds left there.
                    float offset = otherHeights[0, x] - heights[0, x] - offsets[0, x];
                    // xdamp is 0 at both ends of the edge, rises linearly over margin samples, and
                    // is 1 in the middle, so the Z weld fades out near the corners that the X
                    // welds already handled.
                    float xdamp = Mathf.Min(Mathf.Clamp01(1.0f * x / margin), Mathf.Clamp01(1.0f - 1f * (x - (size - 1 - margin)) / margin));
                    float falloff = 2e+9f;
                    if (xdamp > 0.0001f)
                        falloff = 1 / xdamp;
                    for (int z = 0; z < margin; z++)
                    {
                        float weight = 1 - 1f * z / margin;
                        if (xdamp < 0.999f)
                            weight = Mathf.Pow(weight, falloff);
                        weight = 3 * weight * weight - 2 * weight * weight * weight;
                        offsets[z, x] += offset * weight;
                    }
                }
            }


            if (nextZ != null && nextZ.terrainData.heightmapResolution == size)
            {
                float[,] otherHeights = nextZ.terrainData.GetHeights(0, 0, size, 1);
                for (int x = 0; x < size; x++)
                {
                    float offset = otherHeights[0, x] - heights[size - 1, x] - offsets[size - 1, x];
                    float xdamp = Mathf.Min(Mathf.Clamp01(1.0f * x / margin), Mathf.Clamp01(1.0f - 1f * (x - (size - 1 - margin)) / margin));
                    float falloff = 2e+9f;
                    if (xdamp > 0.0001f)
                        falloff = 1 / xdamp;
                    for (int z = size - margin; z < size; z++)
                    {
                        float weight = 1 - 1f * (size - z - 1) / margin;
                        if (xdamp < 0.999f)
                            weight = Mathf.Pow(weight, falloff);
                        weight = 3 * weight * weight - 2 * weight * weight * weight;
                        offsets[z, x] += offset * weight;
                    }
                }
            }

            // Offsets are applied once, after all four edges, so the input array stays unchanged
            // while the edges are measured.
            for (int z = 0; z < size; z++)
                for (int x = 0; x < size; x++)
                    heights[z, x] += offsets[z, x];
        }

        /// <summary>
        /// splats is read as [z, x, layer]. Unlike heights, each texel is blended in place toward
        /// the neighbour's edge texel, so where two edges meet at a corner, the one applied later
        /// decides the shared border.
        /// </summary>
        public static void WeldSplats(float[,,] splats, Terrain prevX, Terrain nextZ, Terrain nextX, Terrain prevZ, int margin)
        {
            if (margin == 0)
                return;

            int size = splats.GetLength(0);
            int layers = splats.GetLength(2);
            // One buffer holds the neighbour texel's layer weights and is refilled for each edge
            // sample.
            float[] blend = new float[layers];

            if (prevX != null && prevX.terrainData.alphamapResolution == size && prevX.terrainData.alphamapLayers == layers)
            {
                float[,,] otherSplats = prevX.terrainData.GetAlphamaps(size - 1, 0, 1, size);
                for (int z = 0; z < size; z++)
                {
                    for (int i = 0; i < layers; i++)
                        blend[i] = otherSplats[z, 0, i];

                    // Despite its name, xdamp here runs along z, the direction of this edge, and
                    // fades the weld near both corners as it does for heights.
                    float xdamp = Mathf.Min(Mathf.Clamp01(1.0f * z / margin), Mathf.Clamp01(1.0f - 1f * (z - (size - 1 - margin)) / margin));
                    float falloff = 2e+9f;
                    if (xdamp > 0.0001f)
                        falloff = 1 / xdamp;
                    for (int x = 0; x < margin; x++)
                    {
                        float weight = 1 - 1f * x / margin;
                        if (xdamp < 0.999f)
                            weight = Mathf.Pow(weight, falloff);
                        weight = 3 * weight * weight - 2 * weight * weight * weight;
                        for (int i = 0; i < layers; i++)
                            splats[z, x, i] = (blend[i] * weight + splats[z, x, i] * (1 - weight));
                    }
                }
            }

            if (nextX != null && nextX.terrainData.alphamapResolution == size && nextX.terrainData.alphamapLayers == layers)
            {
                float[,,] otherSplats = nextX.terrainData.GetAlphamaps(0, 0, 1, size);
                for (int z = 0; z < size; z++)
                {
                    for (int i = 0; i < layers; i++)
                        blend[i] = otherSplats[z, 0, i];

                    float xdamp = Mathf.Min(Mathf.Clamp01(1.0f * z / margin), Mathf.Clamp01(1.0f - 1f * (z - (size - 1 - margin)) / margin));
                    float falloff = 2e+9f;
                    if (xdamp > 0.0001f)
                        falloff = 1 / xdamp;
                    for (int x = size - margin; x < size; x++)
                    {
                        float weight = 1 - 1f * (size - x - 1) / margin;
                        if (xdamp < 0.999f)
                            weight = Mathf.Pow(weight, falloff);
                        weight = 3 * weight * weight - 2 * weight * weight * weight;
                        for (int i = 0; i < layers; i++)
                            splats[z, x, i] = (blend[i] * weight + splats[z, x, i] * (1 - weight));
                    }
                }
            }

            if (prevZ != null && prevZ.terrainData.alphamapResolution == size && prevZ.terrainData.alphamapLayers == layers)
            {
                float[,,] otherSplats = prevZ.terrainData.GetAlphamaps(0, size - 1, size, 1);
                for (int x = 0; x < size; x++)
                {
                    for (int i = 0; i < layers; i++)
                        blend[i] = otherSplats[0, x, i];

                    float xdamp = Mathf.Min(Mathf.Clamp01(1.0f * x / margin), Mathf.Clamp01(1.0f - 1f * (x - (size - 1 - margin)) / margin));
                    float falloff = 2e+9f;
                    if (xdamp > 0.0001f)
                        falloff = 1 / xdamp;
                    for (int z = 0; z < margin; z++)
                    {
                        float weight = 1 - 1f * z / margin;
                        if (xdamp < 0.999f)
                            weight = Mathf.Pow(weight, falloff);
                        weight = 3 * weight * weight - 2 * weight * weight * weight;
                        for (int i = 0; i < layers; i++)
                            splats[z, x, i] = (blend[i] * weight + splats[z, x, i] * (1 - weight));
                    }
                }
            }

            if (nextZ != null && nextZ.terrainData.alphamapResolution == size && nextZ.terrainData.alphamapLayers == layers)
            {
                float[,,] otherSplats = nextZ.terrainData.GetAlphamaps(0, 0, size, 1);
                for (int x = 0; x < size; x++)
                {
                    for (int i = 0; i < layers; i++)
                        blend[i] = otherSplats[0, x, i];

                    float xdamp = Mathf.Min(Mathf.Clamp01(1.0f * x / margin), Mathf.Clamp01(1.0f - 1f * (x - (size - 1 - margin)) / margin));
                    float falloff = 2e+9f;
                    if (xdamp > 0.0001f)
                        falloff = 1 / xdamp;
                    for (int z = size - margin; z < size; z++)
                    {
                        float weight = 1 - 1f * (size - z - 1) / margin;
                        if (xdamp < 0.999f)
                            weight = Mathf.Pow(weight, falloff);
                        weight = 3 * weight * weight - 2 * weight * weight * weight;
                        for (int i = 0; i < layers; i++)
                            splats[z, x, i] = (blend[i] * weight + splats[z, x, i] * (1 - weight));
                    }
                }
            }
        }
    }
}
