/*
 * Backs the report options (energy costs). SEABehaviorFactory hands it the callback that turns the
 * Generate Report button on or off; the costs themselves are read from the view's text boxes when
 * the report is generated.
 */
using System;

namespace GaldaLor.Synergy.SEA.ViewModel
{
    public class ReportOptionsViewModel
    {
        public Action<bool> EnableDisableGenerateReportButton { get; set; }
    }
}
