/*
 * Replaces a placeholder paragraph on a slide with a list of bullet paragraphs. It finds the first
 * text shape whose paragraphs hold a portion equal to the placeholder and flattens each bullet
 * tree into text and depth pairs. For each pair it clones the placeholder's paragraph and portion,
 * so their formatting carries over, and then it removes the placeholder paragraph. Dump prints the
 * same flattening with one tab per level.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Aspose.Slides;

namespace GaldaLor.Synergy.EfficiencyPlugin.Reporting {
    public static class SlideBulletHelper {
        public class SlideBulleter {
            public SlideBulleter(string placeholder, IEnumerable<AbstractBullet> bullets) {
                this.Placeholder = placeholder;
                this.Bullets = bullets;
            }

            public string Placeholder { get; set; }
            public IEnumerable<AbstractBullet> Bullets { get; set; }

            /// <summary>
            /// Stops at the first shape that substitutes, so only one placeholder per slide is
            /// replaced. Returns false when no shape matches.
            /// </summary>
            public bool SubstituteBulletsInSlide(Slide slide) {
                foreach (Shape shape in slide.Shapes) {
                    if (SubstituteBulletsInShape(shape)) {
                        return true;
                    }
                }
                return false;
            }

            public bool SubstituteBulletsInShape(Shape shape) {
                // A shape's own text frame is tried before its placeholder text holder.
                if (shape.TextFrame != null && SubstituteBulletsInParagraphs(shape.TextFrame.Paragraphs)) {
                    return true;
                }
                if (shape.Placeholder != null && shape.Placeholder is TextHolder) {
                    if (SubstituteBulletsInParagraphs(((TextHolder)shape.Placeholder).Paragraphs)) {
                        return true;
                    }
                }
                return false;
            }

            public Portion FindPlaceholder(Paragraph paragraph) {
                // The portion's whole text must equal the placeholder, so a placeholder that
                // shares a portion with other text is not found.
                return paragraph.GetPortions().Where(p => p.Text.Equals(Placeholder)).FirstOrDefault();
            }

            public bool SubstituteBulletsInParagraphs(Paragraphs paragraphs) {
                var i = paragraphs.GetIndexOfFirstParagraphWhere(p => this.FindPlaceholder(p) != null);
                if (i < 0) {
                    return false;
                } else { 
                    // we found a paragraph with the placeholder text..
                    var targetParagraph = paragraphs[i];
                    var targetPortion = FindPlaceholder(targetParagraph);  // the portion containing the placeholder
                    Func<string, int, Paragraph> maker = (text, level) => MakeBulletParagraphGivenTemplates(targetParagraph, targetPortion, text, level);  // lambda to close over arguments
                    // take each bullet, turn it into flat Paragraphs with indices, and call MakeBulletParagraphGivenTemplates on each.
                    foreach (var paragraph in Bullets.SelectMany(b => b.MakeFlatConcrete(maker))) {
                        paragraphs.Add(paragraph);
                    }
                    // Index i still points at the placeholder, because appending does not shift
                    // earlier paragraphs.
                    paragraphs.RemoveAt(i);  // remove the original paragraph--the one with the placeholder text.
                    return true;
                }
            }

            static Paragraph MakeBulletParagraphGivenTemplates(Paragraph paragraph, Portion portion, string text, int level) {
                // Create a cloned bullet portion and alter the text.
                var newPortion = new Portion(portion);
                newPortion.Text = text;
                // Create a new bullet paragraph and add the portion.
                var newParagraph = new Paragraph(paragraph);
                // Depth comes from the tree level, so a root bullet gets 0 and its children get 1.
                newParagraph.Depth = (short)level;
                // Clearing the cloned portions drops any text around the placeholder and leaves
                // one portion holding the bullet text.
                newParagraph.Portions.Clear();
                newParagraph.Portions.Add(newPortion);
                return newParagraph;
            }
        }

        public static bool SetBullets(this Slide slide, string placeholder, IEnumerable<string> bulletTexts) {
            // Plain strings become bullets without children, so every paragraph gets depth 0.
            IEnumerable<AbstractBullet> bullets = bulletTexts.Select(t => new AbstractBullet(t));
            var bulleter = new SlideBulleter(placeholder, bullets);
            return bulleter.SubstituteBulletsInSlide(slide);
        }

        public static bool SetBullets(this Slide slide, string placeholder, IEnumerable<AbstractBullet> bullets) {
            var bulleter = new SlideBulleter(placeholder, bullets);
            return bulleter.SubstituteBulletsInSlide(slide);
        }

        /// <summary>
        /// Counts the tabs before the first other character: "\t\tDisk" gives 2 and "" gives 0.
        /// </summary>
        public static int CountLeadingTabs(string text) {
            return text.Cast<char>().TakeWhile(c => c.Equals('\t')).Count();
        }

        public static void Dump(this IEnumerable<AbstractBullet> bullets) {
            // Builds a prefix of level tabs, so a line at depth 2 prints as two tabs followed by
            // its text.
            Func<int, string> maketabs = level => string.Join(string.Empty, Enumerable.Repeat("\t", level).ToArray());
            Func<string, int, string> entab = (text, level) => maketabs(level) + text;
            Action<string> print = text => Console.WriteLine("{0}", text);
            foreach (var line in bullets.SelectMany(b => b.MakeFlatConcrete(entab))) {
                print(line);
            }
        }
    }
}
