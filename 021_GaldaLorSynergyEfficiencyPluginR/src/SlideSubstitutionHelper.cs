/*
 * Applies a substitution map to every text portion of the main master and then of each slide. It
 * edits the presentation in place and returns it for chaining. Replacement works one portion at a
 * time, so a variable split across two formatted portions is not replaced.
 */
using Aspose.Slides;

namespace GaldaLor.Synergy.EfficiencyPlugin.Reporting {
    public static class SlideSubstitutionHelper {
        public static Presentation SubstituteVariables(this Presentation presentation, SlideSubstitutions subs) {
            ((Slide)presentation.MainMaster).SubstituteVariables(subs);
            if (presentation.Slides != null) {
                foreach (Slide slide in presentation.Slides) {
                    if (slide != null) {
                        slide.SubstituteVariables(subs);
                    }
                }
            }
            return presentation;
        }

        public static Slide SubstituteVariables(this Slide slide, SlideSubstitutions subs) {
            foreach (Portion p in slide.GetPortions()) {
                p.SubstituteVariables(subs);
            }
            return slide;
        }

        public static Portion SubstituteVariables(this Portion portion, SlideSubstitutions subs) {
            // A null portion or null text is skipped rather than passed to PerformSubstitutions.
            if (portion != null && portion.Text != null) {
                portion.Text = subs.PerformSubstitutions(portion.Text);
            }
            return portion;
        }
    }
}
