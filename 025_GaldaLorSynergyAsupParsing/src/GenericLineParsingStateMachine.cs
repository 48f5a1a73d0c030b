using System.IO;

namespace GaldaLor.Synergy.Asup.Parsing
{
    /// <summary>
    /// Feeds a section's text to its parser one line at a time. Each line goes to whichever
    /// handler NextLineHandler names when the line is read, so a handler moves the machine on by
    /// setting NextLineHandler; after the last line the handler gets null, marking end of text.
    /// Line holds the line being handled (null at end of text).
    /// </summary>
    public abstract class GenericLineParsingStateMachine
    {
        private readonly string content;

        protected GenericLineParsingStateMachine(string content)
        {
            this.content = content;
        }

        protected LineHandler NextLineHandler { get; set; }

        protected string Line { get; private set; }

        public void Parse()
        {
            using (var reader = new StringReader(content ?? string.Empty))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Line = line;
                    if (NextLineHandler != null)
                        NextLineHandler(line);
                }
            }

            Line = null;
            if (NextLineHandler != null)
                NextLineHandler(null);
        }
    }
}
