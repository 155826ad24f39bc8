/// <summary>
/// Row and column of a cell on the square board.
/// </summary>
public struct MatrixIndex
{
    public int i;
    public int j;

    public MatrixIndex(int i, int j)
    {
        this.i = i;
        this.j = j;
    }
}
