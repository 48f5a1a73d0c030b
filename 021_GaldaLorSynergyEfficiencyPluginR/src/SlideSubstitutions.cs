/*
 * A text-to-text map that replaces every occurrence of each key in a string, used for template
 * variables.
 */
using System.Collections.Generic;

namespace GaldaLor.Synergy.EfficiencyPlugin.Reporting {
    public class SlideSubstitutions : Dictionary<string, string> {
        public SlideSubstitutions() {
        }

        public SlideSubstitutions(SlideSubstitutions substitutions) : base(substitutions) {
        }

        public SlideSubstitutions(string key, string value) : base(new SlideSubstitutions() { { key, value } }) {
        }

        public SlideSubstitutions(Dictionary<string, string> dictionary) : base(dictionary) {
        }

        public string PerformSubstitutions(string text) {
            // Keys are applied one after another in the dictionary's enumeration order, so a later
            // key can rewrite a value that an earlier key inserted. For example, {"%POOL%": "Pool
            // A"} turns "Used by %POOL%" into "Used by Pool A".
            foreach (var kvp in this) {
                var index = text.IndexOf(kvp.Key);  // have to pay attention to partial matches, so Find is out.
                while (index >= 0) {
                    var before = text.Substring(0, index);
                    var after = text.Substring(index + kvp.Key.Length);
                    text = string.Format("{0}{1}{2}", before, kvp.Value, after);
                    index = text.IndexOf(kvp.Key, index + kvp.Value.Length);
                }
            }
            return text;
        }

        /// <summary>
        /// Overwrites existing keys and adds new ones, then returns this so calls can chain.
        /// </summary>
        public SlideSubstitutions UpdateWith(SlideSubstitutions substitutions) {
            foreach (var kvp in substitutions) {
                this[kvp.Key] = kvp.Value;
            }
            return this;
        }
    }
}
