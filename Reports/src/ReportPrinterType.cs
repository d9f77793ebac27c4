/*
 * Lists three report printer types; with default numbering, Grid is 0, Card is 1 and FullPagerPer
 * is 2.
 */
namespace Reports
{
	public enum ReportPrinterType
	{
		Grid,
		Card,
		FullPagerPer
	}
}
