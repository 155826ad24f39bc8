using System;

/// <summary>
/// Cube coordinate of a hex cell; cells on the board keep i + j + k = 0. Compared by value, so
/// HexGrid.GetItem can find a cell with ==.
/// </summary>
[Serializable]
public struct CubeIndex
{
    public int i;
    public int j;
    public int k;

    public CubeIndex(int i, int j, int k)
    {
        this.i = i;
        this.j = j;
        this.k = k;
    }

    public static CubeIndex operator +(CubeIndex a, CubeIndex b)
    {
        return new CubeIndex(a.i + b.i, a.j + b.j, a.k + b.k);
    }

    public static bool operator ==(CubeIndex a, CubeIndex b)
    {
        return a.i == b.i && a.j == b.j && a.k == b.k;
    }

    public static bool operator !=(CubeIndex a, CubeIndex b)
    {
        return !(a == b);
    }

    public override bool Equals(object obj)
    {
        return obj is CubeIndex && this == (CubeIndex)obj;
    }

    public override int GetHashCode()
    {
        return (i * 397 + j) * 397 + k;
    }

    /// <summary>
    /// The name HexGrid gives the cell, e.g. "[1,-1,0]".
    /// </summary>
    public override string ToString()
    {
        return "[" + i + "," + j + "," + k + "]";
    }
}
