/*
 * Loads a slide template, replaces text variables across the master and all slides, and saves the
 * result as a presentation or a PDF. The presentation is built once, on the first access to
 * Presentation, and both exports reuse it.
 */
using System.IO;
using Aspose.Slides;
using Aspose.Slides.Export;

namespace GaldaLor.Synergy.EfficiencyPlugin.Reporting {
    public class SlideExporter {
        private Presentation presentation;

        public SlideExporter(string templateFileName, SlideSubstitutions substitutions) {
            this.TemplateFileName = templateFileName;
            // Copies the given map, or an empty one for null, so later edits to the caller's
            // dictionary don't reach this exporter.
            this.Substitutions = new SlideSubstitutions(substitutions ?? new SlideSubstitutions());
        }

        public SlideSubstitutions Substitutions { get; private set; }

        public string TemplateFileName { get; private set; }

        /// <summary>
        /// Built lazily and cached, so changes to Substitutions after the first access have no
        /// effect on it.
        /// </summary>
        public Presentation Presentation {
            get {
                if (this.presentation == null) {
                    this.presentation = this.BuildPresentation();
                }
                return this.presentation;
            }
        }

        public virtual Presentation BuildPresentation() {
            return this.LoadTemplateAndSubstituteVariables();
        }

        public virtual Presentation LoadTemplateAndSubstituteVariables() {
            return new Presentation(this.GetFullTemplatePath()).SubstituteVariables(this.Substitutions);
        }

        /// <summary>
        /// Turns the assembly's escaped code-base URI into a local path. It then looks for the
        /// fixed file name below in a DocumentTemplates folder beside the assembly.
        /// </summary>
        public string GetFullTemplatePath() {
            string templateFile = "StorEffTemplate.ppt";
            var uri = new System.Uri(GetType().Assembly.EscapedCodeBase);
            var templatePath = Path.GetDirectoryName(uri.LocalPath);
            var templateFolderPath = Path.Combine(templatePath, "DocumentTemplates");
            return Path.Combine(templateFolderPath, templateFile);
        }

        public void ExportToPowerPoint(string destPath) {
            this.Presentation.Write(destPath);
        }

        public void ExportToPDF(string destPath) {
            this.Presentation.Save(destPath, SaveFormat.Pdf);
        }
    }
}
