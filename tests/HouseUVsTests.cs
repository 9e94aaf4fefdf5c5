/*
 * Checks that HouseUVs.setUV and setTri write into a caller's array from a given index, return the
 * next free index, and leave the entries before it untouched.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HouseUVsTests
{
    /// <summary>
    /// Columns: skin, tile type, reverse, rotate90, then the four corners as x, y pairs. For the
    /// window tile of skin 2, reverse moves each corner two places around the square.
    /// </summary>
    [Theory]
    [InlineData(2, HouseUVs.type.window, false, true, new[] { .75f, .5f, .75f, .75f, .5f, .75f, .5f, .5f })]
    [InlineData(2, HouseUVs.type.window, true, true, new[] { .5f, .75f, .5f, .5f, .75f, .5f, .75f, .75f })]
    [InlineData(2, HouseUVs.type.window, false, false, new[] { .5f, .5f, .75f, .5f, .75f, .75f, .5f, .75f })]
    [InlineData(2, HouseUVs.type.window, true, false, new[] { .75f, .75f, .5f, .75f, .5f, .5f, .75f, .5f })]
    [InlineData(1, HouseUVs.type.roof, false, true, new[] { .5f, .875f, .5f, 1f, .25f, 1f, .25f, .875f })]
    [InlineData(0, HouseUVs.type.border, false, true, new[] { .25f, .75f, .25f, .875f, 0f, .875f, 0f, .75f })]
    public void SetUVWritesTheFourCornersOfTheTileInTheChosenOrder(int skin, HouseUVs.type type, bool reverse, bool rotate90, float[] uv)
    {
        var uvs = new Vector2[8];
        // Four corners are written from index 4, so 8 comes back.
        Assert.Equal(8, HouseUVs.setUV(4, uvs, skin, type, reverse, rotate90));
        Assert.Equal(Enumerable.Range(0, 4).Select(i => new Vector2(uv[2 * i], uv[2 * i + 1])), uvs.Skip(4));
        Assert.All(uvs.Take(4), corner => Assert.Equal(default, corner));
    }

    [Theory]
    [InlineData(false, new[] { 4, 6, 5, 4, 7, 6 })]
    [InlineData(true, new[] { 4, 5, 6, 4, 6, 7 })]
    public void SetTriWritesTwoTrianglesInEitherWinding(bool invertOrder, int[] expected)
    {
        var triPoints = new int[12];
        // The vertex base is 4 and writing starts at index 6; six triangle points bring the next
        // free index to 12.
        Assert.Equal(12, HouseUVs.setTri(4, 6, triPoints, invertOrder));
        Assert.Equal(expected, triPoints.Skip(6));
        Assert.All(triPoints.Take(6), point => Assert.Equal(0, point));
    }
}
