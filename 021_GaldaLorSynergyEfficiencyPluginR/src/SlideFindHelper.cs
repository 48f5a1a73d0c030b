/*
 * Collects text portions from slides, paragraph collections and paragraphs, and finds slides and
 * paragraphs by their text. A null slide, paragraph collection or paragraph yields an empty list,
 * so callers can chain these lookups without null checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Aspose.Slides;

namespace GaldaLor.Synergy.EfficiencyPlugin.Reporting {
    public static class SlideFindHelper {
        public static IEnumerable<Portion> GetPortions(this Slide slide) {
            var list = new List<Portion>();
            if (slide != null) {
                foreach (Shape shape in slide.Shapes) {
                    // A text-holder placeholder is read instead of the text frame, never both, so
                    // a shape's text is not collected twice.
                    if (shape.Placeholder != null && shape.IsTextHolder) {
                        list.AddRange(((TextHolder)shape.Placeholder).Paragraphs.GetPortions());
                    } else if (shape.TextFrame != null) {
                        list.AddRange(shape.TextFrame.Paragraphs.GetPortions());
                    }
                }
            }
            return list;
        }

        public static IEnumerable<Portion> GetPortions(this Paragraphs paragraphs) {
            if (paragraphs == null) {
                return new List<Portion>();
            } else {
                return paragraphs.Cast<Paragraph>().SelectMany(GetPortions);
            }
        }

        public static IEnumerable<Portion> GetPortions(this Paragraph paragraph) {
            if (paragraph == null || paragraph.Portions == null) {
                return new List<Portion>();
            } else {
                return paragraph.Portions.Cast<Portion>();
            }
        }

        /// <summary>
        /// Returns -1 when no paragraph matches, and callers test for a negative result.
        /// </summary>
        public static int GetIndexOfFirstParagraphWhere(this Paragraphs paragraphs, Func<Paragraph, bool> predicate) {
            for (int i = 0; i < paragraphs.Count; ++i) {
                if (predicate(paragraphs[i])) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Lazy, case-sensitive substring match. A slide is yielded once for every matching
        /// portion, so it can appear several times.
        /// </summary>
        public static IEnumerable<Slide> FindSlidesContainingText(this Presentation presentation, string text) {
            foreach (Slide slide in presentation.Slides) {
                foreach (var portion in slide.GetPortions()) {
                    if (portion.Text.IndexOf(text) >= 0) {
                        yield return slide;
                    }
                }
            }
        }

        /// <summary>
        /// Returns only those direct shapes of the slide that are PictureFrames.
        /// </summary>
        public static IEnumerable<PictureFrame> GetPictureFrames(this Slide slide) {
            return slide.Shapes.Cast<Shape>().OfType<PictureFrame>();
        }
    }
}
