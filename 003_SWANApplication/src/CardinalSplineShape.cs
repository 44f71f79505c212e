namespace SWANApplication
{
    /// <summary>
    /// A page edge drawn as a cardinal spline. PreviewBothBookShape keeps a list of them per page
    /// side and never fills it, so the class has no members.
    /// </summary>
    public class CardinalSplineShape
    {
    }
}
