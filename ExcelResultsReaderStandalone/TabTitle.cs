/// <summary>
/// Pairs a time-results title with a distance-results title, both set at construction and writable
/// afterwards.
/// </summary>
public class TabTitle
{
    public string TimeTitle { get; set; }

    public string DistTitle { get; set; }

    public TabTitle(string timeTitle, string distTitle)
    {
        TimeTitle = timeTitle;
        DistTitle = distTitle;
    }
}
