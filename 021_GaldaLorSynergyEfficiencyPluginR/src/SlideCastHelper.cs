/*
 * Typed Cast extensions for the library's non-generic slide collections, so LINQ can query
 * portions, paragraphs, shapes and slides. Each element is cast to TResult as it is enumerated, so
 * a wrong type throws InvalidCastException only when that element is reached.
 */
using System.Collections;
using System.Collections.Generic;
using Aspose.Slides;

namespace GaldaLor.Synergy.EfficiencyPlugin.Reporting {
    public static class SlideCastHelper {
        public static IEnumerable<TResult> Cast<TResult>(this Portions portions) {
            foreach (TResult portion in portions) {
                yield return portion;
            }
        }

        public static IEnumerable<TResult> Cast<TResult>(this Paragraphs paragraphs) {
            foreach (TResult paragraph in paragraphs) {
                yield return paragraph;
            }
        }

        public static IEnumerable<TResult> Cast<TResult>(this Shapes source) {
            foreach (TResult shape in source) {
                yield return shape;
            }
        }

        public static IEnumerable<TResult> Cast<TResult>(this Slides slides) {
            foreach (TResult slide in slides) {
                yield return slide;
            }
        }
    }
}
