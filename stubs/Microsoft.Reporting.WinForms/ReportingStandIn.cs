// Stand-in for Microsoft.Reporting.WinForms (ReportViewer), which no package registry here serves.
// The program names this namespace in using lines only and calls none of its members, so the
// stand-in holds nothing but the namespace.
namespace Microsoft.Reporting.WinForms
{
    internal static class ReportingStandIn
    {
    }
}
