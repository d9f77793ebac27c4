/*
 * Declares an internal class with only an empty parameterless constructor.
 */
using PdfRpt.Core.Contracts;
using PdfRpt.FluentInterface;
using PdfRpt.Core;
using Newtonsoft.Json;

namespace Reports
{
    class FitTestCard
    {
        public FitTestCard()
        {
        }
    }
}
