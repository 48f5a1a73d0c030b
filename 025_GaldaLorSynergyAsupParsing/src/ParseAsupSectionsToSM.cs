using GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing
{
    /// <summary>
    /// This is the base for section parsers that build the scenario model. The model, sending
    /// controller and messenger all come from the owning AsupToSMParser; each section parser gets
    /// its own ParserHelper over that model and the product database.
    /// </summary>
    public abstract class ParseAsupSectionsToSM : GenericLineParsingStateMachine
    {
        private readonly AsupToSMParser parser;

        protected ParseAsupSectionsToSM(AsupToSMParser parser, string content)
            : base(content)
        {
            this.parser = parser;
            ParserHelper = new ParserHelper(parser.ScenarioModel, parser.DataManager);
        }

        public AsupToSMParser Parser
        {
            get { return parser; }
        }

        public ScenarioModel ScenarioModel
        {
            get { return parser.ScenarioModel; }
        }

        public Controller SendingController
        {
            get { return parser.SendingController; }
        }

        public DM DataManager
        {
            get { return parser.DataManager; }
        }

        public AsupParsingMessenger Messenger
        {
            get { return parser.Messenger; }
        }

        public ParserHelper ParserHelper { get; private set; }
    }
}
