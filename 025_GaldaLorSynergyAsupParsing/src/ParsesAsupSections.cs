/*
 * Abstract base for section parsers: it hands the section text to the line-parsing state machine
 * and exposes the owning parser's sending controller, portable model and messenger, read through
 * the parser on each access.
 */
using GaldaLor.Synergy.Model.Portability;
using ControllerRow = GaldaLor.Synergy.Model.Portability.PortableModel.ControllerRow;

namespace GaldaLor.Synergy.Asup.Parsing
{
    public abstract class ParsesAsupSections : GenericLineParsingStateMachine
    {
        private AsupParser parser;
        
        protected ParsesAsupSections(AsupParser parser, string content)
            : base(content)
        {
            // Every delegating property below reads through this field.
            this.parser = parser;
        }

        public AsupParser Parser
        {
            get { return parser; }
        }

        public ControllerRow SendingController
        {
            get { return parser.SendingController; }
        }

        public PortableModel PortableModel
        {
            get { return parser.PortableModel; }
        }

        public string Content { get; private set; }

        public AsupParsingMessenger Messenger
        {
            get { return parser.Messenger; }
        }
    }
}
