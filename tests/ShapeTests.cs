/*
 * Checks the meshes that Shape builds. Each test sets fields, builds the shape through Built, then
 * compares vertex, triangle and edge counts and bounding extents against expected values.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShapeTests
{
    /// <summary>
    /// Every test builds through this helper, which sets premade before calling makeObject.
    /// </summary>
    static Shape Built(Shape s)
    {
        s.premade = true;
        s.makeObject();
        return s;
    }

    /// <summary>
    /// Gives the width along one axis, rounded to three decimals so float error can't break exact
    /// equality; x from -1.5 to 1.5 gives 3.
    /// </summary>
    static float Extent(Shape s, Func<Vector3, float> axis) => (float)Math.Round(s.vertices.Max(axis) - s.vertices.Min(axis), 3);

    [Fact]
    public void FlatSquareAndCubeHaveTheirFacesAndEdges()
    {
        Shape square = Built(new Shape { shape = "2d", sides = 4 });
        Shape cube = Built(new Shape { shape = "3d", sides = 4 });

        // Triangles hold three indices each and lines hold two, hence the divisions; a y extent of
        // 0 means the square is flat.
        Assert.Equal((4, 2, 4, 0f), (square.vertices.Length, square.triangles.Length / 3, square.lines.Length / 2, Extent(square, v => v.y)));
        Assert.Equal((8, 12, 12), (cube.vertices.Length, cube.triangles.Length / 3, cube.lines.Length / 2));
        foreach (Shape s in new[] { square, cube })
        {
            Assert.All(s.triangles.Concat(s.lines), i => Assert.InRange(i, 0, s.vertices.Length - 1));
        }
    }

    [Fact]
    public void PremadeShapeFillsItsSizesOrTheDefaultsAndIsBuiltAgainWhenTheyChange()
    {
        Shape rectangle = Built(new Shape { shape = "2d", sides = 4, x = 3, y = 2 });
        // y is expected as depth along z; an x sum of 0 means the vertices are centred on the
        // origin.
        Assert.Equal((3f, 2f, 0f), (Extent(rectangle, v => v.x), Extent(rectangle, v => v.z), (float)Math.Round(rectangle.vertices.Sum(v => v.x), 3)));

        rectangle.x = 5;
        rectangle.refresh();
        Assert.Equal(5f, Extent(rectangle, v => v.x));

        Shape unset = Built(new Shape());
        // An unset Shape is expected to give six vertices spanning one unit on each axis.
        Assert.Equal((6, 1f, 1f, 1f), (unset.vertices.Length, Extent(unset, v => v.x), Extent(unset, v => v.y), Extent(unset, v => v.z)));
    }
}
