/*
 * Lays out a hexagonal board in cube coordinates, whose three components sum to zero, onto
 * HexItems already held in unsortedGrid, and answers index queries about that board. Create places
 * the items row by row and trims the array to the cell count. GetItem, GetNeighbours,
 * ItemsAlongDirection and IsInBound work from that array and from radius.
 */
using System.Collections.Generic;
using UnityEngine;

public class HexGrid : MonoBehaviour {
    public int radius = 3;
    private int count;
    private int stepX = 100;
    private int stepY = 86;
    private int index = 0;
    private const float hexRadius = 70.0f;
    private float hexHeight = 60.2f;

    public HexItem[] unsortedGrid;
    /// <summary>
    /// The six unit steps to neighbouring cells, taken in turn around a cell; each step keeps the
    /// component sum at zero.
    /// </summary>
    private List<CubeIndex> directions = new List<CubeIndex>() {
        new CubeIndex(+1, -1, 0), new CubeIndex(+1, 0, -1), new CubeIndex(0, +1, -1),
        new CubeIndex(-1, +1, 0), new CubeIndex(-1, 0, +1), new CubeIndex(0, -1, +1)
    };

    void Start () {

    }

    /// <summary>
    /// Counts of 19 and 37 are the cell totals for radius 2 and 3 (3r² + 3r + 1); any other radius
    /// takes the same formula.
    /// </summary>
    public HexItem[] Create()
    {
        if (radius == 2)
        {
            count = 19;
        }
        else if (radius == 3)
        {
            count = 37;
        }
        else
        {
            count = 3 * radius * radius + 3 * radius + 1;
        }

        // CreateGrid writes into unsortedGrid by position, so the array must already hold at least
        // count items; the resize then drops any items past them.
        this.CreateGrid();
        System.Array.Resize<HexItem>(ref this.unsortedGrid, this.count);

        return this.unsortedGrid;
    }

    /// <summary>
    /// Rows run with the third component from radius down to -radius. xMin and xMax limit the other
    /// components so each row holds only in-bound cells, for example 4, 5, 6, 7, 6, 5 and 4 at
    /// radius 3. In both branches, x works out to 60.2 times the first component minus the second.
    /// y works out to 105 times the third component, so rows with a larger third component sit
    /// lower once y is negated.
    /// </summary>
    private void CreateGrid()
    {
        int xMax = -this.radius;
        int xMin = 0;
        this.index = 0;

        for (int i = this.radius; i >= -this.radius; i--)
        {
            if (xMin <= this.radius)
            {
                for (int j = xMin; j >= -this.radius; j--)
                {
                    int k = -i - j;

                    float x = 0;
                    float y = 0;

                    int dup = i / 2;
                    int shift = i % 2 == 0 ? 0 : 1;
                    y = dup * HexGrid.hexRadius + i * HexGrid.hexRadius + shift * HexGrid.hexRadius * 0.5f;
                    x = -1 * j * this.hexHeight + k * this.hexHeight;
                    Vector2 pos = new Vector2(x, -y);

                    SpawnObject(pos, new CubeIndex(k, j, i));
                }
            }
            else
            {
                for (int j = xMax; j <= this.radius; j++)
                {
                    int k = -i - j;

                    float x = 0;
                    float y = 0;

                    int dup = i / 2;
                    int shift = i % 2 == 0 ? 0 : 1;
                    y = dup * HexGrid.hexRadius + i * HexGrid.hexRadius - shift * HexGrid.hexRadius * 0.5f;
                    x = j * this.hexHeight + -1 * k * this.hexHeight;
                    Vector2 pos = new Vector2(x, -y);

                    SpawnObject(pos, new CubeIndex(j, k, i));
                }
            }

            xMin++;

            if (xMin > radius)
            {
                xMax++;
            }
        }
    }

    private void SpawnObject(Vector2 position, CubeIndex cIndex)
    {
        // index is reset by CreateGrid, so every Create call fills the array from the start.
        this.unsortedGrid[index].GetComponent<RectTransform>().anchoredPosition = position;
        this.unsortedGrid[index].cIndex = cIndex;
        this.unsortedGrid[index].name = "[" + cIndex.i +","+cIndex.j+","+cIndex.k+"]";
        this.index++;
    }

    public HexItem GetItem(int i, int j, int k)
    {
        return this.GetItem(new CubeIndex(i, j, k));
    }

    /// <summary>
    /// Linear search by cube index; it returns null for an index with no cell, so callers pass
    /// in-bound indexes.
    /// </summary>
    public HexItem GetItem(CubeIndex index)
    {
        for(int i = 0; i < this.unsortedGrid.Length; i++)
        {
            if(this.unsortedGrid[i].cIndex == index)
            {
                return this.unsortedGrid[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Counts the cells after index, not index itself: from (0, -3, 3) along (0, 1, -1) at radius 3
    /// it returns 6.
    /// </summary>
    public int ItemsAlongDirection(CubeIndex index, CubeIndex direction)
    {
        CubeIndex next = index + direction;
        int i = 0;
        while (this.IsInBound(next))
        {
            i++;
            next = next + direction;
        }

        return i;
    }

    public List<CubeIndex> GetNeighbours(CubeIndex index)
    {
        List<CubeIndex> result = new List<CubeIndex>();

        for(int i=0; i< this.directions.Count; i++)
        {
            bool inBound = this.IsInBound(index + this.directions[i]);

            if (inBound)
            {
                result.Add(index + this.directions[i]);
            }
        }

        return result;
    }

    /// <summary>
    /// A valid cell has components summing to zero and none larger in size than radius.
    /// </summary>
    public bool IsInBound(CubeIndex index)
    {
        if(index.i + index.j + index.k != 0)
        {
            return false;
        }

        if (Mathf.Abs(index.i) > this.radius || Mathf.Abs(index.j) > this.radius || Mathf.Abs(index.k) > this.radius)
        {
            return false;
        }

        return true;
    }
}
