/*
 * Holds a tree of bullet texts and turns it into other forms of data. Enumerating a bullet yields
 * only its direct children. MakeConcrete rebuilds the tree as nested results. MakeFlatConcrete
 * walks the tree depth first and pairs each text with its depth, which the slide code uses to set
 * paragraph indentation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.EfficiencyPlugin.Reporting {
    public class AbstractBullet : IEnumerable<AbstractBullet> {
        public AbstractBullet(string text) {
            this.Text = text;
            this.Bullets = new List<AbstractBullet>();
        }

        public List<AbstractBullet> Bullets { get; private set; }

        public string Text { get; private set; }

        /// <summary>
        /// Returns the child rather than this, so a chain such as root.Add("a").Add("b") nests "b"
        /// under "a".
        /// </summary>
        public AbstractBullet Add(AbstractBullet bullet) {
            Bullets.Add(bullet);
            return bullet;
        }

        public AbstractBullet Add(string text) {
            return this.Add(new AbstractBullet(text));
        }

        public IEnumerator<AbstractBullet> GetEnumerator() {
            return Bullets.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return Bullets.GetEnumerator();
        }

        public override string ToString() {
            if (this.Bullets.Count > 1) {
                return string.Format("AbstractBullet: \"{0}\" ({1} sub-bullets)", this.Text, Bullets.Count);
            } else if (this.Bullets.Count == 1) {
                return string.Format("AbstractBullet: \"{0}\" (1 sub-bullet)", this.Text);
            } else {
                return string.Format("AbstractBullet: \"{0}\"", this.Text);
            }
        }

        /// <summary>
        /// Builds the parent result first, then builds each child's whole subtree and attaches it
        /// with addChild(parent, child), in list order.
        /// </summary>
        public TResult MakeConcrete<TResult>(Func<string, TResult> make, Action<TResult, TResult> addChild) {
            TResult result = make(this.Text);
            foreach (var child in this) {
                addChild(result, child.MakeConcrete(make, addChild));
            }
            return result;
        }

        public IEnumerable<TResult> MakeFlatConcrete<TResult>(Func<string, int, TResult> makeWithLevel) {
            return this.MakeFlatConcreteWithLevel(makeWithLevel, 0);
        }

        /// <summary>
        /// Lazy pre-order walk that runs only when enumerated: a root "A" with children "B"
        /// (holding "C") and "D" yields (A,0), (B,1), (C,2), (D,1).
        /// </summary>
        public IEnumerable<TResult> MakeFlatConcreteWithLevel<TResult>(Func<string, int, TResult> makeWithLevel, int level) {
            yield return makeWithLevel(this.Text, level);
            foreach (var child in this.Bullets) {
                foreach (var result in child.MakeFlatConcreteWithLevel(makeWithLevel, level + 1)) {
                    yield return result;
                }
            }
        }
    }
}
