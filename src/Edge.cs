/// <summary>
/// A mesh edge between two points, kept by Triangle beside its vertex indices and points.
/// </summary>
public class Edge
{
    public Point point0, point1;

    public Edge(Point point0, Point point1)
    {
        this.point0 = point0;
        this.point1 = point1;
    }
}
