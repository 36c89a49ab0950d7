/*
 * Checks WeldTerrains, which blends a tile's height and splat arrays toward its four neighbouring
 * terrains across a margin of cells. Tile builds a flat square terrain at one height with one
 * splat layer fully painted, so each welded value can be traced by hand.
 */
using ErosionBrushPlugin;
using UnityEngine;
using Xunit;

public class WeldTerrainsTests
{
    static Terrain Tile(int size, float height, int layers = 2, int layer = 0)
    {
        var data = new TerrainData { heightmapResolution = size, alphamapResolution = size, alphamapLayers = layers };
        var heights = new float[size, size];
        var splats = new float[size, size, layers];
        for (int z = 0; z < size; z++)
            for (int x = 0; x < size; x++)
            {
                heights[z, x] = height;
                splats[z, x, layer] = 1;
            }
        data.SetHeights(0, 0, heights);
        data.SetAlphamaps(0, 0, splats);
        var terrain = new GameObject("tile").AddComponent<Terrain>();
        terrain.terrainData = data;
        return terrain;
    }

    [Fact]
    public void WeldHeightsPullsBothXEdgesToTheNeighbours()
    {
        var heights = new float[5, 5];
        // The first neighbour sets column 0 and the third sets column 4. With a margin of 2 the
        // next column in gets half the difference: 0.5 from 1, and 1 from 2, while the middle
        // column keeps 0.
        WeldTerrains.WeldHeights(heights, Tile(5, 1), null, Tile(5, 2), null, 2);
        for (int z = 0; z < 5; z++)
            Assert.Equal(new[] { 1f, 0.5f, 0f, 1f, 2f }, new[] { heights[z, 0], heights[z, 1], heights[z, 2], heights[z, 3], heights[z, 4] });
    }

    [Fact]
    public void WeldSplatsBlendsTheZEdgeAndFadesItAtTheCorners()
    {
        var splats = Tile(5, 0).terrainData.GetAlphamaps(0, 0, 5, 5);
        // The fourth neighbour, painted on layer 1, replaces row 0 whole. Row 1 takes half at the
        // centre, 0.15625 one cell from the side and nothing on the side column.
        WeldTerrains.WeldSplats(splats, null, null, null, Tile(5, 0, 2, 1), 2);
        for (int x = 0; x < 5; x++)
            Assert.Equal((0f, 1f), (splats[0, x, 0], splats[0, x, 1]));
        Assert.Equal((0.5f, 0.5f), (splats[1, 2, 0], splats[1, 2, 1]));
        Assert.Equal((0.84375f, 0.15625f), (splats[1, 1, 0], splats[1, 1, 1]));
        Assert.Equal((1f, 0f), (splats[1, 0, 0], splats[1, 0, 1]));
        Assert.Equal((1f, 0f), (splats[2, 2, 0], splats[2, 2, 1]));
    }

    [Fact]
    public void NullMismatchedOrZeroMarginNeighboursChangeNothing()
    {
        var heights = new float[5, 5];
        // Neighbours with a different resolution or layer count are ignored, and so is any
        // neighbour when the margin is zero.
        WeldTerrains.WeldHeights(heights, null, Tile(4, 1), null, null, 2);
        WeldTerrains.WeldHeights(heights, Tile(5, 1), Tile(5, 1), Tile(5, 1), Tile(5, 1), 0);
        Assert.Equal(new float[5, 5], heights);

        var splats = Tile(5, 0).terrainData.GetAlphamaps(0, 0, 5, 5);
        WeldTerrains.WeldSplats(splats, Tile(4, 0, 2, 1), Tile(5, 0, 3, 1), null, null, 2);
        WeldTerrains.WeldSplats(splats, Tile(5, 0, 2, 1), null, null, null, 0);
        Assert.Equal(Tile(5, 0).terrainData.GetAlphamaps(0, 0, 5, 5), splats);
    }
}
