// Stand-in for grproLib, the Grid++Report COM library: the report object the forms construct.
// The program's code only creates it, so it carries no members.
namespace grproLib
{
    /// <summary>A report.</summary>
    public interface GridppReport
    {
    }

    /// <summary>The creatable report object.</summary>
    public class GridppReportClass : GridppReport
    {
    }
}
