/*
 * Lists three table choices; with default numbering, People is 0, Respirators is 1 and FitTest is
 * 2.
 */
namespace Reports
{
    public enum DatabaseTable
    {
        People,
        Respirators,
        FitTest,
    }
}
